/*
 * Tracks web downloads started from drops or URLs so the user can cancel them from a menu. The one
 * static instance keeps a list of WebDownloader objects: each is added when started and removed
 * when it raises its finish or abort event. Progress and aborts are written to the status bar. The
 * abort menu only asks a downloader to stop by setting its RequestAbort flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ダウンロード管理クラス
	/// </summary>
	public class WebDownloadManager
	{
		#region シングルトン

		/// <summary>
		/// インスタンス
		/// </summary>
		private static WebDownloadManager _instance = new WebDownloadManager();

		private WebDownloadManager()
		{
		}

		/// <summary>
		/// The instance is created when the type is first used, so every caller shares one
		/// downloader list.
		/// </summary>
		public static WebDownloadManager GetInstance()
		{
			return _instance;
		}

		#endregion

		/// <summary>
		/// ダウンローダ
		/// </summary>
		private ArrayList _downloaderList = new ArrayList();

		/// <summary>
		/// 中止メニューを作成します。
		/// </summary>
		/// <returns></returns>
		public ContextMenu CreateAbortContextMenu()
		{
			ContextMenu cm = new ContextMenu();
			// Only downloaders whose DownloadFilePath is non-empty get an entry; Tag carries the
			// downloader to the click handler.
			foreach(WebDownloader downloader in _downloaderList)
			{
				// ダウンロードファイルパスが存在する場合
				if (downloader.DownloadFilePath != string.Empty)
				{
					string fileName = Path.GetFileName(
						downloader.DownloadFilePath);

					LanlalorImageMenuItem miAbort = new LanlalorImageMenuItem();
					miAbort.Text = fileName + "のダウンロードを中止する";
					miAbort.Tag = downloader;
					miAbort.Click += new EventHandler(AbortMenuItem_Click);
					
					// メニューアイテム挿入
					cm.MenuItems.Add(miAbort);
				}
			}

			return cm;
		}

		/// <summary>
		/// 中止メニューが押下されたので、実行中の処理に対しリクエストを投げる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AbortMenuItem_Click(object sender, EventArgs e)
		{
			LanlalorImageMenuItem selMenuItem = (LanlalorImageMenuItem)sender;
			WebDownloader selDownloader = (WebDownloader)selMenuItem.Tag;
			// This only raises the flag; the downloader leaves the list when it raises its abort
			// event.
			selDownloader.RequestAbort = true;
		}


		/// <summary>
		/// ダウンロードを開始します。
		/// </summary>
		/// <param name="e"></param>
		/// <param name="downloadDir"></param>
		public void StartDownload(DragEventArgs e,string downloadDir)
		{
			// ドロップされたURLを取得する
			string url = WebUtility.GetWebShortCutUrl(e);
			
			// The URL is extracted from the drag data before the shared overload runs.
			StartDownload(downloadDir,url);
		}

		/// <summary>
		/// ダウンロードを開始します。
		/// </summary>
		/// <param name="downloadDir">ダウンロードディレクトリ</param>
		/// <param name="url">URL</param>
		public void StartDownload(string downloadDir,string url)
		{
			WebDownloader dl = new WebDownloader(url,downloadDir);
			// Handlers are attached and the downloader listed before it starts, so no early event
			// finds it missing.
			dl.OnDownloading += new DownloadEventHandler(downloader_OnDownloading);
			dl.OnAbortDownload += new DownloadEventHandler(downloader_OnAbortDownload);
			dl.OnFinishDownload += new EventHandler(downloader_OnFinishDownload);
			_downloaderList.Add(dl);
			dl.StartDownload();
		}

		/// <summary>
		/// ダウンロード中イベント受付
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void downloader_OnDownloading(object sender, DownloadEventArgs e)
		{
			// The status line shows the file name and percentage, e.g. "file.zip" at 42.
			MainViewHelper.SetStatusText(
				Path.GetFileName(e.FilePath) +
				"をダウンロード中...　" +
				e.Progress + "%完了"
				);
		}

		/// <summary>
		/// ダウンロード中止イベント受付
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void downloader_OnAbortDownload(object sender, DownloadEventArgs e)
		{
			MainViewHelper.SetStatusText(Path.GetFileName(e.FilePath) + 
				"のダウンロードを中止しました。");

			// 実行コレクションから削除
			_downloaderList.Remove(sender);
		}

		/// <summary>
		/// ダウンロード終了イベント受付
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void downloader_OnFinishDownload(object sender, EventArgs e)
		{
			// 実行コレクションから削除
			_downloaderList.Remove(sender);
		}
	}
}
