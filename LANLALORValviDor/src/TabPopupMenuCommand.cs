/*
 * Shows the tab context menu at the mouse position given in MouseEventArgs.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabPopupMenuCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TabPopupMenuCommand()
		{
			_displayName = "ポップアップメニュー";
		}

		#endregion

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			MouseEventArgs e = (MouseEventArgs)args;
			// The menu is attached only around Show and detached again after it, so the tab
			// control does not open it by itself on other clicks.
			_mainForm.tabCtrlWindows.ContextMenu = _mainForm.contextTabWindows;
			_mainForm.contextTabWindows.Show(_mainForm.tabCtrlWindows, new System.Drawing.Point(e.X, e.Y));
			_mainForm.tabCtrlWindows.ContextMenu = null;
		}

		#endregion
	}
}
