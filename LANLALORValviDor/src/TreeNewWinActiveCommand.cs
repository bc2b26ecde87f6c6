/*
 * Opens the clicked tree folder in a new tab with the default view type and brings that tab's form
 * to the front.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeNewWinActiveCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeNewWinActiveCommand : ILanlalorCommandBase
	{
		#region Constructor

		public TreeNewWinActiveCommand()
		{
			_displayName = "新規タブをアクティブにして開く";
		}

		#endregion

		#region Override

		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// Passes false where TreeNewWinBackGroundCommand passes true, then calls Activate on
			// the returned form.
			ListViewForm lvFormNew = NavigateManager.GetInstance().AddListViewForm(_controller.Setting.DefaultListViewType, item.Path, false);
			lvFormNew.Activate();
		}

		#endregion
	}
}
