/*
 * Copies the full path of the clicked tree folder to the clipboard.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreePathCopyCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreePathCopyCommand : ILanlalorCommandBase
	{
		public TreePathCopyCommand()
		{
			_displayName = "パスコピー";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// Only an existing directory is copied, and clipboard errors are ignored. The second
			// argument keeps the text available after the program exits.
			if(LANLALOR.Utility.LanlalorDirectory.ExistsDir(item.Path))
			{
				try
				{
					Clipboard.SetDataObject(item.Path, true);
				}catch{}
			}
		}

		#endregion
	}
}
