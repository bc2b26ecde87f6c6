/*
 * Pastes clipboard content into the clicked tree folder through ShellMenuHelper.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreePasteCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreePasteCommand : ILanlalorCommandBase
	{
		public TreePasteCommand()
		{
			_displayName = "このフォルダに貼り付け";
		}
		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// PasteFolder takes an array, so the one target folder is wrapped in it.
			ExplorerControls.CShItem[] items = {item};
			ShellMenuHelper.PasteFolder(items);
		}

		#endregion
	}
}
