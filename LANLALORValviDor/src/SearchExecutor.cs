/*
 * Searches a folder tree on a background thread, reports each matching file or folder through
 * FindItem, then raises OnComplete. Execute starts the thread. FindItems lists a folder, tests its
 * files and then its folders with IsMatch, and descends into each folder right after testing it
 * when ContainsSubDir is set, so results arrive depth-first. Both events are raised on the search
 * thread, not the caller's, and the SearchInfo passed in is read throughout the run.
 */
using System;
using System.IO;
using System.Threading;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// SearchExecutor の概要の説明です。
	/// </summary>
	public class SearchExecutor
	{
		//メンバ変数 ////////////////////////
		private SearchEventHandler _findItem;          //検出イベント
		/// <summary>
		/// Subscribing and unsubscribing take a lock on this instance, while raising reads the
		/// field without the lock.
		/// </summary>
		public event SearchEventHandler FindItem
		{
			add
			{
				lock (this)
				{
					this._findItem += value;
				}
			}
			remove
			{
				lock(this)
				{
					this._findItem -= value;
				}
			}
		}

		//検索完了イベント
		private EventHandler _onComplete;
		public event EventHandler OnComplete
		{
			add
			{
				lock (this)
				{
					this._onComplete += value;
				}
			}
			remove
			{
				lock (this)
				{
					this._onComplete -= value;
				}
			}
		}

		private Thread _thread = null;
		private SearchInfo _info;

		//コンストラクタ ////////////////////////
		public SearchExecutor(SearchInfo info)
		{
			_info = info;
		}

		//検索実行
		public void Execute()
		{
			//アイテム検索にスレッドを使用する
			_thread = new Thread(new ThreadStart(this.FindItemsDrive));
			_thread.Name = "SearchItems";
			_thread.IsBackground = true;
			_thread.ApartmentState = ApartmentState.STA;
			_thread.Priority = ThreadPriority.BelowNormal;
			_thread.Start();
		}

		//検索中断
		public void Abort()
		{
			// Aborts the search thread and waits for it to end, swallowing any error and clearing
			// the reference. Calling it before Execute just swallows the resulting null reference.
			try
			{
				_thread.Abort();
				_thread.Join();
			}
			catch {}
			finally
			{
				_thread = null;
			}
		}

		//再帰的にアイテムを検索する
		private void FindItemsDrive()
		{
			FindItems(_info.SearchTargetDir);

			// Reached once the whole walk returns from FindItems. Handlers run on the search
			// thread.
			if (_onComplete != null)
				_onComplete(this, EventArgs.Empty);
		}

		//メイン文字列リスト検索
		private void FindItems(string rootDir)
		{
			try
			{
				LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileInfoEntries(rootDir);
				// A 20 ms pause after each listing and 10 ms after each entry add up. For example,
				// 1000 entries add at least ten seconds on top of the listing itself.
				DateTimeUtility.WaitTime(20);

				MainViewHelper.SetStatusText(rootDir + "を検索中...");

				foreach(LanlalorFileInfo fileInfo in entry.Files)
				{
					//ファイル
					if (IsMatch(fileInfo) && _findItem != null)
						_findItem(this, fileInfo);

					DateTimeUtility.WaitTime(10);
				}

				// Folders are tested like files. With ContainsSubDir set, each folder is searched
				// right after its own test, before the next sibling.
				foreach(LanlalorFileInfo dirInfo in entry.Directories)
				{
					//ディレクトリ
					if (IsMatch(dirInfo) && _findItem != null)
						_findItem(this, dirInfo);

					if (_info.ContainsSubDir)
					{
						FindItems(dirInfo.Path);
					}

					DateTimeUtility.WaitTime(10);
				}
			}
			catch(Exception ex)
			{
				// An error in one folder is logged and ends only that folder's walk. The parent's
				// loop over its siblings continues.
				LanlalorLogger.GetInstance().FileWrite(ex);
			}
		}

		//ファイル、ディレクトリに検索情報がマッチするかチェック
		private bool IsMatch(LanlalorFileInfo fsInfo)
		{
			bool ret = false;
			try
			{
				//フィルタでチェック
				if (FilterUtil.IsMatchFilterExp(fsInfo.Name, _info.Filter))
				{
					ret = true;
					//日付で絞り込み
					if (_info.EnabledDateTime)
					{
						DateTime targetDateTime;
						if (_info.FileDateTimeType == FileDateTimeType.CreationTime)
						{
							targetDateTime = fsInfo.CreateTime;
						}
						else if (_info.FileDateTimeType == FileDateTimeType.LastWriteTime)
						{
							targetDateTime = fsInfo.LastWriteTime;
						}
						else
						{
							targetDateTime = fsInfo.LastAccessTime;
						}

						// Both bounds are inclusive, so an entry stamped exactly at FromDate or
						// ToDate matches.
						if (!(_info.FromDate <= targetDateTime && targetDateTime <= _info.ToDate))
						{
							return false;
						}
					}

					//サイズで絞り込み
					if (_info.EnabledSize)
					{
						// When size filtering is on, directories never match. Larger keeps files of
						// at least Size bytes, otherwise at most Size.
						if (!fsInfo.IsDirectory)
						{
							// For example, with Size 1000, Larger keeps 1000 and 1001 and drops
							// 999, while the other setting keeps 999 and 1000 and drops 1001.
							if (_info.SearchSizeType == SearchSizeType.Larger)
							{
								if (fsInfo.FileSize < _info.Size) return false;
							}
							else
							{
								if (fsInfo.FileSize > _info.Size) return false;
							}
						}
						else
						{
							return false;
						}
					}
				}

				return ret;
			}
			catch (Exception ex)
			{
				// Any error while matching goes up to FindItems, which logs it and skips the rest
				// of that folder.
				throw ex;
			}
		}
	}
}
