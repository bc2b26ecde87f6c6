/*
 * Moves the clicked tree folder to the recycle bin and drops its node from the tree.
 */
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeMoveRecycleBoxCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeMoveRecycleBoxCommand : ILanlalorCommandBase
	{
		public TreeMoveRecycleBoxCommand()
		{
			_displayName = "ごみ箱へ移動";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// MoveRecycleBox runs only for an existing directory. The node is removed only when it
			// returns true.
			if(LanlalorDirectory.ExistsDir(item.Path) && LanlalorFile.MoveRecycleBox(item.Path))
			{
				// Tag must hold the TreeNode set by the caller. If Tag is null the folder still
				// moves and the tree is left unchanged.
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
