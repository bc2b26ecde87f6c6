// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;

namespace Shell32
{
	/// <summary>
	/// シェルのオートメーションオブジェクトです。
	/// </summary>
	public class ShellClass : Shell
	{
		/// <summary>
		/// フォルダ (パスか ShellSpecialFolderConstants の番号) を返します。ないフォルダは null です。
		/// </summary>
		public Folder NameSpace(object vDir)
		{
			return ShellFolder.Create(vDir);
		}

		/// <summary>
		/// 「ファイル名を指定して実行」を開きます。ここにはそのダイアログを持つシェルがないので、何もしません。
		/// </summary>
		public void FileRun()
		{
		}

		/// <summary>
		/// デスクトップの表示を切り替えます。ここには切り替えるデスクトップのウィンドウがないので、何もしません。
		/// </summary>
		public void ToggleDesktop()
		{
		}
	}
}
