using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.ExplorerControls;
using LANLALOR.ValviDor.ShellExt;
using LANLALOR.UnmanageUtil;

namespace LANLALOR.ValviDor
{
	public partial class MainForm : LANLALOR.WCL.LanlalorFlatMenuForm
	{
		/// <summary>
		/// Designer-generated layout; docking depends on Controls.Add order, since later-added
		/// controls dock first.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnFile = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCreateNew = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem4 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileNewWin = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileBatchRename = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileRenameHistory = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileAddFav = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCloseRecent = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem6 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileExit = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEdit = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCut = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCopy = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCopyAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem8 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditPaste = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditMove = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCopyFolderTree = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCreateShortCut = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditRecycle = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditKill = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditCopyDialog = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditMoveDialog = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem15 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditSelectAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditSelectSwitch = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditSelectDirAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnEditSelectFileAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnView = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewToolBar = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewAddressBar = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewStatusBar = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewSearchBar = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewCommandBar = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem17 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewIcon = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewList = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewDetails = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewThumnail = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem9 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewRefresh = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem10 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewMoveParent = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem13 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewFolder = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewContentsPreview = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewClipboardPreview = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTool = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolNetworkConnect = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolNetworkDisconnect = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolFolderOption = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem5 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolCreateFolder = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolFileRun = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolToggleDesktop = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem11 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolSetting = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWin = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWinCascade = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWinTileHorizontal = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWinTileVertical = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWinArrangeIcons = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem12 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowDivideV = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowDivH = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem24 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWinAllClose = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpTopic = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpWebAccess = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpVersion = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpVersionConfirm = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.pnLeft = new System.Windows.Forms.Panel();
			this.pnLeftTop = new System.Windows.Forms.Panel();
			this.tcLeftTop = new LANLALOR.WCL.TabContainer();
			this.spLeft = new System.Windows.Forms.Splitter();
			this.pnLeftBottom = new System.Windows.Forms.Panel();
			this.tcLeftBottom = new LANLALOR.WCL.TabContainer();
			this.generalImageList = new System.Windows.Forms.ImageList(this.components);
			this.splitV = new System.Windows.Forms.Splitter();
			this.pnBottom = new System.Windows.Forms.Panel();
			this.pnBottomRight = new System.Windows.Forms.Panel();
			this.tcBottomRight = new LANLALOR.WCL.TabContainer();
			this.spPreview = new System.Windows.Forms.Splitter();
			this.pnBottomLeft = new System.Windows.Forms.Panel();
			this.tcBottomLeft = new LANLALOR.WCL.TabContainer();
			this.spRight = new System.Windows.Forms.Splitter();
			this.pnTabs = new System.Windows.Forms.Panel();
			this.tabCtrlWindows = new LANLALOR.WCL.LanlalorTabControl();
			this.closeLabel = new CloseLabel();
			this.searchBar = new IncrementalSearchBar();
			this.contextTabWindows = new System.Windows.Forms.ContextMenu();
			this.mnTabWindowsClose = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsRight = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsLeft = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsCloseAllButThis = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsCloseAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem22 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsSort = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem7 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsNew = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsSwitch = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsFav = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsFavAllTab = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem18 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsNaviLock = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTabWindowsFolderLock = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel5 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel6 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel4 = new System.Windows.Forms.StatusBarPanel();
			this.pnAddress = new System.Windows.Forms.Panel();
			this.spAddress = new System.Windows.Forms.Splitter();
			this.pnAddressLeft = new System.Windows.Forms.Panel();
			this.btnAddressExecute = new LANLALOR.WCL.LanlalorButton();
			this.cbAddress = new ShellDriveComboBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.btnAddressMove = new LANLALOR.WCL.LanlalorButton();
			this.contextMove = new System.Windows.Forms.ContextMenu();
			this.mnMoveSameWin = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMoveNewWin = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem25 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMoveOpenExplorer = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMoveOpenCmd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.pnAddressRight = new System.Windows.Forms.Panel();
			this.cbFilter = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.cbFilterType = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lblFilter = new System.Windows.Forms.Label();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.tbNewWin = new System.Windows.Forms.ToolBarButton();
			this.tbSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.tbMovePrev = new System.Windows.Forms.ToolBarButton();
			this.contextPrevList = new System.Windows.Forms.ContextMenu();
			this.tbMoveNext = new System.Windows.Forms.ToolBarButton();
			this.contextNextList = new System.Windows.Forms.ContextMenu();
			this.tbMoveUp = new System.Windows.Forms.ToolBarButton();
			this.tpSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.tbViewChange = new System.Windows.Forms.ToolBarButton();
			this.contextViewChange = new System.Windows.Forms.ContextMenu();
			this.mnViewIcon2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewList2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewDetails2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnViewThumbnail2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.tbSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.tbCreateFolder = new System.Windows.Forms.ToolBarButton();
			this.tbCreateFolderEx = new System.Windows.Forms.ToolBarButton();
			this.tbBatchRename = new System.Windows.Forms.ToolBarButton();
			this.tpSeparator4 = new System.Windows.Forms.ToolBarButton();
			this.tbSearch = new System.Windows.Forms.ToolBarButton();
			this.tbSeparator5 = new System.Windows.Forms.ToolBarButton();
			this.tbThumbSizeChange = new System.Windows.Forms.ToolBarButton();
			this.contextThumbSizeChange = new System.Windows.Forms.ContextMenu();
			this.tbSetting = new System.Windows.Forms.ToolBarButton();
			this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.dateTimer = new System.Windows.Forms.Timer(this.components);
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.contextDragDrop = new System.Windows.Forms.ContextMenu();
			this.mnDragDropCopyHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDragDropMoveHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDragDropCopyTreeHere = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDragDropShortCut = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem20 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDragDropChangeShell = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.contextNotify = new System.Windows.Forms.ContextMenu();
			this.mnNotifyShow = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNotifyClose = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnToolEraceRecycleBox = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.pnLeft.SuspendLayout();
			this.pnLeftTop.SuspendLayout();
			this.pnLeftBottom.SuspendLayout();
			this.pnBottom.SuspendLayout();
			this.pnBottomRight.SuspendLayout();
			this.pnBottomLeft.SuspendLayout();
			this.pnTabs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).BeginInit();
			this.pnAddress.SuspendLayout();
			this.pnAddressLeft.SuspendLayout();
			this.pnAddressRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFile,
						this.mnEdit,
						this.mnView,
						this.mnTool,
						this.mnWin,
						this.mnHelp});
			// 
			// mnFile
			// 
			this.mnFile.Icon = null;
			this.mnFile.Image = null;
			this.mnFile.Index = 0;
			this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFileCreateNew,
						this.menuItem4,
						this.mnFileNewWin,
						this.mnFileBatchRename,
						this.mnFileRenameHistory,
						this.mnFileAddFav,
						this.menuItem3,
						this.mnFileCloseRecent,
						this.menuItem6,
						this.mnFileExit});
			this.mnFile.OwnerDraw = true;
			this.mnFile.ShortCutKey = "";
			this.mnFile.ShowShortcut = false;
			this.mnFile.Tag = null;
			this.mnFile.Text = "ファイル(&F)";
			this.mnFile.TopLevel = true;
			this.mnFile.Popup += new System.EventHandler(this.mnFile_Popup);
			// 
			// mnFileCreateNew
			// 
			this.mnFileCreateNew.Icon = null;
			this.mnFileCreateNew.Image = null;
			this.mnFileCreateNew.Index = 0;
			this.mnFileCreateNew.OwnerDraw = true;
			this.mnFileCreateNew.ShortCutKey = "";
			this.mnFileCreateNew.Tag = null;
			this.mnFileCreateNew.Text = "新規作成(&N)";
			this.mnFileCreateNew.TopLevel = false;
			this.mnFileCreateNew.Select += new System.EventHandler(this.mnFileCreateNew_Select);
			this.mnFileCreateNew.Click += new System.EventHandler(this.mnFileCreateNew_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Icon = null;
			this.menuItem4.Image = null;
			this.menuItem4.Index = 1;
			this.menuItem4.OwnerDraw = true;
			this.menuItem4.ShortCutKey = "";
			this.menuItem4.Tag = null;
			this.menuItem4.Text = "-";
			this.menuItem4.TopLevel = false;
			// 
			// mnFileNewWin
			// 
			this.mnFileNewWin.Icon = null;
			this.mnFileNewWin.Image = ((System.Drawing.Image)(resources.GetObject("mnFileNewWin.Image")));
			this.mnFileNewWin.Index = 2;
			this.mnFileNewWin.OwnerDraw = true;
			this.mnFileNewWin.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
			this.mnFileNewWin.ShortCutKey = "";
			this.mnFileNewWin.Tag = null;
			this.mnFileNewWin.Text = "新しいウィンドウ(&W)";
			this.mnFileNewWin.TopLevel = false;
			this.mnFileNewWin.Click += new System.EventHandler(this.mnFileNewWin_Click);
			// 
			// mnFileBatchRename
			// 
			this.mnFileBatchRename.Icon = null;
			this.mnFileBatchRename.Image = ((System.Drawing.Image)(resources.GetObject("mnFileBatchRename.Image")));
			this.mnFileBatchRename.Index = 3;
			this.mnFileBatchRename.OwnerDraw = true;
			this.mnFileBatchRename.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B));
			this.mnFileBatchRename.ShortCutKey = "";
			this.mnFileBatchRename.Tag = null;
			this.mnFileBatchRename.Text = "一括リネーム(&B)...";
			this.mnFileBatchRename.TopLevel = false;
			this.mnFileBatchRename.Click += new System.EventHandler(this.mnFileBatchRename_Click);
			// 
			// mnFileRenameHistory
			// 
			this.mnFileRenameHistory.Icon = null;
			this.mnFileRenameHistory.Image = null;
			this.mnFileRenameHistory.Index = 4;
			this.mnFileRenameHistory.OwnerDraw = true;
			this.mnFileRenameHistory.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.mnFileRenameHistory.ShortCutKey = "";
			this.mnFileRenameHistory.Tag = null;
			this.mnFileRenameHistory.Text = "リネーム履歴(&R)...";
			this.mnFileRenameHistory.TopLevel = false;
			this.mnFileRenameHistory.Click += new System.EventHandler(this.mnFileRenameHistory_Click);
			// 
			// mnFileAddFav
			// 
			this.mnFileAddFav.Icon = null;
			this.mnFileAddFav.Image = ((System.Drawing.Image)(resources.GetObject("mnFileAddFav.Image")));
			this.mnFileAddFav.Index = 5;
			this.mnFileAddFav.OwnerDraw = true;
			this.mnFileAddFav.Shortcut = System.Windows.Forms.Shortcut.F4;
			this.mnFileAddFav.ShortCutKey = "";
			this.mnFileAddFav.Tag = null;
			this.mnFileAddFav.Text = "お気に入りに追加(&A)";
			this.mnFileAddFav.TopLevel = false;
			this.mnFileAddFav.Click += new System.EventHandler(this.mnFileAddFav_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 6;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Tag = null;
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnFileCloseRecent
			// 
			this.mnFileCloseRecent.Icon = null;
			this.mnFileCloseRecent.Image = null;
			this.mnFileCloseRecent.Index = 7;
			this.mnFileCloseRecent.OwnerDraw = true;
			this.mnFileCloseRecent.ShortCutKey = "";
			this.mnFileCloseRecent.Tag = null;
			this.mnFileCloseRecent.Text = "最近閉じたフォルダ(&C)";
			this.mnFileCloseRecent.TopLevel = false;
			this.mnFileCloseRecent.Select += new System.EventHandler(this.mnFileCloseRecent_Select);
			// 
			// menuItem6
			// 
			this.menuItem6.Icon = null;
			this.menuItem6.Image = null;
			this.menuItem6.Index = 8;
			this.menuItem6.OwnerDraw = true;
			this.menuItem6.ShortCutKey = "";
			this.menuItem6.Tag = null;
			this.menuItem6.Text = "-";
			this.menuItem6.TopLevel = false;
			// 
			// mnFileExit
			// 
			this.mnFileExit.Icon = null;
			this.mnFileExit.Image = null;
			this.mnFileExit.Index = 9;
			this.mnFileExit.OwnerDraw = true;
			this.mnFileExit.ShortCutKey = "";
			this.mnFileExit.Tag = null;
			this.mnFileExit.Text = "終了(&X)";
			this.mnFileExit.TopLevel = false;
			this.mnFileExit.Click += new System.EventHandler(this.mnFileExit_Click);
			// 
			// mnEdit
			// 
			this.mnEdit.Icon = null;
			this.mnEdit.Image = null;
			this.mnEdit.Index = 1;
			this.mnEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnEditCut,
						this.mnEditCopy,
						this.mnEditCopyAdd,
						this.menuItem8,
						this.mnEditPaste,
						this.mnEditMove,
						this.mnEditCopyFolderTree,
						this.mnEditCreateShortCut,
						this.menuItem1,
						this.mnEditRecycle,
						this.mnEditKill,
						this.menuItem2,
						this.mnEditCopyDialog,
						this.mnEditMoveDialog,
						this.menuItem15,
						this.mnEditSelectAll,
						this.mnEditSelectSwitch,
						this.mnEditSelectDirAll,
						this.mnEditSelectFileAll});
			this.mnEdit.OwnerDraw = true;
			this.mnEdit.ShortCutKey = "";
			this.mnEdit.ShowShortcut = false;
			this.mnEdit.Tag = null;
			this.mnEdit.Text = "編集(&E)";
			this.mnEdit.TopLevel = true;
			this.mnEdit.Popup += new System.EventHandler(this.mnEdit_Popup);
			// 
			// mnEditCut
			// 
			this.mnEditCut.Icon = null;
			this.mnEditCut.Image = ((System.Drawing.Image)(resources.GetObject("mnEditCut.Image")));
			this.mnEditCut.Index = 0;
			this.mnEditCut.OwnerDraw = true;
			this.mnEditCut.ShortCutKey = "Ctrl+X";
			this.mnEditCut.Tag = null;
			this.mnEditCut.Text = "切り取り(&X)";
			this.mnEditCut.TopLevel = false;
			this.mnEditCut.Click += new System.EventHandler(this.mnEditCut_Click);
			// 
			// mnEditCopy
			// 
			this.mnEditCopy.Icon = null;
			this.mnEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnEditCopy.Image")));
			this.mnEditCopy.Index = 1;
			this.mnEditCopy.OwnerDraw = true;
			this.mnEditCopy.ShortCutKey = "Ctrl+C";
			this.mnEditCopy.Tag = null;
			this.mnEditCopy.Text = "クリップボードにコピー(&C)";
			this.mnEditCopy.TopLevel = false;
			this.mnEditCopy.Click += new System.EventHandler(this.mnEditCopy_Click);
			// 
			// mnEditCopyAdd
			// 
			this.mnEditCopyAdd.Icon = null;
			this.mnEditCopyAdd.Image = null;
			this.mnEditCopyAdd.Index = 2;
			this.mnEditCopyAdd.OwnerDraw = true;
			this.mnEditCopyAdd.ShortCutKey = "Ctrl+E";
			this.mnEditCopyAdd.Tag = null;
			this.mnEditCopyAdd.Text = "クリップボードに追加(&N)";
			this.mnEditCopyAdd.TopLevel = false;
			this.mnEditCopyAdd.Click += new System.EventHandler(this.mnEditCopyAdd_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Icon = null;
			this.menuItem8.Image = null;
			this.menuItem8.Index = 3;
			this.menuItem8.OwnerDraw = true;
			this.menuItem8.ShortCutKey = "";
			this.menuItem8.Tag = null;
			this.menuItem8.Text = "-";
			this.menuItem8.TopLevel = false;
			// 
			// mnEditPaste
			// 
			this.mnEditPaste.Icon = null;
			this.mnEditPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnEditPaste.Image")));
			this.mnEditPaste.Index = 4;
			this.mnEditPaste.OwnerDraw = true;
			this.mnEditPaste.ShortCutKey = "Ctrl+V";
			this.mnEditPaste.Tag = null;
			this.mnEditPaste.Text = "ここに貼り付け(&P)";
			this.mnEditPaste.TopLevel = false;
			this.mnEditPaste.Click += new System.EventHandler(this.mnEditPaste_Click);
			// 
			// mnEditMove
			// 
			this.mnEditMove.Icon = null;
			this.mnEditMove.Image = ((System.Drawing.Image)(resources.GetObject("mnEditMove.Image")));
			this.mnEditMove.Index = 5;
			this.mnEditMove.OwnerDraw = true;
			this.mnEditMove.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M));
			this.mnEditMove.ShortCutKey = "";
			this.mnEditMove.Tag = null;
			this.mnEditMove.Text = "ここに移動(&M)";
			this.mnEditMove.TopLevel = false;
			this.mnEditMove.Click += new System.EventHandler(this.mnEditMove_Click);
			// 
			// mnEditCopyFolderTree
			// 
			this.mnEditCopyFolderTree.Icon = null;
			this.mnEditCopyFolderTree.Image = ((System.Drawing.Image)(resources.GetObject("mnEditCopyFolderTree.Image")));
			this.mnEditCopyFolderTree.Index = 6;
			this.mnEditCopyFolderTree.OwnerDraw = true;
			this.mnEditCopyFolderTree.ShortCutKey = "";
			this.mnEditCopyFolderTree.Tag = null;
			this.mnEditCopyFolderTree.Text = "ここにフォルダ構造をコピー(&T)";
			this.mnEditCopyFolderTree.TopLevel = false;
			this.mnEditCopyFolderTree.Click += new System.EventHandler(this.mnEditCopyFolderTree_Click);
			// 
			// mnEditCreateShortCut
			// 
			this.mnEditCreateShortCut.Icon = null;
			this.mnEditCreateShortCut.Image = null;
			this.mnEditCreateShortCut.Index = 7;
			this.mnEditCreateShortCut.OwnerDraw = true;
			this.mnEditCreateShortCut.ShortCutKey = "";
			this.mnEditCreateShortCut.Tag = null;
			this.mnEditCreateShortCut.Text = "ショートカットを作成(&S)";
			this.mnEditCreateShortCut.TopLevel = false;
			this.mnEditCreateShortCut.Click += new System.EventHandler(this.mnEditCreateShortCut_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Icon = null;
			this.menuItem1.Image = null;
			this.menuItem1.Index = 8;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.ShortCutKey = "";
			this.menuItem1.Tag = null;
			this.menuItem1.Text = "-";
			this.menuItem1.TopLevel = false;
			// 
			// mnEditRecycle
			// 
			this.mnEditRecycle.Icon = ((System.Drawing.Icon)(resources.GetObject("mnEditRecycle.Icon")));
			this.mnEditRecycle.Image = null;
			this.mnEditRecycle.Index = 9;
			this.mnEditRecycle.OwnerDraw = true;
			this.mnEditRecycle.ShortCutKey = "Del";
			this.mnEditRecycle.Tag = null;
			this.mnEditRecycle.Text = "ごみ箱へ捨てる(&L)";
			this.mnEditRecycle.TopLevel = false;
			this.mnEditRecycle.Click += new System.EventHandler(this.mnEditRecycle_Click);
			// 
			// mnEditKill
			// 
			this.mnEditKill.Icon = null;
			this.mnEditKill.Image = ((System.Drawing.Image)(resources.GetObject("mnEditKill.Image")));
			this.mnEditKill.Index = 10;
			this.mnEditKill.OwnerDraw = true;
			this.mnEditKill.Shortcut = System.Windows.Forms.Shortcut.ShiftDel;
			this.mnEditKill.ShortCutKey = "";
			this.mnEditKill.Tag = null;
			this.mnEditKill.Text = "完全削除(&K)";
			this.mnEditKill.TopLevel = false;
			this.mnEditKill.Click += new System.EventHandler(this.mnEditKill_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Icon = null;
			this.menuItem2.Image = null;
			this.menuItem2.Index = 11;
			this.menuItem2.OwnerDraw = true;
			this.menuItem2.ShortCutKey = "";
			this.menuItem2.Tag = null;
			this.menuItem2.Text = "-";
			this.menuItem2.TopLevel = false;
			// 
			// mnEditCopyDialog
			// 
			this.mnEditCopyDialog.Icon = null;
			this.mnEditCopyDialog.Image = null;
			this.mnEditCopyDialog.Index = 12;
			this.mnEditCopyDialog.OwnerDraw = true;
			this.mnEditCopyDialog.ShortCutKey = "";
			this.mnEditCopyDialog.Tag = null;
			this.mnEditCopyDialog.Text = "フォルダを指定してコピー(&D)...";
			this.mnEditCopyDialog.TopLevel = false;
			this.mnEditCopyDialog.Click += new System.EventHandler(this.mnEditCopyDialog_Click);
			// 
			// mnEditMoveDialog
			// 
			this.mnEditMoveDialog.Icon = null;
			this.mnEditMoveDialog.Image = null;
			this.mnEditMoveDialog.Index = 13;
			this.mnEditMoveDialog.OwnerDraw = true;
			this.mnEditMoveDialog.ShortCutKey = "";
			this.mnEditMoveDialog.Tag = null;
			this.mnEditMoveDialog.Text = "フォルダを指定して移動(&R)...";
			this.mnEditMoveDialog.TopLevel = false;
			this.mnEditMoveDialog.Click += new System.EventHandler(this.mnEditMoveDialog_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Icon = null;
			this.menuItem15.Image = null;
			this.menuItem15.Index = 14;
			this.menuItem15.OwnerDraw = true;
			this.menuItem15.ShortCutKey = "";
			this.menuItem15.Tag = null;
			this.menuItem15.Text = "-";
			this.menuItem15.TopLevel = false;
			// 
			// mnEditSelectAll
			// 
			this.mnEditSelectAll.Icon = null;
			this.mnEditSelectAll.Image = null;
			this.mnEditSelectAll.Index = 15;
			this.mnEditSelectAll.OwnerDraw = true;
			this.mnEditSelectAll.ShortCutKey = "Ctrl+A";
			this.mnEditSelectAll.Tag = null;
			this.mnEditSelectAll.Text = "すべて選択(&A)";
			this.mnEditSelectAll.TopLevel = false;
			this.mnEditSelectAll.Click += new System.EventHandler(this.mnEditSelectAll_Click);
			// 
			// mnEditSelectSwitch
			// 
			this.mnEditSelectSwitch.Icon = null;
			this.mnEditSelectSwitch.Image = null;
			this.mnEditSelectSwitch.Index = 16;
			this.mnEditSelectSwitch.OwnerDraw = true;
			this.mnEditSelectSwitch.ShortCutKey = "Shift+A";
			this.mnEditSelectSwitch.Tag = null;
			this.mnEditSelectSwitch.Text = "選択の切替(&W)";
			this.mnEditSelectSwitch.TopLevel = false;
			this.mnEditSelectSwitch.Click += new System.EventHandler(this.mnEditSelectSwitch_Click);
			// 
			// mnEditSelectDirAll
			// 
			this.mnEditSelectDirAll.Icon = null;
			this.mnEditSelectDirAll.Image = null;
			this.mnEditSelectDirAll.Index = 17;
			this.mnEditSelectDirAll.OwnerDraw = true;
			this.mnEditSelectDirAll.ShortCutKey = "";
			this.mnEditSelectDirAll.Tag = null;
			this.mnEditSelectDirAll.Text = "フォルダをすべて選択(&O)";
			this.mnEditSelectDirAll.TopLevel = false;
			this.mnEditSelectDirAll.Click += new System.EventHandler(this.mnEditSelectDirAll_Click);
			// 
			// mnEditSelectFileAll
			// 
			this.mnEditSelectFileAll.Icon = null;
			this.mnEditSelectFileAll.Image = null;
			this.mnEditSelectFileAll.Index = 18;
			this.mnEditSelectFileAll.OwnerDraw = true;
			this.mnEditSelectFileAll.ShortCutKey = "";
			this.mnEditSelectFileAll.Tag = null;
			this.mnEditSelectFileAll.Text = "ファイルをすべて選択(&F)";
			this.mnEditSelectFileAll.TopLevel = false;
			this.mnEditSelectFileAll.Click += new System.EventHandler(this.mnEditSelectFileAll_Click);
			// 
			// mnView
			// 
			this.mnView.Icon = null;
			this.mnView.Image = null;
			this.mnView.Index = 2;
			this.mnView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnViewToolBar,
						this.mnViewAddressBar,
						this.mnViewStatusBar,
						this.mnViewSearchBar,
						this.mnViewCommandBar,
						this.menuItem17,
						this.mnViewIcon,
						this.mnViewList,
						this.mnViewDetails,
						this.mnViewThumnail,
						this.menuItem9,
						this.mnViewRefresh,
						this.menuItem10,
						this.mnViewMoveParent,
						this.menuItem13,
						this.mnViewFolder,
						this.mnViewProperty,
						this.mnViewContentsPreview,
						this.mnViewClipboardPreview});
			this.mnView.OwnerDraw = true;
			this.mnView.ShortCutKey = "";
			this.mnView.ShowShortcut = false;
			this.mnView.Tag = null;
			this.mnView.Text = "表示(&V)";
			this.mnView.TopLevel = true;
			this.mnView.Popup += new System.EventHandler(this.mnView_Popup);
			// 
			// mnViewToolBar
			// 
			this.mnViewToolBar.Icon = null;
			this.mnViewToolBar.Image = null;
			this.mnViewToolBar.Index = 0;
			this.mnViewToolBar.OwnerDraw = true;
			this.mnViewToolBar.ShortCutKey = "";
			this.mnViewToolBar.Tag = null;
			this.mnViewToolBar.Text = "ツールバー(&T)";
			this.mnViewToolBar.TopLevel = false;
			this.mnViewToolBar.Click += new System.EventHandler(this.mnViewToolBar_Click);
			// 
			// mnViewAddressBar
			// 
			this.mnViewAddressBar.Icon = null;
			this.mnViewAddressBar.Image = null;
			this.mnViewAddressBar.Index = 1;
			this.mnViewAddressBar.OwnerDraw = true;
			this.mnViewAddressBar.ShortCutKey = "";
			this.mnViewAddressBar.Tag = null;
			this.mnViewAddressBar.Text = "アドレスバー(&D)";
			this.mnViewAddressBar.TopLevel = false;
			this.mnViewAddressBar.Click += new System.EventHandler(this.mnViewAddressBar_Click);
			// 
			// mnViewStatusBar
			// 
			this.mnViewStatusBar.Icon = null;
			this.mnViewStatusBar.Image = null;
			this.mnViewStatusBar.Index = 2;
			this.mnViewStatusBar.OwnerDraw = true;
			this.mnViewStatusBar.ShortCutKey = "";
			this.mnViewStatusBar.Tag = null;
			this.mnViewStatusBar.Text = "ステータスバー(&S)";
			this.mnViewStatusBar.TopLevel = false;
			this.mnViewStatusBar.Click += new System.EventHandler(this.mnViewStatusBar_Click);
			// 
			// mnViewSearchBar
			// 
			this.mnViewSearchBar.Icon = null;
			this.mnViewSearchBar.Image = null;
			this.mnViewSearchBar.Index = 3;
			this.mnViewSearchBar.OwnerDraw = true;
			this.mnViewSearchBar.ShortCutKey = "";
			this.mnViewSearchBar.Tag = null;
			this.mnViewSearchBar.Text = "サーチバー(&E)";
			this.mnViewSearchBar.TopLevel = false;
			this.mnViewSearchBar.Click += new System.EventHandler(this.mnViewSearchBar_Click);
			// 
			// mnViewCommandBar
			// 
			this.mnViewCommandBar.Icon = null;
			this.mnViewCommandBar.Image = null;
			this.mnViewCommandBar.Index = 4;
			this.mnViewCommandBar.OwnerDraw = true;
			this.mnViewCommandBar.ShortCutKey = "";
			this.mnViewCommandBar.Tag = null;
			this.mnViewCommandBar.Text = "コマンドバー(&M)";
			this.mnViewCommandBar.TopLevel = false;
			this.mnViewCommandBar.Click += new System.EventHandler(this.mnViewCommandBar_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Icon = null;
			this.menuItem17.Image = null;
			this.menuItem17.Index = 5;
			this.menuItem17.OwnerDraw = true;
			this.menuItem17.ShortCutKey = "";
			this.menuItem17.Tag = null;
			this.menuItem17.Text = "-";
			this.menuItem17.TopLevel = false;
			// 
			// mnViewIcon
			// 
			this.mnViewIcon.Icon = null;
			this.mnViewIcon.Image = null;
			this.mnViewIcon.Index = 6;
			this.mnViewIcon.OwnerDraw = true;
			this.mnViewIcon.ShortCutKey = "";
			this.mnViewIcon.Tag = null;
			this.mnViewIcon.Text = "アイコン(&N)";
			this.mnViewIcon.TopLevel = false;
			this.mnViewIcon.Click += new System.EventHandler(this.mnViewIcon_Click);
			// 
			// mnViewList
			// 
			this.mnViewList.Icon = null;
			this.mnViewList.Image = null;
			this.mnViewList.Index = 7;
			this.mnViewList.OwnerDraw = true;
			this.mnViewList.ShortCutKey = "";
			this.mnViewList.Tag = null;
			this.mnViewList.Text = "一覧(&L)";
			this.mnViewList.TopLevel = false;
			this.mnViewList.Click += new System.EventHandler(this.mnViewList_Click);
			// 
			// mnViewDetails
			// 
			this.mnViewDetails.Icon = null;
			this.mnViewDetails.Image = null;
			this.mnViewDetails.Index = 8;
			this.mnViewDetails.OwnerDraw = true;
			this.mnViewDetails.ShortCutKey = "";
			this.mnViewDetails.Tag = null;
			this.mnViewDetails.Text = "詳細(&D)";
			this.mnViewDetails.TopLevel = false;
			this.mnViewDetails.Click += new System.EventHandler(this.mnViewDetails_Click);
			// 
			// mnViewThumnail
			// 
			this.mnViewThumnail.Icon = null;
			this.mnViewThumnail.Image = null;
			this.mnViewThumnail.Index = 9;
			this.mnViewThumnail.OwnerDraw = true;
			this.mnViewThumnail.ShortCutKey = "";
			this.mnViewThumnail.Tag = null;
			this.mnViewThumnail.Text = "縮小版(&H)";
			this.mnViewThumnail.TopLevel = false;
			this.mnViewThumnail.Click += new System.EventHandler(this.mnViewThumnail_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Icon = null;
			this.menuItem9.Image = null;
			this.menuItem9.Index = 10;
			this.menuItem9.OwnerDraw = true;
			this.menuItem9.ShortCutKey = "";
			this.menuItem9.Tag = null;
			this.menuItem9.Text = "-";
			this.menuItem9.TopLevel = false;
			// 
			// mnViewRefresh
			// 
			this.mnViewRefresh.Icon = null;
			this.mnViewRefresh.Image = null;
			this.mnViewRefresh.Index = 11;
			this.mnViewRefresh.OwnerDraw = true;
			this.mnViewRefresh.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5));
			this.mnViewRefresh.ShortCutKey = "";
			this.mnViewRefresh.Tag = null;
			this.mnViewRefresh.Text = "最新の情報に更新(&R)";
			this.mnViewRefresh.TopLevel = false;
			this.mnViewRefresh.Click += new System.EventHandler(this.mnViewRefresh_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Icon = null;
			this.menuItem10.Image = null;
			this.menuItem10.Index = 12;
			this.menuItem10.OwnerDraw = true;
			this.menuItem10.ShortCutKey = "";
			this.menuItem10.Tag = null;
			this.menuItem10.Text = "-";
			this.menuItem10.TopLevel = false;
			// 
			// mnViewMoveParent
			// 
			this.mnViewMoveParent.Icon = null;
			this.mnViewMoveParent.Image = ((System.Drawing.Image)(resources.GetObject("mnViewMoveParent.Image")));
			this.mnViewMoveParent.Index = 13;
			this.mnViewMoveParent.OwnerDraw = true;
			this.mnViewMoveParent.ShortCutKey = "Alt+↑";
			this.mnViewMoveParent.Tag = null;
			this.mnViewMoveParent.Text = "上のフォルダへ移動(&U)";
			this.mnViewMoveParent.TopLevel = false;
			this.mnViewMoveParent.Click += new System.EventHandler(this.mnViewMoveParent_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Icon = null;
			this.menuItem13.Image = null;
			this.menuItem13.Index = 14;
			this.menuItem13.OwnerDraw = true;
			this.menuItem13.ShortCutKey = "";
			this.menuItem13.Tag = null;
			this.menuItem13.Text = "-";
			this.menuItem13.TopLevel = false;
			// 
			// mnViewFolder
			// 
			this.mnViewFolder.Icon = null;
			this.mnViewFolder.Image = null;
			this.mnViewFolder.Index = 15;
			this.mnViewFolder.OwnerDraw = true;
			this.mnViewFolder.Shortcut = System.Windows.Forms.Shortcut.F9;
			this.mnViewFolder.ShortCutKey = "";
			this.mnViewFolder.Tag = null;
			this.mnViewFolder.Text = "左上ウィンドウ(&F)";
			this.mnViewFolder.TopLevel = false;
			this.mnViewFolder.Click += new System.EventHandler(this.mnViewFolder_Click);
			// 
			// mnViewProperty
			// 
			this.mnViewProperty.Icon = null;
			this.mnViewProperty.Image = null;
			this.mnViewProperty.Index = 16;
			this.mnViewProperty.OwnerDraw = true;
			this.mnViewProperty.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mnViewProperty.ShortCutKey = "";
			this.mnViewProperty.Tag = null;
			this.mnViewProperty.Text = "左下ウィンドウ(&P)";
			this.mnViewProperty.TopLevel = false;
			this.mnViewProperty.Click += new System.EventHandler(this.mnViewProperty_Click);
			// 
			// mnViewContentsPreview
			// 
			this.mnViewContentsPreview.Icon = null;
			this.mnViewContentsPreview.Image = null;
			this.mnViewContentsPreview.Index = 17;
			this.mnViewContentsPreview.OwnerDraw = true;
			this.mnViewContentsPreview.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.mnViewContentsPreview.ShortCutKey = "";
			this.mnViewContentsPreview.Tag = null;
			this.mnViewContentsPreview.Text = "下左ウィンドウ(&V)";
			this.mnViewContentsPreview.TopLevel = false;
			this.mnViewContentsPreview.Click += new System.EventHandler(this.mnViewContentsPreview_Click);
			// 
			// mnViewClipboardPreview
			// 
			this.mnViewClipboardPreview.Icon = null;
			this.mnViewClipboardPreview.Image = null;
			this.mnViewClipboardPreview.Index = 18;
			this.mnViewClipboardPreview.OwnerDraw = true;
			this.mnViewClipboardPreview.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.mnViewClipboardPreview.ShortCutKey = "";
			this.mnViewClipboardPreview.Tag = null;
			this.mnViewClipboardPreview.Text = "下右ウィンドウ(&C)";
			this.mnViewClipboardPreview.TopLevel = false;
			this.mnViewClipboardPreview.Click += new System.EventHandler(this.mnViewClipboardPreview_Click);
			// 
			// mnTool
			// 
			this.mnTool.Icon = null;
			this.mnTool.Image = null;
			this.mnTool.Index = 3;
			this.mnTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnToolNetworkConnect,
						this.mnToolNetworkDisconnect,
						this.mnToolFolderOption,
						this.menuItem5,
						this.mnToolCreateFolder,
						this.mnToolFileRun,
						this.mnToolToggleDesktop,
						this.mnToolEraceRecycleBox,
						this.menuItem11,
						this.mnToolSetting});
			this.mnTool.OwnerDraw = true;
			this.mnTool.ShortCutKey = "";
			this.mnTool.ShowShortcut = false;
			this.mnTool.Tag = null;
			this.mnTool.Text = "ツール(&T)";
			this.mnTool.TopLevel = true;
			// 
			// mnToolNetworkConnect
			// 
			this.mnToolNetworkConnect.Icon = ((System.Drawing.Icon)(resources.GetObject("mnToolNetworkConnect.Icon")));
			this.mnToolNetworkConnect.Image = null;
			this.mnToolNetworkConnect.Index = 0;
			this.mnToolNetworkConnect.OwnerDraw = true;
			this.mnToolNetworkConnect.ShortCutKey = "";
			this.mnToolNetworkConnect.Tag = null;
			this.mnToolNetworkConnect.Text = "ネットワークドライブの割り当て(&C)...";
			this.mnToolNetworkConnect.TopLevel = false;
			this.mnToolNetworkConnect.Click += new System.EventHandler(this.mnToolNetworkConnect_Click);
			// 
			// mnToolNetworkDisconnect
			// 
			this.mnToolNetworkDisconnect.Icon = ((System.Drawing.Icon)(resources.GetObject("mnToolNetworkDisconnect.Icon")));
			this.mnToolNetworkDisconnect.Image = null;
			this.mnToolNetworkDisconnect.Index = 1;
			this.mnToolNetworkDisconnect.OwnerDraw = true;
			this.mnToolNetworkDisconnect.ShortCutKey = "";
			this.mnToolNetworkDisconnect.Tag = null;
			this.mnToolNetworkDisconnect.Text = "ネットワークドライブの切断(&D)...";
			this.mnToolNetworkDisconnect.TopLevel = false;
			this.mnToolNetworkDisconnect.Click += new System.EventHandler(this.mnToolNetworkDisconnect_Click);
			// 
			// mnToolFolderOption
			// 
			this.mnToolFolderOption.Icon = null;
			this.mnToolFolderOption.Image = null;
			this.mnToolFolderOption.Index = 2;
			this.mnToolFolderOption.OwnerDraw = true;
			this.mnToolFolderOption.ShortCutKey = "";
			this.mnToolFolderOption.Tag = null;
			this.mnToolFolderOption.Text = "フォルダオプション(&O)...";
			this.mnToolFolderOption.TopLevel = false;
			this.mnToolFolderOption.Click += new System.EventHandler(this.mnToolFolderOption_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Icon = null;
			this.menuItem5.Image = null;
			this.menuItem5.Index = 3;
			this.menuItem5.OwnerDraw = true;
			this.menuItem5.ShortCutKey = "";
			this.menuItem5.Tag = null;
			this.menuItem5.Text = "-";
			this.menuItem5.TopLevel = false;
			// 
			// mnToolCreateFolder
			// 
			this.mnToolCreateFolder.Icon = null;
			this.mnToolCreateFolder.Image = null;
			this.mnToolCreateFolder.Index = 4;
			this.mnToolCreateFolder.OwnerDraw = true;
			this.mnToolCreateFolder.ShortCutKey = "";
			this.mnToolCreateFolder.Tag = null;
			this.mnToolCreateFolder.Text = "絶対パスからフォルダ作成(&A)...";
			this.mnToolCreateFolder.TopLevel = false;
			this.mnToolCreateFolder.Click += new System.EventHandler(this.mnToolCreateFolder_Click);
			// 
			// mnToolFileRun
			// 
			this.mnToolFileRun.Icon = ((System.Drawing.Icon)(resources.GetObject("mnToolFileRun.Icon")));
			this.mnToolFileRun.Image = null;
			this.mnToolFileRun.Index = 5;
			this.mnToolFileRun.OwnerDraw = true;
			this.mnToolFileRun.ShortCutKey = "";
			this.mnToolFileRun.Tag = null;
			this.mnToolFileRun.Text = "ファイル名を指定して実行(&F)";
			this.mnToolFileRun.TopLevel = false;
			this.mnToolFileRun.Click += new System.EventHandler(this.mnToolFileRun_Click);
			// 
			// mnToolToggleDesktop
			// 
			this.mnToolToggleDesktop.Icon = ((System.Drawing.Icon)(resources.GetObject("mnToolToggleDesktop.Icon")));
			this.mnToolToggleDesktop.Image = null;
			this.mnToolToggleDesktop.Index = 6;
			this.mnToolToggleDesktop.OwnerDraw = true;
			this.mnToolToggleDesktop.ShortCutKey = "";
			this.mnToolToggleDesktop.Tag = null;
			this.mnToolToggleDesktop.Text = "デスクトップの表示(&E)";
			this.mnToolToggleDesktop.TopLevel = false;
			this.mnToolToggleDesktop.Click += new System.EventHandler(this.mnToolToggleDesktop_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Icon = null;
			this.menuItem11.Image = null;
			this.menuItem11.Index = 8;
			this.menuItem11.OwnerDraw = true;
			this.menuItem11.ShortCutKey = "";
			this.menuItem11.Tag = null;
			this.menuItem11.Text = "-";
			this.menuItem11.TopLevel = false;
			// 
			// mnToolSetting
			// 
			this.mnToolSetting.Icon = null;
			this.mnToolSetting.Image = ((System.Drawing.Image)(resources.GetObject("mnToolSetting.Image")));
			this.mnToolSetting.Index = 9;
			this.mnToolSetting.OwnerDraw = true;
			this.mnToolSetting.ShortCutKey = "";
			this.mnToolSetting.Tag = null;
			this.mnToolSetting.Text = "設定(&S)";
			this.mnToolSetting.TopLevel = false;
			this.mnToolSetting.Click += new System.EventHandler(this.mnToolSetting_Click);
			// 
			// mnWin
			// 
			this.mnWin.Icon = null;
			this.mnWin.Image = null;
			this.mnWin.Index = 4;
			this.mnWin.MdiList = true;
			this.mnWin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnWinCascade,
						this.mnWinTileHorizontal,
						this.mnWinTileVertical,
						this.mnWinArrangeIcons,
						this.menuItem12,
						this.mnWindowDivideV,
						this.mnWindowDivH,
						this.menuItem24,
						this.mnWinAllClose});
			this.mnWin.OwnerDraw = true;
			this.mnWin.ShortCutKey = "";
			this.mnWin.ShowShortcut = false;
			this.mnWin.Tag = null;
			this.mnWin.Text = "ウィンドウ(&W)";
			this.mnWin.TopLevel = true;
			// 
			// mnWinCascade
			// 
			this.mnWinCascade.Icon = null;
			this.mnWinCascade.Image = null;
			this.mnWinCascade.Index = 0;
			this.mnWinCascade.OwnerDraw = true;
			this.mnWinCascade.ShortCutKey = "";
			this.mnWinCascade.Tag = null;
			this.mnWinCascade.Text = "重ねて表示(&C)";
			this.mnWinCascade.TopLevel = false;
			this.mnWinCascade.Click += new System.EventHandler(this.mnWinCascade_Click);
			// 
			// mnWinTileHorizontal
			// 
			this.mnWinTileHorizontal.Icon = null;
			this.mnWinTileHorizontal.Image = null;
			this.mnWinTileHorizontal.Index = 1;
			this.mnWinTileHorizontal.OwnerDraw = true;
			this.mnWinTileHorizontal.ShortCutKey = "";
			this.mnWinTileHorizontal.Tag = null;
			this.mnWinTileHorizontal.Text = "上下に並べて表示(&L)";
			this.mnWinTileHorizontal.TopLevel = false;
			this.mnWinTileHorizontal.Click += new System.EventHandler(this.mnWinTileHorizontal_Click);
			// 
			// mnWinTileVertical
			// 
			this.mnWinTileVertical.Icon = null;
			this.mnWinTileVertical.Image = null;
			this.mnWinTileVertical.Index = 2;
			this.mnWinTileVertical.OwnerDraw = true;
			this.mnWinTileVertical.ShortCutKey = "";
			this.mnWinTileVertical.Tag = null;
			this.mnWinTileVertical.Text = "左右に並べて表示(&T)";
			this.mnWinTileVertical.TopLevel = false;
			this.mnWinTileVertical.Click += new System.EventHandler(this.mnWinTileVertical_Click);
			// 
			// mnWinArrangeIcons
			// 
			this.mnWinArrangeIcons.Icon = null;
			this.mnWinArrangeIcons.Image = null;
			this.mnWinArrangeIcons.Index = 3;
			this.mnWinArrangeIcons.OwnerDraw = true;
			this.mnWinArrangeIcons.ShortCutKey = "";
			this.mnWinArrangeIcons.Tag = null;
			this.mnWinArrangeIcons.Text = "アイコンの整列(&I)";
			this.mnWinArrangeIcons.TopLevel = false;
			this.mnWinArrangeIcons.Visible = false;
			this.mnWinArrangeIcons.Click += new System.EventHandler(this.mnWinArrangeIcons_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Icon = null;
			this.menuItem12.Image = null;
			this.menuItem12.Index = 4;
			this.menuItem12.OwnerDraw = true;
			this.menuItem12.ShortCutKey = "";
			this.menuItem12.Tag = null;
			this.menuItem12.Text = "-";
			this.menuItem12.TopLevel = false;
			// 
			// mnWindowDivideV
			// 
			this.mnWindowDivideV.Icon = null;
			this.mnWindowDivideV.Image = null;
			this.mnWindowDivideV.Index = 5;
			this.mnWindowDivideV.OwnerDraw = true;
			this.mnWindowDivideV.ShortCutKey = "";
			this.mnWindowDivideV.Tag = null;
			this.mnWindowDivideV.Text = "縦に２画面分割する(&V)";
			this.mnWindowDivideV.TopLevel = false;
			this.mnWindowDivideV.Click += new System.EventHandler(this.mnWindowDivideV_Click);
			// 
			// mnWindowDivH
			// 
			this.mnWindowDivH.Icon = null;
			this.mnWindowDivH.Image = null;
			this.mnWindowDivH.Index = 6;
			this.mnWindowDivH.OwnerDraw = true;
			this.mnWindowDivH.ShortCutKey = "";
			this.mnWindowDivH.Tag = null;
			this.mnWindowDivH.Text = "横に２画面分割する(&H)";
			this.mnWindowDivH.TopLevel = false;
			this.mnWindowDivH.Click += new System.EventHandler(this.mnWindowDivH_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Icon = null;
			this.menuItem24.Image = null;
			this.menuItem24.Index = 7;
			this.menuItem24.OwnerDraw = true;
			this.menuItem24.ShortCutKey = "";
			this.menuItem24.Tag = null;
			this.menuItem24.Text = "-";
			this.menuItem24.TopLevel = false;
			// 
			// mnWinAllClose
			// 
			this.mnWinAllClose.Icon = null;
			this.mnWinAllClose.Image = null;
			this.mnWinAllClose.Index = 8;
			this.mnWinAllClose.OwnerDraw = true;
			this.mnWinAllClose.ShortCutKey = "";
			this.mnWinAllClose.Tag = null;
			this.mnWinAllClose.Text = "すべて閉じる(&S)";
			this.mnWinAllClose.TopLevel = false;
			this.mnWinAllClose.Click += new System.EventHandler(this.mnWinAllClose_Click);
			// 
			// mnHelp
			// 
			this.mnHelp.Icon = null;
			this.mnHelp.Image = null;
			this.mnHelp.Index = 5;
			this.mnHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnHelpTopic,
						this.mnHelpWebAccess,
						this.mnHelpVersion,
						this.mnHelpVersionConfirm});
			this.mnHelp.OwnerDraw = true;
			this.mnHelp.ShortCutKey = "";
			this.mnHelp.ShowShortcut = false;
			this.mnHelp.Tag = null;
			this.mnHelp.Text = "ヘルプ(&H)";
			this.mnHelp.TopLevel = true;
			this.mnHelp.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnHelp_DrawItem);
			// 
			// mnHelpTopic
			// 
			this.mnHelpTopic.Icon = null;
			this.mnHelpTopic.Image = null;
			this.mnHelpTopic.Index = 0;
			this.mnHelpTopic.OwnerDraw = true;
			this.mnHelpTopic.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mnHelpTopic.ShortCutKey = "";
			this.mnHelpTopic.Tag = null;
			this.mnHelpTopic.Text = "ヘルプ(&H)...";
			this.mnHelpTopic.TopLevel = false;
			this.mnHelpTopic.Click += new System.EventHandler(this.mnHelpTopic_Click);
			// 
			// mnHelpWebAccess
			// 
			this.mnHelpWebAccess.Icon = null;
			this.mnHelpWebAccess.Image = null;
			this.mnHelpWebAccess.Index = 1;
			this.mnHelpWebAccess.OwnerDraw = true;
			this.mnHelpWebAccess.ShortCutKey = "";
			this.mnHelpWebAccess.Tag = null;
			this.mnHelpWebAccess.Text = "HINAプロジェクトWebサイト(&I)...";
			this.mnHelpWebAccess.TopLevel = false;
			this.mnHelpWebAccess.Click += new System.EventHandler(this.mnHelpWebAccess_Click);
			// 
			// mnHelpVersion
			// 
			this.mnHelpVersion.Icon = null;
			this.mnHelpVersion.Image = null;
			this.mnHelpVersion.Index = 2;
			this.mnHelpVersion.OwnerDraw = true;
			this.mnHelpVersion.ShortCutKey = "";
			this.mnHelpVersion.Tag = null;
			this.mnHelpVersion.Text = "バージョン情報(&V)...";
			this.mnHelpVersion.TopLevel = false;
			this.mnHelpVersion.Click += new System.EventHandler(this.mnHelpVersion_Click);
			// 
			// mnHelpVersionConfirm
			// 
			this.mnHelpVersionConfirm.Icon = null;
			this.mnHelpVersionConfirm.Image = null;
			this.mnHelpVersionConfirm.Index = 3;
			this.mnHelpVersionConfirm.OwnerDraw = true;
			this.mnHelpVersionConfirm.ShortCutKey = "";
			this.mnHelpVersionConfirm.Tag = null;
			this.mnHelpVersionConfirm.Text = "最新バージョンの確認(&C)...";
			this.mnHelpVersionConfirm.TopLevel = false;
			this.mnHelpVersionConfirm.Click += new System.EventHandler(this.mnHelpVersionConfirm_Click);
			// 
			// pnLeft
			// 
			this.pnLeft.Controls.Add(this.pnLeftTop);
			this.pnLeft.Controls.Add(this.spLeft);
			this.pnLeft.Controls.Add(this.pnLeftBottom);
			this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnLeft.Location = new System.Drawing.Point(0, 60);
			this.pnLeft.Name = "pnLeft";
			this.pnLeft.Size = new System.Drawing.Size(280, 559);
			this.pnLeft.TabIndex = 1;
			// 
			// pnLeftTop
			// 
			this.pnLeftTop.Controls.Add(this.tcLeftTop);
			this.pnLeftTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnLeftTop.Location = new System.Drawing.Point(0, 0);
			this.pnLeftTop.Name = "pnLeftTop";
			this.pnLeftTop.Size = new System.Drawing.Size(280, 284);
			this.pnLeftTop.TabIndex = 4;
			// 
			// tcLeftTop
			// 
			this.tcLeftTop.AllowDrop = true;
			this.tcLeftTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcLeftTop.Location = new System.Drawing.Point(0, 0);
			this.tcLeftTop.Name = "tcLeftTop";
			this.tcLeftTop.Size = new System.Drawing.Size(280, 284);
			this.tcLeftTop.TabGroupName = "panel";
			this.tcLeftTop.TabIndex = 0;
			this.tcLeftTop.TabName = "tabLeftTop";
			this.tcLeftTop.OnCloseButtonClick += new System.EventHandler(this.OnTabControlClose);
			// 
			// spLeft
			// 
			this.spLeft.BackColor = System.Drawing.Color.DeepPink;
			this.spLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.spLeft.Location = new System.Drawing.Point(0, 284);
			this.spLeft.Name = "spLeft";
			this.spLeft.Size = new System.Drawing.Size(280, 3);
			this.spLeft.TabIndex = 3;
			this.spLeft.TabStop = false;
			// 
			// pnLeftBottom
			// 
			this.pnLeftBottom.BackColor = System.Drawing.Color.LightPink;
			this.pnLeftBottom.Controls.Add(this.tcLeftBottom);
			this.pnLeftBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnLeftBottom.Location = new System.Drawing.Point(0, 287);
			this.pnLeftBottom.Name = "pnLeftBottom";
			this.pnLeftBottom.Size = new System.Drawing.Size(280, 272);
			this.pnLeftBottom.TabIndex = 2;
			// 
			// tcLeftBottom
			// 
			this.tcLeftBottom.AllowDrop = true;
			this.tcLeftBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcLeftBottom.Location = new System.Drawing.Point(0, 0);
			this.tcLeftBottom.Name = "tcLeftBottom";
			this.tcLeftBottom.Size = new System.Drawing.Size(280, 272);
			this.tcLeftBottom.TabGroupName = "panel";
			this.tcLeftBottom.TabIndex = 0;
			this.tcLeftBottom.TabName = "tabLeftBottom";
			this.tcLeftBottom.OnCloseButtonClick += new System.EventHandler(this.OnTabControlClose);
			// 
			// generalImageList
			// 
			this.generalImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.generalImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.generalImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("generalImageList.ImageStream")));
			this.generalImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitV
			// 
			this.splitV.BackColor = System.Drawing.Color.DeepPink;
			this.splitV.Location = new System.Drawing.Point(280, 60);
			this.splitV.Name = "splitV";
			this.splitV.Size = new System.Drawing.Size(3, 559);
			this.splitV.TabIndex = 1;
			this.splitV.TabStop = false;
			// 
			// pnBottom
			// 
			this.pnBottom.BackColor = System.Drawing.Color.Pink;
			this.pnBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnBottom.Controls.Add(this.pnBottomRight);
			this.pnBottom.Controls.Add(this.spPreview);
			this.pnBottom.Controls.Add(this.pnBottomLeft);
			this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnBottom.Location = new System.Drawing.Point(283, 499);
			this.pnBottom.Name = "pnBottom";
			this.pnBottom.Size = new System.Drawing.Size(445, 120);
			this.pnBottom.TabIndex = 5;
			// 
			// pnBottomRight
			// 
			this.pnBottomRight.Controls.Add(this.tcBottomRight);
			this.pnBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnBottomRight.Location = new System.Drawing.Point(251, 0);
			this.pnBottomRight.Name = "pnBottomRight";
			this.pnBottomRight.Size = new System.Drawing.Size(190, 116);
			this.pnBottomRight.TabIndex = 2;
			// 
			// tcBottomRight
			// 
			this.tcBottomRight.AllowDrop = true;
			this.tcBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcBottomRight.Location = new System.Drawing.Point(0, 0);
			this.tcBottomRight.Name = "tcBottomRight";
			this.tcBottomRight.Size = new System.Drawing.Size(190, 116);
			this.tcBottomRight.TabGroupName = "panel";
			this.tcBottomRight.TabIndex = 0;
			this.tcBottomRight.TabName = "tabBottomRight";
			this.tcBottomRight.OnCloseButtonClick += new System.EventHandler(this.OnTabControlClose);
			// 
			// spPreview
			// 
			this.spPreview.BackColor = System.Drawing.Color.DeepPink;
			this.spPreview.Location = new System.Drawing.Point(248, 0);
			this.spPreview.Name = "spPreview";
			this.spPreview.Size = new System.Drawing.Size(3, 116);
			this.spPreview.TabIndex = 0;
			this.spPreview.TabStop = false;
			// 
			// pnBottomLeft
			// 
			this.pnBottomLeft.Controls.Add(this.tcBottomLeft);
			this.pnBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.pnBottomLeft.Name = "pnBottomLeft";
			this.pnBottomLeft.Size = new System.Drawing.Size(248, 116);
			this.pnBottomLeft.TabIndex = 1;
			// 
			// tcBottomLeft
			// 
			this.tcBottomLeft.AllowDrop = true;
			this.tcBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.tcBottomLeft.Name = "tcBottomLeft";
			this.tcBottomLeft.Size = new System.Drawing.Size(248, 116);
			this.tcBottomLeft.TabGroupName = "panel";
			this.tcBottomLeft.TabIndex = 0;
			this.tcBottomLeft.TabName = "tabBottomLeft";
			this.tcBottomLeft.OnCloseButtonClick += new System.EventHandler(this.OnTabControlClose);
			// 
			// spRight
			// 
			this.spRight.BackColor = System.Drawing.Color.DeepPink;
			this.spRight.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.spRight.Location = new System.Drawing.Point(283, 497);
			this.spRight.Name = "spRight";
			this.spRight.Size = new System.Drawing.Size(445, 2);
			this.spRight.TabIndex = 6;
			this.spRight.TabStop = false;
			// 
			// pnTabs
			// 
			this.pnTabs.BackColor = System.Drawing.Color.Transparent;
			this.pnTabs.Controls.Add(this.tabCtrlWindows);
			this.pnTabs.Controls.Add(this.closeLabel);
			this.pnTabs.Controls.Add(this.searchBar);
			this.pnTabs.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnTabs.Location = new System.Drawing.Point(283, 60);
			this.pnTabs.Name = "pnTabs";
			this.pnTabs.Size = new System.Drawing.Size(445, 46);
			this.pnTabs.TabIndex = 8;
			// 
			// tabCtrlWindows
			// 
			this.tabCtrlWindows.AllowDrop = true;
			this.tabCtrlWindows.CanTabDragCopy = true;
			this.tabCtrlWindows.CanTabExchange = true;
			this.tabCtrlWindows.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCtrlWindows.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabCtrlWindows.EnabledCloseButton = false;
			this.tabCtrlWindows.EnabledSelectedFontBold = true;
			this.tabCtrlWindows.EnabledTabCloseButton = true;
			this.tabCtrlWindows.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.tabCtrlWindows.HotTrack = true;
			this.tabCtrlWindows.ImageList = this.generalImageList;
			this.tabCtrlWindows.ImageSize = new System.Drawing.Size(14, 14);
			this.tabCtrlWindows.IsMouseHoverActive = true;
			this.tabCtrlWindows.ItemSize = new System.Drawing.Size(120, 22);
			this.tabCtrlWindows.Location = new System.Drawing.Point(0, 0);
			this.tabCtrlWindows.Name = "tabCtrlWindows";
			this.tabCtrlWindows.NoSelectBackColor = System.Drawing.Color.LightPink;
			this.tabCtrlWindows.NoSelectForeColor = System.Drawing.Color.Black;
			this.tabCtrlWindows.PaintLock = false;
			this.tabCtrlWindows.RightclickTabActive = false;
			this.tabCtrlWindows.SelectBackColor = System.Drawing.Color.Pink;
			this.tabCtrlWindows.SelectedIndex = 0;
			this.tabCtrlWindows.SelectedIndexChangeLock = false;
			this.tabCtrlWindows.SelectForeColor = System.Drawing.Color.Blue;
			this.tabCtrlWindows.ShowToolTips = true;
			this.tabCtrlWindows.Size = new System.Drawing.Size(427, 26);
			this.tabCtrlWindows.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabCtrlWindows.TabGroupName = "";
			this.tabCtrlWindows.TabIndex = 0;
			this.tabCtrlWindows.Resize += new System.EventHandler(this.tabCtrlWindows_Resize);
			this.tabCtrlWindows.DragLeave += new System.EventHandler(this.tabCtrlWindows_DragLeave);
			this.tabCtrlWindows.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabCtrlWindows_MouseUp);
			this.tabCtrlWindows.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabCtrlWindows_DragDrop);
			this.tabCtrlWindows.OnClose += new System.EventHandler(this.closeLabel_Click);
			this.tabCtrlWindows.DoubleClick += new System.EventHandler(this.tabCtrlWindows_DoubleClick);
			this.tabCtrlWindows.DragOver += new System.Windows.Forms.DragEventHandler(this.tabCtrlWindows_DragOver);
			this.tabCtrlWindows.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.tabCtrlWindows_MouseWheel);
			this.tabCtrlWindows.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabCtrlWindows_MouseDown);
			this.tabCtrlWindows.SelectedIndexChanged += new System.EventHandler(this.tabCtrlWindows_SelectedIndexChanged);
			// 
			// closeLabel
			// 
			this.closeLabel.BackColor = System.Drawing.Color.Pink;
			this.closeLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.closeLabel.Location = new System.Drawing.Point(427, 0);
			this.closeLabel.Name = "closeLabel";
			this.closeLabel.Size = new System.Drawing.Size(18, 26);
			this.closeLabel.TabIndex = 1;
			this.closeLabel.Visible = false;
			this.closeLabel.Click += new System.EventHandler(this.closeLabel_Click);
			// 
			// searchBar
			// 
			this.searchBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.searchBar.Location = new System.Drawing.Point(0, 26);
			this.searchBar.Name = "searchBar";
			this.searchBar.Size = new System.Drawing.Size(445, 20);
			this.searchBar.TabIndex = 12;
			// 
			// contextTabWindows
			// 
			this.contextTabWindows.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnTabWindowsClose,
						this.mnTabWindowsRight,
						this.mnTabWindowsLeft,
						this.mnTabWindowsCloseAllButThis,
						this.mnTabWindowsCloseAll,
						this.menuItem22,
						this.mnTabWindowsSort,
						this.menuItem7,
						this.mnTabWindowsNew,
						this.mnTabWindowsSwitch,
						this.mnTabWindowsFav,
						this.mnTabWindowsFavAllTab,
						this.menuItem18,
						this.mnTabWindowsNaviLock,
						this.mnTabWindowsFolderLock});
			this.contextTabWindows.Popup += new System.EventHandler(this.contextTabWindows_Popup);
			// 
			// mnTabWindowsClose
			// 
			this.mnTabWindowsClose.Icon = null;
			this.mnTabWindowsClose.Image = null;
			this.mnTabWindowsClose.Index = 0;
			this.mnTabWindowsClose.OwnerDraw = true;
			this.mnTabWindowsClose.ShortCutKey = "Ctrl+W,Ctrl+F4";
			this.mnTabWindowsClose.Tag = null;
			this.mnTabWindowsClose.Text = "タブを閉じる(&C)";
			this.mnTabWindowsClose.TopLevel = false;
			this.mnTabWindowsClose.Click += new System.EventHandler(this.mnTabWindowsClose_Click);
			// 
			// mnTabWindowsRight
			// 
			this.mnTabWindowsRight.Icon = null;
			this.mnTabWindowsRight.Image = null;
			this.mnTabWindowsRight.Index = 1;
			this.mnTabWindowsRight.OwnerDraw = true;
			this.mnTabWindowsRight.ShortCutKey = "";
			this.mnTabWindowsRight.Tag = null;
			this.mnTabWindowsRight.Text = "ここより右側をすべて閉じる(&R)";
			this.mnTabWindowsRight.TopLevel = false;
			this.mnTabWindowsRight.Click += new System.EventHandler(this.mnTabWindowsRight_Click);
			// 
			// mnTabWindowsLeft
			// 
			this.mnTabWindowsLeft.Icon = null;
			this.mnTabWindowsLeft.Image = null;
			this.mnTabWindowsLeft.Index = 2;
			this.mnTabWindowsLeft.OwnerDraw = true;
			this.mnTabWindowsLeft.ShortCutKey = "";
			this.mnTabWindowsLeft.Tag = null;
			this.mnTabWindowsLeft.Text = "ここより左側をすべて閉じる(&L)";
			this.mnTabWindowsLeft.TopLevel = false;
			this.mnTabWindowsLeft.Click += new System.EventHandler(this.mnTabWindowsLeft_Click);
			// 
			// mnTabWindowsCloseAllButThis
			// 
			this.mnTabWindowsCloseAllButThis.Icon = null;
			this.mnTabWindowsCloseAllButThis.Image = null;
			this.mnTabWindowsCloseAllButThis.Index = 3;
			this.mnTabWindowsCloseAllButThis.OwnerDraw = true;
			this.mnTabWindowsCloseAllButThis.ShortCutKey = "";
			this.mnTabWindowsCloseAllButThis.Tag = null;
			this.mnTabWindowsCloseAllButThis.Text = "このタブ以外をすべて閉じる(&T)";
			this.mnTabWindowsCloseAllButThis.TopLevel = false;
			this.mnTabWindowsCloseAllButThis.Click += new System.EventHandler(this.mnTabWindowsCloseAllButThis_Click);
			// 
			// mnTabWindowsCloseAll
			// 
			this.mnTabWindowsCloseAll.Icon = null;
			this.mnTabWindowsCloseAll.Image = null;
			this.mnTabWindowsCloseAll.Index = 4;
			this.mnTabWindowsCloseAll.OwnerDraw = true;
			this.mnTabWindowsCloseAll.ShortCutKey = "";
			this.mnTabWindowsCloseAll.Tag = null;
			this.mnTabWindowsCloseAll.Text = "すべてのタブを閉じる(&A)";
			this.mnTabWindowsCloseAll.TopLevel = false;
			this.mnTabWindowsCloseAll.Click += new System.EventHandler(this.mnTabWindowsCloseAll_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Icon = null;
			this.menuItem22.Image = null;
			this.menuItem22.Index = 5;
			this.menuItem22.OwnerDraw = true;
			this.menuItem22.ShortCutKey = "";
			this.menuItem22.Tag = null;
			this.menuItem22.Text = "-";
			this.menuItem22.TopLevel = false;
			// 
			// mnTabWindowsSort
			// 
			this.mnTabWindowsSort.Icon = null;
			this.mnTabWindowsSort.Image = ((System.Drawing.Image)(resources.GetObject("mnTabWindowsSort.Image")));
			this.mnTabWindowsSort.Index = 6;
			this.mnTabWindowsSort.OwnerDraw = true;
			this.mnTabWindowsSort.ShortCutKey = "";
			this.mnTabWindowsSort.Tag = null;
			this.mnTabWindowsSort.Text = "タブを整列する(&S)";
			this.mnTabWindowsSort.TopLevel = false;
			this.mnTabWindowsSort.Click += new System.EventHandler(this.mnTabWindowsSort_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Icon = null;
			this.menuItem7.Image = null;
			this.menuItem7.Index = 7;
			this.menuItem7.OwnerDraw = true;
			this.menuItem7.ShortCutKey = "";
			this.menuItem7.Tag = null;
			this.menuItem7.Text = "-";
			this.menuItem7.TopLevel = false;
			// 
			// mnTabWindowsNew
			// 
			this.mnTabWindowsNew.Icon = null;
			this.mnTabWindowsNew.Image = null;
			this.mnTabWindowsNew.Index = 8;
			this.mnTabWindowsNew.OwnerDraw = true;
			this.mnTabWindowsNew.ShortCutKey = "Ctrl+N";
			this.mnTabWindowsNew.Tag = null;
			this.mnTabWindowsNew.Text = "新規タブの作成(&N)";
			this.mnTabWindowsNew.TopLevel = false;
			this.mnTabWindowsNew.Click += new System.EventHandler(this.mnTabWindowsNew_Click);
			// 
			// mnTabWindowsSwitch
			// 
			this.mnTabWindowsSwitch.Icon = null;
			this.mnTabWindowsSwitch.Image = null;
			this.mnTabWindowsSwitch.Index = 9;
			this.mnTabWindowsSwitch.OwnerDraw = true;
			this.mnTabWindowsSwitch.ShortCutKey = "";
			this.mnTabWindowsSwitch.Tag = null;
			this.mnTabWindowsSwitch.Text = "タブの切替(&W)";
			this.mnTabWindowsSwitch.TopLevel = false;
			// 
			// mnTabWindowsFav
			// 
			this.mnTabWindowsFav.Icon = null;
			this.mnTabWindowsFav.Image = ((System.Drawing.Image)(resources.GetObject("mnTabWindowsFav.Image")));
			this.mnTabWindowsFav.Index = 10;
			this.mnTabWindowsFav.OwnerDraw = true;
			this.mnTabWindowsFav.ShortCutKey = "F4";
			this.mnTabWindowsFav.Tag = null;
			this.mnTabWindowsFav.Text = "このタブをお気に入りに追加(&F)";
			this.mnTabWindowsFav.TopLevel = false;
			this.mnTabWindowsFav.Click += new System.EventHandler(this.mnTabWindowsFav_Click);
			// 
			// mnTabWindowsFavAllTab
			// 
			this.mnTabWindowsFavAllTab.Icon = null;
			this.mnTabWindowsFavAllTab.Image = null;
			this.mnTabWindowsFavAllTab.Index = 11;
			this.mnTabWindowsFavAllTab.OwnerDraw = true;
			this.mnTabWindowsFavAllTab.ShortCutKey = "";
			this.mnTabWindowsFavAllTab.Tag = null;
			this.mnTabWindowsFavAllTab.Text = "すべてのタブをお気に入りに追加(&B)";
			this.mnTabWindowsFavAllTab.TopLevel = false;
			this.mnTabWindowsFavAllTab.Click += new System.EventHandler(this.mnTabWindowsFavAllTab_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Icon = null;
			this.menuItem18.Image = null;
			this.menuItem18.Index = 12;
			this.menuItem18.OwnerDraw = true;
			this.menuItem18.ShortCutKey = "";
			this.menuItem18.Tag = null;
			this.menuItem18.Text = "-";
			this.menuItem18.TopLevel = false;
			// 
			// mnTabWindowsNaviLock
			// 
			this.mnTabWindowsNaviLock.Icon = null;
			this.mnTabWindowsNaviLock.Image = null;
			this.mnTabWindowsNaviLock.Index = 13;
			this.mnTabWindowsNaviLock.OwnerDraw = true;
			this.mnTabWindowsNaviLock.ShortCutKey = "";
			this.mnTabWindowsNaviLock.Tag = null;
			this.mnTabWindowsNaviLock.Text = "ナビゲートロック(&L)";
			this.mnTabWindowsNaviLock.TopLevel = false;
			this.mnTabWindowsNaviLock.Click += new System.EventHandler(this.mnTabWindowsNaviLock_Click);
			// 
			// mnTabWindowsFolderLock
			// 
			this.mnTabWindowsFolderLock.Icon = null;
			this.mnTabWindowsFolderLock.Image = null;
			this.mnTabWindowsFolderLock.Index = 14;
			this.mnTabWindowsFolderLock.OwnerDraw = true;
			this.mnTabWindowsFolderLock.ShortCutKey = "";
			this.mnTabWindowsFolderLock.Tag = null;
			this.mnTabWindowsFolderLock.Text = "フォルダロック(&F)";
			this.mnTabWindowsFolderLock.TopLevel = false;
			this.mnTabWindowsFolderLock.Click += new System.EventHandler(this.mnTabWindowsFolderLock_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 619);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
						this.statusBarPanel1,
						this.statusBarPanel2,
						this.statusBarPanel3,
						this.statusBarPanel5,
						this.statusBarPanel6,
						this.statusBarPanel4});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(728, 22);
			this.statusBar.TabIndex = 10;
			this.statusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBar_PanelClick);
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel1.Icon")));
			this.statusBarPanel1.Width = 302;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel2.Width = 80;
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel3.Width = 10;
			// 
			// statusBarPanel5
			// 
			this.statusBarPanel5.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel5.Icon")));
			this.statusBarPanel5.Width = 135;
			// 
			// statusBarPanel6
			// 
			this.statusBarPanel6.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel6.Icon")));
			this.statusBarPanel6.Width = 115;
			// 
			// statusBarPanel4
			// 
			this.statusBarPanel4.Width = 70;
			// 
			// pnAddress
			// 
			this.pnAddress.BackColor = System.Drawing.Color.Pink;
			this.pnAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnAddress.Controls.Add(this.spAddress);
			this.pnAddress.Controls.Add(this.pnAddressLeft);
			this.pnAddress.Controls.Add(this.pnAddressRight);
			this.pnAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnAddress.ForeColor = System.Drawing.Color.Crimson;
			this.pnAddress.Location = new System.Drawing.Point(0, 36);
			this.pnAddress.Name = "pnAddress";
			this.pnAddress.Size = new System.Drawing.Size(728, 24);
			this.pnAddress.TabIndex = 0;
			// 
			// spAddress
			// 
			this.spAddress.BackColor = System.Drawing.Color.HotPink;
			this.spAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spAddress.Dock = System.Windows.Forms.DockStyle.Right;
			this.spAddress.Location = new System.Drawing.Point(481, 0);
			this.spAddress.Name = "spAddress";
			this.spAddress.Size = new System.Drawing.Size(5, 22);
			this.spAddress.TabIndex = 4;
			this.spAddress.TabStop = false;
			// 
			// pnAddressLeft
			// 
			this.pnAddressLeft.Controls.Add(this.btnAddressExecute);
			this.pnAddressLeft.Controls.Add(this.cbAddress);
			this.pnAddressLeft.Controls.Add(this.lblAddress);
			this.pnAddressLeft.Controls.Add(this.btnAddressMove);
			this.pnAddressLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnAddressLeft.Location = new System.Drawing.Point(0, 0);
			this.pnAddressLeft.Name = "pnAddressLeft";
			this.pnAddressLeft.Size = new System.Drawing.Size(486, 22);
			this.pnAddressLeft.TabIndex = 3;
			// 
			// btnAddressExecute
			// 
			this.btnAddressExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddressExecute.Angle = 0;
			this.btnAddressExecute.EnabledOverColor = true;
			this.btnAddressExecute.EndColor = System.Drawing.Color.HotPink;
			this.btnAddressExecute.ForeColor = System.Drawing.Color.Blue;
			this.btnAddressExecute.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAddressExecute.IsClose = false;
			this.btnAddressExecute.Location = new System.Drawing.Point(441, 0);
			this.btnAddressExecute.Name = "btnAddressExecute";
			this.btnAddressExecute.Size = new System.Drawing.Size(40, 23);
			this.btnAddressExecute.StartColor = System.Drawing.Color.Pink;
			this.btnAddressExecute.TabIndex = 3;
			this.btnAddressExecute.Text = "実行";
			this.btnAddressExecute.Click += new System.EventHandler(this.btnAddressExecute_Click);
			// 
			// cbAddress
			// 
			this.cbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbAddress.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_FILESYSTEM | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_AUTOAPPEND_FORCE_ON;
			this.cbAddress.BackColor = System.Drawing.Color.Pink;
			this.cbAddress.DisplayMember = "Name";
			this.cbAddress.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbAddress.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbAddress.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbAddress.DropDownWidth = 273;
			this.cbAddress.EnabledAutoComplete = true;
			this.cbAddress.EnabledGradient = true;
			this.cbAddress.EnabledHoverPaint = false;
			this.cbAddress.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbAddress.ForeColor = System.Drawing.Color.Black;
			this.cbAddress.ItemHeight = 18;
			this.cbAddress.Location = new System.Drawing.Point(64, 0);
			this.cbAddress.MaxDropDownItems = 15;
			this.cbAddress.Name = "cbAddress";
			this.cbAddress.Size = new System.Drawing.Size(338, 24);
			this.cbAddress.TabIndex = 1;
			this.cbAddress.ValueMember = "Path";
			this.cbAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbAddress_KeyDown);
			this.cbAddress.SelectedIndexChanged += new System.EventHandler(this.cbAddress_SelectedIndexChanged);
			// 
			// lblAddress
			// 
			this.lblAddress.BackColor = System.Drawing.Color.Transparent;
			this.lblAddress.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblAddress.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblAddress.ForeColor = System.Drawing.Color.Blue;
			this.lblAddress.Location = new System.Drawing.Point(0, 0);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(64, 22);
			this.lblAddress.TabIndex = 0;
			this.lblAddress.Text = "アドレス(&D)";
			this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnAddressMove
			// 
			this.btnAddressMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddressMove.Angle = 0;
			this.btnAddressMove.ContextMenu = this.contextMove;
			this.btnAddressMove.EnabledOverColor = true;
			this.btnAddressMove.EndColor = System.Drawing.Color.HotPink;
			this.btnAddressMove.ForeColor = System.Drawing.Color.Blue;
			this.btnAddressMove.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAddressMove.IsClose = false;
			this.btnAddressMove.Location = new System.Drawing.Point(402, 0);
			this.btnAddressMove.Name = "btnAddressMove";
			this.btnAddressMove.Size = new System.Drawing.Size(40, 23);
			this.btnAddressMove.StartColor = System.Drawing.Color.Pink;
			this.btnAddressMove.TabIndex = 2;
			this.btnAddressMove.Text = "移動";
			this.btnAddressMove.Click += new System.EventHandler(this.btnAddressMove_Click);
			// 
			// contextMove
			// 
			this.contextMove.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnMoveSameWin,
						this.mnMoveNewWin,
						this.menuItem25,
						this.mnMoveOpenExplorer,
						this.mnMoveOpenCmd});
			// 
			// mnMoveSameWin
			// 
			this.mnMoveSameWin.Icon = null;
			this.mnMoveSameWin.Image = null;
			this.mnMoveSameWin.Index = 0;
			this.mnMoveSameWin.OwnerDraw = true;
			this.mnMoveSameWin.ShortCutKey = "";
			this.mnMoveSameWin.Tag = null;
			this.mnMoveSameWin.Text = "同じウィンドウで開く(&S)";
			this.mnMoveSameWin.TopLevel = false;
			this.mnMoveSameWin.Click += new System.EventHandler(this.mnMoveSameWin_Click);
			// 
			// mnMoveNewWin
			// 
			this.mnMoveNewWin.Icon = null;
			this.mnMoveNewWin.Image = null;
			this.mnMoveNewWin.Index = 1;
			this.mnMoveNewWin.OwnerDraw = true;
			this.mnMoveNewWin.ShortCutKey = "";
			this.mnMoveNewWin.Tag = null;
			this.mnMoveNewWin.Text = "新しいウィンドウで開く(&N)";
			this.mnMoveNewWin.TopLevel = false;
			this.mnMoveNewWin.Click += new System.EventHandler(this.mnMoveNewWin_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Icon = null;
			this.menuItem25.Image = null;
			this.menuItem25.Index = 2;
			this.menuItem25.OwnerDraw = true;
			this.menuItem25.ShortCutKey = "";
			this.menuItem25.Tag = null;
			this.menuItem25.Text = "-";
			this.menuItem25.TopLevel = false;
			// 
			// mnMoveOpenExplorer
			// 
			this.mnMoveOpenExplorer.Icon = null;
			this.mnMoveOpenExplorer.Image = null;
			this.mnMoveOpenExplorer.Index = 3;
			this.mnMoveOpenExplorer.OwnerDraw = true;
			this.mnMoveOpenExplorer.ShortCutKey = "";
			this.mnMoveOpenExplorer.Tag = null;
			this.mnMoveOpenExplorer.Text = "エクスプローラで開く(&E)";
			this.mnMoveOpenExplorer.TopLevel = false;
			this.mnMoveOpenExplorer.Click += new System.EventHandler(this.mnMoveOpenExplorer_Click);
			// 
			// mnMoveOpenCmd
			// 
			this.mnMoveOpenCmd.Icon = null;
			this.mnMoveOpenCmd.Image = null;
			this.mnMoveOpenCmd.Index = 4;
			this.mnMoveOpenCmd.OwnerDraw = true;
			this.mnMoveOpenCmd.ShortCutKey = "";
			this.mnMoveOpenCmd.Tag = null;
			this.mnMoveOpenCmd.Text = "コマンドプロンプトで開く(&C)";
			this.mnMoveOpenCmd.TopLevel = false;
			this.mnMoveOpenCmd.Click += new System.EventHandler(this.mnMoveOpenCmd_Click);
			// 
			// pnAddressRight
			// 
			this.pnAddressRight.Controls.Add(this.cbFilter);
			this.pnAddressRight.Controls.Add(this.cbFilterType);
			this.pnAddressRight.Controls.Add(this.lblFilter);
			this.pnAddressRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnAddressRight.Location = new System.Drawing.Point(486, 0);
			this.pnAddressRight.Name = "pnAddressRight";
			this.pnAddressRight.Size = new System.Drawing.Size(240, 22);
			this.pnAddressRight.TabIndex = 5;
			// 
			// cbFilter
			// 
			this.cbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbFilter.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbFilter.BackColor = System.Drawing.Color.Pink;
			this.cbFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbFilter.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbFilter.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbFilter.EnabledAutoComplete = false;
			this.cbFilter.EnabledGradient = true;
			this.cbFilter.EnabledHoverPaint = false;
			this.cbFilter.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbFilter.ForeColor = System.Drawing.Color.Black;
			this.cbFilter.ItemHeight = 18;
			this.cbFilter.Location = new System.Drawing.Point(64, 0);
			this.cbFilter.MaxDropDownItems = 12;
			this.cbFilter.Name = "cbFilter";
			this.cbFilter.Size = new System.Drawing.Size(96, 24);
			this.cbFilter.TabIndex = 2;
			this.cbFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbFilter_KeyDown);
			this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
			// 
			// cbFilterType
			// 
			this.cbFilterType.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbFilterType.BackColor = System.Drawing.Color.Pink;
			this.cbFilterType.Dock = System.Windows.Forms.DockStyle.Right;
			this.cbFilterType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbFilterType.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbFilterType.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFilterType.EnabledAutoComplete = false;
			this.cbFilterType.EnabledGradient = true;
			this.cbFilterType.EnabledHoverPaint = false;
			this.cbFilterType.ForeColor = System.Drawing.Color.Black;
			this.cbFilterType.ItemHeight = 18;
			this.cbFilterType.Items.AddRange(new object[] {
															  "を含む",
															  "を含まない"});
			this.cbFilterType.Location = new System.Drawing.Point(160, 0);
			this.cbFilterType.MaxDropDownItems = 12;
			this.cbFilterType.Name = "cbFilterType";
			this.cbFilterType.Size = new System.Drawing.Size(80, 24);
			this.cbFilterType.TabIndex = 3;
			this.cbFilterType.SelectedIndexChanged += new System.EventHandler(this.cbFilterType_SelectedIndexChanged);
			// 
			// lblFilter
			// 
			this.lblFilter.BackColor = System.Drawing.Color.Transparent;
			this.lblFilter.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblFilter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFilter.ForeColor = System.Drawing.Color.Blue;
			this.lblFilter.Location = new System.Drawing.Point(0, 0);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(64, 22);
			this.lblFilter.TabIndex = 0;
			this.lblFilter.Text = "フィルター(&I)";
			this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblFilter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblFilter_MouseDown);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
						this.tbNewWin,
						this.tbSeparator1,
						this.tbMovePrev,
						this.tbMoveNext,
						this.tbMoveUp,
						this.tpSeparator2,
						this.tbViewChange,
						this.tbSeparator3,
						this.tbCreateFolder,
						this.tbCreateFolderEx,
						this.tbBatchRename,
						this.tpSeparator4,
						this.tbSearch,
						this.tbSeparator5,
						this.tbThumbSizeChange,
						this.tbSetting});
			this.toolBar.ButtonSize = new System.Drawing.Size(28, 24);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.toolBarImageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(728, 36);
			this.toolBar.TabIndex = 2;
			this.toolBar.Wrappable = false;
			this.toolBar.ButtonDropDown += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonDropDown);
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// tbNewWin
			// 
			this.tbNewWin.ImageIndex = 0;
			this.tbNewWin.ToolTipText = "新しくウィンドウを開く(Ctrl+N)";
			// 
			// tbSeparator1
			// 
			this.tbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbMovePrev
			// 
			this.tbMovePrev.DropDownMenu = this.contextPrevList;
			this.tbMovePrev.ImageIndex = 1;
			this.tbMovePrev.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbMovePrev.ToolTipText = "戻る(Alt+Left,Back)";
			// 
			// tbMoveNext
			// 
			this.tbMoveNext.DropDownMenu = this.contextNextList;
			this.tbMoveNext.ImageIndex = 2;
			this.tbMoveNext.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbMoveNext.ToolTipText = "進む(Alt+Right)";
			// 
			// tbMoveUp
			// 
			this.tbMoveUp.ImageIndex = 3;
			this.tbMoveUp.ToolTipText = "上へ(Alt+Up)";
			// 
			// tpSeparator2
			// 
			this.tpSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbViewChange
			// 
			this.tbViewChange.DropDownMenu = this.contextViewChange;
			this.tbViewChange.ImageIndex = 4;
			this.tbViewChange.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbViewChange.ToolTipText = "表示";
			this.contextViewChange.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnViewIcon2,
						this.mnViewList2,
						this.mnViewDetails2,
						this.mnViewThumbnail2});
			this.contextViewChange.Popup += new System.EventHandler(this.contextViewChange_Popup);
			// 
			// mnViewIcon2
			// 
			this.mnViewIcon2.Icon = null;
			this.mnViewIcon2.Image = null;
			this.mnViewIcon2.Index = 0;
			this.mnViewIcon2.OwnerDraw = true;
			this.mnViewIcon2.ShortCutKey = "";
			this.mnViewIcon2.Tag = null;
			this.mnViewIcon2.Text = "アイコン(&N)";
			this.mnViewIcon2.TopLevel = false;
			this.mnViewIcon2.Click += new System.EventHandler(this.mnViewIcon_Click);
			// 
			// mnViewList2
			// 
			this.mnViewList2.Icon = null;
			this.mnViewList2.Image = null;
			this.mnViewList2.Index = 1;
			this.mnViewList2.OwnerDraw = true;
			this.mnViewList2.ShortCutKey = "";
			this.mnViewList2.Tag = null;
			this.mnViewList2.Text = "一覧(&L)";
			this.mnViewList2.TopLevel = false;
			this.mnViewList2.Click += new System.EventHandler(this.mnViewList_Click);
			// 
			// mnViewDetails2
			// 
			this.mnViewDetails2.Icon = null;
			this.mnViewDetails2.Image = null;
			this.mnViewDetails2.Index = 2;
			this.mnViewDetails2.OwnerDraw = true;
			this.mnViewDetails2.ShortCutKey = "";
			this.mnViewDetails2.Tag = null;
			this.mnViewDetails2.Text = "詳細(&D)";
			this.mnViewDetails2.TopLevel = false;
			this.mnViewDetails2.Click += new System.EventHandler(this.mnViewDetails_Click);
			// 
			// mnViewThumbnail2
			// 
			this.mnViewThumbnail2.Icon = null;
			this.mnViewThumbnail2.Image = null;
			this.mnViewThumbnail2.Index = 3;
			this.mnViewThumbnail2.OwnerDraw = true;
			this.mnViewThumbnail2.ShortCutKey = "";
			this.mnViewThumbnail2.Tag = null;
			this.mnViewThumbnail2.Text = "縮小版(&H)";
			this.mnViewThumbnail2.TopLevel = false;
			this.mnViewThumbnail2.Click += new System.EventHandler(this.mnViewThumnail_Click);
			// 
			// tbSeparator3
			// 
			this.tbSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbCreateFolder
			// 
			this.tbCreateFolder.ImageIndex = 5;
			this.tbCreateFolder.ToolTipText = "フォルダ作成(Ctrl+D)";
			// 
			// tbCreateFolderEx
			// 
			this.tbCreateFolderEx.ImageIndex = 6;
			this.tbCreateFolderEx.ToolTipText = "連番フォルダ作成(Ctrl+L)";
			// 
			// tbBatchRename
			// 
			this.tbBatchRename.ImageIndex = 7;
			this.tbBatchRename.ToolTipText = "一括リネーム(Ctrl+B)";
			// 
			// tpSeparator4
			// 
			this.tpSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbSearch
			// 
			this.tbSearch.ImageIndex = 8;
			this.tbSearch.ToolTipText = "検索(Ctrl+F)";
			// 
			// tbSeparator5
			// 
			this.tbSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbThumbSizeChange
			// 
			this.tbThumbSizeChange.DropDownMenu = this.contextThumbSizeChange;
			this.tbThumbSizeChange.ImageIndex = 9;
			this.tbThumbSizeChange.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbThumbSizeChange.ToolTipText = "縮小版のサイズ";
			this.contextThumbSizeChange.Popup += new System.EventHandler(this.contextThumbSizeChange_Popup);
			// 
			// tbSetting
			// 
			this.tbSetting.ImageIndex = 10;
			this.tbSetting.ToolTipText = "設定";
			// 
			// toolBarImageList
			// 
			this.toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.toolBarImageList.ImageSize = new System.Drawing.Size(24, 24);
			this.toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// dateTimer
			// 
			this.dateTimer.Interval = 1000;
			this.dateTimer.Tick += new System.EventHandler(this.dateTimer_Tick);
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "フォルダを選択してください";
			// 
			// contextDragDrop
			// 
			this.contextDragDrop.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnDragDropCopyHere,
						this.mnDragDropMoveHere,
						this.mnDragDropCopyTreeHere,
						this.mnDragDropShortCut,
						this.menuItem20,
						this.mnDragDropChangeShell});
			this.contextDragDrop.Popup += new System.EventHandler(this.contextDragDrop_Popup);
			// 
			// mnDragDropCopyHere
			// 
			this.mnDragDropCopyHere.Icon = null;
			this.mnDragDropCopyHere.Image = ((System.Drawing.Image)(resources.GetObject("mnDragDropCopyHere.Image")));
			this.mnDragDropCopyHere.Index = 0;
			this.mnDragDropCopyHere.OwnerDraw = true;
			this.mnDragDropCopyHere.ShortCutKey = "";
			this.mnDragDropCopyHere.Tag = null;
			this.mnDragDropCopyHere.Text = "ここにコピー(&C)";
			this.mnDragDropCopyHere.TopLevel = false;
			this.mnDragDropCopyHere.Click += new System.EventHandler(this.mnDragDropCopyHere_Click);
			// 
			// mnDragDropMoveHere
			// 
			this.mnDragDropMoveHere.Icon = null;
			this.mnDragDropMoveHere.Image = ((System.Drawing.Image)(resources.GetObject("mnDragDropMoveHere.Image")));
			this.mnDragDropMoveHere.Index = 1;
			this.mnDragDropMoveHere.OwnerDraw = true;
			this.mnDragDropMoveHere.ShortCutKey = "";
			this.mnDragDropMoveHere.Tag = null;
			this.mnDragDropMoveHere.Text = "ここに移動(&M)";
			this.mnDragDropMoveHere.TopLevel = false;
			this.mnDragDropMoveHere.Click += new System.EventHandler(this.mnDragDropMoveHere_Click);
			// 
			// mnDragDropCopyTreeHere
			// 
			this.mnDragDropCopyTreeHere.Icon = null;
			this.mnDragDropCopyTreeHere.Image = ((System.Drawing.Image)(resources.GetObject("mnDragDropCopyTreeHere.Image")));
			this.mnDragDropCopyTreeHere.Index = 2;
			this.mnDragDropCopyTreeHere.OwnerDraw = true;
			this.mnDragDropCopyTreeHere.ShortCutKey = "";
			this.mnDragDropCopyTreeHere.Tag = null;
			this.mnDragDropCopyTreeHere.Text = "ここにフォルダ構造をコピー(&T)";
			this.mnDragDropCopyTreeHere.TopLevel = false;
			this.mnDragDropCopyTreeHere.Click += new System.EventHandler(this.mnDragDropCopyTreeHere_Click);
			// 
			// mnDragDropShortCut
			// 
			this.mnDragDropShortCut.Icon = null;
			this.mnDragDropShortCut.Image = null;
			this.mnDragDropShortCut.Index = 3;
			this.mnDragDropShortCut.OwnerDraw = true;
			this.mnDragDropShortCut.ShortCutKey = "";
			this.mnDragDropShortCut.Tag = null;
			this.mnDragDropShortCut.Text = "ショートカットをここに作成(&S)";
			this.mnDragDropShortCut.TopLevel = false;
			this.mnDragDropShortCut.Click += new System.EventHandler(this.mnDragDropShortCut_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Icon = null;
			this.menuItem20.Image = null;
			this.menuItem20.Index = 4;
			this.menuItem20.OwnerDraw = true;
			this.menuItem20.ShortCutKey = "";
			this.menuItem20.Tag = null;
			this.menuItem20.Text = "-";
			this.menuItem20.TopLevel = false;
			// 
			// mnDragDropChangeShell
			// 
			this.mnDragDropChangeShell.Icon = null;
			this.mnDragDropChangeShell.Image = null;
			this.mnDragDropChangeShell.Index = 5;
			this.mnDragDropChangeShell.OwnerDraw = true;
			this.mnDragDropChangeShell.ShortCutKey = "";
			this.mnDragDropChangeShell.Tag = null;
			this.mnDragDropChangeShell.Text = "シェルのドロップメニューに切替(&E)";
			this.mnDragDropChangeShell.TopLevel = false;
			this.mnDragDropChangeShell.Click += new System.EventHandler(this.mnDragDropChangeShell_Click);
			// 
			// contextNotify
			// 
			this.contextNotify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnNotifyShow,
						this.mnNotifyClose});
			// 
			// mnNotifyShow
			// 
			this.mnNotifyShow.Icon = null;
			this.mnNotifyShow.Image = null;
			this.mnNotifyShow.Index = 0;
			this.mnNotifyShow.OwnerDraw = true;
			this.mnNotifyShow.ShortCutKey = "";
			this.mnNotifyShow.Tag = null;
			this.mnNotifyShow.Text = "元のサイズに戻す(&R)";
			this.mnNotifyShow.TopLevel = false;
			this.mnNotifyShow.Click += new System.EventHandler(this.mnNotifyShow_Click);
			// 
			// mnNotifyClose
			// 
			this.mnNotifyClose.Icon = null;
			this.mnNotifyClose.Image = null;
			this.mnNotifyClose.Index = 1;
			this.mnNotifyClose.OwnerDraw = true;
			this.mnNotifyClose.ShortCutKey = "";
			this.mnNotifyClose.Tag = null;
			this.mnNotifyClose.Text = "終了(&X)";
			this.mnNotifyClose.TopLevel = false;
			this.mnNotifyClose.Click += new System.EventHandler(this.mnNotifyClose_Click);
			// 
			// mnToolEraceRecycleBox
			// 
			this.mnToolEraceRecycleBox.Index = 7;
			this.mnToolEraceRecycleBox.Text = "ごみ箱の中身を完全削除(&R)";
			this.mnToolEraceRecycleBox.Click += new System.EventHandler(this.mnToolEraceRecycleBox_Click);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(728, 641);
			this.Controls.Add(this.pnTabs);
			this.Controls.Add(this.spRight);
			this.Controls.Add(this.pnBottom);
			this.Controls.Add(this.splitV);
			this.Controls.Add(this.pnLeft);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.pnAddress);
			this.Controls.Add(this.toolBar);
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ValviDor";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Move += new System.EventHandler(this.MainForm_Move);
			this.pnLeft.ResumeLayout(false);
			this.pnLeftTop.ResumeLayout(false);
			this.pnLeftBottom.ResumeLayout(false);
			this.pnBottom.ResumeLayout(false);
			this.pnBottomRight.ResumeLayout(false);
			this.pnBottomLeft.ResumeLayout(false);
			this.pnTabs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).EndInit();
			this.pnAddress.ResumeLayout(false);
			this.pnAddressLeft.ResumeLayout(false);
			this.pnAddressRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
