/*
 * Builds and restores the program's main window, a form with a tab strip, side and bottom panels,
 * a toolbar, an address bar and a status bar. The constructor shows a splash form and loads
 * settings through the FileController singleton. It then builds the controls and lays out the
 * panels through the PanelManager singleton. It restores sizes, pane visibility and colours from
 * the saved Setting, creates the command bar and registers for shell change notifications, moving
 * the splash progress from 10 to 90 as it goes. The properties mostly wrap flags that other code
 * sets and reads, and Dispose undoes the CoInitialize made at the end of construction.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Shell32;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.ValviDor.ShellExt;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ValviDorのメイン画面
	/// </summary>
	public partial class MainForm : LanlalorFlatMenuForm
	{

		#region FIELD

		/// <summary>
		/// Date pattern with no leading zeros on month, day and hour, and a 24-hour clock with
		/// two-digit minutes.
		/// </summary>
		private const string FORMAT_DATE = "yyyy/M/d H:mm" ;
		public MainMenu mainMenu;
		public Panel pnLeft;
		public Splitter splitV;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The form owns this bitmap: the BackImage setter disposes the old one before storing the
		/// new one.
		/// </summary>
		private System.Drawing.Bitmap _backImage = null;

		private FileController _controller = null;
		/// <summary>
		/// Marked volatile so a read on another thread sees the latest write instead of a cached
		/// value; the same holds for the other volatile flags here.
		/// </summary>
		private volatile bool _isTreeViewRefresh = false;
		public Panel pnTabs;
		public LanlalorTabControl tabCtrlWindows;
		public Panel pnLeftBottom;
		public StatusBar statusBar;
		private StatusBarPanel statusBarPanel1;
		private Panel pnAddress;
		public Label lblAddress;
		public ShellDriveComboBox cbAddress;
		private ToolBar toolBar;
		private bool _isTabWindowsDrag = false;
		private bool _isTabChange = false;
		private LanlalorImageMenuItem mnWin;
		private LanlalorImageMenuItem mnWinCascade;
		private LanlalorImageMenuItem mnWinTileVertical;
		private LanlalorImageMenuItem mnWinTileHorizontal;
		private LanlalorImageMenuItem mnWinArrangeIcons;
		public LanlalorButton btnAddressMove;
		private Panel pnAddressLeft;
		private Panel pnAddressRight;
		public LanlalorFlatComboBox cbFilter;
		public LanlalorImageMenuItem mnFile;
		public LanlalorImageMenuItem mnFileNewWin;
		private LanlalorImageMenuItem mnView;
		private LanlalorImageMenuItem mnViewIcon;
		private LanlalorImageMenuItem mnViewList;
		private LanlalorImageMenuItem mnViewDetails;
		private LanlalorImageMenuItem mnViewThumnail;
		/// <summary>
		/// Filled in the constructor in a fixed order: icon, list, details, then thumbnail.
		/// </summary>
		private ArrayList _viewMenuList = new ArrayList();
		private bool _requiredAddNode = false;
		public ContextMenu contextTabWindows;
		public LanlalorImageMenuItem mnTabWindowsClose;
		public LanlalorImageMenuItem mnTabWindowsCloseAll;
		private LanlalorImageMenuItem menuItem7;
		public LanlalorImageMenuItem mnTabWindowsNew;
		private ImageList toolBarImageList;
		private ToolBarButton tbNewWin;
		private ToolBarButton tbSeparator1;
		private ToolBarButton tbMovePrev;
		private ToolBarButton tbMoveNext;
		private ToolBarButton tbMoveUp;
		private ToolBarButton tpSeparator2;
		private ToolBarButton tbViewChange;
		private ContextMenu contextPrevList;
		private ContextMenu contextNextList;
		private ContextMenu contextViewChange;
		private LanlalorImageMenuItem mnViewIcon2;
		private LanlalorImageMenuItem mnViewList2;
		private LanlalorImageMenuItem mnViewDetails2;
		private LanlalorImageMenuItem mnViewThumbnail2;
		private LanlalorImageMenuItem mnEdit;
		public LanlalorImageMenuItem mnEditCopy;
		public LanlalorImageMenuItem mnEditPaste;
		public LanlalorImageMenuItem mnEditMove;
		private LanlalorImageMenuItem menuItem8;
		public LanlalorImageMenuItem mnEditSelectAll;
		private LanlalorImageMenuItem mnEditCreateShortCut;
		private LanlalorImageMenuItem menuItem1;
		private LanlalorImageMenuItem menuItem2;
		public LanlalorImageMenuItem mnEditRecycle;
		public LanlalorImageMenuItem mnEditKill;
		private volatile bool _doingTimer = false;
		private LanlalorImageMenuItem mnTool;
		private LanlalorImageMenuItem mnToolNetworkConnect;
		private LanlalorImageMenuItem mnToolNetworkDisconnect;
		private LanlalorImageMenuItem menuItem5;
		private LanlalorImageMenuItem mnToolFolderOption;
		private volatile bool _isAddressChange = false;
		private ToolBarButton tbSeparator3;
		private ToolBarButton tbCreateFolder;
		private ToolBarButton tbCreateFolderEx;
		private ToolBarButton tbBatchRename;
		private LanlalorImageMenuItem menuItem9;
		private LanlalorImageMenuItem mnViewRefresh;
		private LanlalorImageMenuItem mnFileExit;
		public LanlalorFlatComboBox cbFilterType;
		/// <summary>
		/// Starts as true, so maximized child state is carried over unless something turns it off.
		/// </summary>
		private bool _maximizedChildren = true;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.StatusBarPanel statusBarPanel3;
		private System.Windows.Forms.StatusBarPanel statusBarPanel4;
		public System.Windows.Forms.Timer dateTimer;
		private bool _isFilterChange = false;
		private LanlalorImageMenuItem menuItem10;
		private LanlalorImageMenuItem mnViewMoveParent;
		private LanlalorImageMenuItem mnToolSetting;
		private LanlalorImageMenuItem menuItem11;
		private LanlalorImageMenuItem menuItem12;
		private LanlalorImageMenuItem mnWinAllClose;
		private LanlalorImageMenuItem mnEditCopyDialog;
		private LanlalorImageMenuItem mnEditMoveDialog;
		private LanlalorImageMenuItem menuItem15;
		private LanlalorImageMenuItem menuItem13;
		private LanlalorImageMenuItem mnViewContentsPreview;
		private LanlalorImageMenuItem mnToolCreateFolder;
		private LanlalorImageMenuItem mnEditCopyFolderTree;
		public Splitter spAddress;
		public Splitter spLeft;
		public Splitter spRight;
		public Panel pnLeftTop;
		public ImageList generalImageList;
		public LanlalorImageMenuItem mnTabWindowsCloseAllButThis;
		private FolderBrowserDialog fbDlg;
		public LanlalorImageMenuItem mnEditCut;
		private LanlalorImageMenuItem mnHelp;
		public ContextMenu contextDragDrop;
		private LanlalorImageMenuItem mnDragDropCopyHere;
		private LanlalorImageMenuItem mnDragDropMoveHere;
		private LanlalorImageMenuItem mnDragDropCopyTreeHere;
		public LanlalorImageMenuItem mnDragDropShortCut;
		public LanlalorImageMenuItem mnViewFolder;
		public LanlalorImageMenuItem mnViewProperty;
		private LanlalorImageMenuItem mnFileCreateNew;
		private LanlalorImageMenuItem menuItem4;
		private LanlalorImageMenuItem mnFileBatchRename;
		private LanlalorImageMenuItem menuItem6;
		private RegexMenuCreator _regexMenuCreatorFilter;
		private ContextMenu contextFilterRegex;
		public System.Windows.Forms.Label lblFilter;
		public LanlalorImageMenuItem mnTabWindowsNaviLock;
		private ToolBarButton tbSearch;
		private ToolBarButton tpSeparator4;
		public LanlalorImageMenuItem mnTabWindowsFav;
		private LanlalorImageMenuItem menuItem18;
		private bool _isTabSorting = false;
		private bool _requiredTabResize = false;
		private Point _tabMouseDownPoint = Point.Empty;
		private System.Windows.Forms.StatusBarPanel statusBarPanel5;
		private System.Windows.Forms.StatusBarPanel statusBarPanel6;
		private LanlalorImageMenuItem mnFileRenameHistory;
		/// <summary>
		/// Untyped queue, so items come out as object and callers must cast them.
		/// </summary>
		private Queue _openFolderQuque = new Queue();
		private LanlalorImageMenuItem menuItem17;
		private LanlalorImageMenuItem mnViewToolBar;
		private LanlalorImageMenuItem mnViewStatusBar;
		private bool _requiredRefreshTree = false;
		private LanlalorImageMenuItem menuItem20;
		private LanlalorImageMenuItem mnDragDropChangeShell;
		private LanlalorImageMenuItem mnViewAddressBar;
		private LanlalorImageMenuItem mnToolFileRun;
		private LanlalorImageMenuItem mnToolToggleDesktop;
		private ToolBarButton tbSeparator5;
		private ToolBarButton tbThumbSizeChange;
		public ContextMenu contextThumbSizeChange;
		public Splitter spPreview;
		private ToolBarButton tbSetting;
		private LanlalorImageMenuItem mnViewClipboardPreview;
		private LanlalorImageMenuItem mnHelpTopic;
		private LanlalorImageMenuItem mnHelpVersion;
		private LanlalorImageMenuItem mnHelpWebAccess;
		public LanlalorImageMenuItem mnEditSelectDirAll;
		public LanlalorImageMenuItem mnEditSelectFileAll;
		public CloseLabel closeLabel;
		public LanlalorButton btnAddressExecute;
		private ContextMenu contextMove;
		private LanlalorImageMenuItem mnMoveSameWin;
		private LanlalorImageMenuItem mnMoveNewWin;
		private LanlalorImageMenuItem mnMoveOpenExplorer;
		private LanlalorImageMenuItem menuItem25;
		private LanlalorImageMenuItem mnMoveOpenCmd;
		private LanlalorImageMenuItem mnHelpVersionConfirm;
		public LanlalorImageMenuItem mnFileAddFav;
		public IncrementalSearchBar searchBar;
		public LanlalorImageMenuItem mnViewSearchBar;
		public LanlalorImageMenuItem mnTabWindowsRight;
		public LanlalorImageMenuItem mnTabWindowsLeft;
		private SplashForm _splashForm;
		private LanlalorImageMenuItem mnWindowDivideV;
		private LanlalorImageMenuItem mnWindowDivH;
		private ShellNotifyReciever _shellNotifyReciever;
		/// <summary>
		/// Created with the form so it exists before the constructor registers the window handle
		/// with it.
		/// </summary>
		private ShellNotifications _shellNotifications = new ShellNotifications();
		private LanlalorImageMenuItem menuItem24;
		public LanlalorImageMenuItem mnTabWindowsFolderLock;
		private LanlalorImageMenuItem menuItem22;
		public LanlalorImageMenuItem mnTabWindowsSort;
		public LanlalorImageMenuItem mnTabWindowsSwitch;
		private Panel pnBottomLeft;
		private Panel pnBottomRight;
		private Panel pnBottom;
		public TabContainer tcLeftTop;
		public TabContainer tcLeftBottom;
		public TabContainer tcBottomLeft;
		public TabContainer tcBottomRight;
		private ContextMenu contextNotify;
		private LanlalorImageMenuItem mnNotifyShow;
		private LanlalorImageMenuItem mnNotifyClose;
		public LanlalorImageMenuItem mnEditCopyAdd;
		private LanlalorImageMenuItem menuItem3;
		public LanlalorImageMenuItem mnFileCloseRecent;
		public LanlalorImageMenuItem mnEditSelectSwitch;
		public LanlalorImageMenuItem mnViewCommandBar;
		private LanlalorNotifyIcon _notifyIcon;
		private LanlalorImageMenuItem mnTabWindowsFavAllTab;
		private LanlalorImageMenuItem mnToolEraceRecycleBox;


		#endregion

		/// <summary>
		/// メインフォーム
		/// </summary>
		public MainForm()
		{
			// Each stage appends a label here before it runs, so if startup throws, the logged
			// trace ends with the stage that failed.
			string step = string.Empty;
			try
			{
				// スプラッシュ表示
				MainViewHelper.DebugWrite("スプラッシュ表示");
				this._splashForm = new SplashForm();
				this._splashForm.Show();
				// The constructor blocks the message loop, so DoEvents gives the splash form a
				// chance to paint before the slow work starts.
				Application.DoEvents();

				step += "設定読込開始\r\n";

				// 設定ロード
				MainViewHelper.DebugWrite("設定読込");
				// Settings must be loaded here before the controller's Setting is read later in
				// the constructor.
				this._controller = FileController.GetInstance();
				this._splashForm.SetLoadingProgress(10);
				this._controller.SettingLoad();
				this._controller.MainForm = this;
				this._splashForm.SetLoadingProgress(20);

				// キャラクターロードが起動するか(AutoRunではない)
				if(System.Environment.GetCommandLineArgs().Length == 1)
				{
					// Runs only when the argument array has exactly one entry (the executable
					// path), meaning the program was started with no extra arguments.
					MainViewHelper.DebugWrite("キャラクター読込");
					this.LoadCharactor();
				}

				// GUIの初期化
				step += "コントロール初期化開始\r\n";
				MainViewHelper.DebugWrite("コントロール初期化");
				// Every control field is null until this runs, so no step touching a control may
				// move above it.
				this.InitializeComponent();
				this._splashForm.SetLoadingProgress(30);
				// The icon is read from an embedded resource stream named by ViewConst.ICO_APP
				// instead of from a file on disk.
				this.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(ViewConst.ICO_APP));

				// 設定にしたがって各領域のサイズ、位置設定
				Setting theSetting		= this._controller.Setting;

				// パネルを初期化
				step += "パネル初期化開始";
				MainViewHelper.DebugWrite("パネル初期化");
				PanelManager panelManager = PanelManager.GetInstance();
				// PanelManager is given the form before SetLayout or LayoutDefault runs, since
				// those steps arrange panels belonging to this form.
				panelManager.MainForm = this;

				if(theSetting.TabPanelLayout.IsSettingLayout == true)
				{
					// A saved layout is used only when the setting marks it as set; otherwise the
					// default arrangement is applied.
					panelManager.SetLayout(theSetting.TabPanelLayout);
				}
				else
				{
					panelManager.LayoutDefault();
				}

				this._splashForm.SetLoadingProgress(40);

				// ツールバーアイテム初期化
				step += "ツールバー初期化開始\r\n";
				MainViewHelper.DebugWrite("ツールバー初期化");
				// The designer's images are cleared first so ToolBarHelper's images replace them
				// rather than being appended after them.
				this.toolBarImageList.Images.Clear();
				ToolBarHelper.LoadImage(this.toolBarImageList);
				ToolBarHelper.CreateThumbSizeMenu(this.contextThumbSizeChange);
				this._splashForm.SetLoadingProgress(50);

				// 正規表現メニュー作成
				step += "正規表現メニュー作成開始\r\n";
				MainViewHelper.DebugWrite("正規表現メニュー初期化");
				this._regexMenuCreatorFilter = new RegexMenuCreator();
				// The designer's context menu field is replaced by the menu the creator builds,
				// and clicks on its items are routed to RegexMenuCreatorFilter_MenuClick.
				this.contextFilterRegex = this._regexMenuCreatorFilter.GetRegexMenu();
				this._regexMenuCreatorFilter.MenuClick +=new EventHandler(RegexMenuCreatorFilter_MenuClick);

				// 表示メニュー
				this._viewMenuList.Add(this.mnViewIcon   );
				this._viewMenuList.Add(this.mnViewList   );
				this._viewMenuList.Add(this.mnViewDetails);
				this._viewMenuList.Add(this.mnViewThumnail);

				//今のバージョンを表示
				string nowVersion = System.Windows.Forms.Application.ProductVersion;
				// Shows "Ver" followed by the assembly's product version.
				this.statusBarPanel4.Text = "Ver" + nowVersion.ToString();
				this._splashForm.SetLoadingProgress(60);

				// 上書き確認を設定
				FileTask.IsOverWriteConfirm = theSetting.ConfirmOverwrite;

				// ウィンドウの初期化
				this.SuspendLayout();

				step += "サイズ・位置復元\r\n";
				MainViewHelper.DebugWrite("サイズ・位置復元");
				// The MdiClient property only returns _mc, so this lookup must run before the
				// Paint and Resize handlers are attached and before anything reads MdiClient.
				this._mc = GetMdiClient(this);
				this.MdiClient.Paint += new PaintEventHandler(MdiClient_Paint);
				this.MdiClient.Resize += new EventHandler(MdiClient_Resize);

				// The state is restored before the location and size are applied.
				this.WindowState	= theSetting.LastParentWindowState;
				this.Location		= theSetting.LastMainWindowLocation;
				this.Size			= theSetting.LastMainWindowSize;

				// フィルタコンボボックス設定
				this.cbFilterType.SelectedIndex = 0;

				// プロパティ表示を非表示
				this.EnabledPropertyWindow = false;

				this.pnAddressRight.Width		= theSetting.LastAddressRightWidth;

				this.pnLeft.Width				= theSetting.LastMainLeftWidth;

				// 左下ペインの設定
				int leftBottomHeight = theSetting.LastMainLeftBottomHeight;
				// A saved height is kept only if it is smaller than the left panel's height;
				// otherwise the pane gets half. For example, a panel 600 high with a saved 700
				// gives 300.
				if(leftBottomHeight < this.pnLeft.Height)
				{
					this.pnLeftBottom.Height	= leftBottomHeight;
				}
				else
				{
					this.pnLeftBottom.Height	= this.pnLeft.Height / 2;
				}

				this.pnBottom.Height			= theSetting.LastMainBottomHeight;

				int clipboardPreviewWidth		= theSetting.LastClipBoardPreviewWidth;
				// The limit is the saved window width minus the saved left width. For example, a
				// width of 1000 minus 250 leaves 750, so a saved 800 is replaced by 375.
				if(clipboardPreviewWidth < theSetting.LastMainWindowSize.Width - theSetting.LastMainLeftWidth)
				{
					this.pnBottomLeft.Width		= clipboardPreviewWidth;
				}
				else
				{
					this.pnBottomLeft.Width		= (theSetting.LastMainWindowSize.Width - theSetting.LastMainLeftWidth) / 2;
				}
				this._splashForm.SetLoadingProgress(70);

				// ウィンドウ表示
				step += "ウィンドウ復元開始\r\n";
				MainViewHelper.DebugWrite("ウィンドウ復元");

				// The flag is forced to true before the menu item is clicked programmatically, so
				// the click's handler runs from the visible state. The four blocks below repeat
				// this pattern for the other panes.
				if(theSetting.VisibledContentsPreview == false)
				{
					theSetting.VisibledContentsPreview = true;
					this.mnViewContentsPreview.PerformClick();
				}

				if(theSetting.VisibledClipboardPreview == false)
				{
					theSetting.VisibledClipboardPreview = true;
					this.mnViewClipboardPreview.PerformClick();
				}

				if(theSetting.VisibledProperty == false)
				{
					theSetting.VisibledProperty = true;
					this.mnViewProperty.PerformClick();
				}

				if(theSetting.VisibledFolder == false)
				{
					theSetting.VisibledFolder = true;
					this.mnViewFolder.PerformClick();
				}

				if(theSetting.VisibledSearchBar == false)
				{
					theSetting.VisibledSearchBar = true;
					this.mnViewSearchBar.PerformClick();
				}

				// ツールバー
				this.toolBar.Visible			= theSetting.VisibledToolBar   ;
				this.pnAddress.Visible			= theSetting.VisibledAddressBar;
				this.statusBar.Visible			= theSetting.VisibledStatusBar ;

				// インクリメンタルサーチバー
				this.searchBar.EnabledIncrementalSearchMark = theSetting.EnabledIncrementalSearchMark;
				this.searchBar.EnabledIncrementalSearchKeySearch = theSetting.EnabledIncrementalSearchKeySearch;

				// タブ下段
				MainViewHelper.ChangeTabPosition(theSetting.IsTabAlignmentTop);

				// XPソートの可否を設定
				ListViewItemComparer.EnabledShellXpCompare = theSetting.EnabledShellXpSorting;
				// The XP-style sort flag is applied in two places: the static list comparer and
				// the tree, so both views order items the same way.
				this.TreeView.EnabledXpShellSort = theSetting.EnabledShellXpSorting;
				this._splashForm.SetLoadingProgress(80);

				// コマンドバーは最後で
				step += "コマンドバー作成開始\r\n";
				MainViewHelper.DebugWrite("コマンドバー作成");
				// The command form is created after the panels and colours are set, and the
				// controller keeps it as its CommandForm.
				CommandForm commandForm = new CommandForm();
				this.AddOwnedForm(commandForm);	// Ownerを設定すると、常に手前に移動するので、他ウィンドウに隠れない。
				this._controller.CommandForm = commandForm;

				// フォームカラーを変更
				step += "外観変更開始\r\n";
				MainViewHelper.DebugWrite("外観変更");
				// The whole-form colours are applied first, then the tree view gets its own
				// foreground and background, both on the inner tree and on its panel.
				MainViewHelper.ChangeMainFormColor(theSetting.HoleForeColor, theSetting.HoleBackColor);
				this.TreeView.InnerTreeView.ForeColor = theSetting.TreeViewForeColor;
				this.TreeView.InnerTreeView.BackColor = theSetting.TreeViewBackColor;
				panelManager.TreeViewPanel.SetColor(theSetting.TreeViewForeColor, theSetting.TreeViewBackColor);

				this._splashForm.SetLoadingProgress(90);

				// Closes the SuspendLayout made before the geometry restore, so the pending layout
				// is done once with all sizes set.
				this.ResumeLayout(true);

				// システムメニューにコマンドを挿入
				MainViewHelper.DebugWrite("システムメニュー挿入");
				// Runs after ResumeLayout, with the window otherwise fully set up.
				MainViewHelper.InsertSystemMenu(this);

				// Reading Handle creates the window handle if it does not exist yet, so
				// notifications can be registered for the desktop folder here in the constructor.
				this._shellNotifications.RegisterChangeNotify(this.Handle, ShellNotifications.CSIDL.CSIDL_DESKTOP, true);
				_shellNotifyReciever = new ShellNotifyReciever(this._shellNotifications);
				// Initializes COM on the constructing thread; Dispose makes the matching
				// CoUninitialize call.
				Win32.CoInitialize(0);
				MainViewHelper.DebugWrite("コンストラクタ完了");
			}
			catch(Exception ex)
			{
				// Any exception in the constructor is logged with the stage trace, shown to the
				// user, and followed by Environment.Exit, so a broken settings file ends startup
				// with a message rather than a half-built window.
				string message = "起動前の初期化中にエラーが発生しました。LanlalorLog.txtの内容を作者までお知らせください。" + "\r\n"
					+ "\r\n"
					+ "Message = " + ex.Message;

				// The log entry carries the message, the stage trace built in step, and the
				// exception itself.
				LanlalorLogger.GetInstance().FileWrite(message + "\r\n\r\nTrace->" + step, ex);
				MsgBoxManager.ShowError(Application.ProductName, message);
				// Exit code 1 ends the process at once, so no later startup code runs.
				Environment.Exit(1);
			}
		}
		/// <summary>
		/// プロパティウィンドウの有効/無効を変更する
		/// </summary>
		public bool EnabledPropertyWindow
		{
			set
			{
				// Write-only. The value is passed to the property panel owned by PanelManager, and
				// this form keeps no copy of it.
				PanelManager.GetInstance().PropertyPanel.EnabledPropertyWindow = value;
			}
		}

		/// <summary>
		/// ツリーを更新するかどうか
		/// </summary>
		public bool IsTreeViewRefresh
		{
			get
			{
				return this._isTreeViewRefresh;
			}
			set
			{
				this._isTreeViewRefresh = value;
			}
		}

		/// <summary>
		/// ノードを勝手に作成してしまうのを禁止する
		/// </summary>
		public bool RequiredAddNode
		{
			get
			{
				return this._requiredAddNode;
			}
			set
			{
				this._requiredAddNode = value;
			}
		}

		/// <summary>
		/// 背景イメージ
		/// </summary>
		public System.Drawing.Bitmap BackImage
		{
			get
			{
				return this._backImage;
			}
			set
			{
				// Assigning null disposes the current bitmap and clears the field.
				if(this._backImage != null)
				{
					this._backImage.Dispose();
				}

				this._backImage = value;
			}
		}

		/// <summary>
		/// アドレスバー入力移動中
		/// </summary>
		public bool IsAddressChange
		{
			get
			{
				return this._isAddressChange;
			}
			set
			{
				this._isAddressChange = value;
			}
		}

		/// <summary>
		/// 最大化状態を引き継ぐか
		/// </summary>
		public bool MaximizedChildren
		{
			get
			{
				return this._maximizedChildren;
			}
			set
			{
				this._maximizedChildren = value;
			}
		}

		/// <summary>
		/// Set once in the constructor by GetMdiClient; it stays null before that point.
		/// </summary>
		private MdiClient _mc = null;

		/// <summary>
		/// MdiClient
		/// </summary>
		public System.Windows.Forms.MdiClient MdiClient
		{
			get
			{
				return this._mc;
			}
		}

		/// <summary>
		/// タブを整列中
		/// </summary>
		public bool IsTabSorting
		{
			get
			{
				return this._isTabSorting;
			}
			set
			{
				this._isTabSorting = value;
			}
		}

		/// <summary>
		/// ツリービュー
		/// </summary>
		public ExplorerTree TreeView
		{
			get
			{
				// Nothing is cached here; the tree is looked up through PanelManager on every
				// read.
				return PanelManager.GetInstance().TreeViewPanel.TreeView;
			}
		}

		/// <summary>
		/// フォーム破棄
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Called whether disposing is true or false, so the COM uninitialize also happens on
			// the finalizer path.
			Win32.CoUninitialize();

			if( disposing )
			{
				// components is null when the designer created no container-owned components,
				// hence the check before disposing it.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
