/*
 * Renames the checked entries of one directory in bulk. The directory box feeds the list view,
 * which works out new names from the mode, pattern and replacement that Preview pushes into it. OK
 * rebuilds that list, restores the user's checks, refuses the batch if a target already exists,
 * and renames each row through the shared FileController. Search and replace history is loaded
 * from the controller's settings on Load and written back only in the close button handler. The
 * help buttons pop up menus whose items insert tokens into the combo boxes, and Load hooks those
 * items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// ファイル・ディレクトリの一括リネームフォーム
	/// </summary>
	public class BatchRenameForm : Form {
		private TextBox txtDirectory;
		private BatchRenameListView renameListView;
		private PictureBox pictureBox1;
		private ContextMenu contextWildCard;
		private LanlalorImageMenuItem mnWildQuestion;
		private LanlalorImageMenuItem mnWildAsterisk;
		private ContextMenu contextReplace;
		private LanlalorImageMenuItem mnReplaceGroupNum;
		private LanlalorImageMenuItem mnReplaceGroupName;
		private System.ComponentModel.IContainer components;
		private LANLALOR.WCL.LanlalorButton btnfbDlg;
		private FolderBrowserDialog fbDlg;
		private ContextMenu contextRegex;
		private Panel pnTop;
		private Panel pnBottom;
		private LanlalorButton btnCancel;
		private LanlalorButton btnOk;
		private LanlalorButton btnPreview;
		private LanlalorFlatComboBox cbReplace;
		private LanlalorFlatComboBox cbSearch;
		private Button btnReplaceHelp;
		private Button btnSearchHelp;
		private GroupBox groupBox1;
		private RadioButton rbUpper;
		private RadioButton rbLower;
		private RadioButton rbWide;
		private RadioButton rbNarrow;
		private RadioButton rbString;
		private RadioButton rbRegex;
		private RadioButton rbWildCard;
		private Label label2;
		private Label label1;
		private GroupBox groupBox2;

		/// <summary>
		/// Shared controller instance. It holds the history lists in Setting and performs each
		/// rename.
		/// </summary>
		FileController _controller = FileController.GetInstance();

		/// <summary>
		/// Builds the controls and then recolors them through MainViewHelper. Only the public
		/// constructor reaches it.
		/// </summary>
		private BatchRenameForm() {
			this.components = new System.ComponentModel.Container();
			this.InitializeComponent();
			MainViewHelper.ChangeControlsColor(this);
		}

		/// <summary>
		/// 一括リネームフォームを作成します。
		/// </summary>
		/// <param name="dirPath">リネーム対象のディレクトリパス</param>
		public BatchRenameForm(string dirPath) : this() {
			// Load reads this text to tell the list view which directory to show.
			this.txtDirectory.Text = dirPath;
			RegexMenuCreator creator = new RegexMenuCreator();
			// This replaces the empty menu made by InitializeComponent. Load hooks the items of
			// this menu, so it must be set before Load runs.
			this.contextRegex = creator.GetRegexMenu();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Disposes the container created in the private constructor.
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form デザイナーで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BatchRenameForm));
			this.txtDirectory = new System.Windows.Forms.TextBox();
			this.renameListView = new LANLALOR.ValviDor.BatchRenameListView();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.contextWildCard = new System.Windows.Forms.ContextMenu();
			this.mnWildQuestion = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWildAsterisk = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.contextReplace = new System.Windows.Forms.ContextMenu();
			this.mnReplaceGroupNum = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnReplaceGroupName = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.btnfbDlg = new LANLALOR.WCL.LanlalorButton();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.contextRegex = new System.Windows.Forms.ContextMenu();
			this.pnTop = new System.Windows.Forms.Panel();
			this.pnBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnPreview = new LANLALOR.WCL.LanlalorButton();
			this.cbReplace = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.cbSearch = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.btnReplaceHelp = new System.Windows.Forms.Button();
			this.btnSearchHelp = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbUpper = new System.Windows.Forms.RadioButton();
			this.rbLower = new System.Windows.Forms.RadioButton();
			this.rbWide = new System.Windows.Forms.RadioButton();
			this.rbNarrow = new System.Windows.Forms.RadioButton();
			this.rbString = new System.Windows.Forms.RadioButton();
			this.rbRegex = new System.Windows.Forms.RadioButton();
			this.rbWildCard = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pnTop.SuspendLayout();
			this.pnBottom.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDirectory
			// 
			this.txtDirectory.BackColor = System.Drawing.Color.Pink;
			this.txtDirectory.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDirectory.Location = new System.Drawing.Point(35, 10);
			this.txtDirectory.Name = "txtDirectory";
			this.txtDirectory.ReadOnly = true;
			this.txtDirectory.Size = new System.Drawing.Size(493, 12);
			this.txtDirectory.TabIndex = 1;
			this.txtDirectory.Text = "";
			// 
			// renameListView
			// 
			this.renameListView.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.renameListView.CheckBoxes = true;
			this.renameListView.DirPath = "";
			this.renameListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.renameListView.FullRowSelect = true;
			this.renameListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.renameListView.Location = new System.Drawing.Point(0, 30);
			this.renameListView.Name = "renameListView";
			this.renameListView.Pattern = "";
			this.renameListView.RenameMode = RenameMode.WildCard;
			this.renameListView.Replacement = "";
			this.renameListView.Size = new System.Drawing.Size(592, 186);
			this.renameListView.TabIndex = 0;
			this.renameListView.View = System.Windows.Forms.View.Details;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// contextWildCard
			// 
			this.contextWildCard.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnWildQuestion,
																							this.mnWildAsterisk});
			// 
			// mnWildQuestion
			// 
			this.mnWildQuestion.Icon = null;
			this.mnWildQuestion.Image = null;
			this.mnWildQuestion.Index = 0;
			this.mnWildQuestion.OwnerDraw = true;
			this.mnWildQuestion.ShortCutKey = "?";
			this.mnWildQuestion.Tag = null;
			this.mnWildQuestion.Text = "任意の一文字";
			this.mnWildQuestion.TopLevel = false;
			// 
			// mnWildAsterisk
			// 
			this.mnWildAsterisk.Icon = null;
			this.mnWildAsterisk.Image = null;
			this.mnWildAsterisk.Index = 1;
			this.mnWildAsterisk.OwnerDraw = true;
			this.mnWildAsterisk.ShortCutKey = "*";
			this.mnWildAsterisk.Tag = null;
			this.mnWildAsterisk.Text = "任意の複数文字";
			this.mnWildAsterisk.TopLevel = false;
			// 
			// contextReplace
			// 
			this.contextReplace.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnReplaceGroupNum,
																							this.mnReplaceGroupName});
			// 
			// mnReplaceGroupNum
			// 
			this.mnReplaceGroupNum.Icon = null;
			this.mnReplaceGroupNum.Image = null;
			this.mnReplaceGroupNum.Index = 0;
			this.mnReplaceGroupNum.OwnerDraw = true;
			this.mnReplaceGroupNum.ShortCutKey = "$n";
			this.mnReplaceGroupNum.Tag = null;
			this.mnReplaceGroupNum.Text = "グループ番号nに一致";
			this.mnReplaceGroupNum.TopLevel = false;
			// 
			// mnReplaceGroupName
			// 
			this.mnReplaceGroupName.Icon = null;
			this.mnReplaceGroupName.Image = null;
			this.mnReplaceGroupName.Index = 1;
			this.mnReplaceGroupName.OwnerDraw = true;
			this.mnReplaceGroupName.ShortCutKey = "${name}";
			this.mnReplaceGroupName.Tag = null;
			this.mnReplaceGroupName.Text = "グループ名nameに一致";
			this.mnReplaceGroupName.TopLevel = false;
			// 
			// btnfbDlg
			// 
			this.btnfbDlg.Angle = 0F;
			this.btnfbDlg.EnabledOverColor = true;
			this.btnfbDlg.EndColor = System.Drawing.Color.HotPink;
			this.btnfbDlg.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnfbDlg.ForeColor = System.Drawing.Color.Blue;
			this.btnfbDlg.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnfbDlg.Location = new System.Drawing.Point(536, 5);
			this.btnfbDlg.Name = "btnfbDlg";
			this.btnfbDlg.Size = new System.Drawing.Size(24, 20);
			this.btnfbDlg.StartColor = System.Drawing.Color.Pink;
			this.btnfbDlg.TabIndex = 2;
			this.btnfbDlg.Text = "...";
			this.btnfbDlg.Click += new System.EventHandler(this.btnfbDlg_Click);
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "フォルダを選択してください";
			this.fbDlg.ShowNewFolderButton = false;
			// 
			// pnTop
			// 
			this.pnTop.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.pictureBox1,
																				this.txtDirectory,
																				this.btnfbDlg});
			this.pnTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnTop.Location = new System.Drawing.Point(0, 0);
			this.pnTop.Name = "pnTop";
			this.pnTop.Size = new System.Drawing.Size(592, 30);
			this.pnTop.TabIndex = 24;
			// 
			// pnBottom
			// 
			this.pnBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.btnCancel,
																				   this.btnOk,
																				   this.btnPreview,
																				   this.cbReplace,
																				   this.cbSearch,
																				   this.btnReplaceHelp,
																				   this.btnSearchHelp,
																				   this.groupBox1,
																				   this.label2,
																				   this.label1,
																				   this.groupBox2});
			this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnBottom.Location = new System.Drawing.Point(0, 216);
			this.pnBottom.Name = "pnBottom";
			this.pnBottom.Size = new System.Drawing.Size(592, 160);
			this.pnBottom.TabIndex = 25;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.Location = new System.Drawing.Point(488, 133);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 23);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "閉じる(&X)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(376, 133);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 23);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "リネーム実行(&E)";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnPreview.Angle = 0F;
			this.btnPreview.EnabledOverColor = true;
			this.btnPreview.EndColor = System.Drawing.Color.HotPink;
			this.btnPreview.ForeColor = System.Drawing.Color.Blue;
			this.btnPreview.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnPreview.Location = new System.Drawing.Point(264, 133);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(96, 23);
			this.btnPreview.StartColor = System.Drawing.Color.Pink;
			this.btnPreview.TabIndex = 8;
			this.btnPreview.Text = "プレビュー(&V)";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// cbReplace
			// 
			this.cbReplace.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.Append | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.AutoSuggest)));
			this.cbReplace.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.cbReplace.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbReplace.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbReplace.EnabledAutoComplete = false;
			this.cbReplace.EnabledGradient = true;
			this.cbReplace.ForeColor = System.Drawing.Color.MediumBlue;
			this.cbReplace.Location = new System.Drawing.Point(80, 45);
			this.cbReplace.Name = "cbReplace";
			this.cbReplace.Size = new System.Drawing.Size(160, 20);
			this.cbReplace.TabIndex = 5;
			// 
			// cbSearch
			// 
			this.cbSearch.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.Append | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.AutoSuggest)));
			this.cbSearch.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.cbSearch.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbSearch.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbSearch.EnabledAutoComplete = false;
			this.cbSearch.EnabledGradient = true;
			this.cbSearch.ForeColor = System.Drawing.Color.Black;
			this.cbSearch.Location = new System.Drawing.Point(80, 13);
			this.cbSearch.Name = "cbSearch";
			this.cbSearch.Size = new System.Drawing.Size(160, 20);
			this.cbSearch.TabIndex = 3;
			// 
			// btnReplaceHelp
			// 
			this.btnReplaceHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnReplaceHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnReplaceHelp.Image")));
			this.btnReplaceHelp.Location = new System.Drawing.Point(248, 43);
			this.btnReplaceHelp.Name = "btnReplaceHelp";
			this.btnReplaceHelp.Size = new System.Drawing.Size(24, 24);
			this.btnReplaceHelp.TabIndex = 6;
			this.btnReplaceHelp.Click += new System.EventHandler(this.btnReplaceHelp_Click);
			// 
			// btnSearchHelp
			// 
			this.btnSearchHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSearchHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchHelp.Image")));
			this.btnSearchHelp.Location = new System.Drawing.Point(248, 11);
			this.btnSearchHelp.Name = "btnSearchHelp";
			this.btnSearchHelp.Size = new System.Drawing.Size(24, 24);
			this.btnSearchHelp.TabIndex = 4;
			this.btnSearchHelp.Click += new System.EventHandler(this.btnSearchHelp_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.rbUpper,
																					this.rbLower,
																					this.rbWide,
																					this.rbNarrow,
																					this.rbString,
																					this.rbRegex,
																					this.rbWildCard});
			this.groupBox1.ForeColor = System.Drawing.Color.Blue;
			this.groupBox1.Location = new System.Drawing.Point(288, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 104);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "リネームモード";
			// 
			// rbUpper
			// 
			this.rbUpper.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbUpper.ForeColor = System.Drawing.Color.Blue;
			this.rbUpper.Location = new System.Drawing.Point(120, 64);
			this.rbUpper.Name = "rbUpper";
			this.rbUpper.Size = new System.Drawing.Size(112, 24);
			this.rbUpper.TabIndex = 6;
			this.rbUpper.Text = "小文字→大文字";
			this.rbUpper.Click += new System.EventHandler(this.NoUseSearchBox);
			// 
			// rbLower
			// 
			this.rbLower.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbLower.ForeColor = System.Drawing.Color.Blue;
			this.rbLower.Location = new System.Drawing.Point(8, 64);
			this.rbLower.Name = "rbLower";
			this.rbLower.Size = new System.Drawing.Size(112, 24);
			this.rbLower.TabIndex = 5;
			this.rbLower.Text = "大文字→小文字";
			this.rbLower.Click += new System.EventHandler(this.NoUseSearchBox);
			// 
			// rbWide
			// 
			this.rbWide.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbWide.ForeColor = System.Drawing.Color.Blue;
			this.rbWide.Location = new System.Drawing.Point(120, 40);
			this.rbWide.Name = "rbWide";
			this.rbWide.Size = new System.Drawing.Size(88, 24);
			this.rbWide.TabIndex = 4;
			this.rbWide.Text = "半角→全角";
			this.rbWide.Click += new System.EventHandler(this.NoUseSearchBox);
			// 
			// rbNarrow
			// 
			this.rbNarrow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbNarrow.ForeColor = System.Drawing.Color.Blue;
			this.rbNarrow.Location = new System.Drawing.Point(8, 40);
			this.rbNarrow.Name = "rbNarrow";
			this.rbNarrow.Size = new System.Drawing.Size(88, 24);
			this.rbNarrow.TabIndex = 3;
			this.rbNarrow.Text = "全角→半角";
			this.rbNarrow.Click += new System.EventHandler(this.NoUseSearchBox);
			// 
			// rbString
			// 
			this.rbString.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbString.ForeColor = System.Drawing.Color.Blue;
			this.rbString.Location = new System.Drawing.Point(216, 16);
			this.rbString.Name = "rbString";
			this.rbString.Size = new System.Drawing.Size(64, 24);
			this.rbString.TabIndex = 2;
			this.rbString.Text = "文字列";
			this.rbString.Click += new System.EventHandler(this.UseSearchBox);
			// 
			// rbRegex
			// 
			this.rbRegex.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbRegex.ForeColor = System.Drawing.Color.Blue;
			this.rbRegex.Location = new System.Drawing.Point(120, 16);
			this.rbRegex.Name = "rbRegex";
			this.rbRegex.Size = new System.Drawing.Size(72, 24);
			this.rbRegex.TabIndex = 1;
			this.rbRegex.Text = "正規表現";
			this.rbRegex.Click += new System.EventHandler(this.UseSearchBox);
			// 
			// rbWildCard
			// 
			this.rbWildCard.Checked = true;
			this.rbWildCard.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbWildCard.ForeColor = System.Drawing.Color.Blue;
			this.rbWildCard.Location = new System.Drawing.Point(8, 16);
			this.rbWildCard.Name = "rbWildCard";
			this.rbWildCard.Size = new System.Drawing.Size(96, 24);
			this.rbWildCard.TabIndex = 0;
			this.rbWildCard.TabStop = true;
			this.rbWildCard.Text = "ワイルドカード";
			this.rbWildCard.Click += new System.EventHandler(this.UseSearchBox);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.Blue;
			this.label2.Location = new System.Drawing.Point(8, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 25;
			this.label2.Text = "置換文字列";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 23;
			this.label1.Text = "検索文字列";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Location = new System.Drawing.Point(1, 117);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 8);
			this.groupBox2.TabIndex = 28;
			this.groupBox2.TabStop = false;
			// 
			// BatchRenameForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(592, 373);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.renameListView,
																		  this.pnBottom,
																		  this.pnTop});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "BatchRenameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "一括リネーム";
			this.Load += new System.EventHandler(this.BatchRenameForm_Load);
			this.pnTop.ResumeLayout(false);
			this.pnBottom.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// Runs once when the form is first shown. It fills the list from the directory, hooks
		/// every item of the three help menus, and copies the saved history into the combo boxes in
		/// stored order.
		/// </summary>
		private void BatchRenameForm_Load(object sender, System.EventArgs e) {
			// The list reads DirPath during RefreshView, so it is set first.
			this.renameListView.DirPath = this.txtDirectory.Text;
			this.renameListView.RefreshView();

			// コンテキストのイベントを登録していく
			foreach(LanlalorImageMenuItem item in this.contextWildCard.MenuItems) {
				item.Click += new EventHandler(InsertSearch);
			}
			foreach(LanlalorImageMenuItem item in this.contextRegex.MenuItems) {
				item.Click += new EventHandler(InsertSearch);
			}
			foreach(LanlalorImageMenuItem item in this.contextReplace.MenuItems) {
				item.Click += new EventHandler(InsertReplace);
			}
			
			// 検索した文字列を設定
			if(this._controller.Setting.RenameSearchList.Count > 0) {
				foreach(string str in this._controller.Setting.RenameSearchList) {
					this.cbSearch.Items.Add(str);
				}
			}
			// 置換した文字列を設定
			if(this._controller.Setting.RenameReplaceList.Count > 0) {
				foreach(string str in this._controller.Setting.RenameReplaceList) {
					this.cbReplace.Items.Add(str);
				}
			}
		}

		/// <summary>
		/// The dialog opens at the current directory. Any result other than Cancel is taken as a
		/// new directory.
		/// </summary>
		private void btnfbDlg_Click(object sender, System.EventArgs e) {
			this.fbDlg.SelectedPath = this.txtDirectory.Text;
			if(this.fbDlg.ShowDialog() != DialogResult.Cancel) {
				this.txtDirectory.Text = this.fbDlg.SelectedPath;
				// Old rows are cleared before the list is loaded from the new directory.
				this.renameListView.Items.Clear();
				this.renameListView.DirPath = this.txtDirectory.Text;
				this.renameListView.RefreshView();
			}
		}

		/// <summary>
		/// Pushes the current mode and both texts into the list view before refreshing, so the
		/// preview uses exactly what is on screen. GetRenameMode throws if no radio button is
		/// checked.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e) {
			this.renameListView.RenameMode = GetRenameMode();
			this.renameListView.Pattern = this.cbSearch.Text;
			this.renameListView.Replacement = this.cbReplace.Text;
			this.renameListView.RefreshView();
		}

		/// <summary>
		/// リネーム実行
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e) {
			// The cursor is reset on both exits: the early return after validation and the finally
			// block.
			this.Cursor = Cursors.WaitCursor;
			
			// 元々チェックされているオブジェクトをIndex単位でリスト化する
			ArrayList checkedIndexList = new ArrayList();
			// The checked indices are captured before the preview rebuild so the checks can be
			// restored by position afterwards. Matching is by index, so row i after the rebuild is
			// treated like row i before it.
			foreach(int index in renameListView.CheckedIndices) {
				checkedIndexList.Add(index);
			}

			// 強制的に一覧を作り直す
			this.btnPreview.PerformClick();

			// 事前にリストアップしたチェック済みアイテム以外は、チェックをOFFにする
			foreach(ListViewItem item in renameListView.Items) {
				if(!checkedIndexList.Contains(item.Index)) {
					item.Checked = false;
				}
			}
			// Validation covers every checked row before anything is renamed. One conflict cancels
			// the whole batch with nothing changed.
			if(!ValidateExists()) {
				this.Cursor = Cursors.Default;
				MsgBoxManager.ShowWarning(Application.ProductName, "すでに存在するファイル・フォルダが含まれています。");
				return;
			}
			
			ArrayList renameItemList = new ArrayList();
			try {
				foreach(ListViewItem item in renameListView.CheckedItems) {
					// An empty new name means this row has no rename result, so it is skipped
					// rather than renamed to the directory itself.
					if(item.SubItems[1].Text == string.Empty) continue;
				
					// Paths are built from the directory box and the list texts, so the box must
					// still hold the directory the list was built from.
					string originalPath = System.IO.Path.Combine(this.txtDirectory.Text, item.Text);
					string renamePath = System.IO.Path.Combine(this.txtDirectory.Text, item.SubItems[1].Text);
				
					// If this throws, the catch block shows the exception message together with
					// the renames already finished.
					this._controller.Rename(originalPath, renamePath);
					// The log is filled only after each successful Rename, so on an exception it
					// lists exactly the renames already done.
					renameItemList.Add(originalPath + "→" + renamePath);
				
					// Only a renamed row is removed. A row whose rename threw stays in the list.
					item.Remove();
					// Pauses briefly between renames.
					DateTimeUtility.WaitTime(15);
				} // foreach(ListViewItem item in renameListView.CheckedItems) {
				
				// 検索欄に文字があるならば、設定の保存リストに追加する
				string searchment = this.cbSearch.Text;
				// A repeated term is moved to the top instead of duplicated, so the list stays
				// ordered by most recent use.
				if(searchment != string.Empty) {
					if(this.cbSearch.Items.Contains(searchment)) {
						this.cbSearch.Items.Remove(searchment);
					}
					this.cbSearch.Items.Insert(0, searchment);
				}
				// 最大50アイテム保存する
				if(this.cbSearch.Items.Count > 50) {
					this.cbSearch.Items.RemoveAt(this.cbSearch.Items.Count - 1);
				}
			
				// 置換欄に文字があるならば、設定の保存リストに追加する
				string replacement = this.cbReplace.Text;
				if(replacement != string.Empty) {
					if(this.cbReplace.Items.Contains(replacement)) {
						this.cbReplace.Items.Remove(replacement);
					}
					this.cbReplace.Items.Insert(0, replacement);
				}
				// 最大50アイテム保存する
				if(this.cbReplace.Items.Count > 50) {
					this.cbReplace.Items.RemoveAt(this.cbReplace.Items.Count - 1);
				}
				
				// BuildMessage trims long logs, so this dialog lists at most ten renames.
				MsgBoxManager.ShowInformation(Application.ProductName, "下記の通りリネームを行いました。\n\n" + BuildMessage(renameItemList));
			} catch(Exception ex) {
				MsgBoxManager.ShowError(Application.ProductName, "リネーム中にエラーが発生しました。\r\n\r\n" + ex.Message + "\r\n\n下記のリネームは正常に実行されました。\n\n" + BuildMessage(renameItemList));
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Each combo item missing from the settings list is appended at the end. Entries already
		/// in settings keep their place. Entries dropped from a combo box by the cap are not
		/// removed from settings.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) {
			// 閉じる前に、現在の検索欄アイテムを保存する
			if(this.cbSearch.Items.Count > 0) {
				foreach(string text in this.cbSearch.Items) {
					if(!this._controller.Setting.RenameSearchList.Contains(text)) {
						this._controller.Setting.RenameSearchList.Add(text);
					}
				}
			}
			// 現在の置換文字列アイテムを保存する
			if(this.cbReplace.Items.Count > 0) {
				foreach(string text in this.cbReplace.Items) {
					if(!this._controller.Setting.RenameReplaceList.Contains(text)) {
						this._controller.Setting.RenameReplaceList.Add(text);
					}
				}
			}
			this.Close();
		}

		/// <summary>
		/// The menu depends on the mode and opens at the button's right edge. In String mode, or
		/// when a conversion mode is on, nothing is shown.
		/// </summary>
		private void btnSearchHelp_Click(object sender, System.EventArgs e) {
			if(rbRegex.Checked) {
				// The menu is attached only while shown and detached afterwards, so right-clicking
				// the button opens nothing.
				this.btnSearchHelp.ContextMenu = this.contextRegex;
				this.contextRegex.Show(this.btnSearchHelp, new Point(this.btnSearchHelp.Width, 0));
				this.btnSearchHelp.ContextMenu = null;
			} else if(rbWildCard.Checked) {
				this.btnSearchHelp.ContextMenu = this.contextWildCard;
				this.contextWildCard.Show(this.btnSearchHelp, new Point(this.btnSearchHelp.Width, 0));
				this.btnSearchHelp.ContextMenu = null;
			}
		}

		private void btnReplaceHelp_Click(object sender, System.EventArgs e) {
			// String mode has no group references to insert, so no replace help is offered.
			if(this.rbString.Checked) return;
			this.btnReplaceHelp.ContextMenu = this.contextReplace;
			this.contextReplace.Show(this.btnReplaceHelp, new Point(this.btnReplaceHelp.Width, 0));
			this.btnReplaceHelp.ContextMenu = null;
		}

		/// <summary> 検索ボックスを使用できるモードにします </summary> 
		private void UseSearchBox(object sender, System.EventArgs e) {
			// This handler is wired only to the three search-mode radio buttons. It acts only when
			// the sender ends up checked and enables both boxes and both help buttons again.
			if(((RadioButton)sender).Checked) {
				this.cbSearch.Enabled = true;
				this.cbReplace.Enabled = true;
				this.btnSearchHelp.Enabled = true;
				this.btnReplaceHelp.Enabled = true;
			}
		}
		/// <summary> 検索ボックスを使用できないモードにします </summary> 
		private void NoUseSearchBox(object sender, System.EventArgs e) {
			if(((RadioButton)sender).Checked) {
				this.cbSearch.Enabled = false;
				this.cbReplace.Enabled = false;
				this.btnSearchHelp.Enabled = false;
				this.btnReplaceHelp.Enabled = false;
				
				// Conversion modes need no search terms, so the list is refreshed as soon as one
				// is picked. Search modes wait for Preview.
				renameListView.RefreshView();
			}
		}

		/// <summary>
		/// 検索テキストボックスにショートカットキーを挿入
		/// </summary>
		private void InsertSearch(object sender, System.EventArgs e) {
			// Load hooks this only to LanlalorImageMenuItem items, so the cast holds for those
			// menus.
			string shortCutKey = ((LanlalorImageMenuItem)sender).ShortCutKey;

			// This replaces any selected text with the token, or inserts it at the caret.
			this.cbSearch.SelectedText = shortCutKey;
			// The caret goes to one before the end of the whole text, not after the inserted
			// token.
			this.cbSearch.SelectionStart = this.cbSearch.Text.Length - 1;
			this.cbSearch.SelectionLength = 0;
			this.cbSearch.Focus();
		}
		/// <summary>
		/// Works like InsertSearch but on the replace box. For example, inserting "$n" into an
		/// empty box gives "$n" with the caret at 1, between "$" and "n", ready for the group
		/// number to be typed.
		/// </summary>
		private void InsertReplace(object sender, System.EventArgs e) {
			string shortCutKey = ((LanlalorImageMenuItem)sender).ShortCutKey;

			this.cbReplace.SelectedText = shortCutKey;
			this.cbReplace.SelectionStart = this.cbReplace.Text.Length - 1;
			this.cbReplace.SelectionLength = 0;
			this.cbReplace.Focus();
		}

		/// <summary>
		/// ラジオボタン群を見て、リネーム方法を取得します
		/// </summary>
		private RenameMode GetRenameMode() {
			// Each of the seven radio buttons maps to one RenameMode. They share one group box, so
			// at most one is checked.
			if(this.rbWildCard.Checked) return RenameMode.WildCard;
			if(this.rbRegex.Checked) return RenameMode.RegExpression;
			if(this.rbString.Checked) return RenameMode.String;
			if(this.rbNarrow.Checked) return RenameMode.ToNarrow;
			if(this.rbWide.Checked) return RenameMode.ToWide;
			if(this.rbLower.Checked) return RenameMode.ToLower;
			if(this.rbUpper.Checked) return RenameMode.ToUpper;
			// One of the seven radio buttons is always expected to be checked. If none is, this
			// throws.
			throw new ArgumentException();
		}
		#endregion

		#region ユーティリティ
		/// <summary>
		/// Returns false at the first checked row whose new name already exists in the directory as
		/// the kind recorded in Tag, either a directory or a file. Old and new names that match
		/// ignoring case are allowed, so a case-only rename such as a.txt to A.TXT passes even when
		/// the existence check finds the file itself.
		/// </summary>
		private bool ValidateExists() {
			foreach(ListViewItem item in this.renameListView.CheckedItems) {
				// Tag must hold a bool for every row, or the cast throws.
				bool isDir = (bool)item.Tag;
				if(isDir) {
					if(LanlalorDirectory.ExistsDir(System.IO.Path.Combine(this.txtDirectory.Text, item.SubItems[1].Text))) {
						// 名前が変わっていないなら、OKとする（大文字小文字のみ変えた場合なども考慮して）
						if(string.Compare(item.SubItems[0].Text, item.SubItems[1].Text, true) == 0) continue;
						return false;
					}
				} else {
					if(LanlalorDirectory.ExistsFile(System.IO.Path.Combine(this.txtDirectory.Text, item.SubItems[1].Text))) {
						// 名前が変わっていないなら、OKとする（大文字小文字のみ変えた場合なども考慮して）
						if(string.Compare(item.SubItems[0].Text, item.SubItems[1].Text, true) == 0) continue;
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Turns the rename log into message text. Ten or fewer entries are joined with "\n" and no
		/// trailing newline, and an empty log gives an empty string.
		/// </summary>
		private string BuildMessage(ArrayList list) {
			string message = string.Empty;
			// With more than 10 entries only the first 10 are listed plus the total. For 25
			// renames that is 10 lines, then "...全25アイテム".
			if(list.Count > 10) {
				int index = 0;
				foreach(string str in list) {
					message += str + "\n";
					++index;
					if(index >= 10) break;
				}
				message = message + "\n...全" + list.Count + "アイテム";
			} else {
				// The typed ToArray requires every entry to be a string, as the "old→new" lines
				// added in btnOk_Click are.
				message = string.Join("\n", (string[])list.ToArray(typeof(string)));
			}
			return message;
		}

		#endregion
		
	} // public class BatchRenameForm : Form {
} // namespace LANLALOR.ValviDor {
