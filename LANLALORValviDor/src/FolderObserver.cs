/*
 * Keeps one FileSystemWatcher per local drive root and turns folder create, delete and rename
 * events into updates of the main form's tree view. Watchers live in a synchronized Hashtable
 * keyed by the upper-cased path root. SetObserveDrive adds a drive at most once, IsWatchDrive asks
 * whether a path's root is watched, and Initialize disposes every watcher and starts again from
 * the system drive. Events are raised on the tree view's thread, and the three handlers share one
 * lock, so their updates do not interleave.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	///FolderObserver の概要の説明です。
	/// </summary>
	public class FolderObserver
	{
		//メンバ変数 /////////////////////
		private static FolderObserver _instance = new FolderObserver();
		System.Collections.Hashtable _watcherMap;
		private object _lockObject = new object();

		//コンストラクタ /////////////////////
		private FolderObserver()
		{
			System.Collections.Hashtable baseMap = new System.Collections.Hashtable();
			_watcherMap = System.Collections.Hashtable.Synchronized(baseMap);
		}

		//プロパティ //////////////////////////////
		public static FolderObserver GetInstance()
		{
			return _instance;
		}

		//監視対象の初期化
		public void Initialize()
		{
			//監視対象をクリア
			foreach (string s in _watcherMap.Keys)
			{
				// Entries that are not IDisposable are skipped. Clear then empties the map, so the
				// system drive below is registered afresh.
				System.IDisposable d = _watcherMap[s] as System.IDisposable;
				if (d != null) d.Dispose();
			}
			_watcherMap.Clear();
			// Mono has no system folder, and its watcher cannot take "/" with all its folders (/proc
			// refuses to be read): the home folder is watched in the system drive's place.
			SetObserveDrive(Environment.SystemDirectory == string.Empty ? FileUtility.MYDOCUMENTS : Environment.SystemDirectory);
		}

		//BML領域で監視対象ドライブかチェック
		public bool IsWatchDrive(string dirPath)
		{
			//コンピュータやネットワーク上は監視対象外
			if (dirPath.StartsWith("::{") || dirPath.StartsWith(@"\\"))
			{
				return false;
			}
			// Keys and lookups both go through
			// FormatUtility.ToUpper(FileUtility.GetPathRoot(...)), so the letter case of the input
			// does not matter. A path with no root is never watched.
			string rootPath = FormatUtility.ToUpper(FileUtility.GetPathRoot(dirPath));
			if (rootPath == string.Empty)
				return false;

			return _watcherMap.Contains(rootPath);
		}

		//FileSystemWatcherをドライブ毎に作成
		public void SetObserveDrive(string dirPath)
		{
			//コンピュータやネットワーク上は監視対象外
			if (dirPath == null || dirPath == string.Empty || dirPath.StartsWith("::{"))
			{
				return;
			}
			string rootPath = FormatUtility.ToUpper(FileUtility.GetPathRoot(dirPath));
			if (rootPath == string.Empty)
				return;

			//すでに登録済みなら登録しない
			if (_watcherMap.Contains(rootPath))
			{
				return;
			}
			// Only a root that equals the upper-cased path of an item under My Computer gets a
			// watcher. With no match, nothing is registered.
			CShItem item = new CShItem(ShellDll.CSIDL.MYCOMPUTER);
			System.Collections.ArrayList items = item.GetItems();
			foreach(CShItem it in items)
			{
				string path = it.Path.ToUpper();
				if (path == rootPath)
				{
					//ドライブ種類取得(CD-Rとネットワークドライブは監視しない)
					LANLALOR.FileMasterService.DriveType driveType = FileApi.GetDriveType(path);
					// Returning here ends the search at the first matching item, so a non-local
					// drive is never watched.
					if (driveType != LANLALOR.FileMasterService.DriveType.LocalDisk) return;

					try
					{
						//ドライブをFileSystemWatcherで監視
						FileSystemWatcher watcher = new FileSystemWatcher(rootPath == "/" ? dirPath : rootPath);
						watcher.EnableRaisingEvents = true;
						watcher.IncludeSubdirectories = true;
						// Only directory name changes raise events, so file changes never reach
						// the handlers.
						watcher.NotifyFilter = NotifyFilters.DirectoryName;

						//非同期通知用に登録
						watcher.SynchronizingObject = FileController.GetInstance().MainForm.TreeView;
						watcher.Created += new FileSystemEventHandler(OnCreated);
						watcher.Deleted += new FileSystemEventHandler(OnDeleted);
						watcher.Renamed += new RenamedEventHandler(OnRenamed);
						// Checked again in case another call stored a watcher for this root while
						// this one was being built. The new watcher is then disposed and the
						// stored one is kept.
						if (_watcherMap.Contains(rootPath))
						{
							watcher.Dispose();
							break;
						}
						_watcherMap[rootPath] = watcher;
						break;
					}
					catch
					{
					}
				}
			}
		}

		//指定パスを更新する
		public void UpdateFolder(string path)
		{
			// Errors are logged instead of thrown, so callers such as ListViewFormUpdateObserver
			// carry on.
			try
			{
				FileController.GetInstance().MainForm.TreeView.UpdateNode(path);
			}
			catch(Exception ex)
			{
				LanlalorLogger.GetInstance().FileWrite(ex);
			}
		}

		//物理デスクトップ
		private static readonly string PHYSICAL_DESKTOP = 
			FormatUtility.ToUpper(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

		//ファイルまたはフォルダ作成時
		private void OnCreated(object sender, FileSystemEventArgs e)
		{
			lock(_lockObject)
			{
				FileController.GetInstance().MainForm.TreeView.AddNode(e.FullPath);
				UpdateDesktopSubDir(e.FullPath);
				// The 50 ms wait happens while the lock is held, so the next queued event waits at
				// least that long.
				DateTimeUtility.WaitTime(50);
			}
		}

		//ファイルまたはフォルダ削除時
		private void OnDeleted(object sender, FileSystemEventArgs e)
		{
			lock(_lockObject)
			{
				FileController.GetInstance().MainForm.TreeView.DeleteNode(e.FullPath);
				// Only deletions pass the path to NavigateManager's RefreshNotExistsDirForms.
				// Creates and renames skip this step.
				NavigateManager.GetInstance().RefreshNotExistsDirForms(e.FullPath);
				UpdateDesktopSubDir(e.FullPath);
				DateTimeUtility.WaitTime(50);
			}
		}

		//ファイルまたはフォルダ名称変更時
		private void OnRenamed(object sender, RenamedEventArgs e)
		{
			lock(_lockObject)
			{
				FileController.GetInstance().MainForm.TreeView.RenameNode(e.OldFullPath, e.FullPath);
				UpdateDesktopSubDir(e.FullPath);
				DateTimeUtility.WaitTime(50);
			}
		}

		//物理デスクトップのサブディレクトリが更新されていたら、アドレスコンボをリフレッシュする
		private void UpdateDesktopSubDir(string path)
		{
			// Compares the upper-cased parent of the changed path with the desktop folder, which
			// is read once when the class loads. A match, such as a folder created directly on the
			// desktop, empties the address combo's items, while deeper changes leave it alone.
			string parentDir = FormatUtility.ToUpper(FileUtility.GetParentDir(path));
			if (PHYSICAL_DESKTOP == parentDir)
			{
				((MainForm)FileController.GetInstance().MainForm).cbAddress.Items.Clear();
			}
		}
	}
}
