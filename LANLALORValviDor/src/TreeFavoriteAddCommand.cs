/*
 * Adds the clicked tree folder, passed as a CShItem, to the favorites through ShellMenuHelper.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeFavoriteAddCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeFavoriteAddCommand : ILanlalorCommandBase
	{
		public TreeFavoriteAddCommand()
		{
			_displayName = "お気に入りに追加";
		}
		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// The helper takes an array, so the single item is wrapped in a one-element array.
			ExplorerControls.CShItem[] items = {item};
			ShellMenuHelper.AddFavorite(items);
		}

		#endregion
	}
}
