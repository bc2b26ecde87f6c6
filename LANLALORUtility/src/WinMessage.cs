/*
 * Window message numbers for comparing against messages received by a window.
 */
namespace LANLALOR.Utility
{
	/// <summary>
	/// ウィンドウメッセージの番号です。
	/// </summary>
	public enum WinMessage : int
	{
		WM_DRAWITEM = 0x002B,
		WM_MEASUREITEM = 0x002C,
		WM_INITMENUPOPUP = 0x0117,
		WM_RBUTTONUP = 0x0205,
	}
}
