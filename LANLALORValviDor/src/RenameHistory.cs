using System;
using System.Collections;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// リネームの履歴を保持するためのクラス
	/// </summary>
	public class RenameHistory
	{
		/// <summary>
		/// 元のパス
		/// </summary>
		private string _oldPath = string.Empty;

		/// <summary>
		/// 新しいパス
		/// </summary>
		private string _newPath = string.Empty;

		/// <summary>
		/// 更新日時
		/// </summary>
		private DateTime _modifyDate = DateTime.MinValue;
		
		/// <summary>
		/// フォルダであるか
		/// </summary>
		private bool _isFolder = false;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private RenameHistory()
		{
		}

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="oldPath">元のパス</param>
		/// <param name="newPath">新しいパス</param>
		public RenameHistory(string oldPath, string newPath)
		{
			_oldPath = oldPath;
			_newPath = newPath;
			// Records when the history entry was created, not the file's own modification time.
			this._modifyDate = DateTime.Now;

			// どちらかがフォルダだった場合
			if (LanlalorDirectory.ExistsDir(_oldPath) || LanlalorDirectory.ExistsDir(_newPath))
			{
				_isFolder = true;
			}
			// どちらもファイルであるかチェック
			else if (LanlalorDirectory.ExistsFile(_oldPath) || LanlalorDirectory.ExistsFile(_newPath))
			{
				// 問題なし
			}
			else
			{
				// ここにこないように設計
				throw new ArgumentException("リネームが不正です。");
			}
		}

		/// <summary>
		/// 元のパス。
		/// </summary>
		public string OldPath
		{
			get
			{
				return _oldPath; 
			}
			set
			{
				_oldPath = value; 
			}
		}

		/// <summary>
		/// 元のファイル名。
		/// </summary>
		public string OldName
		{
			get
			{
				return Path.GetFileName(_oldPath);
			}
		}

		/// <summary>
		/// 新しいパス。
		/// </summary>
		public string NewPath
		{
			get
			{
				return _newPath; 
			}
			set
			{
				_newPath = value; 
			}
		}

		/// <summary>
		/// 新しいファイル名。
		/// </summary>
		public string NewName
		{
			get
			{
				return Path.GetFileName(_newPath);
			}
		}

		/// <summary>
		/// 更新日時。
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
				return this._modifyDate; 
			}
			set
			{
				this._modifyDate = value; 
			}
		}

		/// <summary>
		/// フォルダかどうか。
		/// </summary>
		public bool IsFolder
		{
			get
			{
				return _isFolder;
			}
		}
		
		/// <summary>
		/// 場所。
		/// </summary>
		public string Location
		{
			get
			{
				// The parent directory of the original path, used as the place the rename
				// happened.
				return FileUtility.GetParentDir(_oldPath);
			}
		}

		/// <summary>
		/// Renames the item at NewPath back to OldPath; throws when NewPath no longer exists.
		/// </summary>
		public void UndoRename()
		{
			// 元に戻すはずのリネーム先が存在しないとリネームができないので例外を吐く
			if(LanlalorDirectory.ExistsFileOrDir(this.NewPath) == false)
			{
				throw new ApplicationException("すでにリネーム先が存在しないため、\nこのリネームを元に戻すことはできません。");
			}

			// リネームする。
			FileController.GetInstance().Rename(this.NewPath, this.OldPath);
		}
	}

	/// <summary>
	/// リネームの履歴を保持するクラス
	/// </summary>
	public class RenameHistoryHolder
	{
		/// <summary>
		/// リネーム先と元を保持するリスト。
		/// </summary>
		private ArrayList _historyList = new ArrayList();

		/// <summary>
		/// 新規作成と同時に履歴を追加します。
		/// </summary>
		/// <param name="oldPath">古いパス</param>
		/// <param name="newPath">新しいパス</param>
		public void AddHistory(string oldPath, string newPath)
		{
			// The constructor throws ArgumentException when neither path exists, and then nothing
			// is added.
			RenameHistory renameHistory = new RenameHistory(oldPath, newPath);
			// Entries are appended oldest first with no upper limit.
			_historyList.Add(renameHistory);
		}

		/// <summary>
		/// 履歴を取得します。
		/// </summary>
		/// <returns>リネームの履歴。</returns>
		public System.Collections.IList GetHistories()
		{
			RenameHistory[] ret = (RenameHistory[])_historyList.ToArray(typeof(RenameHistory));
			// The returned list is newest first, the reverse of the stored order.
			Array.Reverse(ret);
			return ret;
		}

		/// <summary>
		/// 履歴を削除します。
		/// </summary>
		/// <param name="renameHistory">リネームの履歴。</param>
		public void RemoveHistory(RenameHistory renameHistory)
		{
			if (_historyList.Contains(renameHistory))
			{
				_historyList.Remove(renameHistory);
			}
		}

		/// <summary>
		/// 全ての履歴を削除します。
		/// </summary>
		public void Clear()
		{
			_historyList.Clear();
		}
	}
}
