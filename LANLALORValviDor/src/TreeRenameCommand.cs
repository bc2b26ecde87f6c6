/*
 * Opens the rename dialog for the clicked tree item.
 */
using LANLALOR.Utility;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeRenameCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeRenameCommand : ILanlalorCommandBase
	{
		public TreeRenameCommand()
		{
			_displayName = "名前の変更";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			// Unlike most tree commands this accepts a file as well as a directory, so any
			// existing path opens the dialog.
			if(LANLALOR.Utility.LanlalorDirectory.ExistsFileOrDir(item.Path))
			{
				string[] items = {item.Path};
				RenameForm frm = new RenameForm(items);
				// ShowDialog is modal, so Execute returns only after the rename form closes.
				frm.ShowDialog();
			}
		}

		#endregion
	}
}
