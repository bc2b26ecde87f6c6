/*
 * Permanently deletes the folder of the clicked tree node, then removes that node from the tree.
 */
using System.Windows.Forms;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeKillCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeKillCommand : ILanlalorCommandBase
	{
		public TreeKillCommand()
		{
			_displayName = "完全削除";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// The && order means a folder that no longer exists is never passed to ExecuteKill.
			// The node is removed only when deletion reports success.
			if(LanlalorDirectory.ExistsDir(item.Path) && ListViewHelper.ExecuteKill(item.Path))
			{
				// The caller must put the TreeNode in Tag before Execute. Without it the folder is
				// still deleted but the tree is not updated.
				TreeNode node = (TreeNode)this.Tag;
				if(node != null)
				{
					node.Remove();
				}
			}
		}

		#endregion
	}
}
