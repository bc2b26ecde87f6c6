/*
 * Moves the list view in the tab under the mouse up to its parent folder.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabMoveParentCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabMoveParentCommand : ILanlalorCommandBase
	{
		public TabMoveParentCommand()
		{
			_displayName = "上のフォルダへ移動";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public override void Execute(object args)
		{
			MouseEventArgs e = (MouseEventArgs)args;
			TabPage t = _mainForm.tabCtrlWindows.GetTabPageByTab(new System.Drawing.Point(e.X, e.Y));
			if(t == null) return;
			// A tab page's Tag holds its ListViewForm. A tab without one, or a click on no tab, is
			// left alone.
			ListViewForm f = (ListViewForm)t.Tag;
			if(f != null) MainViewHelper.SetParentDirectory(f);
		}

		#endregion
	}
}
