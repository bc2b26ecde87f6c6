/*
 * Opens the folder-selection dialog to copy the clicked tree folder.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeOpenCopyDialogCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeOpenCopyDialogCommand : ILanlalorCommandBase
	{
		public TreeOpenCopyDialogCommand()
		{
			_displayName = "フォルダを指定してコピー";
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
			// False selects copying; TreeOpenMoveDialogCommand passes true to the same call.
			ShellMenuHelper.OpenCopyDialog(items, false);
		}

		#endregion
	}
}
