/*
 * Shows the contents of several folders together in one new list view. It labels that view, the
 * address box and the selected tab with the favorite's name. As with
 * FavoriteCommandFavoriteFolder, the parameterless Execute uses the configured default view type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandFolderCombine の概要の説明です。
	/// </summary>
	public class FavoriteCommandFolderCombine : FavoriteCommandBase, IFolderFavoriteCommand
	{
		#region Constructor

		public FavoriteCommandFolderCombine(Favorite favorite) : base(favorite)
		{
		}

		#endregion

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public override void Execute()
		{
			ExecuteCore(_controller.Setting.DefaultListViewType);
		}

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public void Execute(ListViewType viewType)
		{
			ExecuteCore(viewType);
		}

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		private void ExecuteCore(ListViewType viewType)
		{
			// The form is created before the paths are read, so a new view opens even when none of
			// the listed folders exists.
			ListViewForm form = _mainForm.AddListViewForm();
			form.ViewType = viewType;
			string path = this._favorite.Path;
			string[] paths = path.Split(new char[]{'|'});
			ArrayList list = new ArrayList();
			foreach(string p in paths)
			{
				if(p == string.Empty)continue;
				// Empty pieces and paths that are not existing directories are dropped; for
				// "C:\a|C:\missing" only C:\a is shown.
				if(!LanlalorDirectory.ExistsDir(p))continue;
				CShItem shi = new CShItem(p);

				list.Add(shi);
			}
			// FSListViewInfo takes a typed CShItem array, so the ArrayList is copied across item
			// by item.
			CShItem[] shs = new CShItem[list.Count];
			for(int i = 0;i < list.Count;i++)
			{
				shs[i] = (CShItem)list[i];
			}
			FSListViewInfo info = new FSListViewInfo(shs);
			form.listView.SetListViewItems(info);
			form.Text = _favorite.Name;
			_mainForm.cbAddress.Text = _favorite.Name;
			// The caption goes to whichever tab is selected once AddListViewForm has returned.
			_mainForm.tabCtrlWindows.SelectedTab.Text = _favorite.Name;
			_mainForm.tabCtrlWindows.SelectedTab.ToolTipText = _favorite.Name;
		}

		#endregion
	}
}
