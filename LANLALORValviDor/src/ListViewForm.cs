/*
 * Runs one tab of the file browser. Every navigation request ends in the private SetSelectPath,
 * which applies the navigate and folder locks, points the FileSystemWatcher at the folder, starts
 * the list's load and records history. The load thread reports back through listView_OnLoadFinish,
 * which clears _isSetSelectPath. Selection changes, load completion, activation and file changes
 * only set _requiredSelectChange; SelectItemsChange consumes that flag and fills the property and
 * preview panels. Watcher notices arrive on other threads and are only queued;
 * FileSystemModifyProcess later drains the queue on the UI thread and updates, adds or removes
 * single items. A tab restored from the last session keeps IsRestore set and loads nothing until
 * it is first activated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.UnmanageUtil;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// タブ１枚ごとのMDI子ウィンドウです。FileSystemListViewを持ち、移動、履歴、ロック、
	/// キー操作、ドラッグ＆ドロップ、ジェスチャー、選択に応じたパネル更新、ファイル変更の反映を行います。
	/// </summary>
	public class ListViewForm : System.Windows.Forms.Form
	{
		#region 定数・列挙型

		/// <summary>
		/// プレビューパネルの表示モード
		/// </summary>
		public enum PreviewModeEnum
		{
			/// <summary>画像</summary>
			Image,
			/// <summary>テキスト</summary>
			Text
		}

		/// <summary>
		/// ロック中のフォルダを示すツリーノードの文字色
		/// </summary>
		private static readonly Color MARK_NODE_COLOR = Color.Red;

		/// <summary>
		/// 列ごとのソート方法(名前、サイズ、種類、更新日時、属性、場所)
		/// </summary>
		private static readonly ListViewItemComparer.ComparerMode[] COLUMN_MODES = new ListViewItemComparer.ComparerMode[]{
			ListViewItemComparer.ComparerMode.String,
			ListViewItemComparer.ComparerMode.Integer,
			ListViewItemComparer.ComparerMode.String,
			ListViewItemComparer.ComparerMode.DateTime,
			ListViewItemComparer.ComparerMode.String,
			ListViewItemComparer.ComparerMode.String
		};

		#endregion

		#region フィールド

		/// <summary>
		/// Public. Most methods here learn what the tab shows from its SelectDirPath, SelectFolder
		/// and ContentsType rather than from fields of this form.
		/// </summary>
		public FileSystemListView listView;
		private ColumnHeader colName;
		private ColumnHeader colSize;
		private ColumnHeader colType;
		private ColumnHeader colModified;
		private ColumnHeader colAttributes;
		private ContextMenu contextListView;
		public LanlalorImageMenuItem mnPasteHere;
		public LanlalorImageMenuItem mnCopyHere;
		public LanlalorImageMenuItem mnMoveHere;
		private LanlalorImageMenuItem menuItem1;
		private LanlalorImageMenuItem mnNew;
		public LanlalorImageMenuItem mnNewDir;
		public LanlalorImageMenuItem mnNewDirEx;
		private LanlalorImageMenuItem menuItem2;
		private LanlalorImageMenuItem menuItem3;
		public LanlalorImageMenuItem mnProperty;
		/// <summary>
		/// Changed, Created and Deleted all go to fileSystemWatcher_Changed, and Renamed goes to
		/// fileSystemWatcher_Renamed. No SynchronizingObject is set, so these handlers run on
		/// thread-pool threads and must only enqueue.
		/// </summary>
		private FileSystemWatcher fileSystemWatcher;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Shared FileController singleton. It supplies the settings, the main form, the move
		/// history, the drag state and the file task queue used throughout this form.
		/// </summary>
		private FileController _controller = FileController.GetInstance();

		/// <summary>最後に移動を要求したパス</summary>
		private string _selectPath = null;
		private TabPage _relationTabPage = null;
		/// <summary>
		/// The initial view matches the list's designer setting, View.Details.
		/// </summary>
		private ListViewType _viewType = ListViewType.Details;

		/// <summary>
		/// SetSelectPath checks FolderLocked first. While FolderLocked is true, the value of
		/// NavigateLocked makes no difference to where a move goes.
		/// </summary>
		private bool _navigateLocked = false;
		private bool _folderLocked = false;
		private string _folderLockPath = string.Empty;
		/// <summary>
		/// While true, nothing has been loaded. RefreshView and SelectItemsChange return at once,
		/// and SetSelectPath skips the lock check. The next SetSelectPath clears it.
		/// </summary>
		private bool _isRestore = false;
		private string _restorePath = string.Empty;

		private bool _isClosing = false;
		/// <summary>
		/// Set once in ListViewForm_FormClosing. After that, activation, restore and
		/// FileSystemModifyProcess do nothing.
		/// </summary>
		private bool _isClosed = false;
		/// <summary>
		/// True from SetSelectPath until listView_OnLoadFinish runs on the UI thread. Queued file
		/// changes are held back during that time.
		/// </summary>
		private volatile bool _isSetSelectPath = false;
		private bool _isLabelEditing = false;
		private bool _isSelectAll = false;
		/// <summary>
		/// Dirty flag for the property and preview panels. Selection, load finish, activation,
		/// leaving select-all and reflected file changes set it; SelectItemsChange clears it.
		/// </summary>
		private volatile bool _requiredSelectChange = false;
		private bool _resizeLock = false;
		/// <summary>
		/// Re-entrancy guard for SetContentsPreview.
		/// </summary>
		private bool _isPreviewing = false;
		/// <summary>
		/// True only while SetDetailViewColumnWidth assigns widths. It tells
		/// listView_ColumnWidthChanged that those widths are not the user's.
		/// </summary>
		private bool _isSetColumnWidth = false;

		/// <summary>このフォームがツリー上で印を付けたノード</summary>
		private TreeNode _markNode = null;

		/// <summary>ファイルシステムの変更通知の待ち行列</summary>
		private Queue _modifyQueue = new Queue();

		#endregion

		#region 初期化処理

		public ListViewForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The setting is copied into the list once, when the form is built.
			this.listView.AllowParentFolderSelection = this._controller.Setting.AllowParentItem;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The watcher was created without the components container, so it is disposed on
				// its own here.
				this.fileSystemWatcher.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ListViewForm));
			this.listView = new LANLALOR.ValviDor.FileSystemListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colSize = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colModified = new System.Windows.Forms.ColumnHeader();
			this.colAttributes = new System.Windows.Forms.ColumnHeader();
			this.contextListView = new System.Windows.Forms.ContextMenu();
			this.mnPasteHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnCopyHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMoveHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNew = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNewDir = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNewDirEx = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.fileSystemWatcher = new System.IO.FileSystemWatcher();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.AllowDrop = true;
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.colName,
																					   this.colSize,
																					   this.colType,
																					   this.colModified,
																					   this.colAttributes});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.Filter = "";
			this.listView.FilterType = true;
			this.listView.HideSelection = false;
			this.listView.LabelEdit = true;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(600, 400);
			this.listView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.listView.TabIndex = 0;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
			this.listView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView_ColumnWidthChanged);
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_BeforeLabelEdit);
			this.listView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_AfterLabelEdit);
			this.listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_ItemDrag);
			this.listView.DragOver += new System.Windows.Forms.DragEventHandler(this.listView_DragOver);
			this.listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
			this.listView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.listView_QueryContinueDrag);
			this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
			this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
			this.listView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_MouseUp);
			this.listView.PreKeyDownWithControl += new System.Windows.Forms.KeyEventHandler(this.listView_PreKeyDownWithControl);
			this.listView.OnItemLoad += new LANLALOR.ValviDor.CShItemEventHandler(this.listView_OnItemLoad);
			this.listView.OnLoadFinish += new System.EventHandler(this.listView_OnLoadFinish);
			// 
			// colName
			// 
			this.colName.Text = ExplorerListViewLabels.NameColumn;
			this.colName.Width = 200;
			// 
			// colSize
			// 
			this.colSize.Text = ExplorerListViewLabels.SizeColumn;
			this.colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colSize.Width = 80;
			// 
			// colType
			// 
			this.colType.Text = ExplorerListViewLabels.TypenameColumn;
			this.colType.Width = 120;
			// 
			// colModified
			// 
			this.colModified.Text = ExplorerListViewLabels.DateModifiedColumn;
			this.colModified.Width = 120;
			// 
			// colAttributes
			// 
			this.colAttributes.Text = "属性";
			this.colAttributes.Width = 60;
			// 
			// contextListView
			// 
			this.contextListView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnPasteHere,
																							this.mnCopyHere,
																							this.mnMoveHere,
																							this.menuItem1,
																							this.mnNew,
																							this.menuItem3,
																							this.mnProperty});
			this.contextListView.Popup += new System.EventHandler(this.contextListView_Popup);
			// 
			// mnPasteHere
			// 
			this.mnPasteHere.Icon = null;
			this.mnPasteHere.Image = null;
			this.mnPasteHere.Index = 0;
			this.mnPasteHere.OwnerDraw = true;
			this.mnPasteHere.ShortCutKey = "Ctrl+V";
			this.mnPasteHere.Text = "ここに貼り付け(&P)";
			this.mnPasteHere.TopLevel = false;
			this.mnPasteHere.Click += new System.EventHandler(this.mnPasteHere_Click);
			// 
			// mnCopyHere
			// 
			this.mnCopyHere.Icon = null;
			this.mnCopyHere.Image = null;
			this.mnCopyHere.Index = 1;
			this.mnCopyHere.OwnerDraw = true;
			this.mnCopyHere.ShortCutKey = "";
			this.mnCopyHere.Text = "ここにコピー(&C)";
			this.mnCopyHere.TopLevel = false;
			this.mnCopyHere.Click += new System.EventHandler(this.mnCopyHere_Click);
			// 
			// mnMoveHere
			// 
			this.mnMoveHere.Icon = null;
			this.mnMoveHere.Image = null;
			this.mnMoveHere.Index = 2;
			this.mnMoveHere.OwnerDraw = true;
			this.mnMoveHere.ShortCutKey = "Ctrl+M";
			this.mnMoveHere.Text = "ここに移動(&M)";
			this.mnMoveHere.TopLevel = false;
			this.mnMoveHere.Click += new System.EventHandler(this.mnMoveHere_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Icon = null;
			this.menuItem1.Image = null;
			this.menuItem1.Index = 3;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.ShortCutKey = "";
			this.menuItem1.Text = "-";
			this.menuItem1.TopLevel = false;
			// 
			// mnNew
			// 
			this.mnNew.Icon = null;
			this.mnNew.Image = null;
			this.mnNew.Index = 4;
			this.mnNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.mnNewDir,
																				  this.mnNewDirEx,
																				  this.menuItem2});
			this.mnNew.OwnerDraw = true;
			this.mnNew.ShortCutKey = "";
			this.mnNew.Text = "新規作成(&W)";
			this.mnNew.TopLevel = false;
			// 
			// mnNewDir
			// 
			this.mnNewDir.Icon = null;
			this.mnNewDir.Image = ((System.Drawing.Image)(resources.GetObject("mnNewDir.Image")));
			this.mnNewDir.Index = 0;
			this.mnNewDir.OwnerDraw = true;
			this.mnNewDir.ShortCutKey = "Ctrl+D";
			this.mnNewDir.Text = "フォルダ作成(&D)";
			this.mnNewDir.TopLevel = false;
			this.mnNewDir.Click += new System.EventHandler(this.mnNewDir_Click);
			// 
			// mnNewDirEx
			// 
			this.mnNewDirEx.Icon = null;
			this.mnNewDirEx.Image = ((System.Drawing.Image)(resources.GetObject("mnNewDirEx.Image")));
			this.mnNewDirEx.Index = 1;
			this.mnNewDirEx.OwnerDraw = true;
			this.mnNewDirEx.ShortCutKey = "Ctrl+L";
			this.mnNewDirEx.Text = "連番フォルダ(&N)...";
			this.mnNewDirEx.TopLevel = false;
			this.mnNewDirEx.Click += new System.EventHandler(this.mnNewDirEx_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Icon = null;
			this.menuItem2.Image = null;
			this.menuItem2.Index = 2;
			this.menuItem2.OwnerDraw = true;
			this.menuItem2.ShortCutKey = "";
			this.menuItem2.Text = "-";
			this.menuItem2.TopLevel = false;
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 5;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnProperty
			// 
			this.mnProperty.Icon = null;
			this.mnProperty.Image = null;
			this.mnProperty.Index = 6;
			this.mnProperty.OwnerDraw = true;
			this.mnProperty.ShortCutKey = "";
			this.mnProperty.Text = "プロパティ(&R)";
			this.mnProperty.TopLevel = false;
			this.mnProperty.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// fileSystemWatcher
			// 
			this.fileSystemWatcher.EnableRaisingEvents = false;
			this.fileSystemWatcher.NotifyFilter = ((System.IO.NotifyFilters)((((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName) 
				| System.IO.NotifyFilters.Attributes) 
				| System.IO.NotifyFilters.Size) 
				| System.IO.NotifyFilters.LastWrite));
			this.fileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
			this.fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
			this.fileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
			this.fileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher_Renamed);
			// 
			// ListViewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.listView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ListViewForm";
			this.ShowInTaskbar = false;
			this.Text = "";
			this.Activated += new System.EventHandler(this.ListViewForm_Activated);
			this.GotFocus += new System.EventHandler(this.ListViewForm_Activated);
			this.Resize += new System.EventHandler(this.ListViewForm_Resize);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListViewForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region プロパティ

		private MainForm MainForm
		{
			// Read through the controller on every access, not cached.
			get{ return this._controller.MainForm; }
		}

		/// <summary>
		/// このフォームを表示するタブページ
		/// </summary>
		public TabPage RelationTabPage
		{
			get{ return this._relationTabPage; }
			set{ this._relationTabPage = value; }
		}

		/// <summary>
		/// 表示形式。サムネイルとそれ以外を切り替えた場合は読み込み直します。
		/// </summary>
		public ListViewType ViewType
		{
			get{ return this._viewType; }
			set
			{
				// The thumbnail image list is only built while a folder is loaded, so switching
				// into or out of thumbnails reloads the listing.
				bool isThumbnailChange = (this._viewType == ListViewType.Thumbnail) != (value == ListViewType.Thumbnail);
				// The old value is compared above before it is overwritten here. For example,
				// Details to Thumbnail gives false != true, so the view reloads. A change between
				// two non-thumbnail types gives false != false, so only the view type changes.
				this._viewType = value;
				ListViewHelper.ChangeViewType(this, value);
				if(isThumbnailChange)
				{
					// Does nothing for a tab still waiting for restore.
					this.RefreshView();
				}
			}
		}

		/// <summary>
		/// ナビゲートロック。ロック中はこのタブで別のフォルダへ移動せず、新しいタブで開きます。
		/// </summary>
		public bool NavigateLocked
		{
			get{ return this._navigateLocked; }
			set{ this._navigateLocked = value; }
		}

		/// <summary>
		/// フォルダロック。ロック中はロックしたフォルダの外へは新しいタブで移動します。
		/// </summary>
		public bool FolderLocked
		{
			get{ return this._folderLocked; }
			set
			{
				this._folderLocked = value;
				// Locking takes the folder this tab shows, or the one it is about to restore,
				// as the lock folder.
				if(value)
				{
					// Turning the lock off leaves FolderLockPath as it was. Turning it on again
					// overwrites the path.
					this._folderLockPath = this.IsRestore ? this.RestorePath : this._selectPath;
				}
			}
		}

		/// <summary>
		/// フォルダロックしたフォルダのパス
		/// </summary>
		public string FolderLockPath
		{
			get{ return this._folderLockPath; }
			set{ this._folderLockPath = value; }
		}

		/// <summary>
		/// 前回終了時の復元待ち(まだ読み込んでいない)かどうか
		/// </summary>
		public bool IsRestore
		{
			get{ return this._isRestore; }
			set{ this._isRestore = value; }
		}

		/// <summary>
		/// 復元時に開くパス
		/// </summary>
		public string RestorePath
		{
			get{ return this._restorePath; }
			set{ this._restorePath = value; }
		}

		/// <summary>
		/// 一括で閉じられている最中かどうか。設定されている場合、閉じた後のタブと画面分割の調整を行いません。
		/// </summary>
		public bool IsClosing
		{
			get{ return this._isClosing; }
			set{ this._isClosing = value; }
		}

		/// <summary>
		/// パスの設定から読み込みが終わるまでの間はtrue
		/// </summary>
		public bool IsSetSelectPath
		{
			get{ return this._isSetSelectPath; }
		}

		/// <summary>
		/// リストビューで名前の変更中かどうか
		/// </summary>
		public bool IsLabelEditing
		{
			get{ return this._isLabelEditing; }
		}

		/// <summary>
		/// 全選択の最中はtrue。その間は選択変更を記録せず、終了時に一度だけ記録します。
		/// </summary>
		public bool IsSelectAll
		{
			get{ return this._isSelectAll; }
			set
			{
				this._isSelectAll = value;
				if(!value)
				{
					// Clearing select-all raises one pending change, so the many selection events
					// during select-all lead to a single panel update.
					this._requiredSelectChange = true;
				}
			}
		}

		/// <summary>
		/// 選択項目の変更をパネルとステータスバーに反映する必要があるかどうか
		/// </summary>
		public bool RequiredSelectChange
		{
			get{ return this._requiredSelectChange; }
			set{ this._requiredSelectChange = value; }
		}

		/// <summary>
		/// 枠、状態、ドッキングを変更する間、サイズ変更の処理を止めます。
		/// </summary>
		public bool ResizeLock
		{
			get{ return this._resizeLock; }
			set{ this._resizeLock = value; }
		}

		#endregion

		#region 移動

		/// <summary>
		/// 指定パスへ移動し、移動履歴に追加します。
		/// </summary>
		public void SetSelectPath(string path)
		{
			this.SetSelectPath(path, true);
		}

		/// <summary>
		/// 指定パスへ移動します。
		/// </summary>
		/// <param name="path">移動先のパス</param>
		/// <param name="addHistory">移動履歴に追加する場合はtrue</param>
		public void SetSelectPath(string path, bool addHistory)
		{
			// A null or empty path is ignored: no navigation and no history entry.
			if(path == null || path == string.Empty)
			{
				return;
			}
			this.SetSelectPath(new CShItem(path), addHistory);
		}

		/// <summary>
		/// 指定フォルダへ移動し、移動履歴に追加します。
		/// </summary>
		public void SetSelectPath(CShItem item)
		{
			this.SetSelectPath(item, true);
		}

		/// <summary>
		/// Every move goes through here, including loads of items opened in the list
		/// (listView_OnItemLoad) and restores.
		/// </summary>
		private void SetSelectPath(CShItem item, bool addHistory)
		{
			if(item == null)
			{
				return;
			}

			// A locked tab keeps its folder: a move out of it opens the folder in another tab. A
			// folder lock allows moves below its lock folder, whatever the navigate lock says.
			if(!this.IsRestore && this._selectPath != null && !FormatUtility.IsSameString(item.Path, this._selectPath))
			{
				// Example: with FolderLocked and lock path C:\A, a move to C:\A\B is inside the
				// lock and stays in this tab. A move to C:\X opens a new tab with this tab's view
				// type, and this tab is left unchanged.
				bool isLockOut = this.FolderLocked ? !this.IsFolderLockSubPath(item.Path) : this.NavigateLocked;
				if(isLockOut)
				{
					this.MainForm.AddListViewForm(this.ViewType, item.Path);
					return;
				}
			}

			// Moving to the folder already shown reloads it without a new history entry.
			bool isSamePath = this._selectPath != null && FormatUtility.IsSameString(item.Path, this._selectPath);

			// Cleared before loading, so RefreshView and SelectItemsChange work on this tab from
			// now on.
			this.IsRestore = false;
			this._isSetSelectPath = true;
			// Stored before the load starts. The lock check, the same-path test and FolderLocked
			// all compare against it.
			this._selectPath = item.Path;

			// SyncMainForm copies this Text into the address bar.
			this.Text = item.Path;
			if(this.RelationTabPage != null)
			{
				this.RelationTabPage.Text = item.DisplayName;
				this.RelationTabPage.ToolTipText = ViewConst.GetDisplayName(item.Path);
			}

			// Watches the on-disk folder that GetCreateFolderPath gives for the item, without
			// subfolders. If there is no such folder, BindWatcher leaves watching off.
			this.BindWatcher(this._controller.GetCreateFolderPath(item.Path), false);
			// Starts the load. Its completion arrives later in listView_OnLoadFinish.
			this.listView.SetListViewItems(item);

			// History navigation passes addHistory false, and a reload of the same folder is
			// skipped, so neither adds a duplicate entry.
			if(addHistory && !isSamePath)
			{
				this._controller.MoveHistoryHolder.AddHistory(this, item.Path);
			}
		}

		/// <summary>
		/// 検索結果を表示する場合に、検索するフォルダを設定します。結果の変更を監視します。
		/// </summary>
		public void SetSearchPath(string dir, bool containsSubDir)
		{
			// The searched folder stands for the results' folder in the status bar and the panels.
			this.listView.SelectDirPath = dir;
			// With containsSubDir true, changes in nested folders are reported too. Listed results
			// there are updated or removed, but new files are not added (see IsListedFolder).
			this.BindWatcher(dir, containsSubDir);
		}

		/// <summary>
		/// パスがフォルダロックしたフォルダの中かどうか
		/// </summary>
		private bool IsFolderLockSubPath(string path)
		{
			// Example: lock C:\A and path C:\A\B\C. The loop compares C:\A\B\C, then C:\A\B, then
			// C:\A, which matches. The lock folder itself counts as inside. The walk ends when
			// GetParentDir returns null, empty, or the same path again.
			string dir = FileUtility.GetPhisicalPath(path);
			// Walks up the parents until the lock folder or the root is reached, so the test
			// does not depend on the path separator.
			while(dir != null && dir != string.Empty)
			{
				if(FormatUtility.IsSameString(dir, this.FolderLockPath))
				{
					return true;
				}
				string parent = FileUtility.GetParentDir(dir);
				if(FormatUtility.IsSameString(parent, dir))
				{
					break;
				}
				dir = parent;
			}
			return false;
		}

		/// <summary>
		/// 復元待ちのフォルダを読み込みます。
		/// </summary>
		private void RestoreListView()
		{
			// Goes through the public overload, so the restored folder enters the move history.
			this.SetSelectPath(this.RestorePath);
			// The saved column widths are applied once the load has been started.
			this.SetDetailViewColumnWidth();
		}

		/// <summary>
		/// このフォームをアクティブにします。復元待ちならフォルダを読み込みます。
		/// </summary>
		public void ActivateForm()
		{
			this.Activate();
			// A tab already closing is not loaded.
			if(this.IsRestore && !this._isClosed)
			{
				this.RestoreListView();
			}
			// The handler is called directly, since Activate may not raise Activated.
			// RestoreListView has normally cleared IsRestore by now, so the handler does not load
			// a second time.
			this.ListViewForm_Activated(this, EventArgs.Empty);
			this.listView.Focus();
		}

		/// <summary>
		/// 表示を最新の情報に更新します。
		/// </summary>
		public void RefreshView()
		{
			// A tab waiting for restore has nothing loaded yet; it is read fresh when activated.
			if(this.IsRestore)
			{
				return;
			}
			// A directory listing without a folder object has nothing to reload.
			if(this.listView.ContentsType == ListViewContentsTypeEnum.Directory && this.listView.SelectFolder == null)
			{
				return;
			}
			this.listView.RefreshView();
		}

		/// <summary>
		/// メイン画面のアドレスバーとツリーをこのフォームに合わせます。
		/// </summary>
		private void SyncMainForm()
		{
			MainForm mf = this.MainForm;
			// While the main form reports IsAddressChange, the text in the address box is left
			// alone.
			if(!mf.IsAddressChange)
			{
				mf.cbAddress.Text = ViewConst.GetDisplayName(this.Text);
			}
			if(this.listView.ContentsType == ListViewContentsTypeEnum.Directory && this.listView.SelectFolder != null)
			{
				// Search results have no single folder, so the tree is synced only for directory
				// listings.
				this._controller.TreeViewSynchronizer.RequestSyncTreeView(this, this.listView.SelectFolder);
			}
		}

		/// <summary>
		/// ツリーノードに、このフォームがロックしているフォルダの印を付けます。
		/// </summary>
		/// <param name="node">対象のノード。nullなら印を外すだけ</param>
		/// <param name="path">ノードのパス</param>
		public void MarkNode(TreeNode node, string path)
		{
			ExplorerTree tree = this.MainForm.TreeView;
			// The tree belongs to the main form's UI thread. Calls from other threads are re-sent
			// there synchronously.
			if(tree.InvokeRequired)
			{
				MarkNodeHandler handler = new MarkNodeHandler(this.MarkNode);
				tree.Invoke(handler, new object[]{node, path});
				return;
			}

			// Each form marks one node: the previous mark is taken off first.
			if(this._markNode != null)
			{
				// Color.Empty lets the node use the tree's default text color again.
				this._markNode.ForeColor = Color.Empty;
				this._markNode = null;
			}
			if(node == null)
			{
				return;
			}

			// Example: with NavigateLocked, the node whose path equals the listed folder turns
			// red. With FolderLocked, the node of the lock folder turns red even when the tab
			// shows a subfolder.
			bool isLockNode = (this.NavigateLocked && FormatUtility.IsSameString(path, this.listView.SelectDirPath))
				|| (this.FolderLocked && FormatUtility.IsSameString(path, this.FolderLockPath));
			if(isLockNode)
			{
				node.ForeColor = MARK_NODE_COLOR;
				this._markNode = node;
			}
		}

		#endregion

		#region 表示形式・ソート

		/// <summary>
		/// 詳細表示の列幅を設定の値に合わせます。
		/// </summary>
		public void SetDetailViewColumnWidth()
		{
			// Shared by all tabs. listView_ColumnWidthChanged writes it.
			int[] widths = this._controller.Setting.DetailColWidthArray;
			if(widths == null)
			{
				return;
			}
			this._isSetColumnWidth = true;
			// Runs over the shorter of the two lengths, so a saved array of a different size
			// neither fails nor touches missing columns.
			for(int i = 0; i < this.listView.Columns.Count && i < widths.Length; i++)
			{
				// Zero or negative saved widths are skipped. Columns already at the right width
				// are not set again, which avoids needless width events.
				if(widths[i] > 0 && this.listView.Columns[i].Width != widths[i])
				{
					this.listView.Columns[i].Width = widths[i];
				}
			}
			this._isSetColumnWidth = false;
		}

		/// <summary>
		/// ソート順を設定して並べ替えます。
		/// </summary>
		public void SetSortOrder(SortOrder order)
		{
			this.listView.SortOrder = order;
			this.SortListViewReflesh();
		}

		/// <summary>
		/// 現在のソート列とソート順で並べ替え、列見出しにソートの印を付けます。
		/// </summary>
		public void SortListViewReflesh()
		{
			// OrderColumn and SortOrder live on the list. listView_ColumnClick and SetSortOrder
			// change them before calling here.
			int orderColumn = this.listView.OrderColumn;
			for(int i = 0; i < this.listView.Columns.Count; i++)
			{
				ColumnHeader header = this.listView.Columns[i];
				// Both markers are first stripped from every header, so only the sort column
				// carries one afterwards. Headers are reassigned only when their text really
				// changes.
				string text = header.Text.Replace(ViewConst.SORT_ASC, string.Empty).Replace(ViewConst.SORT_DESC, string.Empty);
				if(i == orderColumn)
				{
					text += (this.listView.SortOrder == SortOrder.Descending) ? ViewConst.SORT_DESC : ViewConst.SORT_ASC;
				}
				if(header.Text != text)
				{
					header.Text = text;
				}
			}

			ListViewItemComparer comparer = new ListViewItemComparer(orderColumn, this.listView.SortOrder, ListViewItemComparer.ComparerMode.String);
			// Modes are chosen per column index. For example, column 1 (size) compares as Integer
			// and column 3 (modified) as DateTime; the String mode passed above applies otherwise.
			comparer.ColumnModes = COLUMN_MODES;
			// Setting the sorter sorts once. It is taken off again so that items added later
			// stay where they are put, as the icon binding expects.
			this.listView.ListViewItemSorter = comparer;
			this.listView.ListViewItemSorter = null;
		}

		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The same column again reverses the order; another column sorts ascending.
			if(e.Column == this.listView.OrderColumn)
			{
				// Example: clicking column 0 twice goes Ascending then Descending. Clicking column
				// 3 next sorts column 3 Ascending.
				this.listView.SortOrder = (this.listView.SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				this.listView.OrderColumn = e.Column;
				this.listView.SortOrder = SortOrder.Ascending;
			}
			this.SortListViewReflesh();
		}

		private void listView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Widths the user sets in the details view are kept for every tab and the next start.
			// The widths given while the list is built are not the user's.
			if(this._isSetColumnWidth || !this.listView.IsHandleCreated || this.ViewType != ListViewType.Details)
			{
				return;
			}
			// All current widths are saved whenever one column changes. Other tabs pick them up
			// through SetDetailViewColumnWidth.
			int[] widths = new int[this.listView.Columns.Count];
			for(int i = 0; i < widths.Length; i++)
			{
				widths[i] = this.listView.Columns[i].Width;
			}
			this._controller.Setting.DetailColWidthArray = widths;
		}

		#endregion

		#region 選択項目

		/// <summary>
		/// 選択項目が変わっていれば、プロパティとプレビューを更新します。
		/// </summary>
		/// <returns>更新した場合はtrue</returns>
		public bool SelectItemsChange()
		{
			return this.SelectItemsChange(false);
		}

		/// <summary>
		/// 選択項目をプロパティとプレビューに反映します。
		/// </summary>
		/// <param name="force">変更の有無に関わらず反映する場合はtrue</param>
		/// <returns>反映した場合はtrue</returns>
		public bool SelectItemsChange(bool force)
		{
			// A tab that has not read a folder yet has nothing to show.
			if((!force && !this._requiredSelectChange) || this.IsRestore || this.listView.SelectDirPath == null)
			{
				// The first condition lets force skip the dirty check. The other two apply even
				// when forced.
				return false;
			}
			// Cleared before the panels are touched. A FileNotFoundException below therefore
			// leaves the flag off until something sets it again.
			this._requiredSelectChange = false;

			MainForm mf = this.MainForm;
			try
			{
				ListView.SelectedListViewItemCollection selectedItems = this.listView.SelectedItems;
				if(selectedItems.Count == 1)
				{
					ExplorerListViewItem item = (ExplorerListViewItem)selectedItems[0];
					// The parent entry still gets a preview but never a property view.
					if(!item.IsParent)
					{
						mf.SetPropertyWindow(item.ShellFolderItem);
					}
					this.SetContentsPreview(item);
				}
				else
				{
					// Parent entries are left out of the multi-item property view.
					if(selectedItems.Count > 1)
					{
						ArrayList list = new ArrayList();
						foreach(ExplorerListViewItem item in selectedItems)
						{
							if(!item.IsParent)
							{
								list.Add(item.ShellFolderItem);
							}
						}
						mf.SetPropertyWindowMulti(list);
					}
					else if(this.listView.SelectFolder != null)
					{
						// With nothing selected the property panel shows the folder itself.
						mf.SetPropertyWindow(this.listView.SelectFolder);
					}
					else
					{
						// No selection and no folder object, as in search results, leaves the
						// property panel disabled.
						mf.EnabledPropertyWindow = false;
					}
					// Zero or several selected items clear the preview.
					this.SetContentsPreview(null);
				}
			}
			catch(FileNotFoundException)
			{
				// An item renamed or removed since the list was read; the list's refresh brings the new one.
				return false;
			}
			return true;
		}

		/// <summary>
		/// コンテンツプレビューに画像か先頭1KBのテキストを表示します。
		/// </summary>
		private void SetContentsPreview(ExplorerListViewItem item)
		{
			// Showing the picture can resize it, and the resize asks for the preview again.
			if(this._isPreviewing)
			{
				return;
			}
			this._isPreviewing = true;
			try
			{
				ContentsPreviewPanel panel = PanelManager.GetInstance().ContentsPreviewPanel;
				// The old preview is cleared first, so folders, missing files and failures leave
				// an empty panel.
				MainViewHelper.ClearPreviewImage();
				panel.txtPreview.Text = string.Empty;
				if(item != null && item.ShellFolderItem.IsDisk)
				{
					// A drive shows its space and file system as text.
					panel.SetPreviewMode(PreviewModeEnum.Text);
					panel.txtPreview.Text = MainViewHelper.GetDriveInformation(item.Path);
					return;
				}
				if(item == null || item.ShellItemType != ShellItemType.File || !LanlalorDirectory.ExistsFile(item.Path))
				{
					return;
				}

				Setting setting = this._controller.Setting;
				// Managed image formats always show as pictures. Other formats show as pictures
				// only when the Susie plugin setting is on and a plugin supports the file;
				// everything else shows as text.
				if(ViewerHelper.IsManagedImage(item.Path) ||
					(setting.SusiePluginUseContentsPreview && SusiePluginManager.GetInstance().IsSupported(item.Path)))
				{
					panel.SetPreviewMode(PreviewModeEnum.Image);
					MainViewHelper.SetPreviewImage(this.MainForm, item.Path);
				}
				else
				{
					panel.SetPreviewMode(PreviewModeEnum.Text);
					panel.txtPreview.Text = this._controller.GetFileText1Kb(item.Path);
				}
			}
			catch(Exception ex)
			{
				// Preview errors are only logged. The selection change itself still counts as
				// done.
				LanlalorLogger.GetInstance().FileWrite("ListViewForm::SetContentsPreview", ex);
			}
			finally
			{
				this._isPreviewing = false;
			}
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!this._isSelectAll)
			{
				this._requiredSelectChange = true;
			}
		}

		#endregion

		#region 作成・貼り付け

		/// <summary>
		/// 現在のフォルダのファイルシステム上のパス。作成や貼り付けができない場合は空文字列です。
		/// </summary>
		private string GetCreateDirPath()
		{
			// An empty string means no creation or pasting here. Creating folders, pasting,
			// creating shortcuts, the context menu and drag-and-drop all test for it.
			if(this.listView.ContentsType != ListViewContentsTypeEnum.Directory || this.listView.SelectDirPath == null)
			{
				return string.Empty;
			}
			// The listed path is mapped to a folder path, which must exist on disk.
			string dir = this._controller.GetCreateFolderPath(this.listView.SelectDirPath);
			return LanlalorDirectory.ExistsDir(dir) ? dir : string.Empty;
		}

		/// <summary>
		/// 新しいフォルダを作成し、名前の変更を開始します。
		/// </summary>
		public void CreateNewFolder()
		{
			string dir = this.GetCreateDirPath();
			if(dir == string.Empty)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "ここにフォルダを作成することはできません。");
				return;
			}
			try
			{
				string newDir = this._controller.CreateNewFolder(dir);
				// The new folder is looked up first and added only if absent. When the watcher's
				// notice for it is reflected later, ReflectModify finds the item and just updates
				// it.
				ExplorerListViewItem item = (ExplorerListViewItem)ListViewHelper.GetListViewItemFromIndex(this, newDir);
				if(item == null)
				{
					item = ListViewHelper.AddListViewItem(this, newDir);
				}
				if(item != null)
				{
					this.listView.Focus();
					this.listView.SelectedItems.Clear();
					item.Selected = true;
					item.Focused = true;
					item.EnsureVisible();
					// Starting the edit raises listView_BeforeLabelEdit. With RenameUseProperty
					// set, that handler passes the rename to the property tab instead.
					item.BeginEdit();
				}
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
		}

		/// <summary>
		/// 連番フォルダ作成画面を表示します。
		/// </summary>
		public void ShowNewFolderEx()
		{
			string dir = this.GetCreateDirPath();
			if(dir == string.Empty)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "ここにフォルダを作成することはできません。");
				return;
			}
			NewFolderExForm form = new NewFolderExForm(dir);
			form.ShowDialog();
			// After the dialog closes, the whole listing is reloaded instead of waiting for
			// watcher notices.
			this.RefreshView();
		}

		/// <summary>
		/// 一括リネーム画面を表示します。
		/// </summary>
		public void ShowBatchRenameForm()
		{
			string dir = this.GetCreateDirPath();
			if(dir == string.Empty)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "このフォルダで一括リネームを行うことはできません。");
				return;
			}
			BatchRenameForm form = new BatchRenameForm(dir);
			form.ShowDialog();
			// Same full reload after the batch rename dialog.
			this.RefreshView();
		}

		/// <summary>
		/// クリップボードのファイルを現在のフォルダへコピーまたは移動します。
		/// </summary>
		/// <param name="move">移動する場合はtrue</param>
		public void PasteHereFromClipboard(bool move)
		{
			this.AddClipboardFileTask(move ? LanlalorFileCommandTypeEnum.Move : LanlalorFileCommandTypeEnum.Copy);
		}

		/// <summary>
		/// クリップボードのフォルダの構造だけを現在のフォルダへコピーします。
		/// </summary>
		public void CreateFolderTreeFromClipboard()
		{
			this.AddClipboardFileTask(LanlalorFileCommandTypeEnum.CopyFolderTree);
		}

		private void AddClipboardFileTask(LanlalorFileCommandTypeEnum cmdType)
		{
			// Null when the clipboard holds no file list.
			string[] srcFileList = ClipBoardUtil.GetFilePathArray();
			string dir = this.GetCreateDirPath();
			if(srcFileList == null || dir == string.Empty)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "ここに貼り付けることはできません。");
				return;
			}
			// The paths go to the task queue as one string joined by "|".
			this._controller.AddFileTask(string.Join("|", srcFileList), dir, cmdType);
		}

		/// <summary>
		/// クリップボードのファイルへのショートカットを現在のフォルダに作成します。
		/// </summary>
		public void CreateShortcutHereFromClipboard()
		{
			string[] srcFileList = ClipBoardUtil.GetFilePathArray();
			string dir = this.GetCreateDirPath();
			if(srcFileList == null || dir == string.Empty)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "ここにショートカットを作成することはできません。");
				return;
			}
			try
			{
				foreach(string path in srcFileList)
				{
					// A failure stops the loop. Shortcuts made before it stay, and the error is
					// shown.
					ShortCutUtil.Create(dir, path);
				}
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
			// Reflects the notices that have already arrived, without waiting for the observer
			// thread's next call. This also runs after an error.
			this.FileSystemModifyProcess();
		}

		#endregion

		#region ファイルシステムの変更

		/// <summary>
		/// 表示中のフォルダの監視を始めます。フォルダが無い場合は監視を止めます。
		/// </summary>
		private void BindWatcher(string dir, bool includeSubdirectories)
		{
			try
			{
				// Events are turned off before Path changes. If the folder is missing, watching
				// simply stays off.
				this.fileSystemWatcher.EnableRaisingEvents = false;
				if(dir != null && LanlalorDirectory.ExistsDir(dir))
				{
					this.fileSystemWatcher.Path = dir;
					this.fileSystemWatcher.IncludeSubdirectories = includeSubdirectories;
					this.fileSystemWatcher.EnableRaisingEvents = true;
				}
			}
			catch(Exception ex)
			{
				// A failed bind is logged, and the tab then has no change updates.
				LanlalorLogger.GetInstance().FileWrite("ListViewForm::BindWatcher", ex);
			}
		}

		/// <summary>
		/// ファイルの作成、変更、削除を受け付けます。反映はFileSystemModifyProcessで行います。
		/// </summary>
		public void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			// The watcher calls this on pool threads, and Queue is not synchronized, so every
			// access takes SyncRoot.
			lock(this._modifyQueue.SyncRoot)
			{
				this._modifyQueue.Enqueue(e);
			}
		}

		/// <summary>
		/// ファイルの名前の変更を受け付けます。反映はFileSystemModifyProcessで行います。
		/// </summary>
		public void fileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			// RenamedEventArgs derives from FileSystemEventArgs, so renames share the queue, keep
			// their order with other notices, and are recognised when drained.
			lock(this._modifyQueue.SyncRoot)
			{
				this._modifyQueue.Enqueue(e);
			}
		}

		/// <summary>
		/// 受け付けたファイルシステムの変更をリストビューに反映します。
		/// </summary>
		public void FileSystemModifyProcess()
		{
			// On the calling thread, the Count read outside the lock only decides whether to post.
			// The posted call takes the lock.
			if(this.InvokeRequired)
			{
				// The observer thread calls this every second; it only posts when there is work.
				if(this._modifyQueue.Count > 0 && this.IsHandleCreated && !this.IsDisposed)
				{
					this.BeginInvoke(new MethodInvoker(this.FileSystemModifyProcess));
				}
				return;
			}
			// While a folder is being read the changes wait; the new listing is compared with
			// them afterwards.
			if(this._isClosed || this._isSetSelectPath || this.listView.IsRefresh)
			{
				// These returns leave the queue untouched, so the notices are handled on a later
				// pass.
				return;
			}

			FileSystemEventArgs[] events;
			lock(this._modifyQueue.SyncRoot)
			{
				if(this._modifyQueue.Count == 0)
				{
					return;
				}
				// The queue is copied and emptied under the lock. Notices arriving while items are
				// updated wait for the next pass.
				events = new FileSystemEventArgs[this._modifyQueue.Count];
				this._modifyQueue.CopyTo(events, 0);
				this._modifyQueue.Clear();
			}

			// BeginUpdate and EndUpdate stop the list from redrawing after each single change.
			this.listView.BeginUpdate();
			try
			{
				// One path is reflected once, however many notices it got.
				Hashtable doneMap = new Hashtable();
				foreach(FileSystemEventArgs e in events)
				{
					try
					{
						if(e is RenamedEventArgs)
						{
							// The old item is moved to the new name first. The new path then goes
							// through ReflectModify like any other change.
							this.ReflectRename(((RenamedEventArgs)e).OldFullPath, e.FullPath);
						}
						// Keys are upper-cased so the test ignores case. For example, Created then
						// Changed for C:\a.txt lead to one ReflectModify.
						string key = FormatUtility.ToUpper(e.FullPath);
						if(!doneMap.Contains(key))
						{
							doneMap[key] = e.FullPath;
							this.ReflectModify(e.FullPath);
						}
					}
					catch(Exception ex)
					{
						// A failing notice is logged, and the rest are still reflected.
						LanlalorLogger.GetInstance().FileWrite("ListViewForm::FileSystemModifyProcess", ex);
					}
				}
			}
			finally
			{
				this.listView.EndUpdate();
			}
			// File changes may alter the selected items, so the panels are marked for refresh.
			this._requiredSelectChange = true;
		}

		/// <summary>
		/// 名前の変わったアイテムを新しいパスで更新します。
		/// </summary>
		private void ReflectRename(string oldPath, string newPath)
		{
			ExplorerListViewItem item = (ExplorerListViewItem)ListViewHelper.GetListViewItemFromIndex(this, oldPath);
			if(item == null)
			{
				return;
			}
			// Example: a.txt renamed to b.txt with b.txt present and not listed updates the a.txt
			// item in place. If b.txt is already listed or gone, the a.txt item is removed
			// instead.
			if(LanlalorDirectory.ExistsFileOrDir(newPath) && ListViewHelper.GetListViewItemFromIndex(this, newPath) == null)
			{
				LanlalorFileInfo fileInfo = new LanlalorFileInfo(newPath);
				fileInfo.SetDisplayName();
				ListViewHelper.UpdateListViewItem(this, item, fileInfo);
			}
			else
			{
				ListViewHelper.DeleteListViewItem(this, item);
			}
		}

		/// <summary>
		/// パスの現在の状態をリストビューに反映します。
		/// </summary>
		private void ReflectModify(string path)
		{
			// Three cases. A path that exists and is listed is updated. A path that exists but is
			// unlisted is added only when it lies directly in the listed folder and passes the
			// filter. A listed path that no longer exists is removed.
			ExplorerListViewItem item = (ExplorerListViewItem)ListViewHelper.GetListViewItemFromIndex(this, path);
			if(LanlalorDirectory.ExistsFileOrDir(path))
			{
				if(item != null)
				{
					LanlalorFileInfo fileInfo = new LanlalorFileInfo(path);
					fileInfo.SetDisplayName();
					ListViewHelper.UpdateListViewItem(this, item, fileInfo);
				}
				else if(this.IsListedFolder(FileUtility.GetParentDir(path)) && this.IsMatchFilter(FileUtility.GetFileName(path)))
				{
					ListViewHelper.AddListViewItem(this, path);
				}
			}
			else if(item != null)
			{
				ListViewHelper.DeleteListViewItem(this, item);
			}
		}

		/// <summary>
		/// 表示しているフォルダかどうか。検索結果には新しいアイテムを追加しません。
		/// </summary>
		private bool IsListedFolder(string dir)
		{
			// Search results always give false here, as do paths outside the listed folder.
			return this.listView.ContentsType == ListViewContentsTypeEnum.Directory && this.listView.SelectDirPath != null &&
				FormatUtility.IsSameString(dir, this._controller.GetCreateFolderPath(this.listView.SelectDirPath));
		}

		/// <summary>
		/// フィルタに合う名前かどうか。正のフィルタは合うもの、負のフィルタは合わないものを表示します。
		/// </summary>
		private bool IsMatchFilter(string name)
		{
			if(this.listView.Filter == null || this.listView.Filter == string.Empty)
			{
				return true;
			}
			// The match result must equal FilterType. A name that matches shows when FilterType is
			// true; a name that does not match shows when FilterType is false.
			return FilterUtil.IsMatchFilterExp(name, this.listView.Filter) == this.listView.FilterType;
		}

		#endregion

		#region リストビューのイベント

		private void listView_OnItemLoad(object sender, CShItem cshItem)
		{
			// Opening a folder inside the list goes through SetSelectPath, so locks and history
			// apply to it.
			this.SetSelectPath(cshItem);
		}

		/// <summary>
		/// 読み込みが終わった時の処理。読み込みのスレッドから呼ばれます。
		/// </summary>
		private void listView_OnLoadFinish(object sender, EventArgs e)
		{
			if(this.InvokeRequired)
			{
				// After the form is closed or disposed, the finish is dropped rather than posted.
				if(this.IsHandleCreated && !this.IsDisposed)
				{
					this.BeginInvoke(new EventHandler(this.listView_OnLoadFinish), new object[]{sender, e});
				}
				return;
			}
			this._isSetSelectPath = false;
			this._requiredSelectChange = true;
			// Only the active tab drives the main form's address bar and tree.
			if(this.MainForm.ActiveMdiChild == this)
			{
				this.SyncMainForm();
			}
		}

		private void listView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			// e.Item is an index into the list's Items.
			ExplorerListViewItem item = (ExplorerListViewItem)this.listView.Items[e.Item];
			// Only real files and folders can be renamed; the parent entry never.
			if(item.IsParent || !LanlalorDirectory.ExistsFileOrDir(item.Path))
			{
				e.CancelEdit = true;
				return;
			}
			// With rename by property window, the property tab takes over the rename.
			if(this._controller.Setting.RenameUseProperty)
			{
				e.CancelEdit = true;
				this.MainForm.SetPropertyWindow(item.ShellFolderItem);
				this.MainForm.EnabledPropertyWindow = true;
				MainViewHelper.ActivatePropertyTabForRename();
				return;
			}
			// Set only when the list's own edit box opens. The key handlers yield to the edit
			// while it is set.
			this._isLabelEditing = true;
		}

		private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			this._isLabelEditing = false;
			// The control never keeps the typed text; the item is updated from the name the
			// rename settled on.
			e.CancelEdit = true;
			ExplorerListViewItem item = (ExplorerListViewItem)this.listView.Items[e.Item];
			// An empty or unchanged name does nothing.
			if(e.Label == null || e.Label == string.Empty || e.Label == item.Text)
			{
				return;
			}
			string oldPath = item.Path;
			try
			{
				// The rename goes through MainViewHelper, and errors from it are shown to the
				// user.
				string newPath = MainViewHelper.RenameActiveForm(oldPath, e.Label, null);
				MainViewHelper.RequestRename(oldPath, newPath);
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
		}

		#endregion

		#region キー操作

		/// <summary>
		/// CtrlまたはShiftを押したキーと、Tab、Escapeの処理
		/// </summary>
		private void listView_PreKeyDownWithControl(object sender, KeyEventArgs e)
		{
			// During a rename the keys belong to the edit box.
			if(this._isLabelEditing)
			{
				// Handled false leaves the key to the edit box.
				e.Handled = false;
				return;
			}
			MainForm mf = this.MainForm;
			// Handled defaults to true. Each branch sets it back to false for keys it does not
			// take, so those reach the list's normal handling.
			e.Handled = true;
			// KeyData equals Keys.Tab only with no modifier held. Ctrl+Tab is handled in the
			// Control branch below.
			if(e.KeyData == Keys.Tab)
			{
				MainViewHelper.ActivateFolderTab();
			}
			else if(e.KeyData == Keys.Escape)
			{
				if(this._controller.DragImageForm.Visible)
				{
					this._controller.DragImageForm.Visible = false; // ドラッグ中断
				}
			}
			else if(e.Modifiers == Keys.Control)
			{
				// The list view takes these keys before the main menu, so the menu shortcuts are
				// run from here.
				switch(e.KeyCode)
				{
					case Keys.C:
						mf.mnEditCopy.PerformClick();
						break;
					case Keys.X:
						mf.mnEditCut.PerformClick();
						break;
					case Keys.E:
						mf.mnEditCopyAdd.PerformClick();
						break;
					case Keys.V:
						mf.mnEditPaste.PerformClick();
						break;
					case Keys.M:
						mf.mnEditMove.PerformClick();
						break;
					case Keys.A:
						ListViewHelper.SelectAll(this);
						break;
					case Keys.N:
						mf.mnFileNewWin.PerformClick();
						break;
					case Keys.B:
						this.ShowBatchRenameForm();
						break;
					case Keys.D:
						this.CreateNewFolder();
						break;
					case Keys.L:
						this.ShowNewFolderEx();
						break;
					case Keys.F:
						MainViewHelper.SetSearchLocation();
						break;
					case Keys.W:
					case Keys.F4:
						this.Close();
						break;
					case Keys.F5:
						this.RefreshView();
						break;
					case Keys.Tab:
						// Ctrl+Tab switches the active tab.
						MainViewHelper.ChangeSelectedTabRaiseMouseWheel(1);
						break;
					default:
						e.Handled = false;
						break;
				}
			}
			else if(e.Modifiers == Keys.Shift)
			{
				// Shift+Delete goes to mnEditKill. A plain Delete goes to mnEditRecycle in
				// listView_KeyDown.
				if(e.KeyCode == Keys.Delete)
				{
					mf.mnEditKill.PerformClick();
				}
				else if(e.KeyCode == Keys.A)
				{
					mf.mnEditSelectSwitch.PerformClick();
				}
				else
				{
					e.Handled = false;
				}
			}
			else
			{
				e.Handled = false;
			}
		}

		/// <summary>
		/// 修飾キーなしとAltを押したキーの処理
		/// </summary>
		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			if(this._isLabelEditing)
			{
				return;
			}
			// Alt with Left, Right or Up moves back, forward and to the parent folder in this tab.
			if(e.Modifiers == Keys.Alt)
			{
				e.Handled = true;
				if(e.KeyCode == Keys.Left)
				{
					MainViewHelper.SetPrevHistory(this);
				}
				else if(e.KeyCode == Keys.Right)
				{
					MainViewHelper.SetNextHistory(this);
				}
				else if(e.KeyCode == Keys.Up)
				{
					MainViewHelper.SetParentDirectory(this);
				}
				else
				{
					e.Handled = false;
				}
			}
			else if(e.Modifiers == Keys.None)
			{
				e.Handled = true;
				switch(e.KeyCode)
				{
					case Keys.Back:
						MainViewHelper.SetPrevHistory(this);
						break;
					case Keys.Delete:
						this.MainForm.mnEditRecycle.PerformClick();
						break;
					case Keys.F2:
						if(this.listView.SelectedItems.Count > 0)
						{
							// Only the first selected item is edited.
							this.listView.SelectedItems[0].BeginEdit();
						}
						break;
					case Keys.F5:
						this.RefreshView();
						break;
					case Keys.Apps:
						ListViewHelper.EmulateMouseButtonClick(this, e);
						break;
					default:
						e.Handled = false;
						break;
				}
			}
		}

		/// <summary>
		/// Mono hands Alt and a key to ProcessCmdKey and never raises the list's KeyDown for it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// A KeyEventArgs is built only to read the modifiers. Only Alt combinations are sent
			// to listView_KeyDown.
			KeyEventArgs e = new KeyEventArgs(keyData);
			if(e.Modifiers == Keys.Alt)
			{
				this.listView_KeyDown(this.listView, e);
			}
			// When the handler took the key, true is returned and the base processing is skipped.
			return e.Handled || base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region マウス操作

		private void listView_MouseDown(object sender, MouseEventArgs e)
		{
			Setting setting = this._controller.Setting;
			if(e.Button == MouseButtons.Right && setting.EnabledGesture)
			{
				// The gesture starts on right button down. listView_MouseUp finishes it or shows
				// the menu.
				this._controller.GestureSvc.StartGesture();
			}
			else if(e.Button == MouseButtons.Left && e.Clicks == 2 && this.listView.GetItemAt(e.X, e.Y) == null)
			{
				// A double click on an empty part of the list runs the command chosen in the settings.
				this.ExecuteMouseCommand(setting.ListViewDblClickAction);
			}
		}

		private void listView_MouseUp(object sender, MouseEventArgs e)
		{
			// With gestures off, IsWorking is false and the menu opens at once.
			if(e.Button == MouseButtons.Right)
			{
				GestureService gestureSvc = this._controller.GestureSvc;
				// A recognised or cancelled gesture replaces the menu.
				if(gestureSvc.IsWorking)
				{
					// FinishGesture returns true when a gesture was recognised.
					if(gestureSvc.FinishGesture() || gestureSvc.IsCancel)
					{
						return;
					}
				}
				this.ShowContextMenu(e);
			}
			else if(e.Button == MouseButtons.Middle)
			{
				this.ExecuteMouseCommand(this._controller.Setting.ListViewMiddleClickAction);
			}
		}

		/// <summary>
		/// 設定で選んだコマンドをこのフォームに対して実行します。
		/// </summary>
		private void ExecuteMouseCommand(string commandName)
		{
			// A name that matches no command does nothing.
			ILanlalorCommand command = CommandManager.GetInstance().GetCommand(commandName);
			if(command != null)
			{
				command.Execute(this);
			}
		}

		/// <summary>
		/// アイテムの上ではシェルのコンテキストメニューを、何も無い所ではこのフォームのメニューを表示します。
		/// </summary>
		private void ShowContextMenu(MouseEventArgs e)
		{
			// The shell menu needs an item under the cursor and a selection. Otherwise this form's
			// menu appears.
			if(this.listView.GetItemAt(e.X, e.Y) != null && this.listView.SelectedItems.Count > 0)
			{
				CShItem[] items = ListViewHelper.GetSelectedCShItems(this);
				// Search results pass no parent folder.
				CShItem parentItem = (this.listView.ContentsType == ListViewContentsTypeEnum.Directory) ? this.listView.SelectFolder : null;
				// The menu is placed in screen coordinates; the list receives its messages.
				Point pt = this.listView.PointToScreen(new Point(e.X, e.Y));
				this._controller.GetExplorerContextMenu(items, parentItem, this.listView.Handle, pt.X, pt.Y);
			}
			else
			{
				this.contextListView.Show(this.listView, new Point(e.X, e.Y));
			}
		}

		private void contextListView_Popup(object sender, EventArgs e)
		{
			bool canCreate = this.GetCreateDirPath() != string.Empty;
			bool canPaste = canCreate && ClipBoardUtil.GetFilePathArray() != null;
			// Copy, move and paste share one rule: a folder to create in and files on the
			// clipboard.
			this.mnPasteHere.Enabled = canPaste;
			this.mnCopyHere.Enabled = canPaste;
			this.mnMoveHere.Enabled = canPaste;
			this.mnNew.Enabled = canCreate;

			// The new-file entries follow the two folder entries and the separator, and are read
			// once.
			if(canCreate && this.mnNew.MenuItems.Count <= 3)
			{
				this.Cursor = Cursors.WaitCursor;
				ListViewHelper.CreateShellNewItem(this, this.mnNew);
				this.Cursor = Cursors.Default;
			}
		}

		private void mnPasteHere_Click(object sender, EventArgs e)
		{
			// The cut mark is read before pasting; moved files are taken off the clipboard.
			bool isMove = ClipBoardUtil.IsMove;
			// PasteHereFromClipboard queues a move or copy as a file task.
			this.PasteHereFromClipboard(isMove);
			if(isMove)
			{
				ClipBoardUtil.Clear();
			}
		}

		private void mnCopyHere_Click(object sender, EventArgs e)
		{
			// The explicit copy and move entries ignore the cut mark and leave the clipboard as it
			// is.
			this.PasteHereFromClipboard(false);
		}

		private void mnMoveHere_Click(object sender, EventArgs e)
		{
			this.PasteHereFromClipboard(true);
		}

		private void mnNewDir_Click(object sender, EventArgs e)
		{
			this.CreateNewFolder();
		}

		private void mnNewDirEx_Click(object sender, EventArgs e)
		{
			this.ShowNewFolderEx();
		}

		private void mnProperty_Click(object sender, EventArgs e)
		{
			// Forces the panels to the current selection even without a pending change, then
			// brings up the property tab.
			this.SelectItemsChange(true);
			MainViewHelper.ActivatePropertyTabForRename();
		}

		#endregion

		#region ドラッグ＆ドロップ

		/// <summary>
		/// ドロップ先のフォルダ。カーソルの下のフォルダ、無ければ表示中のフォルダです。
		/// </summary>
		private string GetDropDirPath(DragEventArgs e)
		{
			// e.X and e.Y are screen coordinates and must be converted before the hit test.
			Point p = this.listView.PointToClient(new Point(e.X, e.Y));
			ExplorerListViewItem item = (ExplorerListViewItem)this.listView.GetItemAt(p.X, p.Y);
			// A non-file item that exists as a folder on disk receives the drop. Otherwise the
			// drop goes to the listed folder, or to an empty string when creating is not possible
			// here.
			if(item != null && item.ShellItemType != ShellItemType.File && LanlalorDirectory.ExistsDir(item.Path))
			{
				return item.Path;
			}
			return this.GetCreateDirPath();
		}

		/// <summary>
		/// ドラッグ中の効果を決めます。タブの上のドラッグからも呼ばれます。
		/// </summary>
		public void listView_DragOver(object sender, DragEventArgs e)
		{
			// A URL is downloaded into the folder (a link from X11 may carry a file list as well).
			string url = WebUtility.GetWebShortCutUrl(e);
			if(!e.Data.GetDataPresent(DataFormats.FileDrop) || url != null)
			{
				e.Effect = (url != null && this.GetCreateDirPath() != string.Empty) ?
					DragDropEffects.Copy : DragDropEffects.None;
				return;
			}

			// The source folder test below looks only at the first dragged path.
			string[] items = (string[])e.Data.GetData(DataFormats.FileDrop);
			string destDir = this.GetDropDirPath(e);
			// Nothing can be dropped where there is no folder, nor back into the folder the
			// items come from.
			if(items == null || items.Length == 0 || destDir == string.Empty ||
				FormatUtility.IsSameString(FileUtility.GetParentDir(items[0]), destDir))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			// KeyState bits: 8 is Ctrl, 4 is Shift and 32 is Alt. They are tested in that order,
			// so Ctrl+Shift gives Copy.
			if((e.KeyState & 8) > 0)
			{
				e.Effect = DragDropEffects.Copy;
			}
			else if((e.KeyState & 4) > 0)
			{
				e.Effect = DragDropEffects.Move;
			}
			else if((e.KeyState & 32) > 0)
			{
				e.Effect = DragDropEffects.Link;
			}
			else
			{
				// With no modifier, a drop within a drive moves and a drop across drives copies.
				string sourceDrive = FileUtility.GetPathRoot(items[0]).ToUpper();
				string destDrive = FileUtility.GetPathRoot(destDir).ToUpper();
				// Example: C:\A\x.txt dropped into C:\B moves, while the same file dropped into
				// D:\B copies.
				e.Effect = (sourceDrive == destDrive) ? DragDropEffects.Move : DragDropEffects.Copy;
			}

			// While the list's own items are dragged it selects one item at a time, so the folder
			// under the cursor shows as the target.
			if(!this.listView.MultiSelect)
			{
				// MultiSelect is false only during a drag that listView_ItemDrag started from this
				// list.
				Point p = this.listView.PointToClient(new Point(e.X, e.Y));
				ListViewItem item = this.listView.GetItemAt(p.X, p.Y);
				if(item != null && !item.Selected)
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// ドロップされたファイルをコピー、移動、ショートカット作成します。タブへのドロップからも呼ばれます。
		/// </summary>
		public void listView_DragDrop(object sender, DragEventArgs e)
		{
			// Kept on the controller so the drop menu can still read it after this handler.
			this._controller.DragEventArgs = e;
			// The destination is computed again at drop time from the drop position.
			string destDir = this.GetDropDirPath(e);
			// A drop that DragOver rated None ends here.
			if(destDir == string.Empty || e.Effect == DragDropEffects.None)
			{
				return;
			}

			string url = WebUtility.GetWebShortCutUrl(e);
			if(!e.Data.GetDataPresent(DataFormats.FileDrop) || url != null)
			{
				if(url != null)
				{
					// The download uses the drag data itself, not only the URL string.
					WebDownloadManager.GetInstance().StartDownload(e, destDir);
				}
				return;
			}

			string[] items = (string[])e.Data.GetData(DataFormats.FileDrop);
			// DragButton is the button listView_ItemDrag stored when the drag began.
			if(this._controller.DragButton == MouseButtons.Right)
			{
				// A right-button drop asks what to do with the drop menu of the main form.
				this._controller.DragDropData.DestItem = new CShItem(destDir);
				this._controller.DragDropData.DropPoint = new Point(e.X, e.Y);
				Point p = this.listView.PointToClient(new Point(e.X, e.Y));
				// The drop menu reads DestItem, DropPoint and the stored DragEventArgs from the
				// controller.
				this.MainForm.contextDragDrop.Show(this.listView, p);
				return;
			}

			try
			{
				if(e.Effect == DragDropEffects.Link)
				{
					foreach(string path in items)
					{
						ShortCutUtil.Create(destDir, path);
					}
					// Shortcuts are made right away, so their notices are reflected now.
					this.FileSystemModifyProcess();
				}
				else
				{
					bool isCopy = (e.Effect == DragDropEffects.Copy);
					// Copy and move run as queued file tasks. Their results reach the list later
					// through the watcher.
					this._controller.AddFileTask(string.Join("|", items), destDir,
						isCopy ? LanlalorFileCommandTypeEnum.Copy : LanlalorFileCommandTypeEnum.Move);
				}
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
		}

		private void listView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// A right-button stroke that began a gesture is not a drag.
			if(e.Button == MouseButtons.Right && this._controller.GestureSvc.IsWorking)
			{
				return;
			}

			ArrayList pathList = new ArrayList();
			ArrayList itemList = new ArrayList();
			foreach(ExplorerListViewItem item in this.listView.SelectedItems)
			{
				// The parent entry and items that no longer exist are not dragged.
				if(!item.IsParent && LanlalorDirectory.ExistsFileOrDir(item.Path))
				{
					pathList.Add(item.Path);
					itemList.Add(item.ShellFolderItem);
				}
			}
			if(pathList.Count == 0)
			{
				return;
			}
			string[] paths = (string[])pathList.ToArray(typeof(string));

			// A missing icon must not stop the drag; the image is just left empty.
			Icon icon = null;
			try
			{
				// The drag image uses the icon of the first path only.
				icon = ExtractIcons.GetIconForSize(paths[0], false);
			}
			catch
			{
			}
			DragImageForm dragImageForm = this._controller.DragImageForm;
			dragImageForm.SetImage(icon);
			dragImageForm.Visible = true;
			dragImageForm.TargetPathArray = paths;
			// The drag image gives the list its multi-select mode back when the drag ends.
			dragImageForm.DragListView = this.listView;
			// Single selection lets listView_DragOver mark the folder under the cursor during the
			// drag.
			this.listView.MultiSelect = false;
			// The shown drag image takes the focus; the list takes it back, as the tree does.
			this.listView.Focus();

			// Old drag data is cleared before the new source items, button and start folder are
			// stored.
			this._controller.DragDropData.Clear();
			this._controller.DragDropData.SourceItems = (CShItem[])itemList.ToArray(typeof(CShItem));
			this._controller.DragButton = e.Button;
			this._controller.DragStartPath = this.listView.SelectDirPath;

			DataObject data = new DataObject(DataFormats.FileDrop, paths);
			// DoDragDrop does not return until the drop or cancel. The allowed effects include all
			// three, and DragOver chooses among them.
			this.listView.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
		}

		private void listView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// Esc during the drag only hides the drag image here; the drag itself is ended by the
			// framework.
			if(e.EscapePressed)
			{
				this._controller.DragImageForm.Visible = false;
			}
		}

		#endregion

		#region フォームのイベント

		/// <summary>
		/// アクティブになった時の処理。Monoでは最初の表示の後はActivatedが発生しないため、
		/// タブの切り替えで受け取るGotFocusでも呼ばれます。
		/// </summary>
		private void ListViewForm_Activated(object sender, EventArgs e)
		{
			if(this._isClosed)
			{
				return;
			}
			// Makes this form's tab the selected one in the main form.
			this.MainForm.ChangeActiveTabPage(this);
			// Tabs restored at start-up are read when first shown, not while they are restored.
			if(this.IsRestore && !this.MainForm.IsTabSorting)
			{
				this.RestoreListView();
			}
			this._requiredSelectChange = true;
			this.SyncMainForm();
		}

		private void ListViewForm_Resize(object sender, EventArgs e)
		{
			// Set by other code while it changes the window's border, state or docking.
			if(this._resizeLock)
			{
				return;
			}
			// Maximizing a floating or split window goes back to the tab layout.
			if(this.WindowState == FormWindowState.Maximized &&
				WindowDivider.GetInstance().DivideState != WindowDivideStateEnum.Tab)
			{
				MainViewHelper.ChangeChildrenDockFill();
			}
		}

		private void ListViewForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the main form closes every tab; then nothing is recorded or rearranged. The
			// work is done here rather than when closed, because Mono disposes an MDI child
			// before it raises FormClosed.
			if(e.Cancel || e.CloseReason == CloseReason.MdiFormClosing || this._isClosed)
			{
				return;
			}
			// Set first so that later activation, restore and file-change calls on this form stop.
			this._isClosed = true;
			this.fileSystemWatcher.EnableRaisingEvents = false;
			// Stops any search still filling the list.
			this.listView.SearchAbort();

			// The folder goes to the recently closed list, which File>最近閉じたフォルダ reopens.
			if(this.listView.ContentsType == ListViewContentsTypeEnum.Directory)
			{
				// A tab never loaded records its restore path; a loaded tab records the listed
				// folder.
				MainViewHelper.AddRecentCloseTab(this.IsRestore ? this.RestorePath : this.listView.SelectDirPath);
			}
			// Passing null only takes this form's mark off the tree.
			this.MarkNode(null, string.Empty);
			this._controller.MoveHistoryHolder.Remove(this);

			// Closing several tabs at once takes the tabs out itself. Otherwise the tab goes,
			// another tab becomes active, and then the panes are laid out again.
			if(!this.IsClosing)
			{
				// When IsClosing is set, the code closing the tabs removes them itself.
				this.MainForm.RemoveTabPage(this);
				WindowDivider.GetInstance().NotifyCloseEvent(this);
			}
		}

		#endregion
	}
}
