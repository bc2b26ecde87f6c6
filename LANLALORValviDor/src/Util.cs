/*
 * Holds helpers shared across the file manager: a receiver that turns shell change notifications
 * into list-view update requests, a constants class with display strings, shell GUID paths,
 * resource names and per-user file paths, and a web downloader. WebDownloader fetches one URL on a
 * background thread into a save directory, naming the file from the Content-Disposition header or
 * the URL. It reports each chunk through OnDownloading with a DownloadEventArgs whose RequestAbort
 * a handler can set. An abort raises OnAbortDownload and skips OnFinishDownload; an exception is
 * logged and raises neither.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.VisualBasic.CompilerServices;
using System.Threading;
using System.Drawing;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
    /// <summary>
    /// The subscription is made in the constructor and never removed here, so the notifier's event
    /// keeps this receiver reachable for as long as the notifier lives.
    /// </summary>
    public class ShellNotifyReciever
    {
        private ShellNotifications _shellNotification;
        public ShellNotifyReciever(ShellNotifications shellNotification)
        {
            _shellNotification = shellNotification;
            _shellNotification.ShellNotify += new ShellNotifyHandler(ShellNotify);
        }
        /// <summary>
        /// シェル変更監視通知受け取りハンドラ
        /// </summary>
        /// <param name="notifyInfos"></param>
        private void ShellNotify(NotifyInfos notifyInfos)
        {
            // The notification kind is compared as a raw integer against two codes; every other
            // kind is ignored.
            int notify = (int)notifyInfos.Notification;

            if (notify == 8192 || notify == 4096)
            {
                // Paths that no longer exist when the notification arrives are skipped, so only
                // existing files or folders are registered with the singleton's ListViewObserver.
                if (LanlalorDirectory.ExistsFileOrDir(notifyInfos.Item1))
                {
                    FileController.GetInstance().ListViewObserver.RegistUpdateItem(notifyInfos.Item1);
                }
            }
        }
    }
    /// <summary>
    /// All members are constants or static; the nested GUID paths repeat the leading segments of
    /// GUID_CONTROLPANEL before their own segment.
    /// </summary>
    public class ViewConst
    {
        public const string STR_MYCOMPUTER = "マイ コンピュータ";
        public const string STR_DESKTOP = "デスクトップ";
        public const string STR_CONTROLPANEL = "コントロール パネル";
        public const string STR_MYDOCUMENTS = "マイ ドキュメント";
        public const string STR_MYNETWORK = "マイ ネットワーク";
        public const string STR_RECYCLE = "ごみ箱";

        public const string TYPE_SYSTEM = "システム フォルダ";
        public const string TYPE_DRIVE = "ローカル ディスク";
        public const string TYPE_DIR = "ファイル フォルダ";
        public const string TYPE_NETWORK = "ネットワーク ドライブ";

        public const string GUID_DESKTOP = "::{00021400-0000-0000-c000-000000000046}";
        public const string GUID_RECYCLE = "::{645FF040-5081-101B-9F08-00AA002F954E}";
        public const string GUID_MYCOMPUTER = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
        public const string GUID_CONTROLPANEL = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}";
        public const string GUID_MYNETWORK = "::{208D2C60-3AEA-1069-A2D7-08002B30309D}";
        public const string GUID_TASK = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\::{D6277990-4C6A-11CF-8D87-00AA0060F5BF}";
        public const string GUID_PRINTER = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\::{2227A280-3AEA-1069-A2DE-08002B30309D}";
        public const string GUID_NETWORK_CONNECT = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\::{7007ACC7-3202-11D1-AAD2-00805FC1270E}";
        public const string GUID_FOLDER_OPTION = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\::{6DFD7C5C-2451-11D3-A299-00C04F8EF6AF}";
        public const string GUID_MYDOCUMENTS = "::{450D8FBA-AD25-11D0-98A8-0800361B1103}";
        /// <summary>
        /// Binary units: SIZE_1MB = 1024 * 1024 and SIZE_1GB = 1024 * SIZE_1MB, held as long so
        /// byte counts beyond int range can be divided by them.
        /// </summary>
        public const long SIZE_1GB = 1073741824;
        public const long SIZE_1MB = 1048576;
        public const long SIZE_1KB = 1024;

        public const string IMG_NEW_WIN = "LANLALOR.ValviDor.Resources.Image.ToolBar.newWin24.png";
        public const string IMG_PREV = "LANLALOR.ValviDor.Resources.Image.ToolBar.prev.ico";
        public const string IMG_NEXT = "LANLALOR.ValviDor.Resources.Image.ToolBar.next.ico";
        public const string IMG_MOVE_PARENT = "LANLALOR.ValviDor.Resources.Image.ToolBar.moveParent.png";
        public const string IMG_VIEWCHANGE = "LANLALOR.ValviDor.Resources.Image.ToolBar.viewChange.png";
        public const string IMG_NEWFOLDER = "LANLALOR.ValviDor.Resources.Image.ToolBar.newFolder.png";
        public const string IMG_NEWFOLDER_EX = "LANLALOR.ValviDor.Resources.Image.ToolBar.newFolderEx.png";
        public const string IMG_RENAME = "LANLALOR.ValviDor.Resources.Image.ToolBar.rename.png";
        public const string ICO_SHAREFOLDER = "LANLALOR.ValviDor.Resources.Image.ToolBar.shareFolder.ico";
        public const string ICO_SEARCH = "LANLALOR.ValviDor.Resources.Image.ToolBar.search.ico";
        public const string IMG_SIZECHANGE = "LANLALOR.ValviDor.Resources.Image.ToolBar.sizeChange.png";
        public const string IMG_SETTING = "LANLALOR.ValviDor.Resources.Image.ToolBar.setting24.png";
        public const string IMG_CLOSEBTN = "LANLALOR.ValviDor.Resources.Image.closeButton.png";

        public const string IMG_CHARA_NORMAL = "LANLALOR.ValviDor.Resources.Image.chara.normal.gif";
        public const string IMG_CHARA_SLEEP = "LANLALOR.ValviDor.Resources.Image.chara.unactive.gif";
        public const string IMG_CHARA_COPY = "LANLALOR.ValviDor.Resources.Image.chara.copy.gif";
        public const string IMG_CHARA_MOVE = "LANLALOR.ValviDor.Resources.Image.chara.move.gif";
        public const string IMG_CHARA_KILL = "LANLALOR.ValviDor.Resources.Image.chara.delete.gif";
        public const string IMG_CHARA_SEARCH = "LANLALOR.ValviDor.Resources.Image.chara.seek.gif";
        public const string IMG_CHARA_COMPLETE = "LANLALOR.ValviDor.Resources.Image.chara.complete.gif";
        public const string IMG_CHARA_HELLO = "LANLALOR.ValviDor.Resources.Image.chara.hello.gif";
        public const string IMG_CHARA_ERROR = "LANLALOR.ValviDor.Resources.Image.chara.error.gif";


        public const int CSIDL_DRIVES = 0x11;
        public const int CSIDL_CONTROLS = 0x3;

        public const int CSIDL_NETWORK = 0x12;
        public const string SORT_ASC = " ▲";
        public const string SORT_DESC = " ▼";

        //ウィンドウメッセージ定数
        public const int WM_APPEND = 0x401; //アプリケーションコピーデータ
        public const int WM_RESTORE = 0x464; //アプリ復帰要求
        public const int SC_TASKTRAY = 0x100; //タスクトレイへの最小化

        /// <summary>
        /// Entries are upper-case with the leading dot, so an extension such as ".jpg" must be
        /// upper-cased to ".JPG" to match by plain string equality.
        /// </summary>
        public static string[] EXT_IMAGE = { ".BMP", ".EMF", ".GIF", ".JPEG", ".JPG", ".PNG", ".TIF", ".TIFF", ".WMF" };
        public static string[] EXT_CAN_THUMBNAIL = { ".BMP", ".EMF", ".GIF", ".JPEG", ".JPG", ".PNG", ".TIF", ".TIFF", ".WMF", ".AVI", ".MPG", ".MPEG", ".WMV", ".WMA" };
        public static string[] EXT_EXECUTE = { ".EXE", ".BAT", ".CMD" };
        /// <summary>
        /// Six width-by-height pairs in ascending order.
        /// </summary>
        public static readonly Size[] THUMBNAIL_SIZE = {
            new Size(60 , 50),
            new Size(80 , 70),
            new Size(100 , 90),
            new Size(120 , 100),
            new Size(160 , 140),
            new Size(180 , 160)
        };
        public const string LBL_AVAIL_MEMORY = "空きメモリ：";
        public const string LBL_USED_CPU = "CPU使用率:";

        /// <summary>
        /// Settings live in a per-user folder under the startup directory, e.g.
        /// "&lt;startup&gt;\&lt;user&gt;\ValviDor.config".
        /// </summary>
        public static readonly string FILE_SETTING = Application.StartupPath + @"\" + Environment.UserName + @"\ValviDor.config";
        /// <summary>
        /// Like FILE_SETTING, each of these sits in the per-user folder under the startup
        /// directory; the backup copies carry the "bak" prefix that BACKUP_PREFIX also holds.
        /// </summary>
        public static readonly string FILE_FAVORITE = Application.StartupPath + @"\" + Environment.UserName + @"\ValviDor.fav";
        public static readonly string FILE_BACKUP_FAVORITE = Application.StartupPath + @"\" + Environment.UserName + @"\bakValviDor.fav";
        public static string FILE_OPEN_REQUIRED = Application.StartupPath + @"\" + Environment.UserName + @"\OpenRequired.dat";
        public static readonly string FILE_GESTURE = Application.StartupPath + @"\" + Environment.UserName + @"\MouseGesture.xml";
        public static readonly string FILE_BACKUP_GESTURE = Application.StartupPath + @"\" + Environment.UserName + @"\bakMouseGesture.xml";
        /// <summary>
        /// The help file and resource DLL are looked up directly in the startup directory, shared
        /// by all users.
        /// </summary>
        public static string FILE_HELP = Application.StartupPath + @"\" + "ValviDorヘルプ.chm";
        public static string DLL_RESOURCE = Application.StartupPath + @"\" + "LANLALOR.ValviDor.Resources.dll";

        public static string ICO_APP = "LANLALOR.ValviDor.App.ico";
        public static string IMG_BACKGROUND = "LANLALOR.ValviDor.Resources.Image.Background.jpg";
        public const string BACKUP_PREFIX = "bak";

        /// <summary>
        /// Replaces each known GUID segment with its display name through chained Replace calls; a
        /// null argument throws. GUID_CONTROLPANEL begins with GUID_MYCOMPUTER, so it is replaced
        /// first; otherwise its first segment would be renamed and the full control panel path
        /// would no longer match. Paths nested under the control panel, such as GUID_PRINTER,
        /// become STR_CONTROLPANEL followed by their remaining \::{...} segment, since they have no
        /// entry of their own.
        /// </summary>
        public static string GetDisplayName(string guid)
        {
            return guid.Replace(ViewConst.GUID_DESKTOP, ViewConst.STR_DESKTOP).Replace(ViewConst.GUID_RECYCLE, ViewConst.STR_RECYCLE)
                .Replace(ViewConst.GUID_CONTROLPANEL, ViewConst.STR_CONTROLPANEL).Replace(ViewConst.GUID_MYCOMPUTER, ViewConst.STR_MYCOMPUTER)
                .Replace(ViewConst.GUID_MYNETWORK, ViewConst.STR_MYNETWORK).Replace(ViewConst.GUID_MYDOCUMENTS, ViewConst.STR_MYDOCUMENTS);
        }

        private ViewConst()
        {
        }
    }

    /// <summary>
    /// ダウンロードイベント引数クラス
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        private string _filePath;
        private int _progress;
        /// <summary>
        /// A new DownloadEventArgs is created per chunk, so a handler's setting affects only the
        /// check right after that chunk's OnDownloading call.
        /// </summary>
        private bool _requestAbort = false;

        /// <summary>
        /// ダウンロードファイルパスプロパティ
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// ダウンロード進捗プロパティ
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        /// <summary>
        /// 中止リクエストフラグ
        /// </summary>
        public bool RequestAbort
        {
            get { return _requestAbort; }
            set { _requestAbort = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DownloadEventArgs(string filePath, int progress)
        {
            // Progress is a whole percentage; WebDownloader passes bytes so far over content
            // length, times 100.
            FilePath = filePath;
            Progress = progress;
        }
    }
    /// <summary>
    /// ウェブファイルダウンロードクラス
    /// </summary>
    public class WebDownloader
    {
        /// <summary>
        /// Checked after every chunk alongside the per-chunk flag on the event arguments.
        /// </summary>
        private bool _requestAbort = false;
        private string _downloadUrl;
        /// <summary>
        /// Stays empty until the response arrives and the save name is chosen; it keeps that path
        /// even if the download is later aborted or fails while writing.
        /// </summary>
        private string _downloadFilePath = string.Empty;
        private string _saveDir;

        /// <summary>
        /// ダウンロード中イベント
        /// </summary>
        public event DownloadEventHandler OnDownloading;

        /// <summary>
        /// ダウンロード中止イベント
        /// </summary>
        public event DownloadEventHandler OnAbortDownload;

        /// <summary>
        /// ダウンロード終了イベント
        /// </summary>
        public event EventHandler OnFinishDownload;

        #region "プロパティ"

        /// <summary>
        /// 中止フラグ
        /// </summary>
        public bool RequestAbort
        {
            get { return _requestAbort; }
            set { _requestAbort = value; }
        }

        /// <summary>
        /// ダウンロードファイルパス
        /// </summary>
        public string DownloadFilePath
        {
            get { return _downloadFilePath; }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="downloadUrl">ダウンロードURL</param>
        /// <param name="saveDir">保存先ディレクトリ</param>
        public WebDownloader(string downloadUrl, string saveDir)
        {
            _downloadUrl = downloadUrl;
            _saveDir = saveDir;
        }

        /// <summary>
        /// ダウンロード開始
        /// </summary>
        public void StartDownload()
        {
            // Each call starts a new background thread, so the download does not keep the process
            // alive at exit; all three events are raised on that thread, so UI handlers must
            // marshal to the UI thread themselves.
            Thread thread = new Thread(new ThreadStart(ProcessDownload));
            thread.IsBackground = true;
            thread.Name = "ProcessDownload";
            thread.ApartmentState = ApartmentState.STA;
            thread.Priority = ThreadPriority.BelowNormal;
            thread.Start();
        }

        private void ProcessDownload()
        {
            WebResponse response = null;

            try
            {
                Uri uri = new Uri(_downloadUrl);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Referer = Path.GetDirectoryName(uri.AbsoluteUri);
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
                response = request.GetResponse();
                Stream restoreStream = response.GetResponseStream();
                // The name from CreateFileName is joined to _saveDir and published through
                // DownloadFilePath before any bytes are written.
                string saveFile = Path.Combine(_saveDir, CreateFileName(response));
                _downloadFilePath = saveFile;

                // FileMode.Create replaces an existing file of the same name; the using block
                // closes the file on every exit, including an abort's return.
                using (FileStream writeStream = new FileStream(saveFile, FileMode.Create, FileAccess.Write))
                {
                    // Reads in 40 KB (40960-byte) chunks; a Read returning 0 marks the end of the
                    // body.
                    byte[] readBuffer = new byte[40 * 1024];
                    int bytesRead;
                    int count = 0;
                    int total = 0;
                    while ((bytesRead = restoreStream.Read(readBuffer, 0, readBuffer.Length)) > 0)
                    {
                        writeStream.Write(readBuffer, 0, bytesRead);
                        total += bytesRead;

                        // Progress is cumulative bytes over the declared length: if two reads
                        // return full chunks (81920 bytes) of a 204800-byte body, 81920 / 204800 =
                        // 0.4, reported as 40.
                        double progress = (double)total / (double)response.ContentLength;
                        DownloadEventArgs ea = new DownloadEventArgs(saveFile, (int)(progress * 100));

                        if (OnDownloading != null)
                        {
                            OnDownloading(this, ea);
                        }
                        // Either the handler's flag on this chunk's args or the downloader's own
                        // flag aborts; returning here skips OnFinishDownload, and bytes already
                        // written stay in the file.
                        if (ea.RequestAbort || RequestAbort)
                        {
                            if (OnAbortDownload != null)
                            {
                                OnAbortDownload(this, ea);
                            }
                            return;
                        }
                        if (count % 5 == 0)
                        {
                            DateTimeUtility.WaitTime(30);
                        }
                    }
                }
                // Raised only after the whole body was read with no abort or exception.
                if (OnFinishDownload != null)
                {
                    OnFinishDownload(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                // Errors from the request, the response or file writing are logged and swallowed,
                // so neither OnFinishDownload nor OnAbortDownload fires and the caller sees no
                // exception.
                LanlalorLogger.GetInstance().FileWrite("WebDownloader:ProcessDownloadでエラー発生", e);
            }
            finally
            {
                // Runs on success, abort and error alike, releasing the response once any was
                // received.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// レスポンスヘッダ情報からファイル名取得
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private string CreateFileName(WebResponse response)
        {
            string fileName = string.Empty;
            if (response.Headers["Content-Disposition"] != null)
            {
                string content = response.Headers["Content-Disposition"];
                // Splitting on ';' and '=' turns "attachment; filename=a.zip" into { "attachment",
                // " filename", "a.zip" }, so index 2 holds the name; spaces and quotes around it are
                // trimmed.
                string[] param = content.Split(new char[] { ';', '=' });
                if (param.Length > 2)
                {
                    // Path.GetFileName keeps only the last path segment of the header value.
                    fileName = Path.GetFileName(param[2].Trim(' ', '"'));
                }
            }
            // With no header, or no value after the second separator, the name falls back to the
            // last segment of the final response URI's path, e.g. "/files/a.zip" gives "a.zip".
            if (fileName.Length == 0)
            {
                string file = Path.GetFileName(response.ResponseUri.AbsolutePath);
                fileName = file;
            }
            return fileName;
        }
    }
}
