/*
 * Extracts a gacutil.exe embedded in this assembly into the .NET runtime directory and returns its
 * full path. ShellExt.Registration and Unregistration call it only when no gacutil.exe is there,
 * and delete the copy after use.
 */
using System;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

namespace LANLALOR.ValviDor.ShellExt
{
	public class GacUtilHelper
	{
		private const string GACUTIL = @"LANLALOR.ValviDor.ShellExt.Resource.gacutil.exe";
		private GacUtilHelper()
		{
		}

		public static string CreateGacUtil()
		{
			string targetPath = RuntimeEnvironment.GetRuntimeDirectory();
			string gacpath = Path.Combine(targetPath, "gacutil.exe");
			Stream sin = null;
			FileStream sout = null;

			try
			{
				sin = Assembly.GetExecutingAssembly().GetManifestResourceStream(GACUTIL);
				// FileMode.Create truncates any existing file at that path before the byte-by-byte
				// copy.
				sout = new FileStream(gacpath, FileMode.Create, FileAccess.Write, FileShare.Write);
			
				int b;
				while((b=sin.ReadByte()) != -1) sout.WriteByte((byte)b);
			}
			catch(Exception x)
			{
				throw x;
			}
			finally
			{
				if(sout != null) sout.Close();
				if(sin != null)  sin.Close();
			}
			return gacpath;
		}
	}
}
