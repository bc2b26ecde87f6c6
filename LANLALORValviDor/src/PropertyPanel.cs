/*
 * Shows the location, name, three timestamps and the read-only and hidden flags of one file or
 * folder, or of a multi-selection, in a tab panel, and writes the user's edits back to disk.
 * SetPropertyWindow or SetPropertyWindowMulti fills the controls and stores the single item or the
 * list in Tag. The change button's handler reads Tag to choose its path: a rename through
 * MainViewHelper, a metadata copy plus a rename through the controller, or a metadata copy on
 * every listed item. The name-help menu edits the selected text of the name box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.WCL;
using LANLALOR.Utility;


namespace LANLALOR.ValviDor
{
	public class PropertyPanel : TabPanel
	{
		private Button btnNameHelp;
		/// <summary>
		/// Read-only multiline box that SetPropertyWindow fills with the item's parent directory;
		/// it is cleared and disabled for a multi-selection.
		/// </summary>
		public TextBox txtLoaction;
		private Label label9;
		/// <summary>
		/// Clicking it runs the apply handler; pressing Enter in the name box clicks it too.
		/// </summary>
		public LanlalorButton btnFilePropertyModify;
		private GroupBox gpFileAttributes;
		private CheckBox chkAttHide;
		private CheckBox chkAttReadOnly;
		private DateTimePicker dtpAccessTime;
		private Label label4;
		private DateTimePicker dtpWriteTime;
		private Label label3;
		private DateTimePicker dtpCreateTime;
		private Label label2;
		private Label label1;
		/// <summary>
		/// Holds the name to apply; the handler compares it with the item's current file name to
		/// decide whether a rename is needed.
		/// </summary>
		public TextBox txtFileName;
		private ContextMenu contextNameHelp;
		private LanlalorImageMenuItem mnNameHelpDate;
		private LanlalorImageMenuItem mnNameHelpTime;
		private LanlalorImageMenuItem menuItem16;
		private LanlalorImageMenuItem mnNameHelpToUpper;
		private LanlalorImageMenuItem mnNameHelpToLower;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PropertyPanel()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Write-only switch for every editing control at once. Turning it on does not restore
		/// text, so callers refill the fields afterwards.
		/// </summary>
		public bool EnabledPropertyWindow
		{
			set
			{
				if(!value)
				{
					// Disabling clears the text so no stale name or location stays on screen.
					this.txtLoaction.Clear();
					this.txtFileName.Clear();
				}
				this.txtLoaction.Enabled = value;
				this.txtFileName.Enabled = value;
				this.btnNameHelp.Enabled = value;
				this.dtpAccessTime.Enabled = value;
				this.dtpCreateTime.Enabled = value;
				this.dtpWriteTime.Enabled = value;
				this.gpFileAttributes.Enabled = value;
				this.btnFilePropertyModify.Enabled = value;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-owned components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyPanel));
			this.btnNameHelp = new System.Windows.Forms.Button();
			this.txtLoaction = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.btnFilePropertyModify = new LANLALOR.WCL.LanlalorButton();
			this.gpFileAttributes = new System.Windows.Forms.GroupBox();
			this.chkAttHide = new System.Windows.Forms.CheckBox();
			this.chkAttReadOnly = new System.Windows.Forms.CheckBox();
			this.dtpAccessTime = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.dtpWriteTime = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.dtpCreateTime = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.contextNameHelp = new System.Windows.Forms.ContextMenu();
			this.mnNameHelpDate = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNameHelpTime = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem16 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNameHelpToUpper = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNameHelpToLower = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.panel.SuspendLayout();
			this.gpFileAttributes.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.btnNameHelp);
			this.panel.Controls.Add(this.txtLoaction);
			this.panel.Controls.Add(this.label9);
			this.panel.Controls.Add(this.btnFilePropertyModify);
			this.panel.Controls.Add(this.gpFileAttributes);
			this.panel.Controls.Add(this.dtpAccessTime);
			this.panel.Controls.Add(this.label4);
			this.panel.Controls.Add(this.dtpWriteTime);
			this.panel.Controls.Add(this.label3);
			this.panel.Controls.Add(this.dtpCreateTime);
			this.panel.Controls.Add(this.label2);
			this.panel.Controls.Add(this.label1);
			this.panel.Controls.Add(this.txtFileName);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(751, 487);
			// 
			// btnNameHelp
			// 
			this.btnNameHelp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnNameHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnNameHelp.Image")));
			this.btnNameHelp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnNameHelp.Location = new System.Drawing.Point(723, 60);
			this.btnNameHelp.Name = "btnNameHelp";
			this.btnNameHelp.Size = new System.Drawing.Size(24, 20);
			this.btnNameHelp.TabIndex = 14;
			this.btnNameHelp.Click += new System.EventHandler(this.btnNameHelp_Click);
			// 
			// txtLoaction
			// 
			this.txtLoaction.AllowDrop = true;
			this.txtLoaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtLoaction.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(203)));
			this.txtLoaction.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtLoaction.HideSelection = false;
			this.txtLoaction.Location = new System.Drawing.Point(36, 4);
			this.txtLoaction.Multiline = true;
			this.txtLoaction.Name = "txtLoaction";
			this.txtLoaction.ReadOnly = true;
			this.txtLoaction.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLoaction.Size = new System.Drawing.Size(711, 48);
			this.txtLoaction.TabIndex = 10;
			this.txtLoaction.Text = "";
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label9.Location = new System.Drawing.Point(4, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 16);
			this.label9.TabIndex = 22;
			this.label9.Text = "場所";
			// 
			// btnFilePropertyModify
			// 
			this.btnFilePropertyModify.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnFilePropertyModify.Angle = 0F;
			this.btnFilePropertyModify.EnabledOverColor = true;
			this.btnFilePropertyModify.EndColor = System.Drawing.Color.HotPink;
			this.btnFilePropertyModify.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnFilePropertyModify.ForeColor = System.Drawing.Color.Blue;
			this.btnFilePropertyModify.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnFilePropertyModify.Location = new System.Drawing.Point(659, 212);
			this.btnFilePropertyModify.Name = "btnFilePropertyModify";
			this.btnFilePropertyModify.Size = new System.Drawing.Size(88, 24);
			this.btnFilePropertyModify.StartColor = System.Drawing.Color.Pink;
			this.btnFilePropertyModify.TabIndex = 21;
			this.btnFilePropertyModify.Text = "変更(&A)";
			this.btnFilePropertyModify.Click += new System.EventHandler(this.btnFilePropertyModify_Click);
			// 
			// gpFileAttributes
			// 
			this.gpFileAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gpFileAttributes.BackColor = System.Drawing.Color.Transparent;
			this.gpFileAttributes.Controls.Add(this.chkAttHide);
			this.gpFileAttributes.Controls.Add(this.chkAttReadOnly);
			this.gpFileAttributes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gpFileAttributes.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpFileAttributes.Location = new System.Drawing.Point(8, 156);
			this.gpFileAttributes.Name = "gpFileAttributes";
			this.gpFileAttributes.Size = new System.Drawing.Size(739, 45);
			this.gpFileAttributes.TabIndex = 19;
			this.gpFileAttributes.TabStop = false;
			this.gpFileAttributes.Text = "属性";
			// 
			// chkAttHide
			// 
			this.chkAttHide.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAttHide.Location = new System.Drawing.Point(120, 16);
			this.chkAttHide.Name = "chkAttHide";
			this.chkAttHide.Size = new System.Drawing.Size(88, 24);
			this.chkAttHide.TabIndex = 1;
			this.chkAttHide.Text = "隠しファイル";
			// 
			// chkAttReadOnly
			// 
			this.chkAttReadOnly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAttReadOnly.Location = new System.Drawing.Point(8, 16);
			this.chkAttReadOnly.Name = "chkAttReadOnly";
			this.chkAttReadOnly.Size = new System.Drawing.Size(96, 24);
			this.chkAttReadOnly.TabIndex = 0;
			this.chkAttReadOnly.Text = "読み取り専用";
			// 
			// dtpAccessTime
			// 
			this.dtpAccessTime.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dtpAccessTime.CalendarForeColor = System.Drawing.Color.Blue;
			this.dtpAccessTime.CalendarMonthBackground = System.Drawing.Color.Pink;
			this.dtpAccessTime.CalendarTitleBackColor = System.Drawing.Color.DeepPink;
			this.dtpAccessTime.CalendarTitleForeColor = System.Drawing.Color.White;
			this.dtpAccessTime.CalendarTrailingForeColor = System.Drawing.Color.DarkGray;
			this.dtpAccessTime.CustomFormat = "yyyy/M/d H:mm:ss";
			this.dtpAccessTime.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dtpAccessTime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.dtpAccessTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpAccessTime.Location = new System.Drawing.Point(76, 132);
			this.dtpAccessTime.Name = "dtpAccessTime";
			this.dtpAccessTime.Size = new System.Drawing.Size(671, 19);
			this.dtpAccessTime.TabIndex = 18;
			this.dtpAccessTime.Value = new System.DateTime(2005, 4, 18, 0, 0, 0, 0);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label4.Location = new System.Drawing.Point(4, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 20;
			this.label4.Text = "アクセス日時";
			// 
			// dtpWriteTime
			// 
			this.dtpWriteTime.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dtpWriteTime.CalendarForeColor = System.Drawing.Color.Blue;
			this.dtpWriteTime.CalendarMonthBackground = System.Drawing.Color.Pink;
			this.dtpWriteTime.CalendarTitleBackColor = System.Drawing.Color.DeepPink;
			this.dtpWriteTime.CalendarTitleForeColor = System.Drawing.Color.White;
			this.dtpWriteTime.CalendarTrailingForeColor = System.Drawing.Color.DarkGray;
			this.dtpWriteTime.CustomFormat = "yyyy/M/d H:mm:ss";
			this.dtpWriteTime.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dtpWriteTime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.dtpWriteTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpWriteTime.Location = new System.Drawing.Point(76, 108);
			this.dtpWriteTime.Name = "dtpWriteTime";
			this.dtpWriteTime.Size = new System.Drawing.Size(671, 19);
			this.dtpWriteTime.TabIndex = 17;
			this.dtpWriteTime.Value = new System.DateTime(2005, 4, 18, 0, 0, 0, 0);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label3.Location = new System.Drawing.Point(4, 113);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "更新日時";
			// 
			// dtpCreateTime
			// 
			this.dtpCreateTime.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dtpCreateTime.CalendarForeColor = System.Drawing.Color.Blue;
			this.dtpCreateTime.CalendarMonthBackground = System.Drawing.Color.Pink;
			this.dtpCreateTime.CalendarTitleBackColor = System.Drawing.Color.DeepPink;
			this.dtpCreateTime.CalendarTitleForeColor = System.Drawing.Color.White;
			this.dtpCreateTime.CalendarTrailingForeColor = System.Drawing.Color.DarkGray;
			this.dtpCreateTime.CustomFormat = "yyyy/M/d H:mm:ss";
			this.dtpCreateTime.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dtpCreateTime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.dtpCreateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpCreateTime.Location = new System.Drawing.Point(76, 84);
			this.dtpCreateTime.Name = "dtpCreateTime";
			this.dtpCreateTime.Size = new System.Drawing.Size(671, 19);
			this.dtpCreateTime.TabIndex = 15;
			this.dtpCreateTime.Value = new System.DateTime(2005, 4, 18, 0, 0, 0, 0);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label2.Location = new System.Drawing.Point(4, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "作成日時";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(4, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 11;
			this.label1.Text = "名前";
			// 
			// txtFileName
			// 
			this.txtFileName.AllowDrop = true;
			this.txtFileName.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtFileName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(203)));
			this.txtFileName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtFileName.HideSelection = false;
			this.txtFileName.Location = new System.Drawing.Point(36, 60);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(687, 19);
			this.txtFileName.TabIndex = 12;
			this.txtFileName.Text = "";
			this.txtFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFileName_KeyDown);
			this.txtFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFileName_KeyPress);
			// 
			// contextNameHelp
			// 
			this.contextNameHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnNameHelpDate,
																							this.mnNameHelpTime,
																							this.menuItem16,
																							this.mnNameHelpToUpper,
																							this.mnNameHelpToLower});
			// 
			// mnNameHelpDate
			// 
			this.mnNameHelpDate.Icon = null;
			this.mnNameHelpDate.Image = null;
			this.mnNameHelpDate.Index = 0;
			this.mnNameHelpDate.OwnerDraw = true;
			this.mnNameHelpDate.ShortCutKey = "";
			this.mnNameHelpDate.Tag = null;
			this.mnNameHelpDate.Text = "日付を挿入(&D)";
			this.mnNameHelpDate.TopLevel = false;
			this.mnNameHelpDate.Click += new System.EventHandler(this.mnNameHelpDate_Click);
			// 
			// mnNameHelpTime
			// 
			this.mnNameHelpTime.Icon = null;
			this.mnNameHelpTime.Image = null;
			this.mnNameHelpTime.Index = 1;
			this.mnNameHelpTime.OwnerDraw = true;
			this.mnNameHelpTime.ShortCutKey = "";
			this.mnNameHelpTime.Tag = null;
			this.mnNameHelpTime.Text = "時刻を挿入(&T)";
			this.mnNameHelpTime.TopLevel = false;
			this.mnNameHelpTime.Click += new System.EventHandler(this.mnNameHelpTime_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Icon = null;
			this.menuItem16.Image = null;
			this.menuItem16.Index = 2;
			this.menuItem16.OwnerDraw = true;
			this.menuItem16.ShortCutKey = "";
			this.menuItem16.Tag = null;
			this.menuItem16.Text = "-";
			this.menuItem16.TopLevel = false;
			// 
			// mnNameHelpToUpper
			// 
			this.mnNameHelpToUpper.Icon = null;
			this.mnNameHelpToUpper.Image = null;
			this.mnNameHelpToUpper.Index = 3;
			this.mnNameHelpToUpper.OwnerDraw = true;
			this.mnNameHelpToUpper.ShortCutKey = "";
			this.mnNameHelpToUpper.Tag = null;
			this.mnNameHelpToUpper.Text = "選択部分を大文字に変換(&U)";
			this.mnNameHelpToUpper.TopLevel = false;
			this.mnNameHelpToUpper.Click += new System.EventHandler(this.mnNameHelpToUpper_Click);
			// 
			// mnNameHelpToLower
			// 
			this.mnNameHelpToLower.Icon = null;
			this.mnNameHelpToLower.Image = null;
			this.mnNameHelpToLower.Index = 4;
			this.mnNameHelpToLower.OwnerDraw = true;
			this.mnNameHelpToLower.ShortCutKey = "";
			this.mnNameHelpToLower.Tag = null;
			this.mnNameHelpToLower.Text = "選択部分を小文字に変換(&L)";
			this.mnNameHelpToLower.TopLevel = false;
			this.mnNameHelpToLower.Click += new System.EventHandler(this.mnNameHelpToLower_Click);
			// 
			// PropertyPanel
			// 
			this.Name = "PropertyPanel";
			this.Size = new System.Drawing.Size(751, 487);
			this.panel.ResumeLayout(false);
			this.gpFileAttributes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gives the related tab page its caption and an image-list index.
		/// </summary>
		public override void BindTabInfo()
		{
			this.RelatedTabPage.Text = "プロパティ";
			this.RelatedTabPage.ImageIndex = 3;
		}

		/// <summary>
		/// The base activation runs first, then the name box takes focus so the user can type a new
		/// name at once.
		/// </summary>
		public override void ActivateTabPage()
		{
			base.ActivateTabPage ();

			// ファイル名項目にフォーカスを移動しておく
			this.txtFileName.Select();

			// 拡張子を除いてファイル名部分を選択状態にする
			if(this.Tag!=null)
			{
				this.txtFileName.SelectionStart = 0;
				// Only the stem is selected for a file, so typing keeps the extension: with
				// "report.txt", six characters are selected. For a disk the whole text is
				// selected.
				if(this.Tag is CShItem && !((CShItem)this.Tag).IsDisk)
					this.txtFileName.SelectionLength = Path.GetFileNameWithoutExtension(this.txtFileName.Text).Length;
				else
					this.txtFileName.SelectionLength = this.txtFileName.Text.Length;
			}
		}

		/// <summary>
		/// テキストボックスキーダウン処理
		/// </summary>
		private void txtFileName_KeyDown(object sender, KeyEventArgs e)
		{
			// エンターキーが押された場合実行ボタンを実行する
			if(e.KeyCode==Keys.Enter)
				this.btnFilePropertyModify.PerformClick();
		}

		/// <summary>
		/// テキストボックスキープレス後処理
		/// </summary>
		private void txtFileName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// ビープ音を回避する
			if(e.KeyChar=='\r')
				e.Handled = true;
		}

		/// <summary>
		/// プロパティパネル変更ボタンクリック処理
		/// (カレントのボタンが押下された特に処理を行う)
		/// </summary>
		private void btnFilePropertyModify_Click(object sender, EventArgs e)
		{
			// With no Tag, meaning nothing has been loaded, the click does nothing and the cursor
			// is left alone.
			if(this.Tag!=null)
			{
				// The wait cursor covers the disk work and is reset to the default after the
				// branches below.
				this.Cursor = Cursors.WaitCursor;

				// type stays null when Tag holds a list, which sends control to the multi-select
				// branch.
				CShItem type = null;
				if( this.Tag is CShItem) type = (CShItem)this.Tag;

				if( type != null )
				{
					//
					// 選択アイテムパスと現在のファイルリストビュー
					// に表示されているフォルダパスが同じ場合は
					// 表示データを同期して更新する。
					//
					//---------
					// CASE A
					//---------
					ListViewForm activeForm = (ListViewForm)this.MainForm.ActiveMdiChild;
					// Case A applies when the selected item's path equals the folder the active
					// list shows. The rename then goes through the helper so the list icon and
					// name stay in step. Case B below handles every other path.
					if( activeForm != null &&
						FormatUtility.IsSameString( activeForm.listView.SelectDirPath , type.Path ) )
					{
						// In this case only the rename runs; the attribute and time controls are
						// not written. Errors are shown in a message box and the name box keeps
						// what was typed.
						try
						{
							// 自身のファイル内容を更新して、
							// ListView側のアイコンと名前を更新
							// する
							string newPath = MainViewHelper.RenameActiveForm(type.Path , this.txtFileName.Text , this.MainForm.TreeView.InnerTreeView.SelectedNode );

							// Only the name part of the returned path is compared with the box,
							// because the box never holds a folder.
							string newName = Path.GetFileName( newPath );
							// The rename can settle on a name other than the one requested, so the
							// box shows what was actually used.
							bool wasNameChanged = newName != this.txtFileName.Text;
							if( wasNameChanged )
							{
								this.txtFileName.Text = newName;
							}
						}
						catch( Exception ex )
						{
							MsgBoxManager.ShowError( System.Windows.Forms.Application.ProductName , ex.Message );
						}
					}
					else
					{
						//
						// CASE B
						// プロパティ変更対象が現在のリストビューの
						// フォルダ以外の場合。
						//

						//---------
						// CASE B-1
						//---------
						// ファイル属性変更
						try
						{
							// Attributes and times are written first, while the item is still at
							// its old path.
							CopyMetaData( type );

							// When this equals the box text, no rename happens and only the
							// metadata above is applied.
							string fileName = Path.GetFileName( type.Path );
							//---------
							// CASE B-2
							//---------
							// 名前に変更があった場合のみ変名処理
							if( fileName != this.txtFileName.Text )
							{
								// The target folder is the active list's folder when a list form
								// is open, otherwise the item's parent. Either way it passes
								// through GetCreateFolderPath first.
								string newDirPath = this._controller.GetCreateFolderPath( activeForm != null ? activeForm.listView.SelectDirPath : FileUtility.GetParentDir( type.Path ) );
								string oldFilePath = type.Path;
								string newFilePath = Path.Combine( newDirPath , this.txtFileName.Text );

								// 実ファイル名を変名 
								newFilePath = this._controller.Rename( oldFilePath , newFilePath );
								// The controller returns the path it really used, which can differ
								// from the one requested.
								string changedFilePath = Path.GetFileName( newFilePath );

								// 名前部分が要求したものと違っていたら更新
								if( changedFilePath != this.txtFileName.Text )
								{
									this.txtFileName.Text = changedFilePath;
								}

								// 変名後のアイテムを保持
								type = new CShItem( newFilePath );
								// Tag is replaced so the next click works on the renamed path
								// instead of the old one.
								this.Tag = type;

								// 選択項目を表示範囲に入れる
								if( activeForm != null && activeForm.listView.SelectedItems.Count == 1 )
								{
									// The list is scrolled only when exactly one row is selected,
									// since that row is the renamed item.
									activeForm.listView.SelectedItems[0].EnsureVisible();
								}
							}
						}
						catch( Exception ex )
						{
							MsgBoxManager.ShowError( System.Windows.Forms.Application.ProductName , ex.Message );
						}
					}
				}
				else
				{
					#region Multi select action
					// With no single item, the Tag is expected to hold the list from
					// SetPropertyWindowMulti. Every element must be a CShItem, or the foreach cast
					// throws.
					IList itemList = this.Tag as IList;
					// A Tag that is neither a CShItem nor an IList ends the handler here, before
					// the cursor is reset.
					if( itemList == null ) return;

					// 複数の項目が現在選択されている場合
					try
					{
						// ファイル属性変更
						foreach( CShItem item in itemList)
						{
							// Every item gets the same flags and times from the panel. The first
							// exception stops the loop, so later items are left unchanged.
							CopyMetaData( item );
						}
					}
					catch( Exception ex )
					{
						MsgBoxManager.ShowError( System.Windows.Forms.Application.ProductName , ex.Message );
					}
					#endregion
				}

				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// フォルダ、ファイルのメタデータ(属性、更新日時)を書き込む
		/// </summary>
		private void CopyMetaData(CShItem item )
		{
			// Any failure is rethrown, so the calling click handler shows it in a message box.
			try
			{
				// 属性
				System.IO.FileAttributes fileAttributes = (System.IO.FileAttributes)0;
				// The mask starts at zero and only ReadOnly and Hidden can be added, so every
				// other attribute the item had is dropped when this is written.
				fileAttributes |= chkAttReadOnly.Checked ? System.IO.FileAttributes.ReadOnly : 0;
				fileAttributes |= chkAttHide.Checked ? System.IO.FileAttributes.Hidden : 0;

				// The extended-path form is used for SetFileAttributes, while SetFileTimes
				// receives the plain path.
				string fullPath = LanlalorFile.GetExtendPath( item.Path );
				// ToFileTime treats the picker value as local time and turns it into a UTC
				// FILETIME count, the same unit SetFileTimes compares and writes.
				long creationTime = this.dtpCreateTime.Value.ToFileTime();
				long lastWriteTime = this.dtpWriteTime.Value.ToFileTime();
				long lastAccessTime = this.dtpAccessTime.Value.ToFileTime();

				// 読み取り専用・隠し属性を付けない場合は属性の変更を
				// 先に行う
				if( !chkAttReadOnly.Checked && !chkAttHide.Checked )
				{
					// When both flags are being cleared, the attributes are written first so a
					// read-only flag no longer blocks opening the file for writing. Otherwise the
					// times are written before read-only can be set. Setting only hidden also
					// takes the second branch.
					FileApi.SetFileAttributes( fullPath , (int)fileAttributes );
					SetFileTimes(item.Path, creationTime, lastAccessTime, lastWriteTime );
				}
				else
				{
					// 日付操作
					SetFileTimes( item.Path , creationTime , lastAccessTime , lastWriteTime );

					// 読み取り専用処理
					FileApi.SetFileAttributes( fullPath , (int)fileAttributes );
				}
			}
			catch( Exception ex )
			{
				throw ex;
			}
		}

		/// <summary>
		/// Writes all three timestamps as FILETIME values, but only when they differ from what
		/// LanlalorFileInfo reads from disk.
		/// </summary>
		private void SetFileTimes(string path , long creationTime , long lastAccessTime , long lastWriteTime)
		{
			// 変更されるプロパティが確実にあるかどうか
			LanlalorFileInfo fi = new LanlalorFileInfo( path );
			// The file is opened for writing only when at least one of the three times differs
			// from what is on disk. Resubmitting unchanged dates therefore never touches the file.
			if( fi.CreateTime.ToFileTime() != creationTime ||
				fi.LastAccessTime.ToFileTime() != lastAccessTime ||
				fi.LastWriteTime.ToFileTime() != lastWriteTime )
			{ 
				// 日付操作
				IntPtr ptrHandle = LanlalorFile.CreateWriteFile( path , false );
				// All three times are always written together, so any value the user left alone is
				// written back as it was read.
				FileApi.SetFileTime( ptrHandle ,  ref creationTime , ref lastAccessTime , ref lastWriteTime );

				// ハンドルを閉じる
				FileApi.CloseHandle( ptrHandle );
			}

		}

		/// <summary>
		/// View に属性を設定する
		/// </summary>
		/// <param name="item">属性設定対象のファイルシステムハンドラ</param>
		public void SetPropertyWindow(CShItem item)
		{
			// Enabling first undoes any disabled state left by an earlier multi-select or disk. It
			// is switched off again for a disk or when reading the item fails.
			this.EnabledPropertyWindow = true;

			//
			// ファイルシステムアイテムを選択しているか
			//
			if(item.IsDisk)
			{
				// For a disk every field is cleared and disabled, and Tag keeps whatever it held
				// before.
				this.EnabledPropertyWindow = false;
			}
			else
			{
				try
				{
					// Tag is set before any value is read, so after a read failure Tag still names
					// this item while the panel is disabled.
					this.Tag = item;

					string fileName = Path.GetFileName( item.Path );

					// 場所
					this.txtLoaction.Text = FileUtility.GetParentDir(item.Path);

					// 名前
					if(this.txtFileName.Text!=fileName)
						this.txtFileName.Text = fileName;
					// DateTimePicker throws when a value lies outside its MinDate to MaxDate
					// range. The catch below turns that into a disabled panel.
					this.dtpCreateTime.Value = item.CreationTime;
					this.dtpWriteTime.Value = item.LastWriteTime;
					this.dtpAccessTime.Value = item.LastAccessTime;
					// Attributes is an int mask here, so each flag is tested by its bit.
					this.chkAttReadOnly.Checked = ((item.Attributes&(int)FileAttributes.ReadOnly)!=0);
					this.chkAttHide.Checked = ((item.Attributes&(int)FileAttributes.Hidden)!=0);
				}
				catch
				{
					// Any failure while reading the item leaves the fields cleared and disabled.
					this.EnabledPropertyWindow = false;
				}
			}
		}

		/// <summary>
		/// 複数項目が選択されていることを意味する
		/// (項目のリストを操作するプロパティウィンドウ)
		/// </summary>
		/// <param name="fileSystemInfoList">選択されている項目のリスト</param>
		public void SetPropertyWindowMulti(IList fileSystemInfoList)
		{
			// 有効化
			this.EnabledPropertyWindow = true;

			// 選択項目リストを保持
			this.Tag = fileSystemInfoList;

			// 項目オブジェクトの初期化
			this.txtLoaction.Clear();
			// Only the location, name and name-help controls are switched off. The pickers,
			// attribute group and change button stay usable for the whole list.
			this.txtLoaction.Enabled = false;

			this.txtFileName.Clear();
			this.txtFileName.Enabled = false;

			this.btnNameHelp.Enabled = false;

			// Several items share no common values, so the pickers show the current time and both
			// flags start cleared. Applying without edits writes these values to every item.
			this.dtpCreateTime.Value = DateTime.Now;
			this.dtpWriteTime.Value = DateTime.Now;
			this.dtpAccessTime.Value = DateTime.Now;

			// Both flags start cleared, so applying without ticking them removes read-only and
			// hidden from every item.
			this.chkAttHide.Checked = false;
			this.chkAttReadOnly.Checked = false;
		}


		#region 命名ヘルプメニュー

		private void mnNameHelpDate_Click(object sender, System.EventArgs e)
		{
			// Eight digits replace the current selection, or are inserted at the caret when
			// nothing is selected.
			txtFileName.SelectedText = System.DateTime.Now.ToString("yyyyMMdd");
			txtFileName.Focus();
		}

		/// <summary>
		/// Six digits in 24-hour form are inserted: 14:05:09 becomes 140509, replacing any
		/// selection.
		/// </summary>
		private void mnNameHelpTime_Click(object sender, System.EventArgs e)
		{
			txtFileName.SelectedText = System.DateTime.Now.ToString("HHmmss");
			txtFileName.Focus();
		}

		private void mnNameHelpToUpper_Click(object sender, System.EventArgs e)
		{
			// Only the selected text is converted, and the rest of the name is untouched. Focus
			// returns to the box after the menu closes.
			txtFileName.SelectedText = LANLALOR.Utility.FormatUtility.ToUpper(txtFileName.SelectedText);
			txtFileName.Focus();
		}

		private void mnNameHelpToLower_Click(object sender, System.EventArgs e)
		{
			// Same as the upper-case item, but converting the selection to lower case.
			txtFileName.SelectedText = LANLALOR.Utility.FormatUtility.ToLower(txtFileName.SelectedText);
			txtFileName.Focus();
		}

		private void btnNameHelp_Click(object sender, System.EventArgs e)
		{
			// The menu is attached only while it is open so it drops below the button on a left
			// click. It is detached afterwards, so a right click on the button shows nothing.
			btnNameHelp.ContextMenu = contextNameHelp;
			// The point is relative to the button, so the menu's top-left corner sits at the
			// button's lower-left corner.
			contextNameHelp.Show(btnNameHelp,new Point(0,btnNameHelp.Height));
			btnNameHelp.ContextMenu = null;
		}

		#endregion
	}
}
