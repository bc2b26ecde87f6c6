using System;
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// パス文字列とシェルの特殊フォルダに関するユーティリティです。
	/// パスの区切りは '\' と '/' の両方を扱います（コードは '\' で連結し、Linux では '/' が使われます）。
	/// </summary>
	public class FileUtility
	{
		/// <summary>デスクトップの実際のフォルダ（Linux では ~/Desktop）</summary>
		public static readonly string DESKTOP = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		/// <summary>マイ ドキュメントの実際のフォルダ（Linux ではホームフォルダ）</summary>
		public static readonly string MYDOCUMENTS = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		private const string GUID_DESKTOP = "::{00021400-0000-0000-c000-000000000046}";
		private const string GUID_MYDOCUMENTS = "::{450D8FBA-AD25-11D0-98A8-0800361B1103}";
		private static readonly char[] SEPARATORS = new char[]{'\\', '/'};

		private FileUtility()
		{
		}

		#region パスの分解
		/// <summary>
		/// 親フォルダのパスを返します。"C:\a\b.txt" は "C:\a"、"/a" は "/"、"C:\a" は "C:\" になります。
		/// </summary>
		public static string GetParentDir(string path)
		{
			string p = path.TrimEnd(SEPARATORS);
			int index = p.LastIndexOfAny(SEPARATORS);
			if(index < 0)
			{
				return string.Empty;
			}
			if(index == 0 || p[index - 1] == ':')
			{
				return p.Substring(0, index + 1);
			}
			return p.Substring(0, index);
		}

		/// <summary>
		/// 最後の区切りより後ろのファイル名を返します。
		/// </summary>
		public static string GetFileName(string path)
		{
			return path.Substring(path.LastIndexOfAny(SEPARATORS) + 1);
		}

		/// <summary>
		/// ドライブのルートを返します。"C:\" や "\\server\share" のほか、Linux の絶対パスでは
		/// それを含むマウントポイント（"/" や "/mnt/usb/"）を返します。空のパスには空文字列を返します。
		/// </summary>
		public static string GetPathRoot(string path)
		{
			if(path.Length >= 2 && path[1] == ':' && char.IsLetter(path[0]))
			{
				return path.Substring(0, 2) + "\\";
			}
			if(path.StartsWith(@"\\"))
			{
				int index = path.IndexOf('\\', 2);
				index = (index < 0) ? -1 : path.IndexOf('\\', index + 1);
				return (index < 0) ? path : path.Substring(0, index);
			}
			if(path.Length == 0 || (path[0] != '/' && path[0] != '\\'))
			{
				return string.Empty;
			}
			string unixPath = path.Replace('\\', '/').TrimEnd('/') + "/";
			string root = "/";
			foreach(string line in File.ReadAllLines("/proc/mounts"))
			{
				string[] fields = line.Split(' ');
				if(fields.Length < 2) continue;
				string mount = fields[1].Replace("\\040", " ").TrimEnd('/') + "/";
				if(mount.Length > root.Length && unixPath.StartsWith(mount))
				{
					root = mount;
				}
			}
			return root;
		}
		#endregion

		#region 特殊フォルダ
		/// <summary>
		/// 仮想フォルダのパス（デスクトップやマイ ドキュメントの GUID パス）を実際のパスにします。
		/// </summary>
		public static string GetPhisicalPath(string path)
		{
			if(path.StartsWith(GUID_DESKTOP, StringComparison.OrdinalIgnoreCase))
			{
				return DESKTOP + path.Substring(GUID_DESKTOP.Length);
			}
			return GetSpecialPath(path);
		}

		/// <summary>
		/// マイ ドキュメントの GUID パス（とその下のパス）を実際のパスに置き換えます。
		/// 他のパスはそのまま返します。
		/// </summary>
		public static string GetSpecialPath(string path)
		{
			if(path.StartsWith(GUID_MYDOCUMENTS, StringComparison.OrdinalIgnoreCase))
			{
				return MYDOCUMENTS + path.Substring(GUID_MYDOCUMENTS.Length);
			}
			return path;
		}

		/// <summary>デスクトップ（GUID パスか実際のフォルダ）か</summary>
		public static bool IsDesktop(string path)
		{
			return FormatUtility.IsSameString(path, GUID_DESKTOP) || FormatUtility.IsSameString(path.TrimEnd(SEPARATORS), DESKTOP);
		}

		/// <summary>実際のデスクトップフォルダの下（何階層でも）にあるか</summary>
		public static bool IsDesktopSubDir(string path)
		{
			return path.Length > DESKTOP.Length + 1
				&& path.StartsWith(DESKTOP, StringComparison.OrdinalIgnoreCase)
				&& Array.IndexOf(SEPARATORS, path[DESKTOP.Length]) >= 0;
		}

		/// <summary>実際のデスクトップフォルダの直下にあるか</summary>
		public static bool IsDesktopChildDir(string path)
		{
			return IsDesktopSubDir(path) && FormatUtility.IsSameString(GetParentDir(path), DESKTOP);
		}

		/// <summary>マイ ドキュメント（GUID パス）か</summary>
		public static bool IsMyDoc(string path)
		{
			return FormatUtility.IsSameString(path, GUID_MYDOCUMENTS);
		}

		/// <summary>マイ ドキュメントの GUID パスの下にあるか</summary>
		public static bool IsMyDocSubDir(string path)
		{
			return path.StartsWith(GUID_MYDOCUMENTS + "\\", StringComparison.OrdinalIgnoreCase);
		}
		#endregion

		/// <summary>
		/// バイト数を B、KB、MB、GB の表示文字列にします。0 は空文字列です。
		/// </summary>
		public static string GetTotalSizeString(long size)
		{
			if(size == 0)
			{
				return String.Empty;
			}
			else if(size > 1024 * 1024 * 1024)
			{
				return (Math.Round((size / (1024.00 * 1024.00 * 1024.00)), 2).ToString() + "GB");
			}
			else if(size > 1024 * 1024)
			{
				return (Math.Round((size / (1024.00 * 1024.00)), 2).ToString() + "MB");
			}
			else if(size > 1024)
			{
				return (Math.Round((size / (1024.00)), 2).ToString() + "KB");
			}
			else
			{
				return (size.ToString() + "B");
			}
		}
	}
}
