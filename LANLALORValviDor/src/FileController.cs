/*
 * Single per-process hub that joins the main form, the helper forms and the services. Initialize
 * builds the history holders, the tree synchronizer, the custom context and gesture services and
 * the list view observer, then starts the command form timer. MainForm and CommandForm must
 * therefore be set before Initialize runs. StopService stops and saves what Initialize started.
 * SettingLoad and SettingSave move Setting to and from ViewConst.FILE_SETTING. Other methods
 * validate file tasks and queue them, or build a context menu that mixes ValviDor's own items with
 * the shell's and runs the chosen command.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;
using LANLALOR.ExplorerControls;
using static LANLALOR.ExplorerControls.ShellDll;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// Singleton of the connector between view class and parts.
	/// </summary>
	public partial class FileController
	{
		//========================================================================
		// Member Variable
		//========================================================================
		/// <summary>このプロセスで1つのインスタンスとするため静的にします。</summary>
		private static FileController _controller = new FileController();
		/// <summary>メインフォームインスタンスを保持しています。</summary>
		private MainForm _mainForm = null;
		/// <summary>ドラッグイメージ画像用のフォームです。</summary>
		private DragImageForm _dragImageForm = null;
		/// <summary>キャラ画像用のフォームです。</summary>
		private ValviDor.CharaForm _charaForm = null;
		/// <summary> ドラッグ操作が開始された時のパスです。</summary>
		private string _dragStartPath = string.Empty;
		/// <summary>現在動いている全てのサービスを管理します。</summary>
		private ServiceManager _serviceMgr = null;
		/// <summary>シェルのコンテキストメニュー管理インスタンスです。</summary>
		private IContextMenu2 _contextMenu2 = null;

		/// <summary>サムネイルビューで必要となるドラッグイベント。</summary>
		private DragEventArgs _dragEventArgs = null;
		/// <summary>ドラッグドロップ中のデータ管理クラス。</summary>
		private DragDropData _dragDropData = new DragDropData();
		/// <summary> ドラック操作が開始された時のボタンです。</summary>
		private MouseButtons _dragButton = MouseButtons.Left;
		/// <summary>アプライケーション設定。</summary>
		private Setting _setting = null;
		/// <summary>シェルコンテキストメニューカスタマイズサービスインスタンス。</summary>
		private CustomContextService _customContextSvc = null;
		/// <summary>ジェスチャーサービスインスタンス。</summary>
		private GestureService _gestureSvc = null;
		/// <summary>ファイルのリネームの履歴を保存するホルダーです。</summary>
		private RenameHistoryHolder _renameHistoryHolder = null;
		/// <summary>ユーザアクションによるリストビューの変更を監視索します。</summary>
		private ListViewFormUpdateObserver _listViewObserver = null;

		/// <summary>コマンドフォーム。</summary>
		private CommandForm _commandForm = null;
		/// <summary>ツリービューの同期オブザーバです。</summary>
		private TreeViewSynchronizer _treeViewSynchronizer = null;

		//========================================================================
		// Private Constructor
		//========================================================================
		/// <summary>
		/// Singleton class.
		/// </summary>
		private FileController()
		{
		}

		//========================================================================
		// Public Method
		//========================================================================
		#region Initialize
		/// <summary>
		/// プログラム起動時の動作を行います。
		/// </summary>
		public void Initialize()
		{
			// ServiceManager comes first, because later calls and StopService reach
			// FileTaskService and FileContentsService through it.
			this._serviceMgr = ServiceManager.GetInstance();
			this._serviceMgr.ApplicationName = Application.ProductName;
			this._dragImageForm = new DragImageForm();

			this._moveHistoryHolder = new MoveHistoryHolder();
			this._renameHistoryHolder = new RenameHistoryHolder();

			// The synchronizer receives _mainForm as it is now, so MainForm must be assigned
			// before Initialize.
			this._treeViewSynchronizer = new TreeViewSynchronizer(this._mainForm);
			this._treeViewSynchronizer.StartObserve();

			// Both services load their saved data right after creation; StopService writes it
			// back.
			this.CustomContextSvc = new CustomContextService();
			this.CustomContextSvc.Read();
			this.GestureSvc = new GestureService(); 
			this.GestureSvc.Read();

			this.ListViewObserver = new ListViewFormUpdateObserver();
			this.ListViewObserver.StartObserve();

			// _commandForm is dereferenced here, so CommandForm must already be set or this line
			// throws.
			this._commandForm.timer.Enabled = true;
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// Get this class instance.
		/// </summary>
		/// <returns></returns>
		public static FileController GetInstance()
		{
			return _controller;
		}
		#endregion

		#region StopService
		/// <summary>
		/// プログラム終了時の動作を行います。
		/// </summary>
		public void StopService()
		{
            // The file task service stops first. Gesture data is written before the service is
            // disposed, because Write needs the live service.
            this._serviceMgr.FileTaskService.Stop();
			this._treeViewSynchronizer.StopObserve();
			this.CustomContextSvc.Write();
			this.GestureSvc.Write();
			this.GestureSvc.Dispose();
			this.ListViewObserver.StopObserve();
		}
		#endregion

		#region GetFileText1Kb
		/// <summary>
		/// param1 で指定したファイルの内容を、1Kb返却します。
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public string GetFileText1Kb(string filePath)
		{
			// Delegates to the content service; nothing is read here.
			return this._serviceMgr.FileContentsService.GetFileText1Kb(filePath);
		}
		#endregion

		#region CreateNewFolder
		/// <summary>
		/// 新規フォルダを作成します。
		/// </summary>
		/// <returns></returns>
		public string CreateNewFolder(string parentDir)
		{
			// A desktop path is mapped to FileUtility.DESKTOP before the folder is created.
			string dir = this.GetCreateFolderPath(parentDir);
			return this._serviceMgr.FileContentsService.CreateNewFolder(dir);
		}
		#endregion

		#region CreateNewFile
		/// <summary>
		/// 新規ファイルを作成します。
		/// </summary>
		/// <returns></returns>
		public FileInfo CreateNewFile(string createDir, string baseName, string ext)
		{
			string dir = this.GetCreateFolderPath(createDir);
			// The base name is prefixed with "新規", so baseName "Text" is created as "新規Text" plus
			// the extension.
			return this._serviceMgr.FileContentsService.CreateNewFile(dir, "新規" + baseName, ext);
		}

		/// <summary>
		/// 新規ファイルを作成します。
		/// </summary>
		/// <returns></returns>
		public FileInfo CreateNewFile(string createDir, string baseName, string ext, string templateFilePath)
		{
			string dir = this.GetCreateFolderPath(createDir);
			return this._serviceMgr.FileContentsService.CreateNewFile(dir, "新規" + baseName, ext, templateFilePath);
		}
		
		/// <summary>
		/// 作成時に使用するパスを取得します。
		/// </summary>
		/// <param name="dir"></param>
		/// <returns></returns>
		public string GetCreateFolderPath(string dir)
		{
			// Any directory that FileUtility.IsDesktop recognises collapses to the single DESKTOP
			// constant; every other path is returned unchanged.
			if (FileUtility.IsDesktop(dir))
			{
				return FileUtility.DESKTOP;
			}

			return dir;
		}
		#endregion CreateNewFile

		#region Rename
		/// <summary>
		/// ファイル名を変更し、リネーム履歴に追加します。
		/// </summary>
		/// <param name="source"></param>
		/// <param name="dest"></param>
		/// <returns></returns>
		public string Rename(string source, string dest)
		{
			// The history records the path that LanlalorFile.Rename returns, not the requested
			// dest.
			string destFilePath = LanlalorFile.Rename(source, dest);
			this._renameHistoryHolder.AddHistory(source, destFilePath);
			return destFilePath;
		}
		#endregion

		#region SettingLoad
		/// <summary>
		/// 設定ファイルを読み込みます。
		/// </summary>
		/// <returns></returns>
		public void SettingLoad()
		{
			// A folder named after the Windows user is created under the startup folder if it is
			// missing.
			string userDataPath = Path.Combine(Application.StartupPath, Environment.UserName);
			if (!LanlalorDirectory.ExistsDir(userDataPath))
			{
				LanlalorDirectory.Create(userDataPath);
			}

			// A missing setting file is not an error: defaults are used and nothing is shown.
			if (!LanlalorDirectory.ExistsFile(ViewConst.FILE_SETTING))
			{
				this._setting = new Setting();
				return;
			}

		    // If reading fails, the user sees an error and the exception is logged.
		    try
		    {
                LanlalorSerializer serializer = new LanlalorSerializer(typeof(Setting));
                this._setting = (Setting)serializer.Deserialize(ViewConst.FILE_SETTING);
		    }
            catch (Exception e)
            {
                MsgBoxManager.ShowError(Application.ProductName, "設定ファイル読込中にエラーが発生しました。\n設定ファイルを手動で誤った編集をしてしまった可能性があります。");
                LanlalorLogger.GetInstance().FileWrite("設定ファイル読込エラー", e);
            }
		    finally
		    {
                // The finally block guarantees that _setting is never null after SettingLoad,
                // whether deserialization threw or returned null.
                if (this._setting == null)
                {
                    this._setting = new Setting();
                }
            }
		}
		#endregion

		#region SettingSave
		/// <summary>
		/// 設定ファイルを書き込みます。
		/// </summary>
		public void SettingSave()
		{
			// コンボボックスのフィルタ内容を保存
			this._setting.FilterList.Clear();
			// The saved filter list is rebuilt from the combo box items, in combo box order.
			foreach (object obj in this._mainForm.cbFilter.Items)
			{
				this._setting.FilterList.Add(obj.ToString());
			}

			// メインフォーム最後の位置情報を保存
			if (this._mainForm.WindowState != FormWindowState.Minimized)
			{
				// Bounds are taken only from a window that is not minimized.
				this._setting.LastMainWindowLocation = this._mainForm.Location;
				this._setting.LastParentWindowState = this._mainForm.WindowState;
				this._setting.LastMainWindowSize = this._mainForm.Size;
			}
			else
			{
				// A minimized window is saved as Normal at (0,0) with size 800x600 instead.
				this._setting.LastMainWindowLocation = new Point(0, 0);
				this._setting.LastParentWindowState = FormWindowState.Normal;
				this._setting.LastMainWindowSize = new Size(800, 600);
			}

			// TabPageを走査して表示内容を取得
			ListViewForm form;
			// The address list is rebuilt from scratch, one entry per directory tab, in tab order.
			this._setting.LastOpenAddressList.Clear();
			foreach (TabPage page in this._mainForm.tabCtrlWindows.TabPages)
			{
				// Each tab page's Tag holds its ListViewForm.
				form = (ListViewForm)page.Tag;
				// １項目目はディレクトリリストビューのときだけ指定可能
				if (form.listView.ContentsType == ListViewContentsTypeEnum.Directory)
				{
					// Entry format: path|view type as int|navigate locked|folder locked|lock
					// path|order column|descending. For example, "C:\Work|1|False|False||2|True";
					// the booleans are written by bool.ToString as True or False.
					StringBuilder sb = new StringBuilder();
					// 内容を履歴再構築用のデータに変換
					if (form.IsRestore)
					{
						// A tab that is still restoring saves the path it is restoring to, not its
						// current SelectDirPath.
						sb.Append(form.RestorePath);
					}
					else
					{
						sb.Append(form.listView.SelectDirPath);
					}
					sb.Append("|");
					sb.Append(((int)form.ViewType).ToString());
					sb.Append("|");
					sb.Append(form.NavigateLocked.ToString());
					sb.Append("|");
					sb.Append(form.FolderLocked.ToString());
					sb.Append("|");
					sb.Append(form.FolderLockPath);
					sb.Append("|");
					sb.Append(form.listView.OrderColumn.ToString());
					sb.Append("|");
					sb.Append((form.listView.SortOrder == SortOrder.Descending).ToString());

					// Entries are appended to the list cleared before the loop.
					this._setting.LastOpenAddressList.Add(sb.ToString());
				}
			}

			// パネルの内容を保存
			PanelManager.GetInstance().SaveLayout(this._setting.TabPanelLayout);
			// The overwrite-confirm choice is read from the static FileTask flag at save time.
			this._setting.ConfirmOverwrite = FileTask.IsOverWriteConfirm;

			// 設定ファイル保存
            try
            {
                // Any exception while writing is caught and ignored, so SettingSave does not throw
                // from this step.
                LanlalorSerializer serializer = new LanlalorSerializer(typeof(Setting));
                serializer.Serialize(ViewConst.FILE_SETTING, this._setting);
            }
            catch
            {
            }
		}
		#endregion

		#region AddFileTask
		/// <summary>
		/// ファイルタスクを追加します。
		/// </summary>
		/// <param name="source"></param>
		/// <param name="dest"></param>
		/// <param name="cmdType"></param>
		/// <param name="overWriteType"></param>
		public FileTaskValidResult AddFileTask(string source, string dest, LanlalorFileCommandTypeEnum cmdType, OverWriteTypeEnum overWriteType)
		{
			// The caller's overwrite type is used as given.
			FileTask task = new FileTask(source, dest, cmdType, overWriteType);
			return this.AddFileTask(task);
		}

		/// <summary>
		/// ファイルタスクを追加します。
		/// </summary>
		/// <param name="source"></param>
		/// <param name="dest"></param>
		/// <param name="cmdType"></param>
		public FileTaskValidResult AddFileTask(string source, string dest, LanlalorFileCommandTypeEnum cmdType)
		{
			// The overwrite type comes from Setting.DefaultOverWriteType, so SettingLoad must have
			// run first.
			FileTask task = new FileTask(source, dest, cmdType);
			task.OverWriteType = this._setting.DefaultOverWriteType;

			return this.AddFileTask(task);
		}

		/// <summary>
		/// ファイルタスクを追加します。
		/// </summary>
		/// <param name="fileTask"></param>
		public FileTaskValidResult AddFileTask(FileTask fileTask)
		{
			try
			{
				FileTaskPanel panel = PanelManager.GetInstance().FileTaskPanel;

				// The same-drive-move confirmation flag is copied in before validation, because
				// ValidateFileTask runs after it.
				fileTask.ConfirmSameDriveMove = this._setting.ConfirmSameDriveMove;
				FileTaskValidResult validResult = fileTask.ValidateFileTask();

				// A valid, unfinished task is shown in the task list and queued in the service. A
				// task already complete is only listed as a finished shell operation. An invalid
				// task is neither listed nor queued; its result is just returned.
				if (!validResult.IsTaskComplete && 
					validResult.ValidSuccess)
				{
					// ファイルタスクタブをアクティブにする
					if (this._setting.EnabledFileTaskTabActive)
					{
						MainViewHelper.ActivateFileTaskTab();
					}

					panel.fileTaskListView.AddItem(fileTask);
					this._serviceMgr.FileTaskService.Add(fileTask);
				}
				else if (validResult.IsTaskComplete)
				{
					//「タスクは完了しているが、シェルのエラー処理を通して操作対象にした追加」
					if (this._setting.EnabledFileTaskTabActive)
					{
						MainViewHelper.ActivateFileTaskTab();
					}

					panel.fileTaskListView.AddCompleteShellOperationItem(fileTask);
				}
				return validResult;
			}
			catch (Exception e)
			{
				// Any exception becomes a warning box plus a fresh result with IsError set, so
				// callers always get a result back.
				MsgBoxManager.ShowWarning(Application.ProductName, e.Message);
				FileTaskValidResult result = new FileTaskValidResult();
				result.IsError = true;
				return result; 
			}
		}

		/// <summary>
		/// ファイルタスクを削除します。
		/// </summary>
		/// <param name="fileTask"></param>
		public bool RemoveFileTask(FileTask fileTask)
		{
			// Returns whatever the service reports for the removal.
			bool result = this._serviceMgr.FileTaskService.Remove(fileTask);
			return result;
		}
		#endregion

		#region GetExplorerContextMenu
		/// <summary>
		/// コンテキストメニューを取得します。
		/// </summary>
		/// <param name="folderItem"></param>
		/// <param name="parentItem"></param>
		/// <param name="hWnd"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public bool GetExplorerContextMenu(CShItem folderItem, [System.Runtime.InteropServices.Optional] CShItem parentItem, IntPtr hWnd, int x, int y)
		{
			// Wraps the single item so both overloads share one path.
			CShItem[] items = new CShItem[]{ folderItem };
			return this.GetExplorerContextMenu(items, parentItem, hWnd, x, y);
		}

		/// <summary>
		/// エクスプローラのコンテキストメニューを表示し、選ばれたコマンドを実行します。
		/// </summary>
		/// <param name="items">対象のアイテム（同じフォルダのもの）</param>
		/// <param name="parentItem">アイテムのあるフォルダ。nullなら先頭アイテムの親</param>
		/// <param name="hWnd">メニューのメッセージを受けるウィンドウ</param>
		/// <param name="x">スクリーン座標</param>
		/// <param name="y">スクリーン座標</param>
		/// <returns>シェルがメニューを返さなければfalse</returns>
		public bool GetExplorerContextMenu(CShItem[] items, CShItem parentItem, IntPtr hWnd, int x, int y)
		{
			// ValviDor's own items come first; the shell's items follow them in the same menu.
			ContextMenu cm = new ContextMenu();
			// ValviDor's own items are added first, so the shell items can be placed after them.
			ShellMenuHelper.CreateOwnerContextMenu(cm, items);
			// The folder that holds the items gives the menu for their last item IDs.
			CShItem parent = (parentItem != null) ? parentItem : items[0].Parent;
			// The desktop has no folder above it.
			IShellFolder folder = (parent != null) ? parent.IShellFolder : null;
			// With no folder, only ValviDor's items are shown and the method returns false.
			if (folder == null)
			{
				return this.ShowOwnerContextMenu(cm, hWnd, x, y);
			}
			// Each item contributes its last item ID, relative to the one parent folder; the items
			// must all share that folder.
			IntPtr[] pidls = new IntPtr[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				pidls[i] = items[i].GetLastItemId();
			}
			Guid iid = typeof(IContextMenu2).GUID;
			int reserved;
			IUnknown menuObject = null;
			// A non-zero result or a null object falls back to the own-items menu.
			int result = folder.GetUIObjectOf(hWnd, pidls.Length, pidls, ref iid, out reserved, ref menuObject);
			// The folder is released as soon as the menu object has been requested.
			Marshal.ReleaseComObject(folder);
			if (result != 0 || menuObject == null)
			{
				return this.ShowOwnerContextMenu(cm, hWnd, x, y);
			}

			// While the menu is open, the tree and the list hand the messages of its sub-menus to
			// ContextMenu2.
			this._contextMenu2 = (IContextMenu2)menuObject;
			IntPtr hMenu = cm.Handle;
			try
			{
				// Shell items go in after the existing items and get command IDs from 1 to 0x7FFF,
				// with the CMF_EXPLORE flag.
				this._contextMenu2.QueryContextMenu(hMenu, (uint)cm.MenuItems.Count, 1, 0x7FFF, CMF_EXPLORE);
				// TPM_RETURNCMD makes TrackPopupMenuEx return the chosen ID instead of posting it;
				// a cancelled menu returns 0.
				int command = TrackPopupMenuEx(hMenu, TPM_RETURNCMD, x, y, hWnd, IntPtr.Zero);
				// A chosen own item is clicked here, and command is set to 0 so the shell gets
				// nothing to run.
				foreach (MenuItem item in cm.MenuItems)
				{
					// ValviDor's own items answer with their own IDs.
					if (item is ShellMenuItem && ((ShellMenuItem)item).MenuId == command)
					{
						item.PerformClick();
						command = 0;
						break;
					}
				}
				// For example, ID 5 becomes verb offset 4, since the first shell ID given to
				// QueryContextMenu was 1.
				if (command > 0)
				{
					// The verb is the command's offset from the first ID given to QueryContextMenu.
					CMINVOKECOMMANDINFO info = new CMINVOKECOMMANDINFO();
					info.cbSize = Marshal.SizeOf(typeof(CMINVOKECOMMANDINFO));
					info.hwnd = hWnd;
					info.lpVerb = new IntPtr(command - 1);
					info.nShow = SW_SHOWNORMAL;
					// The struct is copied into unmanaged memory for InvokeCommand and freed right
					// after the call.
					IntPtr pInfo = Marshal.AllocHGlobal(info.cbSize);
					Marshal.StructureToPtr(info, pInfo, false);
					this._contextMenu2.InvokeCommand(pInfo);
					Marshal.FreeHGlobal(pInfo);
				}
			}
			finally
			{
				// The finally block disposes the menu and clears ContextMenu2 even if a step
				// throws, so the field is non-null only while the menu is open.
				cm.Dispose();
				Marshal.ReleaseComObject(this._contextMenu2);
				this._contextMenu2 = null;
			}
			// Returns true once the shell menu has been shown, even if the user chose nothing.
			return true;
		}

		/// <summary>
		/// シェルがメニューを返さない時、ValviDorの項目だけのメニューを表示します。
		/// </summary>
		private bool ShowOwnerContextMenu(ContextMenu cm, IntPtr hWnd, int x, int y)
		{
			// hWnd must belong to a Windows Forms control, and x and y are screen points converted
			// to its client area. Returns false to report that no shell menu was available.
			Control owner = Control.FromHandle(hWnd);
			cm.Show(owner, owner.PointToClient(new Point(x, y)));
			return false;
		}

		/// <summary>
		/// Standard Win32 values: explore-mode menu flag, return-command flag, and show-normal.
		/// </summary>
		private const uint CMF_EXPLORE = 0x4;
		private const uint TPM_RETURNCMD = 0x100;
		private const int SW_SHOWNORMAL = 1;

		/// <summary>
		/// The field order must match the native CMINVOKECOMMANDINFO layout, because the struct is
		/// marshalled byte for byte; cbSize is filled from Marshal.SizeOf.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct CMINVOKECOMMANDINFO
		{
			public int cbSize;
			public int fMask;
			public IntPtr hwnd;
			public IntPtr lpVerb;
			public IntPtr lpParameters;
			public IntPtr lpDirectory;
			public int nShow;
			public int dwHotKey;
			public IntPtr hIcon;
		}

		[DllImport("user32.dll")]
		private static extern int TrackPopupMenuEx(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hWnd, IntPtr lptpm);
		#endregion

		//========================================================================
		// Public Property
		//========================================================================

		/// <summary>
		/// メインフォームを取得、設定します。
		/// </summary>
		public MainForm MainForm
		{
			get { return _mainForm; }
			set { _mainForm = value; }
		}

		/// <summary>
		/// ドラッグ中のイメージ画像用のフォームを取得、設定します。
		/// </summary>
		public DragImageForm DragImageForm
		{
			get { return _dragImageForm; }
			set { _dragImageForm = value; }
		}

		/// <summary>
		/// キャラ画像のフォームを取得、設定します。
		/// </summary>
		public CharaForm CharaForm
		{
			get { return _charaForm; }
			set { _charaForm = value; }
		}

		/// <summary>
		/// シェルのコンテキストメニュー管理インスタンスを取得、設定します。
		/// </summary>
		public IContextMenu2 ContextMenu2
		{
			// GetExplorerContextMenu sets this while its menu is open and sets it back to null
			// afterwards.
			get { return _contextMenu2; }
			set { _contextMenu2 = value; }
		}

		/// <summary>
		/// ドラッグ操作が開始された時のパスを取得、設定します。
		/// </summary>
		public string DragStartPath
		{
			get { return _dragStartPath; }
			set { _dragStartPath = value; }
		}

		/// <summary>
		/// ドラッグイベントを取得、設定します。
		/// </summary>
		public DragEventArgs DragEventArgs
		{
			get { return _dragEventArgs; }
			set { _dragEventArgs = value; }
		}

		/// <summary>
		/// ドラッグ操作が開始された時のボタンを取得、設定します。
		/// </summary>
		public MouseButtons DragButton
		{
			get { return _dragButton; }
			set { _dragButton = value; }
		}

		/// <summary>
		/// 起動時に読み込んだ移動履歴データを取得、設定します。
		/// </summary>
		private MoveHistoryHolder _moveHistoryHolder;
		/// <summary>
		/// Assigned in Initialize; null before that.
		/// </summary>
		public MoveHistoryHolder MoveHistoryHolder
		{
			get { return _moveHistoryHolder; }
			set { _moveHistoryHolder = value; }
		}

		/// <summary>
		/// ファイルのリネームの履歴を保存するホルダーを取得、設定します。
		/// </summary>
		public RenameHistoryHolder RenameHistoryHolder
		{
			get { return _renameHistoryHolder; }
			set { _renameHistoryHolder = value; }
		}

		/// <summary>
		/// アプリケーション設定を取得、設定します。
		/// </summary>
		public Setting Setting
		{
			// Null until SettingLoad runs; AddFileTask and SettingSave dereference it.
			get { return _setting; }
			set { _setting = value; }
		}

		/// <summary>
		/// シェルコンテキストメニューカスタマイズサービスインスタンスを取得、設定します。
		/// </summary>
		public CustomContextService CustomContextSvc
		{
			get { return _customContextSvc; }
			set { _customContextSvc = value; }
		}
		
		/// <summary>
		/// ジェスチャーサービスインスタンスを取得、設定します。
		/// </summary>
		public GestureService GestureSvc
		{
			get { return _gestureSvc; }
			set { _gestureSvc = value; }
		}
		
		/// <summary>
		/// ドラッグドロップ中のデータを取得、設定します。
		/// </summary>
		public DragDropData DragDropData
		{
			// One instance is created with the controller and kept unless the setter replaces it.
			get { return _dragDropData; }
			set { _dragDropData = value; }
		}
		
		/// <summary>
		/// コマンドフォームを取得、設定します。
		/// </summary>
		public CommandForm CommandForm
		{
			get { return _commandForm; }
			set { _commandForm = value; }
		}

		/// <summary>
		/// Created and started in Initialize; StopService stops it.
		/// </summary>
		public TreeViewSynchronizer TreeViewSynchronizer
		{
			get { return _treeViewSynchronizer; }
			set { _treeViewSynchronizer = value; }
		}

		/// <summary>
		/// ユーザアクションによるリストビューの変更を監視するオブザーバインスタンスを取得、設定します。
		/// </summary>
		public ListViewFormUpdateObserver ListViewObserver
		{
			get { return _listViewObserver; }
			set { _listViewObserver = value; }
		}
	}
}
