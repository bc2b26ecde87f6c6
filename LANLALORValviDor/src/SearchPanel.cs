/*
 * A Windows Forms tab panel that gathers file and folder search criteria and starts a search in a
 * new list-view window of the main form. The criteria are a name pattern, a location, a subfolder
 * flag, and an optional date range and size bound. btnSearch_Click checks that the folder exists,
 * packs the criteria into a SearchInfo, swaps the start and abort buttons, subscribes to the
 * result list's completion event and sets the character's action. Abort and completion both
 * restore the buttons and set the character's action again. _searchForm links these steps to the
 * window of the latest search.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using LANLALOR.WCL;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ファイル・フォルダ検索パネルのクラスです。
	/// </summary>
	public class SearchPanel : LANLALOR.ValviDor.TabPanel
	{
		#region -- Members --
        private System.Windows.Forms.Button btnSearchHelpRegex;
        public System.Windows.Forms.Button btnSearchWindows;
        private System.Windows.Forms.CheckBox chkEnabledSize;
        private System.Windows.Forms.GroupBox gpSearchSize;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.NumericUpDown nudSearchSize;
        public LANLALOR.WCL.LanlalorFlatComboBox cbSizeType;
        public LANLALOR.WCL.LanlalorFlatComboBox cbDateType;
        private System.Windows.Forms.CheckBox chkEnabledDate;
        private System.Windows.Forms.GroupBox gpSearchDate;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private System.Windows.Forms.Label label10;
        public LANLALOR.WCL.LanlalorButton btnSearchAbort;
        public LANLALOR.WCL.LanlalorButton btnSearch;
        public LANLALOR.WCL.LanlalorButton btnSearchOpenDlg;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox txtSearchLocation;
        private System.Windows.Forms.CheckBox chkContainsSubDir;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox txtSearchString;
        private System.Windows.Forms.ContextMenu contextSearchWindows;
        private System.Windows.Forms.FolderBrowserDialog fbDlg;
        private ContextMenu contextSearchRegex;
        
        /// <summary>
        /// Window created by the latest btnSearch_Click. It is null until the first search and is
        /// overwritten by each new one.
        /// </summary>
        private ListViewForm _searchForm;

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region -- Constructor --

		/// <summary>
		/// SearchPanelクラスの新しいインスタンスを初期化します。
		/// </summary>
		public SearchPanel()
		{
			InitializeComponent();

            // 正規表現
            RegexMenuCreator rc = new RegexMenuCreator();
            // The menu built by RegexMenuCreator replaces the empty one the designer created, and
            // its item clicks go to RegexMenuCreator_MenuClick.
            contextSearchRegex = rc.GetRegexMenu();
            rc.MenuClick +=
                new EventHandler(RegexMenuCreator_MenuClick);

            // Overrides the designer's fixed dates with the last seven days up to now. Index 1
            // selects 更新日時 and index 0 selects 以上.
            dtpFromDate.Value = DateTime.Now.AddDays(-7);
            dtpToDate.Value = DateTime.Now;
            cbDateType.SelectedIndex = 1;
            cbSizeType.SelectedIndex = 0;

            // The designer checks both boxes, so clearing them here raises CheckedChanged, which
            // disables the date and size groups; both filters start off.
            chkEnabledDate.Checked = false;
            chkEnabledSize.Checked = false;

            // Shell autocomplete for the location box is limited to file system paths and always
            // appends suggestions.
            Win32.SetAutoComplete(
                this.txtSearchLocation,
                 (Win32.SHAutoCompleteFlags.SHACF_AUTOAPPEND_FORCE_ON | Win32.SHAutoCompleteFlags.SHACF_FILESYSONLY));
		}
		#endregion

		#region -- Destoractor --

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }
		#endregion

		#region -- Windows Forms Designer generated code --
		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchPanel));
            this.btnSearchHelpRegex = new System.Windows.Forms.Button();
            this.btnSearchWindows = new System.Windows.Forms.Button();
            this.chkEnabledSize = new System.Windows.Forms.CheckBox();
            this.gpSearchSize = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nudSearchSize = new System.Windows.Forms.NumericUpDown();
            this.cbSizeType = new LANLALOR.WCL.LanlalorFlatComboBox();
            this.cbDateType = new LANLALOR.WCL.LanlalorFlatComboBox();
            this.chkEnabledDate = new System.Windows.Forms.CheckBox();
            this.gpSearchDate = new System.Windows.Forms.GroupBox();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.btnSearchAbort = new LANLALOR.WCL.LanlalorButton();
            this.btnSearch = new LANLALOR.WCL.LanlalorButton();
            this.btnSearchOpenDlg = new LANLALOR.WCL.LanlalorButton();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSearchLocation = new System.Windows.Forms.TextBox();
            this.chkContainsSubDir = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtSearchString = new System.Windows.Forms.TextBox();
            this.contextSearchWindows = new System.Windows.Forms.ContextMenu();
            this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.contextSearchRegex = new System.Windows.Forms.ContextMenu();
            this.panel.SuspendLayout();
            this.gpSearchSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSearchSize)).BeginInit();
            this.gpSearchDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.btnSearchHelpRegex);
            this.panel.Controls.Add(this.btnSearchWindows);
            this.panel.Controls.Add(this.chkEnabledSize);
            this.panel.Controls.Add(this.gpSearchSize);
            this.panel.Controls.Add(this.cbDateType);
            this.panel.Controls.Add(this.chkEnabledDate);
            this.panel.Controls.Add(this.gpSearchDate);
            this.panel.Controls.Add(this.btnSearchAbort);
            this.panel.Controls.Add(this.btnSearch);
            this.panel.Controls.Add(this.btnSearchOpenDlg);
            this.panel.Controls.Add(this.label8);
            this.panel.Controls.Add(this.txtSearchLocation);
            this.panel.Controls.Add(this.chkContainsSubDir);
            this.panel.Controls.Add(this.label7);
            this.panel.Controls.Add(this.txtSearchString);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(751, 487);
            // 
            // btnSearchHelpRegex
            // 
            this.btnSearchHelpRegex.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchHelpRegex.Image")));
            this.btnSearchHelpRegex.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSearchHelpRegex.Location = new System.Drawing.Point(240, 24);
            this.btnSearchHelpRegex.Name = "btnSearchHelpRegex";
            this.btnSearchHelpRegex.Size = new System.Drawing.Size(24, 20);
            this.btnSearchHelpRegex.TabIndex = 16;
            this.btnSearchHelpRegex.Click += new System.EventHandler(this.btnSearchHelpRegex_Click);
            // 
            // btnSearchWindows
            // 
            this.btnSearchWindows.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchWindows.Image")));
            this.btnSearchWindows.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearchWindows.Location = new System.Drawing.Point(240, 199);
            this.btnSearchWindows.Name = "btnSearchWindows";
            this.btnSearchWindows.Size = new System.Drawing.Size(24, 20);
            this.btnSearchWindows.TabIndex = 26;
            this.btnSearchWindows.Click += new System.EventHandler(this.btnSearchWindows_Click);
            // 
            // chkEnabledSize
            // 
            this.chkEnabledSize.BackColor = System.Drawing.Color.Transparent;
            this.chkEnabledSize.Checked = true;
            this.chkEnabledSize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnabledSize.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkEnabledSize.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.chkEnabledSize.Location = new System.Drawing.Point(16, 129);
            this.chkEnabledSize.Name = "chkEnabledSize";
            this.chkEnabledSize.Size = new System.Drawing.Size(52, 24);
            this.chkEnabledSize.TabIndex = 21;
            this.chkEnabledSize.Text = "サイズ";
            this.chkEnabledSize.CheckedChanged += new System.EventHandler(this.chkEnabledSize_CheckedChanged);
            // 
            // gpSearchSize
            // 
            this.gpSearchSize.Controls.Add(this.label11);
            this.gpSearchSize.Controls.Add(this.nudSearchSize);
            this.gpSearchSize.Controls.Add(this.cbSizeType);
            this.gpSearchSize.Location = new System.Drawing.Point(8, 136);
            this.gpSearchSize.Name = "gpSearchSize";
            this.gpSearchSize.Size = new System.Drawing.Size(256, 42);
            this.gpSearchSize.TabIndex = 22;
            this.gpSearchSize.TabStop = false;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label11.Location = new System.Drawing.Point(113, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(22, 16);
            this.label11.TabIndex = 1;
            this.label11.Text = "KB";
            // 
            // nudSearchSize
            // 
            this.nudSearchSize.BackColor = System.Drawing.Color.Pink;
            this.nudSearchSize.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.nudSearchSize.ForeColor = System.Drawing.Color.Blue;
            this.nudSearchSize.Increment = new System.Decimal(new int[] {
                                                                            10,
                                                                            0,
                                                                            0,
                                                                            0});
            this.nudSearchSize.Location = new System.Drawing.Point(8, 17);
            this.nudSearchSize.Maximum = new System.Decimal(new int[] {
                                                                          99999999,
                                                                          0,
                                                                          0,
                                                                          0});
            this.nudSearchSize.Name = "nudSearchSize";
            this.nudSearchSize.Size = new System.Drawing.Size(104, 19);
            this.nudSearchSize.TabIndex = 0;
            this.nudSearchSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbSizeType
            // 
            this.cbSizeType.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLMRU)));
            this.cbSizeType.BackColor = System.Drawing.Color.Pink;
            this.cbSizeType.DropDownButtonBackColor = System.Drawing.Color.Pink;
            this.cbSizeType.DropDownButtonForeColor = System.Drawing.Color.Blue;
            this.cbSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSizeType.EnabledAutoComplete = false;
            this.cbSizeType.EnabledGradient = true;
            this.cbSizeType.ForeColor = System.Drawing.Color.Blue;
            this.cbSizeType.Items.AddRange(new object[] {
                                                            "以上",
                                                            "以下"});
            this.cbSizeType.Location = new System.Drawing.Point(140, 16);
            this.cbSizeType.Name = "cbSizeType";
            this.cbSizeType.Size = new System.Drawing.Size(64, 20);
            this.cbSizeType.TabIndex = 1;
            // 
            // cbDateType
            // 
            this.cbDateType.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLMRU)));
            this.cbDateType.BackColor = System.Drawing.Color.Pink;
            this.cbDateType.DropDownButtonBackColor = System.Drawing.Color.Pink;
            this.cbDateType.DropDownButtonForeColor = System.Drawing.Color.Blue;
            this.cbDateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateType.EnabledAutoComplete = false;
            this.cbDateType.EnabledGradient = true;
            this.cbDateType.ForeColor = System.Drawing.Color.Blue;
            this.cbDateType.Items.AddRange(new object[] {
                                                            "作成日時",
                                                            "更新日時",
                                                            "アクセス日時"});
            this.cbDateType.Location = new System.Drawing.Point(56, 74);
            this.cbDateType.Name = "cbDateType";
            this.cbDateType.Size = new System.Drawing.Size(121, 20);
            this.cbDateType.TabIndex = 19;
            // 
            // chkEnabledDate
            // 
            this.chkEnabledDate.BackColor = System.Drawing.Color.Transparent;
            this.chkEnabledDate.Checked = true;
            this.chkEnabledDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnabledDate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkEnabledDate.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.chkEnabledDate.Location = new System.Drawing.Point(16, 73);
            this.chkEnabledDate.Name = "chkEnabledDate";
            this.chkEnabledDate.Size = new System.Drawing.Size(48, 24);
            this.chkEnabledDate.TabIndex = 18;
            this.chkEnabledDate.Text = "日付";
            this.chkEnabledDate.CheckedChanged += new System.EventHandler(this.chkEnabledDate_CheckedChanged);
            // 
            // gpSearchDate
            // 
            this.gpSearchDate.Controls.Add(this.dtpFromDate);
            this.gpSearchDate.Controls.Add(this.dtpToDate);
            this.gpSearchDate.Controls.Add(this.label10);
            this.gpSearchDate.Location = new System.Drawing.Point(8, 80);
            this.gpSearchDate.Name = "gpSearchDate";
            this.gpSearchDate.Size = new System.Drawing.Size(256, 48);
            this.gpSearchDate.TabIndex = 20;
            this.gpSearchDate.TabStop = false;
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpFromDate.CalendarForeColor = System.Drawing.Color.Blue;
            this.dtpFromDate.CalendarMonthBackground = System.Drawing.Color.Pink;
            this.dtpFromDate.CalendarTitleBackColor = System.Drawing.Color.DeepPink;
            this.dtpFromDate.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpFromDate.CalendarTrailingForeColor = System.Drawing.Color.DarkGray;
            this.dtpFromDate.CustomFormat = "yyyy/MM/dd H:mm";
            this.dtpFromDate.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dtpFromDate.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFromDate.Location = new System.Drawing.Point(8, 22);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(112, 18);
            this.dtpFromDate.TabIndex = 0;
            this.dtpFromDate.Value = new System.DateTime(2005, 4, 18, 0, 0, 0, 0);
            // 
            // dtpToDate
            // 
            this.dtpToDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpToDate.CalendarForeColor = System.Drawing.Color.Blue;
            this.dtpToDate.CalendarMonthBackground = System.Drawing.Color.Pink;
            this.dtpToDate.CalendarTitleBackColor = System.Drawing.Color.DeepPink;
            this.dtpToDate.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpToDate.CalendarTrailingForeColor = System.Drawing.Color.DarkGray;
            this.dtpToDate.CustomFormat = "yyyy/MM/dd H:mm";
            this.dtpToDate.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dtpToDate.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpToDate.Location = new System.Drawing.Point(140, 22);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(111, 18);
            this.dtpToDate.TabIndex = 1;
            this.dtpToDate.Value = new System.DateTime(2005, 4, 18, 0, 0, 0, 0);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label10.Location = new System.Drawing.Point(122, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 8);
            this.label10.TabIndex = 12;
            this.label10.Text = "～";
            // 
            // btnSearchAbort
            // 
            this.btnSearchAbort.Angle = 0F;
            this.btnSearchAbort.Enabled = false;
            this.btnSearchAbort.EnabledOverColor = true;
            this.btnSearchAbort.EndColor = System.Drawing.Color.HotPink;
            this.btnSearchAbort.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnSearchAbort.ForeColor = System.Drawing.Color.Blue;
            this.btnSearchAbort.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnSearchAbort.Location = new System.Drawing.Point(120, 232);
            this.btnSearchAbort.Name = "btnSearchAbort";
            this.btnSearchAbort.Size = new System.Drawing.Size(96, 23);
            this.btnSearchAbort.StartColor = System.Drawing.Color.Pink;
            this.btnSearchAbort.TabIndex = 28;
            this.btnSearchAbort.Text = "検索中止(&A)";
            this.btnSearchAbort.Click += new System.EventHandler(this.btnSearchAbort_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Angle = 0F;
            this.btnSearch.EnabledOverColor = true;
            this.btnSearch.EndColor = System.Drawing.Color.HotPink;
            this.btnSearch.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnSearch.ForeColor = System.Drawing.Color.Blue;
            this.btnSearch.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnSearch.Location = new System.Drawing.Point(8, 232);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(96, 23);
            this.btnSearch.StartColor = System.Drawing.Color.Pink;
            this.btnSearch.TabIndex = 27;
            this.btnSearch.Text = "検索開始(&R)";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSearchOpenDlg
            // 
            this.btnSearchOpenDlg.Angle = 0F;
            this.btnSearchOpenDlg.EnabledOverColor = true;
            this.btnSearchOpenDlg.EndColor = System.Drawing.Color.HotPink;
            this.btnSearchOpenDlg.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnSearchOpenDlg.ForeColor = System.Drawing.Color.Blue;
            this.btnSearchOpenDlg.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnSearchOpenDlg.Location = new System.Drawing.Point(216, 199);
            this.btnSearchOpenDlg.Name = "btnSearchOpenDlg";
            this.btnSearchOpenDlg.Size = new System.Drawing.Size(24, 20);
            this.btnSearchOpenDlg.StartColor = System.Drawing.Color.Pink;
            this.btnSearchOpenDlg.TabIndex = 25;
            this.btnSearchOpenDlg.Text = "...";
            this.btnSearchOpenDlg.Click += new System.EventHandler(this.btnSearchOpenDlg_Click);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label8.Location = new System.Drawing.Point(8, 184);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 16);
            this.label8.TabIndex = 23;
            this.label8.Text = "探す場所(&L)";
            // 
            // txtSearchLocation
            // 
            this.txtSearchLocation.AllowDrop = true;
            this.txtSearchLocation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(203)));
            this.txtSearchLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchLocation.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txtSearchLocation.ForeColor = System.Drawing.Color.Blue;
            this.txtSearchLocation.Location = new System.Drawing.Point(8, 200);
            this.txtSearchLocation.Name = "txtSearchLocation";
            this.txtSearchLocation.Size = new System.Drawing.Size(208, 19);
            this.txtSearchLocation.TabIndex = 24;
            this.txtSearchLocation.Text = "";
            // 
            // chkContainsSubDir
            // 
            this.chkContainsSubDir.Checked = true;
            this.chkContainsSubDir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContainsSubDir.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkContainsSubDir.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.chkContainsSubDir.Location = new System.Drawing.Point(16, 48);
            this.chkContainsSubDir.Name = "chkContainsSubDir";
            this.chkContainsSubDir.Size = new System.Drawing.Size(208, 24);
            this.chkContainsSubDir.TabIndex = 17;
            this.chkContainsSubDir.Text = "サブフォルダを検索対象に含める(&S)";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label7.Location = new System.Drawing.Point(8, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(184, 16);
            this.label7.TabIndex = 14;
            this.label7.Text = "ファイル・フォルダ名(&F) (正規表現可)";
            // 
            // txtSearchString
            // 
            this.txtSearchString.AllowDrop = true;
            this.txtSearchString.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(203)));
            this.txtSearchString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchString.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txtSearchString.ForeColor = System.Drawing.Color.Blue;
            this.txtSearchString.HideSelection = false;
            this.txtSearchString.Location = new System.Drawing.Point(8, 24);
            this.txtSearchString.Name = "txtSearchString";
            this.txtSearchString.Size = new System.Drawing.Size(232, 19);
            this.txtSearchString.TabIndex = 15;
            this.txtSearchString.Text = "";
            this.txtSearchString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchKeyDown);
            this.txtSearchString.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchString_KeyPress);
            // 
            // fbDlg
            // 
            this.fbDlg.Description = "フォルダを選択してください";
            // 
            // SearchPanel
            // 
            this.Name = "SearchPanel";
            this.Size = new System.Drawing.Size(751, 487);
            this.panel.ResumeLayout(false);
            this.gpSearchSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSearchSize)).EndInit();
            this.gpSearchDate.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region -- Privates --

		/// <summary>
        /// 基本コントロールの情報を紐づけます。
		/// </summary>
		public override void BindTabInfo()
		{
			this.RelatedTabPage.Text = "検索";
            this.RelatedTabPage.ImageIndex = 2;
		}

        /// <summary>
        /// 管理しているコントロールに色を設定します。
        /// </summary>
        /// <param name="foreColor">対象色名</param>
        /// <param name="backColor">ベースカラー名</param>
        public override void SetColor(Color foreColor, Color backColor)
        {
            // The base call colours the shared controls; the controls below belong to this panel
            // only.
            base.SetColor (foreColor, backColor);

            this.cbDateType.DropDownButtonForeColor = foreColor;
            this.cbDateType.DropDownButtonBackColor = backColor;
            this.cbSizeType.ForeColor = foreColor;
            this.cbSizeType.BackColor = backColor;
            this.cbSizeType.DropDownButtonForeColor = foreColor;
            this.cbSizeType.DropDownButtonBackColor = backColor;

            this.nudSearchSize.ForeColor = foreColor;
            this.nudSearchSize.BackColor = backColor;
            this.txtSearchString.ForeColor = foreColor;
            this.txtSearchString.BackColor = backColor;
            this.txtSearchLocation.ForeColor = foreColor;
            this.txtSearchLocation.BackColor = backColor;
        }

        /// <summary>
        /// Only sets the text; whether the folder exists is checked when the search starts.
        /// </summary>
        public void SetSearchPath(string path)
        {
            this.txtSearchLocation.Text = path;
        }

        public void AbortSearch()
        {
            // PerformClick does nothing while the abort button is disabled, so calling this with
            // no search running has no effect.
            this.btnSearchAbort.PerformClick();
        }
		#endregion

		#region -- Eventhandlers --

        private void btnSearchHelpRegex_Click(object sender, System.EventArgs e)
        {
            // The menu is attached only while it is shown below the button, then detached so that
            // a right-click on the button does not open it.
            this.btnSearchHelpRegex.ContextMenu =
                this.contextSearchRegex;
            this.contextSearchRegex.Show
                (this.btnSearchHelpRegex,
                new Point(0, this.btnSearchHelpRegex.Height));

            this.btnSearchHelpRegex.ContextMenu = null;
        }
		
		private void btnSearchOpenDlg_Click(object sender, System.EventArgs e)
		{
			//フォルダを選択するダイアログを表示する
			if (this.txtSearchLocation.Text != string.Empty)
				this.fbDlg.SelectedPath = this.txtSearchLocation.Text;
			
			DialogResult drFolder = this.fbDlg.ShowDialog();
			if (drFolder != DialogResult.Cancel)
			{
				//フォルダ名を表示する
				this.txtSearchLocation.Text = this.fbDlg.SelectedPath;
			}
		}

		private void btnSearchWindows_Click(object sender, System.EventArgs e)
		{
			//画面に展開済みのウィンドウをメニューとして表示する
			contextSearchWindows.MenuItems.Clear();

			if (MainForm.MdiChildren.Length > 0)
			{
				foreach (Form form in MainForm.MdiChildren)
				{
					// The cast throws if a child window is not a ListViewForm.
					ListViewForm childForm = (ListViewForm) form;
					
					// Lists only windows whose title maps to an existing folder through
					// GetPhisicalPath.
					if (LanlalorDirectory.ExistsDir
                        (FileUtility.GetPhisicalPath(childForm.Text)))
					{
						LanlalorImageMenuItem mi = new LanlalorImageMenuItem(childForm.Text);
						mi.Click += new EventHandler(SearchWindowMenu_Click);
						contextSearchWindows.MenuItems.Add(mi);
					}
				}
				// The menu is shown only if at least one window passed the folder check.
				if (contextSearchWindows.MenuItems.Count > 0)
				{
					btnSearchWindows.ContextMenu = contextSearchWindows;
					contextSearchWindows.Show(btnSearchWindows, new Point(0, btnSearchWindows.Height));
					btnSearchWindows.ContextMenu = null;
				}				
			}

		}

        private void RegexMenuCreator_MenuClick(object sender, System.EventArgs e)
        {
            LanlalorImageMenuItem imi =
                sender as LanlalorImageMenuItem;
            // The item's ShortCutKey string is what gets inserted. It replaces any selection at
            // the cursor, and the caret then moves to the end of the text.
            string tag = imi.ShortCutKey;

            this.txtSearchString.SelectedText = tag;
            this.txtSearchString.Focus();
            this.txtSearchString.SelectionStart =
                this.txtSearchString.Text.Length;
            this.txtSearchString.SelectionLength = 0;
        }

		// 検索場所を指定するウィンドウメニューのクリックイベント
		private void SearchWindowMenu_Click(object sender, EventArgs e)
		{
			LanlalorImageMenuItem mi = sender as LanlalorImageMenuItem;
			// Copies the window title, not the physical path used for filtering.
			this.txtSearchLocation.Text = mi.Text;
		}

		// 検索開始ボタンのクリックイベント
		private void btnSearch_Click(object sender, EventArgs e)
		{
            string dir = this.txtSearchLocation.Text;
			// On a missing folder it only warns; the buttons and _searchForm stay unchanged.
			if (!LanlalorDirectory.ExistsDir(dir))
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "存在しないフォルダが指定されました。");
				return;
			}

            btnSearch.Enabled = false;
            btnSearchAbort.Enabled = true;

			// Each search opens a new window. Abort and completion later act on whichever window
			// _searchForm holds at that moment.
			_searchForm = this.MainForm.AddListViewForm();
			_searchForm.listView.OnSearchComplete +=
                new EventHandler(listView_OnSearchComplete);
			_searchForm.Text = "「" + this.txtSearchString.Text + "」の検索結果";
			this.MainForm.tabCtrlWindows.SelectedTab.Text = "検索結果";
			this.MainForm.cbAddress.Text = _searchForm.Text;

            SearchInfo info = new SearchInfo(dir,
                txtSearchString.Text,
                chkContainsSubDir.Checked);

            // The combo index is cast directly to FileDateTimeType, so the combo's item order must
            // match that enum. The same applies to cbSizeType and SearchSizeType.
            if (chkEnabledDate.Checked == true)
            {
                info.EnabledDateTime = true;
                info.FileDateTimeType =
                    (FileDateTimeType) cbDateType.SelectedIndex;
                info.FromDate = dtpFromDate.Value;
                info.ToDate = dtpToDate.Value;
            }
            if (chkEnabledSize.Checked == true)
            {
                info.EnabledSize = true;
                info.SearchSizeType = (SearchSizeType) cbSizeType.SelectedIndex;
                // Converts KB to bytes, e.g. 100 becomes 102,400. The control's maximum of
                // 99999999 KB gives about 1.0e11 bytes, well within long.
                info.Size = (long) (nudSearchSize.Value * 1024);
            }

            _searchForm.SetSearchPath(info.SearchTargetDir, info.ContainsSubDir);

            FSListViewInfo fsInfo = new FSListViewInfo(info);

            // 検索中はキャラを検索状態にする
            _controller.CharaForm.PerformAction(CharaActionEnum.Search);

            _searchForm.listView.SetListViewItems(fsInfo);
		}

        // 検索中止ボタンのクリックイベント
        private void btnSearchAbort_Click(object sender, EventArgs e)
        {
            btnSearch.Enabled = true;
            btnSearchAbort.Enabled = false;

            // _searchForm is always set here, because the abort button is disabled in the designer
            // and enabled only after _searchForm is assigned.
            _searchForm.listView.SearchAbort();

            // 検索を中止したらキャラを普通の状態にする
            _controller.CharaForm.PerformAction(CharaActionEnum.Normal);
        }

		// リストビューの検索が完了した時に呼ばれるイベント
		private void listView_OnSearchComplete(object sender, EventArgs e)
		{
            btnSearch.Enabled = true;
            btnSearchAbort.Enabled = false;
            // Uses _searchForm rather than sender, so the main view shows the latest search
            // window.
            MainViewHelper.SetCurrentViewInfomation(_searchForm);

            MsgBoxManager.SoundBeep(MessageBeepType.MB_ICONASTERISK);

            // 全検索が終了したらキャラが喜ぶ
            _controller.CharaForm.PerformAction(CharaActionEnum.TaskComplete);
        }

        private void chkEnabledDate_CheckedChanged(object sender, System.EventArgs e)
        {
            this.gpSearchDate.Enabled = this.chkEnabledDate.Checked;
            // cbDateType sits on the panel, not inside gpSearchDate, so it must be toggled
            // separately. cbSizeType is inside gpSearchSize and follows that group.
            this.cbDateType.Enabled = this.chkEnabledDate.Checked;
        }

        private void chkEnabledSize_CheckedChanged(object sender, System.EventArgs e)
        {
            this.gpSearchSize.Enabled = this.chkEnabledSize.Checked;
        }

        /// <summary>
        /// 検索パネル内のキーダウンイベントを捕捉
        /// </summary>
        private void SearchKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the name box starts a search through the button, which runs btnSearch_Click
            // only while the button is enabled.
            if (e.KeyCode == Keys.Enter)
            {
                btnSearch.PerformClick();
            }
        }
		#endregion

        private void txtSearchString_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marks the Enter character as handled so the text box does nothing more with it after
            // SearchKeyDown has acted.
            if (e.KeyChar == '\r')
                e.Handled = true;
        }
	}
}
