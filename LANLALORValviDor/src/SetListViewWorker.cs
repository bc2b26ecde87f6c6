/*
 * Loads folder contents into a FileSystemListView on a background STA thread and keeps only the
 * newest request. Start pushes a folder set onto a locked stack. ObserveCore pops the newest set,
 * drops the rest, waits 20 ms, and processes only if nothing new arrived in that time.
 * ProcessSetListView fills the list, and OnItemAddFinish raises OnLoadFinish only when no request
 * is pending.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// リストビューのダブルバッファリング描画クラス
	/// </summary>
	public class SetListViewWorker {
		private const int WAIT_20 = 20;
		private const int WAIT_80 = 80;	// 80ms 待つ

		public event EventHandler OnLoadFinish;

		private Thread _thread = null;
		private Stack _stack = new Stack();
		private bool _isDispose = false;
		private Object _lock = new Object();
		private ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

		private FileSystemListView _listView;

		public SetListViewWorker(FileSystemListView listView) {
			_listView = listView;
			_listView.OnItemAddFinish += new EventHandler(OnItemAddFinish);

			// The thread starts in the constructor and is a background thread, so it does not keep
			// the process alive on exit.
			_thread = new Thread(new ThreadStart(ObserveCore));
			_thread.ApartmentState = ApartmentState.STA;
			_thread.Name = "ObserveCore";
			_thread.IsBackground = true;
			_thread.Start();
		}

		/// <summary>
		/// スレッドのメイン処理
		/// </summary>
		public void ObserveCore() {
			CShItem[] folders = null;

			while (!_isDispose) {
				lock (_stack.SyncRoot) {
					if (_stack.Count > 0) {
						// Only the latest push is taken and older pending ones are cleared. For
						// example, pushes A, B and C yield only C.
						folders = (CShItem[])_stack.Pop();
						_stack.Clear();
					}
				}

				DateTimeUtility.WaitTime(WAIT_20);

				// 書き込み中にされた書き込みはキャンセルする
				if (_stack.Count <= 0) {
					_manualResetEvent.Reset();

					lock (_lock) {
						// After a load the loop continues at once. Idle passes sleep a further 80
						// ms.
						if (folders != null) {
							ProcessSetListView(folders);
							folders = null;
							_manualResetEvent.Set();
							continue;
						}
					}
					_manualResetEvent.Set();

					Thread.Sleep(WAIT_80);
				}
			}
		}

		/// <summary>
		/// ファイル情報を監視スタックに入れる
		/// </summary>
		/// <param name="folders"></param>
		public void Start(CShItem[] folders) {
			lock (_stack.SyncRoot) {
				_stack.Push(folders);
			}
		}

		/// <summary>
		/// 監視を終了
		/// </summary>
		public void Dispose() {
			// The flag ends the loop at its next check; a running thread is also aborted.
			_isDispose = true;
			if (_thread != null && _thread.ThreadState == System.Threading.ThreadState.Running) {
				try {
					_thread.Abort();
				}
				catch {
					// スレッド強制終了なので無視処理
				}
				finally {
					_thread = null;
				}
			}
		}

		/// <summary>
		/// リストビューにアイテムを描画する
		/// </summary>
		/// <param name="folders">書き込み対象のフォルダー群</param>
		private void ProcessSetListView(CShItem[] folders) {
			try {
				_listView.AbortBindIcons = true;

				// The first folder prepares the view, so the array must hold at least one item.
				_listView.PreparedSetListView(folders[0]);
				_listView.AddParentItem();

				try {
					// Plain file-system folders are read directly, files first and then
					// directories. Links, non-file-system items and My Documents go through
					// LoadSpecialItems instead.
					foreach (CShItem folder in folders) {
						// フォルダーを?O開している場合のみ
						if (folder.IsFileSystem && folder.IsFolder && !folder.IsLink && !FileUtility.IsMyDoc(folder.Path)) {

							LanlalorFileSystemEntry fileInfos =
									LanlalorDirectory.GetFileInfoEntries(folder.Path);

							foreach (LanlalorFileInfo info in fileInfos.Files) {
								_listView.AddItem(info);
							}

							foreach (LanlalorFileInfo dirInfo in fileInfos.Directories) {
								_listView.AddItem(dirInfo);
							}
						}
						else {
							// 別処理
							LoadSpecialItems(folder);
						}
					}
				}
				catch (FileFindException) {
				}

				// Runs even after a FileFindException, so whatever was added before the failure is
				// still shown.
				_listView.ReflectAddItem();
			}
			catch(Exception ex) {
				LanlalorLogger.GetInstance().FileWrite("SetListViewWorker:ProcessSetListViewで想定外エラー発生", ex);
			}
			finally {
				// Cleared in finally, so the view leaves refresh mode even when loading fails.
				_listView.IsRefresh = false;
			}
		}

		/// <summary>
		/// 指定されたCShItemを元に
		/// ファイル読み込み以外の処理
		/// </summary>
		/// <param name="folder"></param>
		private void LoadSpecialItems(CShItem folder) {
			// Runs itself again on the list view's thread through Invoke, so the item enumeration
			// and AddItem calls happen there.
			if (_listView.InvokeRequired) {
				LoadCShItemHandler method = new LoadCShItemHandler(LoadSpecialItems);
				_listView.Invoke(method, new object[] { folder });
			}
			else {
				int count = 0;
				ArrayList items = folder.GetItems();
				items.TrimToSize();

				foreach (CShItem childFolder in items) {
					// Pauses 5 ms before every 20th item: counts 0, 20, 40 and so on.
					if ((count % WAIT_20) == 0) {
						DateTimeUtility.WaitTime(5);
					}

					// Children that have no parent are given the enumerated folder as their
					// parent.
					if (childFolder.Parent == null) {
						childFolder.Parent = folder;
					}

					_listView.AddItem(childFolder);

					count++;
				}
			}
		}

		private void OnItemAddFinish(object sender, EventArgs e) {
			// OnLoadFinish fires only when no newer request is waiting, so a load that has been
			// superseded does not report completion.
			if (_stack.Count == 0) {
				if (OnLoadFinish != null) {
					OnLoadFinish(this, EventArgs.Empty);
				}
			}
		}
	}
}
