/*
 * Asks the user to confirm permanently deleting a favorite's '|'-joined paths. On Yes, it queues
 * one Kill FileTask with the controller instead of deleting anything here. The question lists the
 * paths one per line, capped at 20, and adds a filter line when the favorite's Option is not
 * empty.
 */
using System;
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommands の概要の説明です。
	/// </summary>
	public class FavoriteCommandKill : FavoriteCommandBase
	{
		public override void Execute()
		{
			const int SHOW_ITEM_MAX_COUNT = 20;

			string multiPath = _favorite.Path;
			string disp = multiPath.Replace("|", "\n");
			string[] filepath = multiPath.Split('|');
			int max = filepath.Length;
			// For example, 25 entries show the first 20 paths, then an ellipsis line with the
			// total of 25, while 20 or fewer are shown whole. Entries are counted after the split,
			// so empty ones count too.
			if (max > SHOW_ITEM_MAX_COUNT)
			{
				disp = string.Empty;
				for(int i = 0; i < SHOW_ITEM_MAX_COUNT; i++)
				{
					disp += filepath[i] + "\n";
				}
				disp = disp + "...\u3000全" + max + "アイテム";
			}

			string msg = disp;
			if (_favorite.Option != string.Empty)
			{
				msg += "\nフィルタ：" + _favorite.Option;
			}
			msg += "\n\nを完全削除します。よろしいですか？";

			DialogResult ret = MsgBoxManager.ShowQuestion(Application.ProductName, msg);
			if (ret == DialogResult.Yes)
			{
				//タスクを作成し、実行キューへ追加
				FileTask task = new FileTask(multiPath, string.Empty, LanlalorFileCommandTypeEnum.Kill);
				task.Filter = _favorite.Option;
				_controller.AddFileTask(task);
			}
		}

		public FavoriteCommandKill(Favorite favorite) : base(favorite)
		{
		}
	}
}
