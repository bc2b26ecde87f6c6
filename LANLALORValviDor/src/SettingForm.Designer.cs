namespace LANLALOR.ValviDor
{
	partial class SettingForm
	{
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで内容を
		/// 変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SettingForm));
			this.tabCtrl = new LANLALOR.WCL.LanlalorTabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.groupBox19 = new System.Windows.Forms.GroupBox();
			this.lblCharaOpacity = new System.Windows.Forms.Label();
			this.tbCharaOpacity = new System.Windows.Forms.TrackBar();
			this.chkOnCloseTaskTray = new System.Windows.Forms.CheckBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chkEnabledLastOpenAddress = new System.Windows.Forms.CheckBox();
			this.txtEditorPath = new LANLALOR.WCL.LanlalorFileSystemTextBox();
			this.openDlg = new System.Windows.Forms.OpenFileDialog();
			this.chkAssociateFolder = new System.Windows.Forms.CheckBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.chkContextMenuOpen = new System.Windows.Forms.CheckBox();
			this.chkShortcutQuicklaunch = new System.Windows.Forms.CheckBox();
			this.chkShortcutDesktop = new System.Windows.Forms.CheckBox();
			this.tpFileOperation = new System.Windows.Forms.TabPage();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.chkRenameUseProperty = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.chkFileTaskTabActive = new System.Windows.Forms.CheckBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.chkConfirmOverwrite = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this.cbFileOpeOverwrite = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.chkConfirmSameDriveMove = new System.Windows.Forms.CheckBox();
			this.tpView = new System.Windows.Forms.TabPage();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.chkNoFolderThumbnail = new System.Windows.Forms.CheckBox();
			this.chkAllowParentItem = new System.Windows.Forms.CheckBox();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.cbThumbnailSize = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cbDefaultView = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.chkShellXpSorting = new System.Windows.Forms.CheckBox();
			this.groupBox21 = new System.Windows.Forms.GroupBox();
			this.chkEnabledImageViewer = new System.Windows.Forms.CheckBox();
			this.chkEnabledImageViewerSingleton = new System.Windows.Forms.CheckBox();
			this.tpTab = new System.Windows.Forms.TabPage();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.cbTabAlignment = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label31 = new System.Windows.Forms.Label();
			this.cbTabAddType = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label30 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.cbTabAddStyle = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.chkAllowRepeatTab = new System.Windows.Forms.CheckBox();
			this.chkActiveNaviLockTab = new System.Windows.Forms.CheckBox();
			this.chkActiveFolderLockTab = new System.Windows.Forms.CheckBox();
			this.cbTabStyle = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.chkActiveNewTab = new System.Windows.Forms.CheckBox();
			this.tpAppearance = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbLvEncryptForeColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.cbLvCompressForeColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.cbLvNormalForeColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.cbLvBackColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtLvBgImage = new LANLALOR.WCL.LanlalorFileSystemTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbTvBackColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cbTvForeColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbHoleBackColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cbHoleForeColor = new LANLALOR.LanlalorMediaSkinEditor.ColorComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.btnUseColorHole = new LANLALOR.WCL.LanlalorButton();
			this.tpCustomContext = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnContextEdit = new LANLALOR.WCL.LanlalorButton();
			this.btnContextDelete = new LANLALOR.WCL.LanlalorButton();
			this.btnContextDown = new LANLALOR.WCL.LanlalorButton();
			this.lvContext = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnContextUp = new LANLALOR.WCL.LanlalorButton();
			this.btnContextRegist = new LANLALOR.WCL.LanlalorButton();
			this.btnContextHelp = new System.Windows.Forms.Button();
			this.txtContextName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtContextCommand = new System.Windows.Forms.TextBox();
			this.tpMouseBind = new System.Windows.Forms.TabPage();
			this.groupBox16 = new System.Windows.Forms.GroupBox();
			this.cbTabWheelClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.cbTabRightClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.cbTabDblClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label25 = new System.Windows.Forms.Label();
			this.groupBox17 = new System.Windows.Forms.GroupBox();
			this.cbTreeViewWheelClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.groupBox18 = new System.Windows.Forms.GroupBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cbWheelGestureLeft = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.cbListViewDblClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label27 = new System.Windows.Forms.Label();
			this.cbListViewWheelClickAction = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.cbWheelGestureRight = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.tpGesture = new System.Windows.Forms.TabPage();
			this.chkEnabledGesture = new System.Windows.Forms.CheckBox();
			this.gpGesture = new System.Windows.Forms.GroupBox();
			this.btnGestureDelete = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureRegist = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureBS = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureClear = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureLeft = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureRight = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureDown = new LANLALOR.WCL.LanlalorButton();
			this.btnGestureUp = new LANLALOR.WCL.LanlalorButton();
			this.cbGestureCommand = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.txtGesture = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lvGesture = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.tpSusie = new System.Windows.Forms.TabPage();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.chkUseSusieContentsPreview = new System.Windows.Forms.CheckBox();
			this.chkUseSusieThumbnail = new System.Windows.Forms.CheckBox();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.lvSusiePlugin = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.label22 = new System.Windows.Forms.Label();
			this.cbSusiePluginDir = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.txtSusiePluginDir = new LANLALOR.WCL.LanlalorFileSystemTextBox();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.btnReloadSusiePlugin = new LANLALOR.WCL.LanlalorButton();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.contextCmdHelp = new System.Windows.Forms.ContextMenu();
			this.mnContextFileOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnContextInsFile = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnContextInsDir = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.btnApply = new LANLALOR.WCL.LanlalorButton();
			this.tabCtrl.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.groupBox19.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbCharaOpacity)).BeginInit();
			this.groupBox7.SuspendLayout();
			this.tpFileOperation.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tpView.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox20.SuspendLayout();
			this.groupBox21.SuspendLayout();
			this.tpTab.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.tpAppearance.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tpCustomContext.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpMouseBind.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.groupBox17.SuspendLayout();
			this.groupBox18.SuspendLayout();
			this.tpGesture.SuspendLayout();
			this.gpGesture.SuspendLayout();
			this.tpSusie.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabCtrl
			// 
			this.tabCtrl.AllowDrop = true;
			this.tabCtrl.CanTabDragCopy = false;
			this.tabCtrl.CanTabExchange = false;
			this.tabCtrl.Controls.Add(this.tpGeneral);
			this.tabCtrl.Controls.Add(this.tpFileOperation);
			this.tabCtrl.Controls.Add(this.tpView);
			this.tabCtrl.Controls.Add(this.tpTab);
			this.tabCtrl.Controls.Add(this.tpAppearance);
			this.tabCtrl.Controls.Add(this.tpCustomContext);
			this.tabCtrl.Controls.Add(this.tpMouseBind);
			this.tabCtrl.Controls.Add(this.tpGesture);
			this.tabCtrl.Controls.Add(this.tpSusie);
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabCtrl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabCtrl.EnabledCloseButton = false;
			this.tabCtrl.EnabledSelectedFontBold = false;
			this.tabCtrl.EnabledTabCloseButton = false;
			this.tabCtrl.ImageSize = new System.Drawing.Size(12, 12);
			this.tabCtrl.IsMouseHoverActive = false;
			this.tabCtrl.ItemSize = new System.Drawing.Size(120, 21);
			this.tabCtrl.Location = new System.Drawing.Point(0, 0);
			this.tabCtrl.Multiline = true;
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.NoSelectBackColor = System.Drawing.Color.LightPink;
			this.tabCtrl.NoSelectForeColor = System.Drawing.Color.Black;
			this.tabCtrl.PaintLock = false;
			this.tabCtrl.RightclickTabActive = true;
			this.tabCtrl.SelectBackColor = System.Drawing.Color.Pink;
			this.tabCtrl.SelectedIndex = 0;
			this.tabCtrl.SelectedIndexChangeLock = false;
			this.tabCtrl.SelectForeColor = System.Drawing.Color.Blue;
			this.tabCtrl.Size = new System.Drawing.Size(514, 352);
			this.tabCtrl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabCtrl.TabGroupName = "";
			this.tabCtrl.TabIndex = 0;
			// 
			// tpGeneral
			// 
			this.tpGeneral.BackColor = System.Drawing.Color.Pink;
			this.tpGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpGeneral.Controls.Add(this.groupBox19);
			this.tpGeneral.Controls.Add(this.groupBox7);
			this.tpGeneral.Location = new System.Drawing.Point(4, 46);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(506, 302);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "全般";
			// 
			// groupBox19
			// 
			this.groupBox19.Controls.Add(this.lblCharaOpacity);
			this.groupBox19.Controls.Add(this.tbCharaOpacity);
			this.groupBox19.Controls.Add(this.chkOnCloseTaskTray);
			this.groupBox19.Controls.Add(this.label18);
			this.groupBox19.Controls.Add(this.label2);
			this.groupBox19.Controls.Add(this.chkEnabledLastOpenAddress);
			this.groupBox19.Controls.Add(this.txtEditorPath);
			this.groupBox19.Controls.Add(this.chkAssociateFolder);
			this.groupBox19.Location = new System.Drawing.Point(8, 8);
			this.groupBox19.Name = "groupBox19";
			this.groupBox19.Size = new System.Drawing.Size(488, 160);
			this.groupBox19.TabIndex = 0;
			this.groupBox19.TabStop = false;
			this.groupBox19.Text = "全般";
			// 
			// lblCharaOpacity
			// 
			this.lblCharaOpacity.Location = new System.Drawing.Point(432, 104);
			this.lblCharaOpacity.Name = "lblCharaOpacity";
			this.lblCharaOpacity.Size = new System.Drawing.Size(32, 24);
			this.lblCharaOpacity.TabIndex = 8;
			this.lblCharaOpacity.Text = "100%";
			this.lblCharaOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbCharaOpacity
			// 
			this.tbCharaOpacity.Location = new System.Drawing.Point(104, 104);
			this.tbCharaOpacity.Maximum = 100;
			this.tbCharaOpacity.Name = "tbCharaOpacity";
			this.tbCharaOpacity.Size = new System.Drawing.Size(328, 45);
			this.tbCharaOpacity.TabIndex= 7;
			this.tbCharaOpacity.TickFrequency = 10;
			this.tbCharaOpacity.Value = 100;
			this.tbCharaOpacity.ValueChanged += new System.EventHandler(this.tbCharaOpacity_ValueChanged);
			// 
			// chkOnCloseTaskTray
			// 
			this.chkOnCloseTaskTray.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkOnCloseTaskTray.Location = new System.Drawing.Point(248, 16);
			this.chkOnCloseTaskTray.Name = "chkOnCloseTaskTray";
			this.chkOnCloseTaskTray.Size = new System.Drawing.Size(224, 24);
			this.chkOnCloseTaskTray.TabIndex = 3;
			this.chkOnCloseTaskTray.Text = "閉じるボタンでタスクトレイに格納する(&T)";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 104);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(96, 24);
			this.label18.TabIndex = 6;
			this.label18.Text = "キャラの透明度(&T)";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 24);
			this.label2.TabIndex = 4;
			this.label2.Text = "エディタのパス(&E)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkEnabledLastOpenAddress
			// 
			this.chkEnabledLastOpenAddress.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkEnabledLastOpenAddress.Location = new System.Drawing.Point(8, 16);
			this.chkEnabledLastOpenAddress.Name = "chkEnabledLastOpenAddress";
			this.chkEnabledLastOpenAddress.Size = new System.Drawing.Size(232, 24);
			this.chkEnabledLastOpenAddress.TabIndex = 0;
			this.chkEnabledLastOpenAddress.Text = "終了時に開いていたフォルダを復元する(&L)";
			// 
			// txtEditorPath
			// 
			this.txtEditorPath.EnabledOpenFileDialog = true;
			this.txtEditorPath.EnabledOpenFolderDialog = false;
			this.txtEditorPath.FolderBrowserDialog = null;
			this.txtEditorPath.Location = new System.Drawing.Point(112, 72);
			this.txtEditorPath.Name = "txtEditorPath";
			this.txtEditorPath.OpenFileDialog = this.openDlg;
			this.txtEditorPath.Size = new System.Drawing.Size(336, 19);
			this.txtEditorPath.TabIndex = 5;
			this.txtEditorPath.OnBeforeClick += new System.EventHandler(this.txtEditorPath_OnBeforeClick);
			// 
			// openDlg
			// 
			this.openDlg.Filter = "実行ファイル(*.exe)|*.exe";
			// 
			// chkAssociateFolder
			// 
			this.chkAssociateFolder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAssociateFolder.Location = new System.Drawing.Point(8, 40);
			this.chkAssociateFolder.Name = "chkAssociateFolder";
			this.chkAssociateFolder.Size = new System.Drawing.Size(248, 24);
			this.chkAssociateFolder.TabIndex = 2;
			this.chkAssociateFolder.Text = "フォルダをValviDorに関連付けする(&R)";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.chkContextMenuOpen);
			this.groupBox7.Controls.Add(this.chkShortcutQuicklaunch);
			this.groupBox7.Controls.Add(this.chkShortcutDesktop);
			this.groupBox7.Location = new System.Drawing.Point(8, 184);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(488, 96);
			this.groupBox7.TabIndex = 1;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "ショートカット";
			// 
			// chkContextMenuOpen
			// 
			this.chkContextMenuOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkContextMenuOpen.Location = new System.Drawing.Point(16, 64);
			this.chkContextMenuOpen.Name = "chkContextMenuOpen";
			this.chkContextMenuOpen.Size = new System.Drawing.Size(344, 24);
			this.chkContextMenuOpen.TabIndex = 2;
			this.chkContextMenuOpen.Text = "シェルのコンテキストメニューにValviDorで開くを追加する(&S)";
			// 
			// chkShortcutQuicklaunch
			// 
			this.chkShortcutQuicklaunch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkShortcutQuicklaunch.Location = new System.Drawing.Point(16, 40);
			this.chkShortcutQuicklaunch.Name = "chkShortcutQuicklaunch";
			this.chkShortcutQuicklaunch.Size = new System.Drawing.Size(232, 24);
			this.chkShortcutQuicklaunch.TabIndex = 1;
			this.chkShortcutQuicklaunch.Text = "クイック起動にショートカットを作成する(&Q)";
			// 
			// chkShortcutDesktop
			// 
			this.chkShortcutDesktop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkShortcutDesktop.Location = new System.Drawing.Point(16, 16);
			this.chkShortcutDesktop.Name = "chkShortcutDesktop";
			this.chkShortcutDesktop.Size = new System.Drawing.Size(232, 24);
			this.chkShortcutDesktop.TabIndex = 0;
			this.chkShortcutDesktop.Text = "デスクトップにショートカットを作成する(&D)";
			// 
			// tpFileOperation
			// 
			this.tpFileOperation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpFileOperation.Controls.Add(this.groupBox8);
			this.tpFileOperation.Controls.Add(this.groupBox5);
			this.tpFileOperation.Controls.Add(this.groupBox6);
			this.tpFileOperation.Location = new System.Drawing.Point(4, 46);
			this.tpFileOperation.Name = "tpFileOperation";
			this.tpFileOperation.Size = new System.Drawing.Size(506, 302);
			this.tpFileOperation.TabIndex = 4;
			this.tpFileOperation.Text = "ファイル操作";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.chkRenameUseProperty);
			this.groupBox8.Location = new System.Drawing.Point(8, 200);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(488, 48);
			this.groupBox8.TabIndex = 2;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "リネーム";
			// 
			// chkRenameUseProperty
			// 
			this.chkRenameUseProperty.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkRenameUseProperty.Location = new System.Drawing.Point(8, 16);
			this.chkRenameUseProperty.Name = "chkRenameUseProperty";
			this.chkRenameUseProperty.Size = new System.Drawing.Size(272, 24);
			this.chkRenameUseProperty.TabIndex = 0;
			this.chkRenameUseProperty.Text = "リネームするときはプロパティウィンドウを使用する(&R)";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.chkFileTaskTabActive);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(488, 48);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "タブ";
			// 
			// chkFileTaskTabActive
			// 
			this.chkFileTaskTabActive.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkFileTaskTabActive.Location = new System.Drawing.Point(8, 16);
			this.chkFileTaskTabActive.Name = "chkFileTaskTabActive";
			this.chkFileTaskTabActive.Size = new System.Drawing.Size(328, 24);
			this.chkFileTaskTabActive.TabIndex = 0;
			this.chkFileTaskTabActive.Text = "ファイル操作をしたときにファイルタスクタブをアクティブにする(&F)";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.chkConfirmOverwrite);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.cbFileOpeOverwrite);
			this.groupBox6.Controls.Add(this.chkConfirmSameDriveMove);
			this.groupBox6.Location = new System.Drawing.Point(8, 72);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(488, 112);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "コピー・移動操作";
			// 
			// chkConfirmOverwrite
			// 
			this.chkConfirmOverwrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkConfirmOverwrite.Location = new System.Drawing.Point(8, 72);
			this.chkConfirmOverwrite.Name = "chkConfirmOverwrite";
			this.chkConfirmOverwrite.Size = new System.Drawing.Size(248, 24);
			this.chkConfirmOverwrite.TabIndex = 3;
			this.chkConfirmOverwrite.Text = "上書きするときは確認する(&O)";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 20);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(88, 16);
			this.label17.TabIndex = 0;
			this.label17.Text = "上書きオプション";
			// 
			// cbFileOpeOverwrite
			// 
			this.cbFileOpeOverwrite.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbFileOpeOverwrite.BackColor = System.Drawing.Color.Pink;
			this.cbFileOpeOverwrite.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbFileOpeOverwrite.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbFileOpeOverwrite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFileOpeOverwrite.EnabledAutoComplete = false;
			this.cbFileOpeOverwrite.EnabledGradient = true;
			this.cbFileOpeOverwrite.EnabledHoverPaint = true;
			this.cbFileOpeOverwrite.ForeColor = System.Drawing.Color.Blue;
			this.cbFileOpeOverwrite.Items.AddRange(new object[] {
            "日付が新しい、またはサイズが違う",
            "強制上書き",
            "上書きなし",
            "元ファイルをリネーム"});
			this.cbFileOpeOverwrite.Location = new System.Drawing.Point(96, 16);
			this.cbFileOpeOverwrite.Name = "cbFileOpeOverwrite";
			this.cbFileOpeOverwrite.Size = new System.Drawing.Size(208, 20);
			this.cbFileOpeOverwrite.TabIndex= 1;
			// 
			// chkConfirmSameDriveMove
			// 
			this.chkConfirmSameDriveMove.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkConfirmSameDriveMove.Location = new System.Drawing.Point(8, 48);
			this.chkConfirmSameDriveMove.Name = "chkConfirmSameDriveMove";
			this.chkConfirmSameDriveMove.Size = new System.Drawing.Size(248, 24);
			this.chkConfirmSameDriveMove.TabIndex = 2;
			this.chkConfirmSameDriveMove.Text = "同一ドライブ間で移動するときは確認する(&D)";
			// 
			// tpView
			// 
			this.tpView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpView.Controls.Add(this.groupBox12);
			this.tpView.Controls.Add(this.groupBox11);
			this.tpView.Controls.Add(this.groupBox20);
			this.tpView.Controls.Add(this.groupBox21);
			this.tpView.Location = new System.Drawing.Point(4, 46);
			this.tpView.Name = "tpView";
			this.tpView.Size = new System.Drawing.Size(506, 302);
			this.tpView.TabIndex = 2;
			this.tpView.Text = "表示";
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.chkNoFolderThumbnail);
			this.groupBox12.Controls.Add(this.chkAllowParentItem);
			this.groupBox12.Location = new System.Drawing.Point(8, 104);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(488, 72);
			this.groupBox12.TabIndex = 1;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "リストビュー";
			// 
			// chkNoFolderThumbnail
			// 
			this.chkNoFolderThumbnail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkNoFolderThumbnail.Location = new System.Drawing.Point(8, 16);
			this.chkNoFolderThumbnail.Name = "chkNoFolderThumbnail";
			this.chkNoFolderThumbnail.Size = new System.Drawing.Size(208, 24);
			this.chkNoFolderThumbnail.TabIndex = 0;
			this.chkNoFolderThumbnail.Text = "フォルダのサムネイルは作成しない(&T)";
			// 
			// chkAllowParentItem
			// 
			this.chkAllowParentItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAllowParentItem.Location = new System.Drawing.Point(8, 40);
			this.chkAllowParentItem.Name = "chkAllowParentItem";
			this.chkAllowParentItem.Size = new System.Drawing.Size(208, 24);
			this.chkAllowParentItem.TabIndex = 1;
			this.chkAllowParentItem.Text = "リストビューに親フォルダを表示する(&P)";
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.cbThumbnailSize);
			this.groupBox11.Controls.Add(this.label5);
			this.groupBox11.Controls.Add(this.cbDefaultView);
			this.groupBox11.Controls.Add(this.label1);
			this.groupBox11.Location = new System.Drawing.Point(8, 8);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(488, 80);
			this.groupBox11.TabIndex = 0;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "表示";
			// 
			// cbThumbnailSize
			// 
			this.cbThumbnailSize.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbThumbnailSize.BackColor = System.Drawing.Color.Pink;
			this.cbThumbnailSize.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbThumbnailSize.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbThumbnailSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbThumbnailSize.EnabledAutoComplete = false;
			this.cbThumbnailSize.EnabledGradient = true;
			this.cbThumbnailSize.EnabledHoverPaint = true;
			this.cbThumbnailSize.ForeColor = System.Drawing.Color.Blue;
			this.cbThumbnailSize.Items.AddRange(new object[] {
            "60×50",
            "80×70",
            "100×90",
            "120×100",
            "160×140",
            "180×160"});
			this.cbThumbnailSize.Location = new System.Drawing.Point(136, 48);
			this.cbThumbnailSize.Name = "cbThumbnailSize";
			this.cbThumbnailSize.Size = new System.Drawing.Size(136, 20);
			this.cbThumbnailSize.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 24);
			this.label5.TabIndex = 2;
			this.label5.Text = "縮小版の画像サイズ(&T)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbDefaultView
			// 
			this.cbDefaultView.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbDefaultView.BackColor = System.Drawing.Color.Pink;
			this.cbDefaultView.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbDefaultView.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbDefaultView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDefaultView.EnabledAutoComplete = false;
			this.cbDefaultView.EnabledGradient = true;
			this.cbDefaultView.EnabledHoverPaint = true;
			this.cbDefaultView.ForeColor = System.Drawing.Color.Blue;
			this.cbDefaultView.Items.AddRange(new object[] {
            "大きいアイコン",
            "一覧",
            "詳細",
            "縮小版"});
			this.cbDefaultView.Location = new System.Drawing.Point(136, 16);
			this.cbDefaultView.Name = "cbDefaultView";
			this.cbDefaultView.Size = new System.Drawing.Size(136, 20);
			this.cbDefaultView.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "デフォルトの表示(&V)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox20
			// 
			this.groupBox20.Controls.Add(this.chkShellXpSorting);
			this.groupBox20.Location = new System.Drawing.Point(8, 184);
			this.groupBox20.Name = "groupBox20";
			this.groupBox20.Size = new System.Drawing.Size(488, 48);
			this.groupBox20.TabIndex = 2;
			this.groupBox20.TabStop = false;
			this.groupBox20.Text = "ソート順";
			// 
			// chkShellXpSorting
			// 
			this.chkShellXpSorting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkShellXpSorting.Location = new System.Drawing.Point(8, 16);
			this.chkShellXpSorting.Name = "chkShellXpSorting";
			this.chkShellXpSorting.Size = new System.Drawing.Size(240, 24);
			this.chkShellXpSorting.TabIndex = 0;
			this.chkShellXpSorting.Text = "WindowsXPのエクスプローラ準拠にする(&S)";
			// 
			// groupBox21
			// 
			this.groupBox21.Controls.Add(this.chkEnabledImageViewer);
			this.groupBox21.Controls.Add(this.chkEnabledImageViewerSingleton);
			this.groupBox21.Location = new System.Drawing.Point(8, 240);
			this.groupBox21.Name = "groupBox21";
			this.groupBox21.Size = new System.Drawing.Size(488, 48);
			this.groupBox21.TabIndex = 2;
			this.groupBox21.TabStop = false;
			this.groupBox21.Text = "画像ビューア";
			// 
			// chkEnabledImageViewer
			// 
			this.chkEnabledImageViewer.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkEnabledImageViewer.Location = new System.Drawing.Point(8, 20);
			this.chkEnabledImageViewer.Name = "chkEnabledImageViewer";
			this.chkEnabledImageViewer.Size = new System.Drawing.Size(232, 24);
			this.chkEnabledImageViewer.TabIndex = 2;
			this.chkEnabledImageViewer.Text = "画像を開くときは内蔵ビューアを使用する(I)";
			// 
			// chkEnabledImageViewerSingleton
			// 
			this.chkEnabledImageViewerSingleton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkEnabledImageViewerSingleton.Location = new System.Drawing.Point(256, 20);
			this.chkEnabledImageViewerSingleton.Name = "chkEnabledImageViewerSingleton";
			this.chkEnabledImageViewerSingleton.Size = new System.Drawing.Size(196, 24);
			this.chkEnabledImageViewerSingleton.TabIndex = 0;
			this.chkEnabledImageViewerSingleton.Text = "内蔵ビューアを複数起動しない(&M)";
			// 
			// tpTab
			// 
			this.tpTab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpTab.Controls.Add(this.groupBox10);
			this.tpTab.Controls.Add(this.groupBox9);
			this.tpTab.Location = new System.Drawing.Point(4, 46);
			this.tpTab.Name = "tpTab";
			this.tpTab.Size = new System.Drawing.Size(506, 302);
			this.tpTab.TabIndex = 6;
			this.tpTab.Text = "タブ";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.cbTabAlignment);
			this.groupBox10.Controls.Add(this.label31);
			this.groupBox10.Controls.Add(this.cbTabAddType);
			this.groupBox10.Controls.Add(this.label30);
			this.groupBox10.Controls.Add(this.label21);
			this.groupBox10.Controls.Add(this.cbTabAddStyle);
			this.groupBox10.Controls.Add(this.label20);
			this.groupBox10.Controls.Add(this.chkAllowRepeatTab);
			this.groupBox10.Controls.Add(this.chkActiveNaviLockTab);
			this.groupBox10.Controls.Add(this.chkActiveFolderLockTab);
			this.groupBox10.Controls.Add(this.cbTabStyle);
			this.groupBox10.Location = new System.Drawing.Point(8, 8);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(488, 200);
			this.groupBox10.TabIndex = 0;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "全般";
			// 
			// cbTabAlignment
			// 
			this.cbTabAlignment.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabAlignment.BackColor = System.Drawing.Color.Pink;
			this.cbTabAlignment.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabAlignment.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabAlignment.EnabledAutoComplete = false;
			this.cbTabAlignment.EnabledGradient = true;
			this.cbTabAlignment.EnabledHoverPaint = true;
			this.cbTabAlignment.ForeColor = System.Drawing.Color.Blue;
			this.cbTabAlignment.Items.AddRange(new object[] {
            "上",
            "下"});
			this.cbTabAlignment.Location = new System.Drawing.Point(120, 99);
			this.cbTabAlignment.Name = "cbTabAlignment";
			this.cbTabAlignment.Size = new System.Drawing.Size(136, 20);
			this.cbTabAlignment.TabIndex = 4;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 104);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(112, 16);
			this.label31.TabIndex = 3;
			this.label31.Text = "タブの表示位置(&L)";
			// 
			// cbTabAddType
			// 
			this.cbTabAddType.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabAddType.BackColor = System.Drawing.Color.Pink;
			this.cbTabAddType.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabAddType.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabAddType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabAddType.EnabledAutoComplete = false;
			this.cbTabAddType.EnabledGradient = true;
			this.cbTabAddType.EnabledHoverPaint = true;
			this.cbTabAddType.ForeColor = System.Drawing.Color.Blue;
			this.cbTabAddType.Items.AddRange(new object[] {
            "常に先頭",
            "常に最後",
            "アクティブタブの前",
            "アクティブタブの後"});
			this.cbTabAddType.Location = new System.Drawing.Point(120, 164);
			this.cbTabAddType.Name = "cbTabAddType";
			this.cbTabAddType.Size = new System.Drawing.Size(136, 20);
			this.cbTabAddType.TabIndex = 8;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(8, 168);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(112, 16);
			this.label30.TabIndex = 7;
			this.label30.Text = "タブの追加位置(&P)";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(416, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(48, 16);
			this.label21.TabIndex = 5;
			this.label21.Text = "タブのスタイル(&S)";
			this.label21.Visible = false;
			// 
			// cbTabAddStyle
			// 
			this.cbTabAddStyle.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabAddStyle.BackColor = System.Drawing.Color.Pink;
			this.cbTabAddStyle.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabAddStyle.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabAddStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabAddStyle.EnabledAutoComplete = false;
			this.cbTabAddStyle.EnabledGradient = true;
			this.cbTabAddStyle.EnabledHoverPaint = true;
			this.cbTabAddStyle.ForeColor = System.Drawing.Color.Blue;
			this.cbTabAddStyle.Items.AddRange(new object[] {
            "自動調整する",
            "列を増やす"});
			this.cbTabAddStyle.Location = new System.Drawing.Point(120, 132);
			this.cbTabAddStyle.Name = "cbTabAddStyle";
			this.cbTabAddStyle.Size = new System.Drawing.Size(136, 20);
			this.cbTabAddStyle.TabIndex = 6;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 136);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(112, 16);
			this.label20.TabIndex = 5;
			this.label20.Text = "タブの追加モード(&M)";
			// 
			// chkAllowRepeatTab
			// 
			this.chkAllowRepeatTab.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAllowRepeatTab.Location = new System.Drawing.Point(8, 16);
			this.chkAllowRepeatTab.Name = "chkAllowRepeatTab";
			this.chkAllowRepeatTab.Size = new System.Drawing.Size(208, 24);
			this.chkAllowRepeatTab.TabIndex = 0;
			this.chkAllowRepeatTab.Text = "重複タブを許可する(&D)";
			// 
			// chkActiveNaviLockTab
			// 
			this.chkActiveNaviLockTab.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkActiveNaviLockTab.Location = new System.Drawing.Point(8, 40);
			this.chkActiveNaviLockTab.Name = "chkActiveNaviLockTab";
			this.chkActiveNaviLockTab.Size = new System.Drawing.Size(376, 24);
			this.chkActiveNaviLockTab.TabIndex = 1;
			this.chkActiveNaviLockTab.Text = "ナビゲートロックしているタブがあるときは、そのタブをアクティブにする(&N)";
			// 
			// chkActiveFolderLockTab
			// 
			this.chkActiveFolderLockTab.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkActiveFolderLockTab.Location = new System.Drawing.Point(8, 64);
			this.chkActiveFolderLockTab.Name = "chkActiveFolderLockTab";
			this.chkActiveFolderLockTab.Size = new System.Drawing.Size(376, 24);
			this.chkActiveFolderLockTab.TabIndex = 2;
			this.chkActiveFolderLockTab.Text = "フォルダロックしているタブがあるときは、そのタブをアクティブにする(&F)";
			// 
			// cbTabStyle
			// 
			this.cbTabStyle.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabStyle.BackColor = System.Drawing.Color.Pink;
			this.cbTabStyle.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabStyle.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabStyle.EnabledAutoComplete = false;
			this.cbTabStyle.EnabledGradient = true;
			this.cbTabStyle.EnabledHoverPaint = true;
			this.cbTabStyle.ForeColor = System.Drawing.Color.Blue;
			this.cbTabStyle.Items.AddRange(new object[] {
            "タブ",
            "ボタン"});
			this.cbTabStyle.Location = new System.Drawing.Point(416, 24);
			this.cbTabStyle.Name = "cbTabStyle";
			this.cbTabStyle.Size = new System.Drawing.Size(48, 20);
			this.cbTabStyle.TabIndex = 4;
			this.cbTabStyle.Visible = false;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.chkActiveNewTab);
			this.groupBox9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.groupBox9.Location = new System.Drawing.Point(8, 224);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(488, 48);
			this.groupBox9.TabIndex = 1;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "新規作成";
			// 
			// chkActiveNewTab
			// 
			this.chkActiveNewTab.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkActiveNewTab.Location = new System.Drawing.Point(8, 16);
			this.chkActiveNewTab.Name = "chkActiveNewTab";
			this.chkActiveNewTab.Size = new System.Drawing.Size(208, 24);
			this.chkActiveNewTab.TabIndex = 0;
			this.chkActiveNewTab.Text = "新しく開いたタブをアクティブにする(&A)";
			// 
			// tpAppearance
			// 
			this.tpAppearance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpAppearance.Controls.Add(this.groupBox3);
			this.tpAppearance.Controls.Add(this.groupBox2);
			this.tpAppearance.Controls.Add(this.groupBox4);
			this.tpAppearance.Controls.Add(this.btnUseColorHole);
			this.tpAppearance.Location = new System.Drawing.Point(4, 46);
			this.tpAppearance.Name = "tpAppearance";
			this.tpAppearance.Size = new System.Drawing.Size(506, 302);
			this.tpAppearance.TabIndex = 5;
			this.tpAppearance.Text = "外観";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbLvEncryptForeColor);
			this.groupBox3.Controls.Add(this.cbLvCompressForeColor);
			this.groupBox3.Controls.Add(this.cbLvNormalForeColor);
			this.groupBox3.Controls.Add(this.label14);
			this.groupBox3.Controls.Add(this.label13);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Controls.Add(this.cbLvBackColor);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.txtLvBgImage);
			this.groupBox3.Location = new System.Drawing.Point(8, 112);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(488, 112);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "リストビュー";
			// 
			// cbLvEncryptForeColor
			// 
			this.cbLvEncryptForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbLvEncryptForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbLvEncryptForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbLvEncryptForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbLvEncryptForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLvEncryptForeColor.EnabledAutoComplete = false;
			this.cbLvEncryptForeColor.EnabledGradient = true;
			this.cbLvEncryptForeColor.EnabledHoverPaint = true;
			this.cbLvEncryptForeColor.Location = new System.Drawing.Point(320, 80);
			this.cbLvEncryptForeColor.Name = "cbLvEncryptForeColor";
			this.cbLvEncryptForeColor.SelectedColor = System.Drawing.Color.Black;
			this.cbLvEncryptForeColor.Size = new System.Drawing.Size(136, 20);
			this.cbLvEncryptForeColor.TabIndex= 9;
			// 
			// cbLvCompressForeColor
			// 
			this.cbLvCompressForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbLvCompressForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbLvCompressForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbLvCompressForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbLvCompressForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLvCompressForeColor.EnabledAutoComplete = false;
			this.cbLvCompressForeColor.EnabledGradient = true;
			this.cbLvCompressForeColor.EnabledHoverPaint = true;
			this.cbLvCompressForeColor.Location = new System.Drawing.Point(320, 48);
			this.cbLvCompressForeColor.Name = "cbLvCompressForeColor";
			this.cbLvCompressForeColor.SelectedColor = System.Drawing.Color.Black;
			this.cbLvCompressForeColor.Size = new System.Drawing.Size(136, 20);
			this.cbLvCompressForeColor.TabIndex= 5;
			// 
			// cbLvNormalForeColor
			// 
			this.cbLvNormalForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbLvNormalForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbLvNormalForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbLvNormalForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbLvNormalForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLvNormalForeColor.EnabledAutoComplete = false;
			this.cbLvNormalForeColor.EnabledGradient = true;
			this.cbLvNormalForeColor.EnabledHoverPaint = true;
			this.cbLvNormalForeColor.Location = new System.Drawing.Point(50, 80);
			this.cbLvNormalForeColor.Name = "cbLvNormalForeColor";
			this.cbLvNormalForeColor.SelectedColor = System.Drawing.Color.Black;
			this.cbLvNormalForeColor.Size = new System.Drawing.Size(136, 20);
			this.cbLvNormalForeColor.TabIndex= 7;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Location = new System.Drawing.Point(224, 83);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 16);
			this.label14.TabIndex= 8;
			this.label14.Text = "文字色-暗号化";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(224, 50);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(104, 16);
			this.label13.TabIndex= 4;
			this.label13.Text = "文字色-圧縮属性";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Location = new System.Drawing.Point(8, 83);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 16);
			this.label12.TabIndex= 6;
			this.label12.Text = "文字色";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLvBackColor
			// 
			this.cbLvBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbLvBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbLvBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbLvBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbLvBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLvBackColor.EnabledAutoComplete = false;
			this.cbLvBackColor.EnabledGradient = true;
			this.cbLvBackColor.EnabledHoverPaint = true;
			this.cbLvBackColor.Location = new System.Drawing.Point(50, 48);
			this.cbLvBackColor.Name = "cbLvBackColor";
			this.cbLvBackColor.SelectedColor = System.Drawing.Color.Black;
			this.cbLvBackColor.Size = new System.Drawing.Size(136, 20);
			this.cbLvBackColor.TabIndex= 3;
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Location = new System.Drawing.Point(8, 50);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 16);
			this.label11.TabIndex= 2;
			this.label11.Text = "背景色";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 16);
			this.label8.TabIndex= 0;
			this.label8.Text = "背景画像のパス";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtLvBgImage
			// 
			this.txtLvBgImage.EnabledOpenFileDialog = true;
			this.txtLvBgImage.EnabledOpenFolderDialog = false;
			this.txtLvBgImage.FolderBrowserDialog = null;
			this.txtLvBgImage.Location = new System.Drawing.Point(112, 16);
			this.txtLvBgImage.Name = "txtLvBgImage";
			this.txtLvBgImage.OpenFileDialog = this.openDlg;
			this.txtLvBgImage.Size = new System.Drawing.Size(344, 19);
			this.txtLvBgImage.TabIndex= 1;
			this.txtLvBgImage.OnBeforeClick += new System.EventHandler(this.txtLvBgImage_OnBeforeClick);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbTvBackColor);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.cbTvForeColor);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Location = new System.Drawing.Point(8, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(488, 40);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "ツリービュー";
			// 
			// cbTvBackColor
			// 
			this.cbTvBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTvBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbTvBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTvBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTvBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTvBackColor.EnabledAutoComplete = false;
			this.cbTvBackColor.EnabledGradient = true;
			this.cbTvBackColor.EnabledHoverPaint = true;
			this.cbTvBackColor.Location = new System.Drawing.Point(272, 14);
			this.cbTvBackColor.Name = "cbTvBackColor";
			this.cbTvBackColor.SelectedColor = System.Drawing.Color.Black;
			this.cbTvBackColor.Size = new System.Drawing.Size(136, 20);
			this.cbTvBackColor.TabIndex= 3;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Location = new System.Drawing.Point(224, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 16);
			this.label10.TabIndex= 2;
			this.label10.Text = "背景色";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbTvForeColor
			// 
			this.cbTvForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTvForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbTvForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTvForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTvForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTvForeColor.EnabledAutoComplete = false;
			this.cbTvForeColor.EnabledGradient = true;
			this.cbTvForeColor.EnabledHoverPaint = true;
			this.cbTvForeColor.Location = new System.Drawing.Point(72, 14);
			this.cbTvForeColor.Name = "cbTvForeColor";
			this.cbTvForeColor.SelectedColor = System.Drawing.Color.Black;
			this.cbTvForeColor.Size = new System.Drawing.Size(136, 20);
			this.cbTvForeColor.TabIndex= 1;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(8, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex= 0;
			this.label9.Text = "文字色";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbHoleBackColor);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.cbHoleForeColor);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(488, 40);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "全体";
			// 
			// cbHoleBackColor
			// 
			this.cbHoleBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbHoleBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbHoleBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbHoleBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbHoleBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHoleBackColor.EnabledAutoComplete = false;
			this.cbHoleBackColor.EnabledGradient = true;
			this.cbHoleBackColor.EnabledHoverPaint = true;
			this.cbHoleBackColor.Location = new System.Drawing.Point(272, 14);
			this.cbHoleBackColor.Name = "cbHoleBackColor";
			this.cbHoleBackColor.SelectedColor = System.Drawing.Color.Black;
			this.cbHoleBackColor.Size = new System.Drawing.Size(136, 20);
			this.cbHoleBackColor.TabIndex= 3;
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Location = new System.Drawing.Point(224, 16);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(48, 16);
			this.label15.TabIndex= 2;
			this.label15.Text = "背景色";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbHoleForeColor
			// 
			this.cbHoleForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbHoleForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbHoleForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbHoleForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbHoleForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHoleForeColor.EnabledAutoComplete = false;
			this.cbHoleForeColor.EnabledGradient = true;
			this.cbHoleForeColor.EnabledHoverPaint = true;
			this.cbHoleForeColor.Location = new System.Drawing.Point(72, 14);
			this.cbHoleForeColor.Name = "cbHoleForeColor";
			this.cbHoleForeColor.SelectedColor = System.Drawing.Color.Black;
			this.cbHoleForeColor.Size = new System.Drawing.Size(136, 20);
			this.cbHoleForeColor.TabIndex= 1;
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Location = new System.Drawing.Point(8, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(64, 16);
			this.label16.TabIndex= 0;
			this.label16.Text = "文字色";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnUseColorHole
			// 
			this.btnUseColorHole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUseColorHole.Angle = 0;
			this.btnUseColorHole.EnabledOverColor = true;
			this.btnUseColorHole.EndColor = System.Drawing.Color.HotPink;
			this.btnUseColorHole.ForeColor = System.Drawing.Color.Blue;
			this.btnUseColorHole.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnUseColorHole.IsClose = false;
			this.btnUseColorHole.Location = new System.Drawing.Point(304, 232);
			this.btnUseColorHole.Name = "btnUseColorHole";
			this.btnUseColorHole.Size = new System.Drawing.Size(192, 24);
			this.btnUseColorHole.StartColor = System.Drawing.Color.Pink;
			this.btnUseColorHole.TabIndex = 4;
			this.btnUseColorHole.Text = "全体の設定を他のビューに適用(&R)";
			this.btnUseColorHole.Click+= new System.EventHandler(this.btnUseColorHole_Click);
			// 
			// tpCustomContext
			// 
			this.tpCustomContext.BackColor = System.Drawing.Color.Pink;
			this.tpCustomContext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpCustomContext.Controls.Add(this.groupBox1);
			this.tpCustomContext.Controls.Add(this.btnContextRegist);
			this.tpCustomContext.Controls.Add(this.btnContextHelp);
			this.tpCustomContext.Controls.Add(this.txtContextName);
			this.tpCustomContext.Controls.Add(this.label4);
			this.tpCustomContext.Controls.Add(this.label3);
			this.tpCustomContext.Controls.Add(this.txtContextCommand);
			this.tpCustomContext.Location = new System.Drawing.Point(4, 46);
			this.tpCustomContext.Name = "tpCustomContext";
			this.tpCustomContext.Size = new System.Drawing.Size(506, 302);
			this.tpCustomContext.TabIndex = 1;
			this.tpCustomContext.Text = "コンテキストメニュー";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnContextEdit);
			this.groupBox1.Controls.Add(this.btnContextDelete);
			this.groupBox1.Controls.Add(this.btnContextDown);
			this.groupBox1.Controls.Add(this.lvContext);
			this.groupBox1.Controls.Add(this.btnContextUp);
			this.groupBox1.Location = new System.Drawing.Point(8, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 184);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ユーザー定義コマンド (10個まで登録可能)";
			// 
			// btnContextEdit
			// 
			this.btnContextEdit.Angle = 0;
			this.btnContextEdit.EnabledOverColor = true;
			this.btnContextEdit.EndColor = System.Drawing.Color.HotPink;
			this.btnContextEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnContextEdit.ForeColor = System.Drawing.Color.Blue;
			this.btnContextEdit.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnContextEdit.IsClose = false;
			this.btnContextEdit.Location = new System.Drawing.Point(88, 152);
			this.btnContextEdit.Name = "btnContextEdit";
			this.btnContextEdit.Size = new System.Drawing.Size(56, 23);
			this.btnContextEdit.StartColor = System.Drawing.Color.Pink;
			this.btnContextEdit.TabIndex = 3;
			this.btnContextEdit.Text = "編集(&E)";
			this.btnContextEdit.Click+= new System.EventHandler(this.btnContextEdit_Click);
			// 
			// btnContextDelete
			// 
			this.btnContextDelete.Angle = 0;
			this.btnContextDelete.EnabledOverColor = true;
			this.btnContextDelete.EndColor = System.Drawing.Color.HotPink;
			this.btnContextDelete.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnContextDelete.ForeColor = System.Drawing.Color.Blue;
			this.btnContextDelete.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnContextDelete.IsClose = false;
			this.btnContextDelete.Location = new System.Drawing.Point(152, 152);
			this.btnContextDelete.Name = "btnContextDelete";
			this.btnContextDelete.Size = new System.Drawing.Size(56, 23);
			this.btnContextDelete.StartColor = System.Drawing.Color.Pink;
			this.btnContextDelete.TabIndex = 4;
			this.btnContextDelete.Text = "削除(&L)";
			this.btnContextDelete.Click+= new System.EventHandler(this.btnContextDelete_Click);
			// 
			// btnContextDown
			// 
			this.btnContextDown.Angle = 0;
			this.btnContextDown.EnabledOverColor = true;
			this.btnContextDown.EndColor = System.Drawing.Color.HotPink;
			this.btnContextDown.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnContextDown.ForeColor = System.Drawing.Color.Blue;
			this.btnContextDown.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnContextDown.IsClose = false;
			this.btnContextDown.Location = new System.Drawing.Point(48, 152);
			this.btnContextDown.Name = "btnContextDown";
			this.btnContextDown.Size = new System.Drawing.Size(32, 23);
			this.btnContextDown.StartColor = System.Drawing.Color.Pink;
			this.btnContextDown.TabIndex = 2;
			this.btnContextDown.Text = "↓";
			this.btnContextDown.Click+= new System.EventHandler(this.btnContextDown_Click);
			// 
			// lvContext
			// 
			this.lvContext.AutoArrange = false;
			this.lvContext.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.lvContext.FullRowSelect = true;
			this.lvContext.GridLines = true;
			this.lvContext.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvContext.HideSelection = false;
			this.lvContext.LabelWrap = false;
			this.lvContext.Location = new System.Drawing.Point(8, 16);
			this.lvContext.MultiSelect = false;
			this.lvContext.Name = "lvContext";
			this.lvContext.Size = new System.Drawing.Size(424, 128);
			this.lvContext.TabIndex = 0;
			this.lvContext.View = System.Windows.Forms.View.Details;
			this.lvContext.DoubleClick += new System.EventHandler(this.lvContext_DoubleClick);
			this.lvContext.SelectedIndexChanged += new System.EventHandler(this.lvContext_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名前";
			this.columnHeader1.Width = 148;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "コマンド";
			this.columnHeader2.Width = 250;
			// 
			// btnContextUp
			// 
			this.btnContextUp.Angle = 0;
			this.btnContextUp.EnabledOverColor = true;
			this.btnContextUp.EndColor = System.Drawing.Color.HotPink;
			this.btnContextUp.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnContextUp.ForeColor = System.Drawing.Color.Blue;
			this.btnContextUp.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnContextUp.IsClose = false;
			this.btnContextUp.Location = new System.Drawing.Point(8, 152);
			this.btnContextUp.Name = "btnContextUp";
			this.btnContextUp.Size = new System.Drawing.Size(32, 23);
			this.btnContextUp.StartColor = System.Drawing.Color.Pink;
			this.btnContextUp.TabIndex = 1;
			this.btnContextUp.Text = "↑";
			this.btnContextUp.Click+= new System.EventHandler(this.btnContextUp_Click);
			// 
			// btnContextRegist
			// 
			this.btnContextRegist.Angle = 0;
			this.btnContextRegist.EnabledOverColor = true;
			this.btnContextRegist.EndColor = System.Drawing.Color.HotPink;
			this.btnContextRegist.ForeColor = System.Drawing.Color.Blue;
			this.btnContextRegist.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnContextRegist.IsClose = false;
			this.btnContextRegist.Location = new System.Drawing.Point(368, 64);
			this.btnContextRegist.Name = "btnContextRegist";
			this.btnContextRegist.Size = new System.Drawing.Size(72, 23);
			this.btnContextRegist.StartColor = System.Drawing.Color.Pink;
			this.btnContextRegist.TabIndex = 5;
			this.btnContextRegist.Text = "追加(&A)";
			this.btnContextRegist.Click+= new System.EventHandler(this.btnContextRegist_Click);
			// 
			// btnContextHelp
			// 
			this.btnContextHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnContextHelp.Image")));
			this.btnContextHelp.Location = new System.Drawing.Point(408, 30);
			this.btnContextHelp.Name = "btnContextHelp";
			this.btnContextHelp.Size = new System.Drawing.Size(32, 24);
			this.btnContextHelp.TabIndex = 4;
			this.btnContextHelp.Click+= new System.EventHandler(this.btnContextHelp_Click);
			// 
			// txtContextName
			// 
			this.txtContextName.BackColor = System.Drawing.Color.Pink;
			this.txtContextName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtContextName.ForeColor = System.Drawing.Color.Blue;
			this.txtContextName.Location = new System.Drawing.Point(104, 8);
			this.txtContextName.Name = "txtContextName";
			this.txtContextName.Size = new System.Drawing.Size(168, 19);
			this.txtContextName.TabIndex = 1;
			this.txtContextName.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 6);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 24);
			this.label4.TabIndex = 0;
			this.label4.Text = "名前(&N)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 24);
			this.label3.TabIndex = 2;
			this.label3.Text = "コマンド文字列(&C)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtContextCommand
			// 
			this.txtContextCommand.BackColor = System.Drawing.Color.Pink;
			this.txtContextCommand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtContextCommand.ForeColor = System.Drawing.Color.Blue;
			this.txtContextCommand.Location = new System.Drawing.Point(104, 32);
			this.txtContextCommand.Name = "txtContextCommand";
			this.txtContextCommand.Size = new System.Drawing.Size(304, 19);
			this.txtContextCommand.TabIndex = 3;
			this.txtContextCommand.Text = "";
			// 
			// tpMouseBind
			// 
			this.tpMouseBind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpMouseBind.Controls.Add(this.groupBox16);
			this.tpMouseBind.Controls.Add(this.groupBox17);
			this.tpMouseBind.Controls.Add(this.groupBox18);
			this.tpMouseBind.Location = new System.Drawing.Point(4, 46);
			this.tpMouseBind.Name = "tpMouseBind";
			this.tpMouseBind.Size = new System.Drawing.Size(506, 302);
			this.tpMouseBind.TabIndex = 8;
			this.tpMouseBind.Text = "マウスの割り当て";
			// 
			// groupBox16
			// 
			this.groupBox16.Controls.Add(this.cbTabWheelClickAction);
			this.groupBox16.Controls.Add(this.label23);
			this.groupBox16.Controls.Add(this.cbTabRightClickAction);
			this.groupBox16.Controls.Add(this.label24);
			this.groupBox16.Controls.Add(this.cbTabDblClickAction);
			this.groupBox16.Controls.Add(this.label25);
			this.groupBox16.Location = new System.Drawing.Point(8, 156);
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.Size = new System.Drawing.Size(488, 72);
			this.groupBox16.TabIndex = 2;
			this.groupBox16.TabStop = false;
			this.groupBox16.Text = "タブ";
			// 
			// cbTabWheelClickAction
			// 
			this.cbTabWheelClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabWheelClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbTabWheelClickAction.DisplayMember = "DisplayName";
			this.cbTabWheelClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabWheelClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabWheelClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabWheelClickAction.EnabledAutoComplete = false;
			this.cbTabWheelClickAction.EnabledGradient = true;
			this.cbTabWheelClickAction.EnabledHoverPaint = true;
			this.cbTabWheelClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbTabWheelClickAction.Location = new System.Drawing.Point(104, 15);
			this.cbTabWheelClickAction.MaxDropDownItems = 15;
			this.cbTabWheelClickAction.Name = "cbTabWheelClickAction";
			this.cbTabWheelClickAction.Size = new System.Drawing.Size(136, 20);
			this.cbTabWheelClickAction.TabIndex = 1;
			this.cbTabWheelClickAction.ValueMember = "CommandName";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(6, 20);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(104, 16);
			this.label23.TabIndex = 0;
			this.label23.Text = "ホイールクリック(&W)";
			// 
			// cbTabRightClickAction
			// 
			this.cbTabRightClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabRightClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbTabRightClickAction.DisplayMember = "DisplayName";
			this.cbTabRightClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabRightClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabRightClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabRightClickAction.EnabledAutoComplete = false;
			this.cbTabRightClickAction.EnabledGradient = true;
			this.cbTabRightClickAction.EnabledHoverPaint = true;
			this.cbTabRightClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbTabRightClickAction.Location = new System.Drawing.Point(340, 15);
			this.cbTabRightClickAction.MaxDropDownItems = 15;
			this.cbTabRightClickAction.Name = "cbTabRightClickAction";
			this.cbTabRightClickAction.Size = new System.Drawing.Size(136, 20);
			this.cbTabRightClickAction.TabIndex = 3;
			this.cbTabRightClickAction.ValueMember = "CommandName";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(248, 20);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(74, 16);
			this.label24.TabIndex = 2;
			this.label24.Text = "右クリック(&R)";
			// 
			// cbTabDblClickAction
			// 
			this.cbTabDblClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTabDblClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbTabDblClickAction.DisplayMember = "DisplayName";
			this.cbTabDblClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTabDblClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTabDblClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTabDblClickAction.EnabledAutoComplete = false;
			this.cbTabDblClickAction.EnabledGradient = true;
			this.cbTabDblClickAction.EnabledHoverPaint = true;
			this.cbTabDblClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbTabDblClickAction.Location = new System.Drawing.Point(104, 43);
			this.cbTabDblClickAction.MaxDropDownItems = 15;
			this.cbTabDblClickAction.Name = "cbTabDblClickAction";
			this.cbTabDblClickAction.Size = new System.Drawing.Size(136, 20);
			this.cbTabDblClickAction.TabIndex= 5;
			this.cbTabDblClickAction.ValueMember = "CommandName";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(5, 48);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(96, 16);
			this.label25.TabIndex= 4;
			this.label25.Text = "左ダブルクリック(&O)";
			// 
			// groupBox17
			// 
			this.groupBox17.Controls.Add(this.cbTreeViewWheelClickAction);
			this.groupBox17.Controls.Add(this.label26);
			this.groupBox17.Location = new System.Drawing.Point(8, 8);
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.Size = new System.Drawing.Size(488, 52);
			this.groupBox17.TabIndex = 0;
			this.groupBox17.TabStop = false;
			this.groupBox17.Text = "ツリービュー";
			// 
			// cbTreeViewWheelClickAction
			// 
			this.cbTreeViewWheelClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTreeViewWheelClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbTreeViewWheelClickAction.DisplayMember = "DisplayName";
			this.cbTreeViewWheelClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTreeViewWheelClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTreeViewWheelClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTreeViewWheelClickAction.EnabledAutoComplete = false;
			this.cbTreeViewWheelClickAction.EnabledGradient = true;
			this.cbTreeViewWheelClickAction.EnabledHoverPaint = true;
			this.cbTreeViewWheelClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbTreeViewWheelClickAction.Location = new System.Drawing.Point(104, 20);
			this.cbTreeViewWheelClickAction.MaxDropDownItems = 15;
			this.cbTreeViewWheelClickAction.Name = "cbTreeViewWheelClickAction";
			this.cbTreeViewWheelClickAction.Size = new System.Drawing.Size(180, 20);
			this.cbTreeViewWheelClickAction.TabIndex = 1;
			this.cbTreeViewWheelClickAction.ValueMember = "CommandName";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 24);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(104, 16);
			this.label26.TabIndex = 0;
			this.label26.Text = "ホイールクリック(&H)";
			// 
			// groupBox18
			// 
			this.groupBox18.Controls.Add(this.label19);
			this.groupBox18.Controls.Add(this.cbWheelGestureLeft);
			this.groupBox18.Controls.Add(this.cbListViewDblClickAction);
			this.groupBox18.Controls.Add(this.label27);
			this.groupBox18.Controls.Add(this.cbListViewWheelClickAction);
			this.groupBox18.Controls.Add(this.label28);
			this.groupBox18.Controls.Add(this.label29);
			this.groupBox18.Controls.Add(this.cbWheelGestureRight);
			this.groupBox18.Location = new System.Drawing.Point(8, 68);
			this.groupBox18.Name = "groupBox18";
			this.groupBox18.Size = new System.Drawing.Size(488, 76);
			this.groupBox18.TabIndex = 1;
			this.groupBox18.TabStop = false;
			this.groupBox18.Text = "リストビュー";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 48);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(88, 16);
			this.label19.TabIndex = 4;
			this.label19.Text = "左＋ホイール(&L)";
			// 
			// cbWheelGestureLeft
			// 
			this.cbWheelGestureLeft.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbWheelGestureLeft.BackColor = System.Drawing.Color.Pink;
			this.cbWheelGestureLeft.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbWheelGestureLeft.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbWheelGestureLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWheelGestureLeft.EnabledAutoComplete = false;
			this.cbWheelGestureLeft.EnabledGradient = true;
			this.cbWheelGestureLeft.EnabledHoverPaint = true;
			this.cbWheelGestureLeft.ForeColor = System.Drawing.Color.Blue;
			this.cbWheelGestureLeft.Items.AddRange(new object[] {
            "タブの切替",
            "戻る／進む"});
			this.cbWheelGestureLeft.Location = new System.Drawing.Point(104, 44);
			this.cbWheelGestureLeft.Name = "cbWheelGestureLeft";
			this.cbWheelGestureLeft.Size = new System.Drawing.Size(136, 20);
			this.cbWheelGestureLeft.TabIndex= 5;
			this.cbWheelGestureLeft.SelectedIndexChanged+= new System.EventHandler(this.cbWheelGestureLeft_SelectedIndexChanged);
			// 
			// cbListViewDblClickAction
			// 
			this.cbListViewDblClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbListViewDblClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbListViewDblClickAction.DisplayMember = "DisplayName";
			this.cbListViewDblClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbListViewDblClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbListViewDblClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbListViewDblClickAction.EnabledAutoComplete = false;
			this.cbListViewDblClickAction.EnabledGradient = true;
			this.cbListViewDblClickAction.EnabledHoverPaint = true;
			this.cbListViewDblClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbListViewDblClickAction.Location = new System.Drawing.Point(104, 16);
			this.cbListViewDblClickAction.MaxDropDownItems = 15;
			this.cbListViewDblClickAction.Name = "cbListViewDblClickAction";
			this.cbListViewDblClickAction.Size = new System.Drawing.Size(136, 20);
			this.cbListViewDblClickAction.TabIndex= 1;
			this.cbListViewDblClickAction.ValueMember = "CommandName";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 20);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(100, 20);
			this.label27.TabIndex = 0;
			this.label27.Text = "左ダブルクリック(&D)";
			// 
			// cbListViewWheelClickAction
			// 
			this.cbListViewWheelClickAction.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbListViewWheelClickAction.BackColor = System.Drawing.Color.Pink;
			this.cbListViewWheelClickAction.DisplayMember = "DisplayName";
			this.cbListViewWheelClickAction.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbListViewWheelClickAction.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbListViewWheelClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbListViewWheelClickAction.EnabledAutoComplete = false;
			this.cbListViewWheelClickAction.EnabledGradient = true;
			this.cbListViewWheelClickAction.EnabledHoverPaint = true;
			this.cbListViewWheelClickAction.ForeColor = System.Drawing.Color.Blue;
			this.cbListViewWheelClickAction.Location = new System.Drawing.Point(340, 16);
			this.cbListViewWheelClickAction.MaxDropDownItems = 15;
			this.cbListViewWheelClickAction.Name = "cbListViewWheelClickAction";
			this.cbListViewWheelClickAction.Size = new System.Drawing.Size(136, 20);
			this.cbListViewWheelClickAction.TabIndex= 3;
			this.cbListViewWheelClickAction.ValueMember = "CommandName";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(248, 20);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(92, 16);
			this.label28.TabIndex = 2;
			this.label28.Text = "ホイールクリック(&W)";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(248, 48);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(84, 16);
			this.label29.TabIndex= 6;
			this.label29.Text = "右＋ホイール(&I)";
			// 
			// cbWheelGestureRight
			// 
			this.cbWheelGestureRight.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbWheelGestureRight.BackColor = System.Drawing.Color.Pink;
			this.cbWheelGestureRight.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbWheelGestureRight.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbWheelGestureRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWheelGestureRight.EnabledAutoComplete = false;
			this.cbWheelGestureRight.EnabledGradient = true;
			this.cbWheelGestureRight.EnabledHoverPaint = true;
			this.cbWheelGestureRight.ForeColor = System.Drawing.Color.Blue;
			this.cbWheelGestureRight.Items.AddRange(new object[] {
            "タブの切替",
            "戻る／進む"});
			this.cbWheelGestureRight.Location = new System.Drawing.Point(340, 44);
			this.cbWheelGestureRight.Name = "cbWheelGestureRight";
			this.cbWheelGestureRight.Size = new System.Drawing.Size(136, 20);
			this.cbWheelGestureRight.TabIndex= 7;
			this.cbWheelGestureRight.SelectedIndexChanged+= new System.EventHandler(this.cbWheelGestureRight_SelectedIndexChanged);
			// 
			// tpGesture
			// 
			this.tpGesture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpGesture.Controls.Add(this.chkEnabledGesture);
			this.tpGesture.Controls.Add(this.gpGesture);
			this.tpGesture.Location = new System.Drawing.Point(4, 46);
			this.tpGesture.Name = "tpGesture";
			this.tpGesture.Size = new System.Drawing.Size(506, 302);
			this.tpGesture.TabIndex = 3;
			this.tpGesture.Text = "マウスジェスチャー";
			// 
			// chkEnabledGesture
			// 
			this.chkEnabledGesture.Checked = true;
			this.chkEnabledGesture.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnabledGesture.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkEnabledGesture.Location = new System.Drawing.Point(8, 8);
			this.chkEnabledGesture.Name = "chkEnabledGesture";
			this.chkEnabledGesture.Size = new System.Drawing.Size(192, 16);
			this.chkEnabledGesture.TabIndex = 0;
			this.chkEnabledGesture.Text = "マウスジェスチャーを有効にする(&M)";
			this.chkEnabledGesture.CheckedChanged += new System.EventHandler(this.chkEnabledGesture_CheckedChanged);
			// 
			// gpGesture
			// 
			this.gpGesture.Controls.Add(this.btnGestureDelete);
			this.gpGesture.Controls.Add(this.btnGestureRegist);
			this.gpGesture.Controls.Add(this.btnGestureBS);
			this.gpGesture.Controls.Add(this.btnGestureClear);
			this.gpGesture.Controls.Add(this.btnGestureLeft);
			this.gpGesture.Controls.Add(this.btnGestureRight);
			this.gpGesture.Controls.Add(this.btnGestureDown);
			this.gpGesture.Controls.Add(this.btnGestureUp);
			this.gpGesture.Controls.Add(this.cbGestureCommand);
			this.gpGesture.Controls.Add(this.txtGesture);
			this.gpGesture.Controls.Add(this.label6);
			this.gpGesture.Controls.Add(this.label7);
			this.gpGesture.Controls.Add(this.lvGesture);
			this.gpGesture.Location = new System.Drawing.Point(8, 24);
			this.gpGesture.Name = "gpGesture";
			this.gpGesture.Size = new System.Drawing.Size(488, 264);
			this.gpGesture.TabIndex = 1;
			this.gpGesture.TabStop = false;
			// 
			// btnGestureDelete
			// 
			this.btnGestureDelete.Angle = 0;
			this.btnGestureDelete.EnabledOverColor = true;
			this.btnGestureDelete.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureDelete.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnGestureDelete.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureDelete.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureDelete.IsClose = false;
			this.btnGestureDelete.Location = new System.Drawing.Point(8, 233);
			this.btnGestureDelete.Name = "btnGestureDelete";
			this.btnGestureDelete.Size = new System.Drawing.Size(56, 23);
			this.btnGestureDelete.StartColor = System.Drawing.Color.Pink;
			this.btnGestureDelete.TabIndex = 12;
			this.btnGestureDelete.Text = "削除(&L)";
			this.btnGestureDelete.Click+= new System.EventHandler(this.btnGestureDelete_Click);
			// 
			// btnGestureRegist
			// 
			this.btnGestureRegist.Angle = 0;
			this.btnGestureRegist.EnabledOverColor = true;
			this.btnGestureRegist.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureRegist.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureRegist.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureRegist.IsClose = false;
			this.btnGestureRegist.Location = new System.Drawing.Point(352, 48);
			this.btnGestureRegist.Name = "btnGestureRegist";
			this.btnGestureRegist.Size = new System.Drawing.Size(72, 23);
			this.btnGestureRegist.StartColor = System.Drawing.Color.Pink;
			this.btnGestureRegist.TabIndex= 10;
			this.btnGestureRegist.Text = "登録(&R)";
			this.btnGestureRegist.Click+= new System.EventHandler(this.btnGestureRegist_Click);
			// 
			// btnGestureBS
			// 
			this.btnGestureBS.Angle = 0;
			this.btnGestureBS.EnabledOverColor = true;
			this.btnGestureBS.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureBS.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureBS.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureBS.IsClose = false;
			this.btnGestureBS.Location = new System.Drawing.Point(400, 16);
			this.btnGestureBS.Name = "btnGestureBS";
			this.btnGestureBS.Size = new System.Drawing.Size(24, 23);
			this.btnGestureBS.StartColor = System.Drawing.Color.Pink;
			this.btnGestureBS.TabIndex= 9;
			this.btnGestureBS.Text = "BS";
			this.btnGestureBS.Click+= new System.EventHandler(this.btnGestureBS_Click);
			// 
			// btnGestureClear
			// 
			this.btnGestureClear.Angle = 0;
			this.btnGestureClear.EnabledOverColor = true;
			this.btnGestureClear.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureClear.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureClear.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureClear.IsClose = false;
			this.btnGestureClear.Location = new System.Drawing.Point(376, 16);
			this.btnGestureClear.Name = "btnGestureClear";
			this.btnGestureClear.Size = new System.Drawing.Size(24, 23);
			this.btnGestureClear.StartColor = System.Drawing.Color.Pink;
			this.btnGestureClear.TabIndex= 8;
			this.btnGestureClear.Text = "C";
			this.btnGestureClear.Click+= new System.EventHandler(this.btnGestureClear_Click);
			// 
			// btnGestureLeft
			// 
			this.btnGestureLeft.Angle = 0;
			this.btnGestureLeft.EnabledOverColor = true;
			this.btnGestureLeft.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureLeft.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureLeft.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureLeft.IsClose = false;
			this.btnGestureLeft.Location = new System.Drawing.Point(272, 16);
			this.btnGestureLeft.Name = "btnGestureLeft";
			this.btnGestureLeft.Size = new System.Drawing.Size(24, 23);
			this.btnGestureLeft.StartColor = System.Drawing.Color.Pink;
			this.btnGestureLeft.TabIndex= 4;
			this.btnGestureLeft.Text = "←";
			this.btnGestureLeft.Click+= new System.EventHandler(this.btnGesture_Insert);
			// 
			// btnGestureRight
			// 
			this.btnGestureRight.Angle = 0;
			this.btnGestureRight.EnabledOverColor = true;
			this.btnGestureRight.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureRight.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureRight.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureRight.IsClose = false;
			this.btnGestureRight.Location = new System.Drawing.Point(344, 16);
			this.btnGestureRight.Name = "btnGestureRight";
			this.btnGestureRight.Size = new System.Drawing.Size(24, 23);
			this.btnGestureRight.StartColor = System.Drawing.Color.Pink;
			this.btnGestureRight.TabIndex= 7;
			this.btnGestureRight.Text = "→";
			this.btnGestureRight.Click+= new System.EventHandler(this.btnGesture_Insert);
			// 
			// btnGestureDown
			// 
			this.btnGestureDown.Angle = 0;
			this.btnGestureDown.EnabledOverColor = true;
			this.btnGestureDown.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureDown.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureDown.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureDown.IsClose = false;
			this.btnGestureDown.Location = new System.Drawing.Point(320, 16);
			this.btnGestureDown.Name = "btnGestureDown";
			this.btnGestureDown.Size = new System.Drawing.Size(24, 23);
			this.btnGestureDown.StartColor = System.Drawing.Color.Pink;
			this.btnGestureDown.TabIndex= 6;
			this.btnGestureDown.Text = "↓";
			this.btnGestureDown.Click+= new System.EventHandler(this.btnGesture_Insert);
			// 
			// btnGestureUp
			// 
			this.btnGestureUp.Angle = 0;
			this.btnGestureUp.EnabledOverColor = true;
			this.btnGestureUp.EndColor = System.Drawing.Color.HotPink;
			this.btnGestureUp.ForeColor = System.Drawing.Color.Blue;
			this.btnGestureUp.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGestureUp.IsClose = false;
			this.btnGestureUp.Location = new System.Drawing.Point(296, 16);
			this.btnGestureUp.Name = "btnGestureUp";
			this.btnGestureUp.Size = new System.Drawing.Size(24, 23);
			this.btnGestureUp.StartColor = System.Drawing.Color.Pink;
			this.btnGestureUp.TabIndex= 5;
			this.btnGestureUp.Text = "↑";
			this.btnGestureUp.Click+= new System.EventHandler(this.btnGesture_Insert);
			// 
			// cbGestureCommand
			// 
			this.cbGestureCommand.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbGestureCommand.BackColor = System.Drawing.Color.Pink;
			this.cbGestureCommand.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbGestureCommand.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbGestureCommand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGestureCommand.EnabledAutoComplete = false;
			this.cbGestureCommand.EnabledGradient = true;
			this.cbGestureCommand.EnabledHoverPaint = true;
			this.cbGestureCommand.ForeColor = System.Drawing.Color.Blue;
			this.cbGestureCommand.Location = new System.Drawing.Point(96, 48);
			this.cbGestureCommand.MaxDropDownItems = 20;
			this.cbGestureCommand.Name = "cbGestureCommand";
			this.cbGestureCommand.Size = new System.Drawing.Size(160, 20);
			this.cbGestureCommand.TabIndex = 3;
			// 
			// txtGesture
			// 
			this.txtGesture.BackColor = System.Drawing.Color.Pink;
			this.txtGesture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtGesture.ForeColor = System.Drawing.Color.Blue;
			this.txtGesture.HideSelection = false;
			this.txtGesture.Location = new System.Drawing.Point(97, 16);
			this.txtGesture.Name = "txtGesture";
			this.txtGesture.ReadOnly = true;
			this.txtGesture.Size = new System.Drawing.Size(159, 19);
			this.txtGesture.TabIndex = 1;
			this.txtGesture.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 24);
			this.label6.TabIndex = 0;
			this.label6.Text = "ジェスチャー(&G)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 24);
			this.label7.TabIndex = 2;
			this.label7.Text = "動作(&D)";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvGesture
			// 
			this.lvGesture.AutoArrange = false;
			this.lvGesture.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.lvGesture.FullRowSelect = true;
			this.lvGesture.GridLines = true;
			this.lvGesture.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvGesture.HideSelection = false;
			this.lvGesture.LabelWrap = false;
			this.lvGesture.Location = new System.Drawing.Point(8, 80);
			this.lvGesture.MultiSelect = false;
			this.lvGesture.Name = "lvGesture";
			this.lvGesture.Size = new System.Drawing.Size(440, 152);
			this.lvGesture.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvGesture.TabIndex = 11;
			this.lvGesture.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "ジェスチャー";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "動作";
			this.columnHeader4.Width = 310;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "";
			this.columnHeader5.Width = 0;
			// 
			// tpSusie
			// 
			this.tpSusie.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpSusie.Controls.Add(this.groupBox15);
			this.tpSusie.Controls.Add(this.groupBox14);
			this.tpSusie.Controls.Add(this.groupBox13);
			this.tpSusie.Location = new System.Drawing.Point(4, 46);
			this.tpSusie.Name = "tpSusie";
			this.tpSusie.Size = new System.Drawing.Size(506, 302);
			this.tpSusie.TabIndex = 7;
			this.tpSusie.Text = "Susie Plug-in";
			// 
			// groupBox15
			// 
			this.groupBox15.Controls.Add(this.chkUseSusieContentsPreview);
			this.groupBox15.Controls.Add(this.chkUseSusieThumbnail);
			this.groupBox15.Location = new System.Drawing.Point(8, 232);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(488, 48);
			this.groupBox15.TabIndex = 2;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "動作オプション";
			// 
			// chkUseSusieContentsPreview
			// 
			this.chkUseSusieContentsPreview.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkUseSusieContentsPreview.Location = new System.Drawing.Point(12, 20);
			this.chkUseSusieContentsPreview.Name = "chkUseSusieContentsPreview";
			this.chkUseSusieContentsPreview.Size = new System.Drawing.Size(192, 24);
			this.chkUseSusieContentsPreview.TabIndex = 0;
			this.chkUseSusieContentsPreview.Text = "コンテンツプレビューで使用する(&C)";
			// 
			// chkUseSusieThumbnail
			// 
			this.chkUseSusieThumbnail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkUseSusieThumbnail.Location = new System.Drawing.Point(240, 20);
			this.chkUseSusieThumbnail.Name = "chkUseSusieThumbnail";
			this.chkUseSusieThumbnail.Size = new System.Drawing.Size(160, 24);
			this.chkUseSusieThumbnail.TabIndex = 1;
			this.chkUseSusieThumbnail.Text = "縮小版表示で使用する(&T)";
			// 
			// groupBox14
			// 
			this.groupBox14.Controls.Add(this.lvSusiePlugin);
			this.groupBox14.Location = new System.Drawing.Point(8, 96);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(488, 128);
			this.groupBox14.TabIndex = 1;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "利用可能なプラグイン(ダブルクリックで設定ダイアログを表示します）";
			// 
			// lvSusiePlugin
			// 
			this.lvSusiePlugin.AutoArrange = false;
			this.lvSusiePlugin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7});
			this.lvSusiePlugin.FullRowSelect = true;
			this.lvSusiePlugin.GridLines = true;
			this.lvSusiePlugin.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvSusiePlugin.HideSelection = false;
			this.lvSusiePlugin.LabelWrap = false;
			this.lvSusiePlugin.Location = new System.Drawing.Point(8, 20);
			this.lvSusiePlugin.MultiSelect = false;
			this.lvSusiePlugin.Name = "lvSusiePlugin";
			this.lvSusiePlugin.Size = new System.Drawing.Size(460, 100);
			this.lvSusiePlugin.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvSusiePlugin.TabIndex = 0;
			this.lvSusiePlugin.View = System.Windows.Forms.View.Details;
			this.lvSusiePlugin.DoubleClick += new System.EventHandler(this.lvSusiePlugin_DoubleClick);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "プラグイン名";
			this.columnHeader6.Width = 100;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "About";
			this.columnHeader7.Width = 334;
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.Add(this.label22);
			this.groupBox13.Controls.Add(this.cbSusiePluginDir);
			this.groupBox13.Controls.Add(this.txtSusiePluginDir);
			this.groupBox13.Controls.Add(this.btnReloadSusiePlugin);
			this.groupBox13.Location = new System.Drawing.Point(8, 8);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(488, 76);
			this.groupBox13.TabIndex = 0;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "プラグインの認識";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 20);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(136, 16);
			this.label22.TabIndex = 0;
			this.label22.Text = "プラグインフォルダの認識(&R)";
			// 
			// cbSusiePluginDir
			// 
			this.cbSusiePluginDir.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbSusiePluginDir.BackColor = System.Drawing.Color.Pink;
			this.cbSusiePluginDir.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbSusiePluginDir.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbSusiePluginDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSusiePluginDir.EnabledAutoComplete = false;
			this.cbSusiePluginDir.EnabledGradient = true;
			this.cbSusiePluginDir.EnabledHoverPaint = true;
			this.cbSusiePluginDir.ForeColor = System.Drawing.Color.Blue;
			this.cbSusiePluginDir.Items.AddRange(new object[] {
            "自動認識(要Susie本体インストール)",
            "ValviDorのインストールフォルダ",
            "フォルダを指定する"});
			this.cbSusiePluginDir.Location = new System.Drawing.Point(152, 16);
			this.cbSusiePluginDir.Name = "cbSusiePluginDir";
			this.cbSusiePluginDir.Size = new System.Drawing.Size(316, 20);
			this.cbSusiePluginDir.TabIndex = 1;
			this.cbSusiePluginDir.SelectedIndexChanged+= new System.EventHandler(this.cbSusiePluginDir_SelectedIndexChanged);
			// 
			// txtSusiePluginDir
			// 
			this.txtSusiePluginDir.EnabledOpenFileDialog = false;
			this.txtSusiePluginDir.EnabledOpenFolderDialog = true;
			this.txtSusiePluginDir.FolderBrowserDialog = this.fbDlg;
			this.txtSusiePluginDir.Location = new System.Drawing.Point(8, 48);
			this.txtSusiePluginDir.Name = "txtSusiePluginDir";
			this.txtSusiePluginDir.OpenFileDialog = null;
			this.txtSusiePluginDir.Size = new System.Drawing.Size(332, 19);
			this.txtSusiePluginDir.TabIndex = 2;
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "フォルダを選択してください。";
			// 
			// btnReloadSusiePlugin
			// 
			this.btnReloadSusiePlugin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReloadSusiePlugin.Angle = 0;
			this.btnReloadSusiePlugin.EnabledOverColor = true;
			this.btnReloadSusiePlugin.EndColor = System.Drawing.Color.HotPink;
			this.btnReloadSusiePlugin.ForeColor = System.Drawing.Color.Blue;
			this.btnReloadSusiePlugin.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnReloadSusiePlugin.IsClose = false;
			this.btnReloadSusiePlugin.Location = new System.Drawing.Point(356, 44);
			this.btnReloadSusiePlugin.Name = "btnReloadSusiePlugin";
			this.btnReloadSusiePlugin.Size = new System.Drawing.Size(124, 24);
			this.btnReloadSusiePlugin.StartColor = System.Drawing.Color.Pink;
			this.btnReloadSusiePlugin.TabIndex = 3;
			this.btnReloadSusiePlugin.Text = "プラグインの再読込(&L)";
			this.btnReloadSusiePlugin.Click+= new System.EventHandler(this.btnReloadSusiePlugin_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Angle = 0;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point(208, 361);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 23);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click+= new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Angle = 0;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(312, 361);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 23);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click+= new System.EventHandler(this.btnCancel_Click);
			// 
			// contextCmdHelp
			// 
			this.contextCmdHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnContextFileOpen,
            this.menuItem3,
            this.mnContextInsFile,
            this.mnContextInsDir});
			// 
			// mnContextFileOpen
			// 
			this.mnContextFileOpen.Icon = null;
			this.mnContextFileOpen.Image = null;
			this.mnContextFileOpen.Index = 0;
			this.mnContextFileOpen.OwnerDraw = true;
			this.mnContextFileOpen.ShortCutKey = "";
			this.mnContextFileOpen.Tag = null;
			this.mnContextFileOpen.Text = "ファイル参照(&O)...";
			this.mnContextFileOpen.TopLevel = false;
			this.mnContextFileOpen.Click += new System.EventHandler(this.mnContextFileOpen_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 1;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Tag = null;
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnContextInsFile
			// 
			this.mnContextInsFile.Icon = null;
			this.mnContextInsFile.Image = null;
			this.mnContextInsFile.Index = 2;
			this.mnContextInsFile.OwnerDraw = true;
			this.mnContextInsFile.ShortCutKey = "<!File!>";
			this.mnContextInsFile.Tag = null;
			this.mnContextInsFile.Text = "選択ファイル文字列の挿入(&F)";
			this.mnContextInsFile.TopLevel = false;
			this.mnContextInsFile.Click += new System.EventHandler(this.mnContextInsFile_Click);
			// 
			// mnContextInsDir
			// 
			this.mnContextInsDir.Icon = null;
			this.mnContextInsDir.Image = null;
			this.mnContextInsDir.Index = 3;
			this.mnContextInsDir.OwnerDraw = true;
			this.mnContextInsDir.ShortCutKey = "<!Dir!>";
			this.mnContextInsDir.Tag = null;
			this.mnContextInsDir.Text = "選択フォルダ文字列の挿入(&D)";
			this.mnContextInsDir.TopLevel = false;
			this.mnContextInsDir.Click += new System.EventHandler(this.mnContextInsDir_Click);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Angle = 0;
			this.btnApply.EnabledOverColor = true;
			this.btnApply.EndColor = System.Drawing.Color.HotPink;
			this.btnApply.ForeColor = System.Drawing.Color.Blue;
			this.btnApply.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnApply.IsClose = false;
			this.btnApply.Location = new System.Drawing.Point(416, 361);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(88, 23);
			this.btnApply.StartColor = System.Drawing.Color.Pink;
			this.btnApply.TabIndex = 3;
			this.btnApply.Text = "適用(&A)";
			this.btnApply.Click+= new System.EventHandler(this.btnApply_Click);
			// 
			// SettingForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(514, 392);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabCtrl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "設定";
			this.Load += new System.EventHandler(this.SettingForm_Load);
			this.tabCtrl.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.groupBox19.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbCharaOpacity)).EndInit();
			this.groupBox7.ResumeLayout(false);
			this.tpFileOperation.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.tpView.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox20.ResumeLayout(false);
			this.groupBox21.ResumeLayout(false);
			this.tpTab.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.tpAppearance.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tpCustomContext.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpMouseBind.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.groupBox17.ResumeLayout(false);
			this.groupBox18.ResumeLayout(false);
			this.tpGesture.ResumeLayout(false);
			this.gpGesture.ResumeLayout(false);
			this.tpSusie.ResumeLayout(false);
			this.groupBox15.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
