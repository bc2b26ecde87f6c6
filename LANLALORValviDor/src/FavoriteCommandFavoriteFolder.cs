/*
 * Opens one list view per folder stored in a favorite. It uses the view type the caller passes, or
 * the configured default when Execute has no argument.
 */
using System;

using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandFavoriteFolder の概要の説明です。
	/// </summary>
	public class FavoriteCommandFavoriteFolder : FavoriteCommandBase, IFolderFavoriteCommand
	{
		#region Constructor

		public FavoriteCommandFavoriteFolder(Favorite favorite) : base(favorite)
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
			string path = this._favorite.Path;
			// Path holds folder paths joined by '|'. Empty pieces are skipped, so "C:\a||C:\b|"
			// opens exactly two views.
			string[] paths = path.Split(new char[]{'|'});
			foreach(string p in paths)
			{
				if(p == string.Empty)continue;
				_mainForm.AddListViewForm(viewType, p);
			}
		}

		#endregion
	}
}
