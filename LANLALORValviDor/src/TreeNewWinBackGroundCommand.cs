/*
 * Opens the clicked tree folder in a new tab with the default view type and does not activate it.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeNewWinBackGroundCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeNewWinBackGroundCommand : ILanlalorCommandBase
	{
		#region Constructor

		public TreeNewWinBackGroundCommand()
		{
			_displayName = "新規タブをバックグラウンドで開く";
		}

		#endregion

		#region Override

		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// The final true is the only difference from TreeNewWinActiveCommand, which passes
			// false and then activates the form.
			NavigateManager.GetInstance().AddListViewForm(_controller.Setting.DefaultListViewType, item.Path, true);
		}

		#endregion
	}
}
