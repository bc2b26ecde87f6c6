/*
 * Declares the COM context-menu interface for interop, with its methods listed in table order.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// シェルのコンテキストメニュー (オーナー描画のメッセージを受けるもの) です。
	/// IContextMenu のメソッドがテーブルの先頭にあるので、その順に宣言します。
	/// </summary>
	[ComImport, Guid("000214f4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IContextMenu2
	{
		/// <summary>
		/// PreserveSig keeps failing HRESULTs as return values instead of exceptions, so callers
		/// must check them.
		/// </summary>
		[PreserveSig]
		int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
		[PreserveSig]
		int InvokeCommand(IntPtr pici);
		[PreserveSig]
		int GetCommandString(IntPtr idCmd, uint uFlags, IntPtr pwReserved, StringBuilder pszName, uint cchMax);
		[PreserveSig]
		int HandleMenuMsg(uint uMsg, IntPtr wParam, IntPtr lParam);
	}
}
