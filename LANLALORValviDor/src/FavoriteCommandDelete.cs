/*
 * Moves a favorite's paths that still exist to the trash through a single
 * LanlalorFile.MoveRecycleBox call. The favorite's Path holds several paths joined by '|'. Execute
 * splits it, drops empty entries and paths that no longer exist, and passes the remaining paths
 * together as one array.
 */
using System;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommands の概要の説明です。
	/// </summary>
	public class FavoriteCommandDelete : FavoriteCommandBase
	{
		public override void Execute()
		{
			string multiPath = _favorite.Path;
			string[] filePathArray = multiPath.Split('|');

			//削除
			try
			{
				System.Collections.ArrayList pathList = new System.Collections.ArrayList();
				foreach (string path in filePathArray)
				{
					if (path == string.Empty) continue;
					if (!LanlalorDirectory.ExistsFileOrDir(path)) continue ; // 存在しないディレクトリまたはファイル場合、skip
					pathList.Add(path);
				}
				// If every entry is empty or gone, nothing is moved and no call is made. For
				// example, "C:\a|" where C:\a has been removed.
				if (pathList.Count > 0)
				{
					LanlalorFile.MoveRecycleBox((string[])pathList.ToArray(typeof(string)));
				}
			}
			catch(Exception ex)
			{
				// Any failure in the filtering loop or the move is rethrown as an
				// ApplicationException. Its message is an error notice about moving to the trash,
				// followed by the original message.
				throw new ApplicationException("ごみ箱へ移動中にエラーが発生しました。\n" + ex.Message);
			}
		}

		public FavoriteCommandDelete(Favorite favorite) : base(favorite)
		{
		}
	}
}
