/*
 * Copies the last name segment of the clicked tree folder's path to the clipboard, but only for an
 * existing directory.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeFileNameCopyCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.TreeViewMouseAction)]
	public class TreeFileNameCopyCommand : ILanlalorCommandBase
	{
		public TreeFileNameCopyCommand()
		{
			_displayName = "ファイル名コピー";
		}

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ExplorerControls.CShItem item = (ExplorerControls.CShItem)args;
			if(LANLALOR.Utility.LanlalorDirectory.ExistsDir(item.Path))
			{
				string path = Path.GetFileName(item.Path);
				// GetFileName returns an empty string for a root such as "C:\", so the full path
				// is copied instead; "C:\Work\Docs" copies "Docs".
				if(path == String.Empty) path = item.Path;
				try
				{
					// The second argument keeps the text on the clipboard after the program exits;
					// clipboard errors are ignored.
					Clipboard.SetDataObject(path, true);
				}catch{}
			}
		}

		#endregion
	}
}
