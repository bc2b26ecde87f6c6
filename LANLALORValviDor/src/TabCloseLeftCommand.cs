/*
 * Closes every tab to the left of the one under the mouse, through ListViewCloser.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabCloseLeftCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabCloseLeftCommand : ILanlalorCommandBase
	{
		public TabCloseLeftCommand()
		{
			_displayName = "左側を全て閉じる";
		}

		#region ILanlalorCommand メンバ

		public override void Execute(object args)
		{
			MouseEventArgs e = (MouseEventArgs)args;
			// args must be MouseEventArgs. If no tab lies under its X and Y, nothing is closed.
			TabPage t = _mainForm.tabCtrlWindows.GetTabPageByTab( new System.Drawing.Point(e.X, e.Y));
			if(t == null) return;
			ListViewCloser.CloseLeft(t);
		}

		#endregion
	}
}
