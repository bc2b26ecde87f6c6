/*
 * Opens the folder-selection dialog to move the clicked tree folder.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeOpenMoveDialogCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeOpenMoveDialogCommand : ILanlalorCommandBase
	{
		public TreeOpenMoveDialogCommand()
		{
			_displayName = "フォルダを指定して移動";
		}
		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			ExplorerControls.CShItem[] items = {item};
			// True selects moving; TreeOpenCopyDialogCommand passes false to the same call.
			ShellMenuHelper.OpenCopyDialog(items, true);
		}

		#endregion
	}
}
