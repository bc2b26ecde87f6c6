/*
 * Drives refreshes of open list forms from two sources. StartObserve starts a background thread
 * that calls FileSystemModifyProcess on every open MDI child about once a second, until
 * StopObserve sets the stop flag and, after a one-second wait, aborts it if it is still alive.
 * RegistUpdateItem lets outside callers report a changed path. It builds Changed events for the
 * forms showing that path or its parent, then refreshes the tree through FolderObserver.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.FileMasterService;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListViewFormUpdateObserver の概要の説明です。
	/// </summary>
	public class ListViewFormUpdateObserver
	{
		//メンバ変数 ////////////////////////////////////
		private Thread _observeThread = null;
		/// <summary>
		/// Written by StopObserve and read by the observer loop. It is never cleared, so a thread
		/// started after a stop leaves its loop at once.
		/// </summary>
		private bool _isDisposed = false;

		//コンストラクタ デストラクタ ///////////////////
		public ListViewFormUpdateObserver()
		{
		}
		//公開メソッド //////////////////////////////////

		//監視を行う
		public void StartObserve()
		{
			_observeThread = new Thread(new ThreadStart(this.ObseveCore));
			_observeThread.ApartmentState = ApartmentState.STA;
			_observeThread.IsBackground = true;
			_observeThread.Name = "ObseveCore";
			_observeThread.Priority = ThreadPriority.BelowNormal;
			_observeThread.Start();
		}

		//監視を停止する
		public void StopObserve()
		{
			try
			{
				_isDisposed = true;
				// Waits one second so the loop can see the flag and end by itself before Abort is
				// tried. Errors are swallowed, and the reference is dropped either way.
				DateTimeUtility.WaitTime(1000);
				if (_observeThread.IsAlive)
				{
					_observeThread.Abort();
				}
			}
			catch {}
			finally
			{
				_observeThread = null;
			}
		}

		//更新対象を登録する（外部イベントからのコール用）
		public void RegistUpdateItem(string path)
		{
			FileController fileCtrl = FileController.GetInstance();
			try
			{
				if (fileCtrl.MainForm != null)
				{
					//受信用引数作成
					string name = FileUtility.GetParentDir(path);
					string fileName = FileUtility.GetFileName(path);
					// The event for the path itself uses its parent as the folder and its last
					// part as the name, so D:\work\sub gives D:\work and sub.
					FileSystemEventArgs args = new FileSystemEventArgs(WatcherChangeTypes.Changed, name, fileName);

					//更新対象をエンキュー
					foreach (Form child in fileCtrl.MainForm.MdiChildren)
					{
						// Every MDI child is cast to ListViewForm. Any other form type throws into
						// the catch below, which only logs it, and the tree update is then skipped
						// too.
						ListViewForm form = (ListViewForm)child;
						if (!form.Disposing)
						{
							//フォームの現在のパスの状態により通知先をかえる
							if (LanlalorDirectory.ExistsDir(path))
							{
								//ディレクトリなら、フォルダ自体を監視しているか、
								//自分を含むフォルダを監視しているかチェックする
								if (FormatUtility.IsSameString(form.listView.SelectDirPath, path))
								{
									//子要素に対して、フォルダ自体を更新処理を実行
									string[] pathArray = LanlalorDirectory.GetFileSystemEntryPathArray(path);
									// A form showing the folder itself gets one Changed event per
									// entry inside it, 15 ms apart. A form showing the parent gets
									// one event for the folder, and a form showing both gets both.
									foreach (string s in pathArray)
									{
										FileSystemEventArgs args2 = new FileSystemEventArgs(WatcherChangeTypes.Changed, path, FileUtility.GetFileName(s));
										form.fileSystemWatcher_Changed(this, args2);
										DateTimeUtility.WaitTime(15);
									}
								}
								if (FormatUtility.IsSameString(form.listView.SelectDirPath, name))
								{
									//自分を含むフォルダを監視しているので、自分を更新処理を実行
									form.fileSystemWatcher_Changed(this, args);
								}
							}
							else if (FormatUtility.IsSameString(form.listView.SelectDirPath, name))
							{
								//ファイルまたは消されたディレクトリなので、自分を含むフォルダを監視しているかだけチェックする
								form.fileSystemWatcher_Changed(this, args);
							}
						}
					}

					//ツリーを更新する
					FolderObserver.GetInstance().UpdateFolder(path);
				}
			}
			catch(Exception ex)
			{
				LanlalorLogger.GetInstance().FileWrite(ex);
			}
		}

		//外部イベント通知用
		private void ObseveCore()
		{
			FileController fileCtrl = FileController.GetInstance();
			// Each pass visits every MDI child, pausing 50 ms after each, then sleeps one second.
			// An exception silently ends that pass, and the next pass starts after the sleep.
			while(!_isDisposed)
			{
				try
				{
					if (fileCtrl.MainForm != null)
					{
						foreach (Form child in fileCtrl.MainForm.MdiChildren)
						{
							ListViewForm form = (ListViewForm)child;
							if (!form.Disposing)
							{
								form.FileSystemModifyProcess();
							}
							DateTimeUtility.WaitTime(50);
						}
					}
				}
				catch(Exception)
				{
				}
				Thread.Sleep(1000);
			}
		}
	}
}
