/*
 * Abstract base that gives subclasses kernel32's LoadLibrary, FreeLibrary and GetProcAddress, with
 * module handles and addresses marshalled as int. SetLastError lets callers read
 * Marshal.GetLastWin32Error after a failure.
 */
using System.Runtime.InteropServices;

namespace LANLALOR.UnmanageUtil
{
	/// <summary>
	/// UnmanageOperatorBase の概要の説明です。
	/// </summary>
	public abstract class UnmanageOperatorBase
	{
		[DllImport ("kernel32.dll" , SetLastError=true)]
		protected static extern int LoadLibrary (string lpLibFileName);

		[DllImport ("kernel32.dll" , SetLastError=true)]
		protected static extern bool FreeLibrary (int hLibModule);

		[DllImport ("kernel32.dll" , SetLastError=true)]
		protected static extern int GetProcAddress (int hModule, string lpProcName);

		public UnmanageOperatorBase()
		{
		}
	}
}
