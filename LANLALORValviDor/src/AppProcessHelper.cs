/*
 * Finds an already running window whose caption equals Application.ProductName, brings it to the
 * front and sends it the file paths from this process's command line. EnumerateWindows matches the
 * delegate shape expected by EnumWindows and is meant to be its callback. On a match it sets the
 * static isDiscoverd flag. From then on it returns 0, which tells the enumeration to stop.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// アプリケーションプロセス操作のヘルパークラスです。
	/// </summary>
	public class AppProcessHelper
	{
		//アプリケーションハンドルが見つかったフラグ
		private static bool isDiscoverd = false;

		/// <summary>
		/// アプリケーションのハンドルを検索するコールバック
		/// </summary>
		/// <param name="hWnd">ウィンドウハンドル。</param>
		/// <param name="lParam">パラメータ。</param>
		/// <returns>列挙を続ける場合は0以外。</returns>
		public delegate int EnumerateWindowsCallback(IntPtr hWnd, int lParam);

		[DllImport("user32")]
		public static extern int EnumWindows(EnumerateWindowsCallback lpEnumFunc, int lParam);

		[DllImport("user32", CharSet=CharSet.Auto)]
		public static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

		[DllImport("user32")]
		public static extern int IsWindowVisible(IntPtr hWnd);

		/// <summary>
		/// 列挙したアプリケーションのキャプションを比較します。
		/// </summary>
		/// <param name="hWnd">ウィンドウハンドル。</param>
		/// <param name="lParam">パラメータ。</param>
		/// <returns>見つかった場合は0、それ以外は1。</returns>
		public static int EnumerateWindows(IntPtr hWnd, int lParam)
		{
			System.Text.StringBuilder caption = new System.Text.StringBuilder(4096);
			// GetWindowText returns 0 for a window with no caption, and such windows are skipped
			// without a comparison.
			if (GetWindowText(hWnd, caption, caption.Capacity) != 0)
			{
				if(caption.ToString() == Application.ProductName)
				{
					isDiscoverd = true;
					Win32.ShowWindowAsync(hWnd, 9);
					Win32.AbsoluteSetForegroundWindow(hWnd);
					String[] parameters = Environment.GetCommandLineArgs();
					String arg = String.Empty;
					if (parameters.Length > 1)
					{
						// Index 0 of GetCommandLineArgs is the program itself, so the loop starts
						// at 1. Surrounding quotes are trimmed, and only arguments that exist as a
						// file or folder or that begin with ':' are kept. They are joined with
						// '|', so "a.txt" and ":x" give "a.txt|:x" after the trailing '|' is
						// trimmed.
						for (int i = 1; i < parameters.Length; i++)
						{
							String par = parameters[i].Trim('"');
							if (LanlalorDirectory.ExistsFileOrDir(par) || par.StartsWith(":"))
							{
								arg = arg + par + "|";
							}
						}
						arg = arg.TrimEnd('|');
					}
					// The joined string is sent even when it is empty, so the found window is
					// activated with no paths.
					Win32.SendCopyData(hWnd, arg);
				}
			}
			// The flag is static and is not reset in this class, so once it is set every later
			// call returns 0.
			if (isDiscoverd)
			{
				return 0;
			}
			return 1;
		}

	}
}
