/*
 * Refreshes the list view in the tab under the mouse.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabRefreshCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabRefreshCommand : ILanlalorCommandBase
	{
		public TabRefreshCommand()
		{
			_displayName = "最新の情報に更新";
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
			// The tab page's Tag carries its ListViewForm. A missing tab or an empty Tag skips the
			// refresh.
			ListViewForm f = (ListViewForm)t.Tag;
			if(f != null) f.RefreshView();
		}

		#endregion
	}
}
