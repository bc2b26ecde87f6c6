/*
 * Dialog for creating or editing a favorite in the favorite tree. The command-type combo decides
 * which of three overlapping panels is shown: launcher, a single path list, or copy/move source
 * list with destination. A filter panel and help label are added for some types. OK validates the
 * visible panel, packs the inputs into a Favorite (list items joined with '|', the copy/move
 * destination after '>'), then either adds it under the parent node or overwrites the target node.
 * Callers set TargetTn, or call SetFolderFavorite or SetFileOperationFavorite, before the form
 * loads; the chosen command index is applied on the first idle tick after Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	public class FavoriteForm : Form
	{
		private System.Windows.Forms.TextBox txtName;
		private LANLALOR.WCL.LanlalorButton btnOk;
		private LANLALOR.WCL.LanlalorButton btnCancel;
		private LANLALOR.WCL.LanlalorButton btnOpenL;
		private LANLALOR.WCL.LanlalorFlatComboBox cbCommandType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel pnOther;
		private System.Windows.Forms.Panel pnLauncher;
		private System.Windows.Forms.Panel pnCopyMove;
		private System.Windows.Forms.TextBox txtOptionL;
		private LANLALOR.WCL.LanlalorButton btnAddO;
		private LANLALOR.WCL.LanlalorColorListBox lsPathO;
		private System.Windows.Forms.TextBox txtPathO;
		private LANLALOR.WCL.LanlalorButton btnOpenO;
		private System.Windows.Forms.TextBox txtPathL;
		private LANLALOR.WCL.LanlalorButton btnAddC;
		private LANLALOR.WCL.LanlalorColorListBox lsPathC;
		private System.Windows.Forms.TextBox txtPathC;
		private System.Windows.Forms.TextBox txtDest;
		private LANLALOR.WCL.LanlalorButton btnOpenC;
		private System.Windows.Forms.FolderBrowserDialog fbDlg;
		private System.Windows.Forms.OpenFileDialog ofDlg;
		private System.Windows.Forms.Label label8;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu;
		private LANLALOR.WCL.LanlalorImageMenuItem mnOpenFile;
		private LANLALOR.WCL.LanlalorImageMenuItem mnOpenDir;
		private LANLALOR.WCL.LanlalorImageMenuItem mnOpenDirList;
		private LANLALOR.WCL.LanlalorImageMenuItem mnOpenAddContentsMark;
		private LANLALOR.WCL.LanlalorButton btnOpenDest;
		private LANLALOR.WCL.LanlalorButton btnUpO;
		private LANLALOR.WCL.LanlalorButton btnDownO;
		private LANLALOR.WCL.LanlalorButton btnDeleteO;
		private LANLALOR.WCL.LanlalorButton btnDeleteC;
		private LANLALOR.WCL.LanlalorButton btnDownC;
		private LANLALOR.WCL.LanlalorFlatComboBox cbFileOpeOverwrite;
		private System.Windows.Forms.Label label9;
		private LANLALOR.WCL.LanlalorButton btnUpC;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblCmdHelp;
		private LANLALOR.WCL.LanlalorButton btnEditO;
		private LANLALOR.WCL.LanlalorButton btnEditC;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtFilterC;
		private LANLALOR.WCL.LanlalorButton btnFilterExp;
		private System.Windows.Forms.ContextMenu contextExp;
		private System.Windows.Forms.Panel pnFilter;
		private System.Windows.Forms.ContextMenu contextDest;
		private LANLALOR.WCL.LanlalorImageMenuItem mnDestOpenDir;
		private LANLALOR.WCL.LanlalorImageMenuItem mnDestOpenDirList;

		/// <summary>
		/// Returns the path textbox of the first visible panel, checked in the order launcher,
		/// list, copy/move, or null when none is visible. The menu handlers rely on this because
		/// all three panels sit at the same location and only one is shown at a time.
		/// </summary>
		private System.Windows.Forms.TextBox ActiveTextBox {
			get {
				if(pnLauncher.Visible)
					return this.txtPathL;
				else if(pnOther.Visible)
					return this.txtPathO;
				else if(pnCopyMove.Visible)
					return this.txtPathC;
				else 
					return null;
			}
		}
		/// <summary>
		/// Node under which a new favorite is added; stays null when the parameterless constructor
		/// is used.
		/// </summary>
		private FavoriteTreeNode _parentTn = null;
		/// <summary>
		/// Node being edited; null means the dialog adds a new favorite rather than changing one.
		/// </summary>
		private FavoriteTreeNode _targetTn = null;
		/// <summary>
		/// Set only by SetFileOperationFavorite, so Application_Idle uses _preparedCmdIndex even
		/// when a target node exists.
		/// </summary>
		private bool _prepared = false;
		/// <summary>
		/// Combo index chosen by the pre-fill methods; 0 (first item) when neither is called.
		/// </summary>
		private int _preparedCmdIndex  = 0;

		public FavoriteTreeNode TargetTn {
			get { return _targetTn; }
			set { _targetTn = value; }
		}

		public FavoriteForm()
		{
			// Must run first: the following calls reach the controls it creates.
			InitializeComponent();

			SetAutoComplete();
			MainViewHelper.ChangeControlsColor(this);

			RegexMenuCreator rc = new RegexMenuCreator();
			// Replaces the empty designer menu with the generated one; each item is cast to
			// LanlalorImageMenuItem, so the creator must return only that type.
			this.contextExp = rc.GetRegexMenu();
			foreach(LanlalorImageMenuItem item in this.contextExp.MenuItems) {
				item.Click += new EventHandler(expMenuItem_Click);
			}
		}

		public FavoriteForm(FavoriteTreeNode parentTn) : this()
		{
			// Runs after the chained constructor has built the controls.
			_parentTn = parentTn;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoriteForm));
			this.txtName = new System.Windows.Forms.TextBox();
			this.cbCommandType = new LanlalorFlatComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtOptionL = new System.Windows.Forms.TextBox();
			this.pnOther = new System.Windows.Forms.Panel();
			this.btnEditO = new LANLALOR.WCL.LanlalorButton();
			this.btnDeleteO = new LANLALOR.WCL.LanlalorButton();
			this.btnDownO = new LANLALOR.WCL.LanlalorButton();
			this.btnUpO = new LANLALOR.WCL.LanlalorButton();
			this.btnAddO = new LANLALOR.WCL.LanlalorButton();
			this.lsPathO = new LANLALOR.WCL.LanlalorColorListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtPathO = new System.Windows.Forms.TextBox();
			this.btnOpenO = new LANLALOR.WCL.LanlalorButton();
			this.pnLauncher = new System.Windows.Forms.Panel();
			this.txtPathL = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.btnOpenL = new LANLALOR.WCL.LanlalorButton();
			this.pnCopyMove = new System.Windows.Forms.Panel();
			this.btnEditC = new LANLALOR.WCL.LanlalorButton();
			this.label9 = new System.Windows.Forms.Label();
			this.cbFileOpeOverwrite = new LanlalorFlatComboBox();
			this.btnDeleteC = new LANLALOR.WCL.LanlalorButton();
			this.btnDownC = new LANLALOR.WCL.LanlalorButton();
			this.btnUpC = new LANLALOR.WCL.LanlalorButton();
			this.btnAddC = new LANLALOR.WCL.LanlalorButton();
			this.lsPathC = new LANLALOR.WCL.LanlalorColorListBox();
			this.txtPathC = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtDest = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnOpenC = new LANLALOR.WCL.LanlalorButton();
			this.btnOpenDest = new LANLALOR.WCL.LanlalorButton();
			this.btnFilterExp = new LANLALOR.WCL.LanlalorButton();
			this.txtFilterC = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.ofDlg = new System.Windows.Forms.OpenFileDialog();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnOpenFile = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenDir = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenDirList = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenAddContentsMark = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.lblCmdHelp = new System.Windows.Forms.Label();
			this.contextExp = new System.Windows.Forms.ContextMenu();
			this.pnFilter = new System.Windows.Forms.Panel();
			this.contextDest = new System.Windows.Forms.ContextMenu();
			this.mnDestOpenDir = new LanlalorImageMenuItem();
			this.mnDestOpenDirList = new LanlalorImageMenuItem();
			this.pnOther.SuspendLayout();
			this.pnLauncher.SuspendLayout();
			this.pnCopyMove.SuspendLayout();
			this.pnFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtName
			// 
			this.txtName.BackColor = System.Drawing.Color.Pink;
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtName.ForeColor = System.Drawing.Color.Blue;
			this.txtName.Location = new System.Drawing.Point(120, 40);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(160, 19);
			this.txtName.TabIndex = 3;
			this.txtName.Text = "";
			// 
			// cbCommandType
			// 
			this.cbCommandType.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL 
				| LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY)));
			this.cbCommandType.BackColor = System.Drawing.Color.LemonChiffon;
			this.cbCommandType.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbCommandType.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbCommandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCommandType.EnabledAutoComplete = false;
			this.cbCommandType.EnabledGradient = true;
			this.cbCommandType.EnabledHoverPaint = true;
			this.cbCommandType.Items.AddRange(new object[] {
															   "フォルダ",
															   "フォルダコンバイン",
															   "ランチャー",
															   "コピー",
															   "移動",
															   "ごみ箱へ捨てる",
															   "完全削除"});
			this.cbCommandType.Location = new System.Drawing.Point(120, 8);
			this.cbCommandType.Name = "cbCommandType";
			this.cbCommandType.Size = new System.Drawing.Size(160, 20);
			this.cbCommandType.TabIndex = 1;
			this.cbCommandType.SelectedIndexChanged += new System.EventHandler(this.cbCommandType_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "お気に入りの種類(&T)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "名前(&N)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "コマンドライン引数(&C)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtOptionL
			// 
			this.txtOptionL.BackColor = System.Drawing.Color.Pink;
			this.txtOptionL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOptionL.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtOptionL.ForeColor = System.Drawing.Color.Blue;
			this.txtOptionL.Location = new System.Drawing.Point(120, 40);
			this.txtOptionL.Name = "txtOptionL";
			this.txtOptionL.Size = new System.Drawing.Size(272, 19);
			this.txtOptionL.TabIndex = 4;
			this.txtOptionL.Text = "";
			// 
			// pnOther
			// 
			this.pnOther.Controls.Add(this.btnEditO);
			this.pnOther.Controls.Add(this.btnDeleteO);
			this.pnOther.Controls.Add(this.btnDownO);
			this.pnOther.Controls.Add(this.btnUpO);
			this.pnOther.Controls.Add(this.btnAddO);
			this.pnOther.Controls.Add(this.lsPathO);
			this.pnOther.Controls.Add(this.label4);
			this.pnOther.Controls.Add(this.txtPathO);
			this.pnOther.Controls.Add(this.btnOpenO);
			this.pnOther.Location = new System.Drawing.Point(0, 72);
			this.pnOther.Name = "pnOther";
			this.pnOther.Size = new System.Drawing.Size(456, 144);
			this.pnOther.TabIndex = 5;
			// 
			// btnEditO
			// 
			this.btnEditO.Angle = 0;
			this.btnEditO.EnabledOverColor = true;
			this.btnEditO.EndColor = System.Drawing.Color.HotPink;
			this.btnEditO.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnEditO.ForeColor = System.Drawing.Color.Blue;
			this.btnEditO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnEditO.IsClose = false;
			this.btnEditO.Location = new System.Drawing.Point(72, 112);
			this.btnEditO.Name = "btnEditO";
			this.btnEditO.Size = new System.Drawing.Size(56, 23);
			this.btnEditO.StartColor = System.Drawing.Color.Pink;
			this.btnEditO.TabIndex = 8;
			this.btnEditO.Text = "編集(&E)";
			this.btnEditO.Click += new System.EventHandler(this.btnEditO_Click);
			// 
			// btnDeleteO
			// 
			this.btnDeleteO.Angle = 0;
			this.btnDeleteO.EnabledOverColor = true;
			this.btnDeleteO.EndColor = System.Drawing.Color.HotPink;
			this.btnDeleteO.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnDeleteO.ForeColor = System.Drawing.Color.Blue;
			this.btnDeleteO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDeleteO.IsClose = false;
			this.btnDeleteO.Location = new System.Drawing.Point(136, 112);
			this.btnDeleteO.Name = "btnDeleteO";
			this.btnDeleteO.Size = new System.Drawing.Size(56, 23);
			this.btnDeleteO.StartColor = System.Drawing.Color.Pink;
			this.btnDeleteO.TabIndex = 7;
			this.btnDeleteO.Text = "削除(&L)";
			this.btnDeleteO.Click += new System.EventHandler(this.btnDeleteO_Click);
			// 
			// btnDownO
			// 
			this.btnDownO.Angle = 0;
			this.btnDownO.EnabledOverColor = true;
			this.btnDownO.EndColor = System.Drawing.Color.HotPink;
			this.btnDownO.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnDownO.ForeColor = System.Drawing.Color.Blue;
			this.btnDownO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDownO.IsClose = false;
			this.btnDownO.Location = new System.Drawing.Point(38, 112);
			this.btnDownO.Name = "btnDownO";
			this.btnDownO.Size = new System.Drawing.Size(24, 23);
			this.btnDownO.StartColor = System.Drawing.Color.Pink;
			this.btnDownO.TabIndex = 6;
			this.btnDownO.Text = "↓";
			this.btnDownO.Click += new System.EventHandler(this.btnDownO_Click);
			// 
			// btnUpO
			// 
			this.btnUpO.Angle = 0;
			this.btnUpO.EnabledOverColor = true;
			this.btnUpO.EndColor = System.Drawing.Color.HotPink;
			this.btnUpO.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnUpO.ForeColor = System.Drawing.Color.Blue;
			this.btnUpO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnUpO.IsClose = false;
			this.btnUpO.Location = new System.Drawing.Point(8, 112);
			this.btnUpO.Name = "btnUpO";
			this.btnUpO.Size = new System.Drawing.Size(24, 23);
			this.btnUpO.StartColor = System.Drawing.Color.Pink;
			this.btnUpO.TabIndex = 5;
			this.btnUpO.Text = "↑";
			this.btnUpO.Click += new System.EventHandler(this.btnUpO_Click);
			// 
			// btnAddO
			// 
			this.btnAddO.Angle = 0;
			this.btnAddO.EnabledOverColor = true;
			this.btnAddO.EndColor = System.Drawing.Color.HotPink;
			this.btnAddO.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnAddO.ForeColor = System.Drawing.Color.Blue;
			this.btnAddO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAddO.IsClose = false;
			this.btnAddO.Location = new System.Drawing.Point(392, 7);
			this.btnAddO.Name = "btnAddO";
			this.btnAddO.Size = new System.Drawing.Size(56, 22);
			this.btnAddO.StartColor = System.Drawing.Color.Pink;
			this.btnAddO.TabIndex = 3;
			this.btnAddO.Text = "追加(&A)";
			this.btnAddO.Click += new System.EventHandler(this.btnAddO_Click);
			// 
			// lsPathO
			// 
			this.lsPathO.BackColor = System.Drawing.Color.Pink;
			this.lsPathO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lsPathO.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsPathO.ImageList = null;
			this.lsPathO.IsDrawFocus = false;
			this.lsPathO.LabelEdit = true;
			this.lsPathO.LineColor = System.Drawing.Color.DarkBlue;
			this.lsPathO.Location = new System.Drawing.Point(8, 40);
			this.lsPathO.Name = "lsPathO";
			this.lsPathO.SelectBackColor = System.Drawing.Color.DarkRed;
			this.lsPathO.SelectForeColor = System.Drawing.Color.Yellow;
			this.lsPathO.Size = new System.Drawing.Size(440, 67);
			this.lsPathO.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsPathO.StrongItemColor = System.Drawing.Color.White;
			this.lsPathO.StrongItemIndex = -10;
			this.lsPathO.TabIndex = 4;
			this.lsPathO.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 0;
			this.label4.Text = "フォルダパス(&P)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPathO
			// 
			this.txtPathO.BackColor = System.Drawing.Color.Pink;
			this.txtPathO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPathO.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPathO.ForeColor = System.Drawing.Color.Blue;
			this.txtPathO.Location = new System.Drawing.Point(88, 8);
			this.txtPathO.Name = "txtPathO";
			this.txtPathO.Size = new System.Drawing.Size(264, 19);
			this.txtPathO.TabIndex = 1;
			this.txtPathO.Text = "";
			// 
			// btnOpenO
			// 
			this.btnOpenO.Angle = 0;
			this.btnOpenO.EnabledOverColor = true;
			this.btnOpenO.EndColor = System.Drawing.Color.HotPink;
			this.btnOpenO.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOpenO.ForeColor = System.Drawing.Color.Blue;
			this.btnOpenO.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOpenO.IsClose = false;
			this.btnOpenO.Location = new System.Drawing.Point(352, 8);
			this.btnOpenO.Name = "btnOpenO";
			this.btnOpenO.Size = new System.Drawing.Size(24, 20);
			this.btnOpenO.StartColor = System.Drawing.Color.Pink;
			this.btnOpenO.TabIndex = 2;
			this.btnOpenO.Text = "...";
			this.btnOpenO.Click += new System.EventHandler(this.btnOpenO_Click);
			// 
			// pnLauncher
			// 
			this.pnLauncher.Controls.Add(this.txtPathL);
			this.pnLauncher.Controls.Add(this.label6);
			this.pnLauncher.Controls.Add(this.txtOptionL);
			this.pnLauncher.Controls.Add(this.label5);
			this.pnLauncher.Controls.Add(this.btnOpenL);
			this.pnLauncher.Location = new System.Drawing.Point(0, 72);
			this.pnLauncher.Name = "pnLauncher";
			this.pnLauncher.Size = new System.Drawing.Size(456, 72);
			this.pnLauncher.TabIndex = 4;
			// 
			// txtPathL
			// 
			this.txtPathL.BackColor = System.Drawing.Color.Pink;
			this.txtPathL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPathL.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPathL.ForeColor = System.Drawing.Color.Blue;
			this.txtPathL.Location = new System.Drawing.Point(120, 8);
			this.txtPathL.Name = "txtPathL";
			this.txtPathL.Size = new System.Drawing.Size(272, 19);
			this.txtPathL.TabIndex = 1;
			this.txtPathL.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 23);
			this.label6.TabIndex = 0;
			this.label6.Text = "ファイルパス(&P)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOpenL
			// 
			this.btnOpenL.Angle = 0;
			this.btnOpenL.EnabledOverColor = true;
			this.btnOpenL.EndColor = System.Drawing.Color.HotPink;
			this.btnOpenL.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOpenL.ForeColor = System.Drawing.Color.Blue;
			this.btnOpenL.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOpenL.IsClose = false;
			this.btnOpenL.Location = new System.Drawing.Point(392, 8);
			this.btnOpenL.Name = "btnOpenL";
			this.btnOpenL.Size = new System.Drawing.Size(24, 20);
			this.btnOpenL.StartColor = System.Drawing.Color.Pink;
			this.btnOpenL.TabIndex = 0;
			this.btnOpenL.Text = "...";
			this.btnOpenL.Click += new System.EventHandler(this.btnOpenL_Click);
			// 
			// pnCopyMove
			// 
			this.pnCopyMove.Controls.Add(this.btnEditC);
			this.pnCopyMove.Controls.Add(this.label9);
			this.pnCopyMove.Controls.Add(this.cbFileOpeOverwrite);
			this.pnCopyMove.Controls.Add(this.btnDeleteC);
			this.pnCopyMove.Controls.Add(this.btnDownC);
			this.pnCopyMove.Controls.Add(this.btnUpC);
			this.pnCopyMove.Controls.Add(this.btnAddC);
			this.pnCopyMove.Controls.Add(this.lsPathC);
			this.pnCopyMove.Controls.Add(this.txtPathC);
			this.pnCopyMove.Controls.Add(this.label3);
			this.pnCopyMove.Controls.Add(this.txtDest);
			this.pnCopyMove.Controls.Add(this.label7);
			this.pnCopyMove.Controls.Add(this.btnOpenC);
			this.pnCopyMove.Controls.Add(this.btnOpenDest);
			this.pnCopyMove.Location = new System.Drawing.Point(0, 72);
			this.pnCopyMove.Name = "pnCopyMove";
			this.pnCopyMove.Size = new System.Drawing.Size(456, 200);
			this.pnCopyMove.TabIndex = 6;
			// 
			// btnEditC
			// 
			this.btnEditC.Angle = 0;
			this.btnEditC.EnabledOverColor = true;
			this.btnEditC.EndColor = System.Drawing.Color.HotPink;
			this.btnEditC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnEditC.ForeColor = System.Drawing.Color.Blue;
			this.btnEditC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnEditC.IsClose = false;
			this.btnEditC.Location = new System.Drawing.Point(72, 112);
			this.btnEditC.Name = "btnEditC";
			this.btnEditC.Size = new System.Drawing.Size(56, 23);
			this.btnEditC.StartColor = System.Drawing.Color.Pink;
			this.btnEditC.TabIndex = 13;
			this.btnEditC.Text = "編集(&E)";
			this.btnEditC.Click += new System.EventHandler(this.btnEditC_Click);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 172);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 23);
			this.label9.TabIndex = 12;
			this.label9.Text = "上書きオプション(&O)";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbFileOpeOverwrite
			// 
			this.cbFileOpeOverwrite.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL 
				| LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY)));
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
			this.cbFileOpeOverwrite.Location = new System.Drawing.Point(120, 172);
			this.cbFileOpeOverwrite.Name = "cbFileOpeOverwrite";
			this.cbFileOpeOverwrite.Size = new System.Drawing.Size(184, 20);
			this.cbFileOpeOverwrite.TabIndex = 11;
			// 
			// btnDeleteC
			// 
			this.btnDeleteC.Angle = 0;
			this.btnDeleteC.EnabledOverColor = true;
			this.btnDeleteC.EndColor = System.Drawing.Color.HotPink;
			this.btnDeleteC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnDeleteC.ForeColor = System.Drawing.Color.Blue;
			this.btnDeleteC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDeleteC.IsClose = false;
			this.btnDeleteC.Location = new System.Drawing.Point(136, 112);
			this.btnDeleteC.Name = "btnDeleteC";
			this.btnDeleteC.Size = new System.Drawing.Size(56, 23);
			this.btnDeleteC.StartColor = System.Drawing.Color.Pink;
			this.btnDeleteC.TabIndex = 10;
			this.btnDeleteC.Text = "削除(&L)";
			this.btnDeleteC.Click += new System.EventHandler(this.btnDeleteC_Click);
			// 
			// btnDownC
			// 
			this.btnDownC.Angle = 0;
			this.btnDownC.EnabledOverColor = true;
			this.btnDownC.EndColor = System.Drawing.Color.HotPink;
			this.btnDownC.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnDownC.ForeColor = System.Drawing.Color.Blue;
			this.btnDownC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDownC.IsClose = false;
			this.btnDownC.Location = new System.Drawing.Point(40, 112);
			this.btnDownC.Name = "btnDownC";
			this.btnDownC.Size = new System.Drawing.Size(24, 23);
			this.btnDownC.StartColor = System.Drawing.Color.Pink;
			this.btnDownC.TabIndex = 9;
			this.btnDownC.Text = "↓";
			this.btnDownC.Click += new System.EventHandler(this.btnDownC_Click);
			// 
			// btnUpC
			// 
			this.btnUpC.Angle = 0;
			this.btnUpC.EnabledOverColor = true;
			this.btnUpC.EndColor = System.Drawing.Color.HotPink;
			this.btnUpC.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnUpC.ForeColor = System.Drawing.Color.Blue;
			this.btnUpC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnUpC.IsClose = false;
			this.btnUpC.Location = new System.Drawing.Point(8, 112);
			this.btnUpC.Name = "btnUpC";
			this.btnUpC.Size = new System.Drawing.Size(24, 23);
			this.btnUpC.StartColor = System.Drawing.Color.Pink;
			this.btnUpC.TabIndex = 8;
			this.btnUpC.Text = "↑";
			this.btnUpC.Click += new System.EventHandler(this.btnUpC_Click);
			// 
			// btnAddC
			// 
			this.btnAddC.Angle = 0;
			this.btnAddC.EnabledOverColor = true;
			this.btnAddC.EndColor = System.Drawing.Color.HotPink;
			this.btnAddC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnAddC.ForeColor = System.Drawing.Color.Blue;
			this.btnAddC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAddC.IsClose = false;
			this.btnAddC.Location = new System.Drawing.Point(392, 8);
			this.btnAddC.Name = "btnAddC";
			this.btnAddC.Size = new System.Drawing.Size(56, 22);
			this.btnAddC.StartColor = System.Drawing.Color.Pink;
			this.btnAddC.TabIndex = 3;
			this.btnAddC.Text = "追加(&A)";
			this.btnAddC.Click += new System.EventHandler(this.btnAddC_Click);
			// 
			// lsPathC
			// 
			this.lsPathC.BackColor = System.Drawing.Color.Pink;
			this.lsPathC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lsPathC.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsPathC.ImageList = null;
			this.lsPathC.IsDrawFocus = false;
			this.lsPathC.LabelEdit = true;
			this.lsPathC.LineColor = System.Drawing.Color.DarkBlue;
			this.lsPathC.Location = new System.Drawing.Point(8, 40);
			this.lsPathC.Name = "lsPathC";
			this.lsPathC.SelectBackColor = System.Drawing.Color.DarkRed;
			this.lsPathC.SelectForeColor = System.Drawing.Color.Yellow;
			this.lsPathC.Size = new System.Drawing.Size(440, 67);
			this.lsPathC.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsPathC.StrongItemColor = System.Drawing.Color.White;
			this.lsPathC.StrongItemIndex = -10;
			this.lsPathC.TabIndex = 4;
			this.lsPathC.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// txtPathC
			// 
			this.txtPathC.BackColor = System.Drawing.Color.Pink;
			this.txtPathC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPathC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPathC.ForeColor = System.Drawing.Color.Blue;
			this.txtPathC.Location = new System.Drawing.Point(120, 8);
			this.txtPathC.Name = "txtPathC";
			this.txtPathC.Size = new System.Drawing.Size(240, 19);
			this.txtPathC.TabIndex = 1;
			this.txtPathC.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 0;
			this.label3.Text = "コピー・移動元(&S)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDest
			// 
			this.txtDest.BackColor = System.Drawing.Color.Pink;
			this.txtDest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDest.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtDest.ForeColor = System.Drawing.Color.Blue;
			this.txtDest.Location = new System.Drawing.Point(120, 144);
			this.txtDest.Name = "txtDest";
			this.txtDest.Size = new System.Drawing.Size(272, 19);
			this.txtDest.TabIndex = 6;
			this.txtDest.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 144);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 23);
			this.label7.TabIndex = 5;
			this.label7.Text = "コピー・移動先(&D)";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOpenC
			// 
			this.btnOpenC.Angle = 0;
			this.btnOpenC.EnabledOverColor = true;
			this.btnOpenC.EndColor = System.Drawing.Color.HotPink;
			this.btnOpenC.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOpenC.ForeColor = System.Drawing.Color.Blue;
			this.btnOpenC.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOpenC.IsClose = false;
			this.btnOpenC.Location = new System.Drawing.Point(360, 8);
			this.btnOpenC.Name = "btnOpenC";
			this.btnOpenC.Size = new System.Drawing.Size(24, 20);
			this.btnOpenC.StartColor = System.Drawing.Color.Pink;
			this.btnOpenC.TabIndex = 2;
			this.btnOpenC.Text = "...";
			this.btnOpenC.Click += new System.EventHandler(this.btnOpenC_Click);
			// 
			// btnOpenDest
			// 
			this.btnOpenDest.Angle = 0;
			this.btnOpenDest.EnabledOverColor = true;
			this.btnOpenDest.EndColor = System.Drawing.Color.HotPink;
			this.btnOpenDest.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOpenDest.ForeColor = System.Drawing.Color.Blue;
			this.btnOpenDest.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOpenDest.IsClose = false;
			this.btnOpenDest.Location = new System.Drawing.Point(392, 144);
			this.btnOpenDest.Name = "btnOpenDest";
			this.btnOpenDest.Size = new System.Drawing.Size(24, 20);
			this.btnOpenDest.StartColor = System.Drawing.Color.Pink;
			this.btnOpenDest.TabIndex = 7;
			this.btnOpenDest.Text = "...";
			this.btnOpenDest.Click += new System.EventHandler(this.btnOpenDest_Click);
			// 
			// btnFilterExp
			// 
			this.btnFilterExp.Angle = 0;
			this.btnFilterExp.EnabledOverColor = true;
			this.btnFilterExp.EndColor = System.Drawing.Color.HotPink;
			this.btnFilterExp.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnFilterExp.ForeColor = System.Drawing.Color.Blue;
			this.btnFilterExp.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnFilterExp.IsClose = false;
			this.btnFilterExp.Location = new System.Drawing.Point(304, 6);
			this.btnFilterExp.Name = "btnFilterExp";
			this.btnFilterExp.Size = new System.Drawing.Size(24, 19);
			this.btnFilterExp.StartColor = System.Drawing.Color.Pink;
			this.btnFilterExp.TabIndex = 16;
			this.btnFilterExp.Text = "...";
			this.btnFilterExp.Click += new System.EventHandler(this.btnFilterExp_Click);
			// 
			// txtFilterC
			// 
			this.txtFilterC.BackColor = System.Drawing.Color.Pink;
			this.txtFilterC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFilterC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtFilterC.ForeColor = System.Drawing.Color.Blue;
			this.txtFilterC.Location = new System.Drawing.Point(120, 6);
			this.txtFilterC.Name = "txtFilterC";
			this.txtFilterC.Size = new System.Drawing.Size(184, 19);
			this.txtFilterC.TabIndex = 15;
			this.txtFilterC.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(112, 16);
			this.label10.TabIndex = 14;
			this.label10.Text = "フィルタ(&F)";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label8.Location = new System.Drawing.Point(0, 304);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(456, 2);
			this.label8.TabIndex = 16;
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point(240, 312);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 24);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(352, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 24);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "フォルダを選択してください。";
			// 
			// ofDlg
			// 
			this.ofDlg.DefaultExt = "すべてのファイル(*.*)|*.*";
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																					  this.mnOpenFile,
																					  this.mnOpenDir,
																					  this.mnOpenDirList,
																					  this.mnOpenAddContentsMark});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// mnOpenFile
			// 
			this.mnOpenFile.Icon = null;
			this.mnOpenFile.Image = null;
			this.mnOpenFile.Index = 0;
			this.mnOpenFile.OwnerDraw = true;
			this.mnOpenFile.ShortCutKey = "";
			this.mnOpenFile.Tag = null;
			this.mnOpenFile.Text = "ファイル参照(&F)...";
			this.mnOpenFile.TopLevel = false;
			this.mnOpenFile.Click += new System.EventHandler(this.mnOpenFile_Click);
			// 
			// mnOpenDir
			// 
			this.mnOpenDir.Icon = null;
			this.mnOpenDir.Image = null;
			this.mnOpenDir.Index = 1;
			this.mnOpenDir.OwnerDraw = true;
			this.mnOpenDir.ShortCutKey = "";
			this.mnOpenDir.Tag = null;
			this.mnOpenDir.Text = "フォルダ参照(&D)...";
			this.mnOpenDir.TopLevel = false;
			this.mnOpenDir.Click += new System.EventHandler(this.mnOpenDir_Click);
			// 
			// mnOpenDirList
			// 
			this.mnOpenDirList.Icon = null;
			this.mnOpenDirList.Image = null;
			this.mnOpenDirList.Index = 2;
			this.mnOpenDirList.OwnerDraw = true;
			this.mnOpenDirList.ShortCutKey = "";
			this.mnOpenDirList.Tag = null;
			this.mnOpenDirList.Text = "開いてるフォルダを参照(&O)";
			this.mnOpenDirList.TopLevel = false;
			this.mnOpenDirList.Click += new System.EventHandler(this.mnOpenDirList_Click);
			// 
			// mnOpenAddContentsMark
			// 
			this.mnOpenAddContentsMark.Icon = null;
			this.mnOpenAddContentsMark.Image = null;
			this.mnOpenAddContentsMark.Index = 3;
			this.mnOpenAddContentsMark.OwnerDraw = true;
			this.mnOpenAddContentsMark.ShortCutKey = "";
			this.mnOpenAddContentsMark.Tag = null;
			this.mnOpenAddContentsMark.Text = "末尾に*.*を付与してリストに追加(&N)";
			this.mnOpenAddContentsMark.TopLevel = false;
			this.mnOpenAddContentsMark.Click += new System.EventHandler(this.mnOpenAddContentsMark_Click);
			// 
			// lblCmdHelp
			// 
			this.lblCmdHelp.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCmdHelp.Location = new System.Drawing.Point(288, 7);
			this.lblCmdHelp.Name = "lblCmdHelp";
			this.lblCmdHelp.Size = new System.Drawing.Size(168, 64);
			this.lblCmdHelp.TabIndex = 13;
			this.lblCmdHelp.Text = "フォルダの中身のみをコピー・移動・完全削除する場合は、*.*を指定します。\n\n例) C:\\temp\\" +
				"*.*";
			// 
			// pnFilter
			// 
			this.pnFilter.Controls.Add(this.label10);
			this.pnFilter.Controls.Add(this.txtFilterC);
			this.pnFilter.Controls.Add(this.btnFilterExp);
			this.pnFilter.Location = new System.Drawing.Point(0, 272);
			this.pnFilter.Name = "pnFilter";
			this.pnFilter.Size = new System.Drawing.Size(456, 32);
			this.pnFilter.TabIndex = 17;
			// 
			// contextDest
			// 
			this.contextDest.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																					  this.mnDestOpenDir,
																					  this.mnDestOpenDirList});
			this.contextDest.Popup += new System.EventHandler(this.contextDest_Popup);
			// 
			// mnDestOpenDir
			// 
			this.mnDestOpenDir.Index = 0;
			this.mnDestOpenDir.Text = "フォルダ参照(&D)";
			this.mnDestOpenDir.Click += new System.EventHandler(this.mnDestOpenDir_Click);
			// 
			// mnDestOpenDirList
			// 
			this.mnDestOpenDirList.Index = 1;
			this.mnDestOpenDirList.Text = "開いているフォルダ(&O)";
			// 
			// FavoriteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(458, 344);
			this.Controls.Add(this.pnFilter);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbCommandType);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblCmdHelp);
			this.Controls.Add(this.pnCopyMove);
			this.Controls.Add(this.pnOther);
			this.Controls.Add(this.pnLauncher);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FavoriteForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "お気に入りの追加";
			this.Load += new System.EventHandler(this.FavoriteForm_Load);
			this.pnOther.ResumeLayout(false);
			this.pnLauncher.ResumeLayout(false);
			this.pnCopyMove.ResumeLayout(false);
			this.pnFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region イベント ハンドラ(ダイアログ)
		private void FavoriteForm_Load(object sender, EventArgs e)
		{
			// New favorite: both combos start at their first item, though Application_Idle later
			// sets the command combo again.
			if(_targetTn == null) {
				this.cbCommandType.SelectedIndex = 0;
				this.cbFileOpeOverwrite.SelectedIndex = 0;
			}
			else {
				// Fills the fields from the target node but leaves the command combo for
				// Application_Idle.
				FavoriteBind();
			}

			MainViewHelper.ActivateFavoriteTab();
			// Defers choosing the command type until the form is idle; see Application_Idle.
			Application.Idle += new EventHandler(Application_Idle);

		}
		private void Application_Idle(object sender, System.EventArgs e)
		{
			// Unsubscribes at once so this runs a single time per dialog.
			Application.Idle -= new EventHandler(Application_Idle);

			// 遅延して行うと、編集部分がフォーカスされてコマンドの種類がかわる
			if(!_prepared && this._targetTn != null) 
				this.cbCommandType.SelectedIndex = (int)this._targetTn.Favorite.CommandType;
			else
				this.cbCommandType.SelectedIndex = this._preparedCmdIndex;

			// Setting SelectedIndex above fires cbCommandType_SelectedIndexChanged, so the right
			// panel is already visible when the name box gets focus.
			this.txtName.Focus();
			this.txtName.SelectAll();
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// On failure the dialog stays open so the user can correct the input.
			if(!ValidateInput()) return;
			Favorite fav = CreateFavorite();

			FavoriteTreeView treeView = PanelManager.GetInstance().FavTreePanel.FavoriteTreeView;

			// 追加の場合
			if(TargetTn == null) {
				// The returned node is scrolled into view so the new entry is visible in the tree.
				FavoriteTreeNode tn = treeView.AddFavorite(this._parentTn, fav);
				tn.EnsureVisible();
			}
			// 変更の場合
			else { 
				// Only these four fields are copied onto the existing favorite; the node object
				// itself is kept and refreshed through EditFavorite.
				this._targetTn.Favorite.Name		= fav.Name;
				this._targetTn.Favorite.Path		= fav.Path;
				this._targetTn.Favorite.Option		= fav.Option;
				this._targetTn.Favorite.CommandType = fav.CommandType;
				treeView.EditFavorite(this._targetTn);
			
				this._targetTn.EnsureVisible();
			}
			this.Close();
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void cbCommandType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index is cast directly to the enum, so the combo item order must match the
			// enum order.
			FavoriteCommandTypeEnum cmdType = (FavoriteCommandTypeEnum)this.cbCommandType.SelectedIndex;
			// Everything is hidden first so the switch only has to turn on the controls each type
			// needs.
			this.pnOther.Visible = false;
			this.pnLauncher.Visible = false;
			this.pnCopyMove.Visible = false;
			this.lblCmdHelp.Visible = false;
			this.pnFilter.Visible = false;

			switch(cmdType) 
			{
				case FavoriteCommandTypeEnum.FavoriteFolder:
				case FavoriteCommandTypeEnum.FolderCombine:
				case FavoriteCommandTypeEnum.Delete:
					this.pnOther.Visible = true;
					break;
				case FavoriteCommandTypeEnum.Kill:
					this.pnOther.Visible = true;
					this.lblCmdHelp.Visible = true;
					this.pnFilter.Visible = true;
					break;
				case FavoriteCommandTypeEnum.Launcher:
					this.pnLauncher.Visible = true;
					break;
				case FavoriteCommandTypeEnum.Copy:
				case FavoriteCommandTypeEnum.Move:
					this.pnCopyMove.Visible = true;
					this.lblCmdHelp.Visible = true;
					this.pnFilter.Visible = true;
					break;
			}
		}
		private void btnOpenL_Click(object sender, System.EventArgs e)
		{
			OpenFile(this.txtPathL);
		}
		private void btnOpenO_Click(object sender, System.EventArgs e)
		{
			FavoriteCommandTypeEnum cmdType = (FavoriteCommandTypeEnum)this.cbCommandType.SelectedIndex;
			// Folder types open the folder browser directly; the other types get the menu offering
			// file, folder, open-folder and *.* choices.
			if(cmdType == FavoriteCommandTypeEnum.FavoriteFolder || cmdType == FavoriteCommandTypeEnum.FolderCombine)
				// フォルダ参照
				OpenDirectory(this.txtPathO);
			else {
				// ファイル参照
				this.btnOpenO.ContextMenu = this.contextMenu;
				this.contextMenu.Show(this.btnOpenO, new Point(0, this.btnOpenO.Height));
				// Cleared after the menu closes so the button has no right-click menu of its own.
				this.btnOpenO.ContextMenu = null;
			}
		}
		private void btnAddO_Click(object sender, System.EventArgs e)
		{
			// Empty text is not added; duplicate entries are allowed. The textbox is cleared in
			// both cases.
			if(this.txtPathO.Text != String.Empty) {
				this.lsPathO.Items.Add(this.txtPathO.Text);
			}
			this.txtPathO.Clear();
		}
		private void btnOpenC_Click(object sender, System.EventArgs e)
		{
			// ファイル参照
			this.btnOpenC.ContextMenu = this.contextMenu;
			this.contextMenu.Show(this.btnOpenC, new Point(0, this.btnOpenC.Height));
			this.btnOpenC.ContextMenu = null;
		}
		private void btnOpenDest_Click(object sender, System.EventArgs e)
		{
			// フォルダ参照
			this.btnOpenDest.ContextMenu = this.contextDest;
			this.contextDest.Show(this.btnOpenDest, new Point(0, this.btnOpenDest.Height));
			this.btnOpenDest.ContextMenu = null;
		}
		private void btnAddC_Click(object sender, System.EventArgs e)
		{
			if(this.txtPathC.Text != String.Empty) {
				this.lsPathC.Items.Add(this.txtPathC.Text);
			}
			this.txtPathC.Clear();
		}
		private void mnOpenFile_Click(object sender, System.EventArgs e)
		{
			OpenFile(this.ActiveTextBox);
		}
		private void mnOpenDir_Click(object sender, System.EventArgs e)
		{
			OpenDirectory(this.ActiveTextBox);
		}
		/// <summary>
		/// Turns the path into "folder\*.*" and pushes it into the list through the matching Add
		/// button, which also clears the textbox; other command types do nothing.
		/// </summary>
		private void mnOpenAddContentsMark_Click(object sender, System.EventArgs e)
		{
			FavoriteCommandTypeEnum cmdType = (FavoriteCommandTypeEnum)this.cbCommandType.SelectedIndex;
			switch(cmdType)
			{
				case FavoriteCommandTypeEnum.Kill:
					AddContentsMark(this.ActiveTextBox);
					this.btnAddO.PerformClick();
					break;
				case FavoriteCommandTypeEnum.Copy:
				case FavoriteCommandTypeEnum.Move:
					AddContentsMark(this.ActiveTextBox);
					this.btnAddC.PerformClick();
					break;
			}
		}
		private void btnUpO_Click(object sender, System.EventArgs e)
		{
			// Index 0 cannot move up. The target index is saved before the list changes and used
			// to reselect the moved entry.
			if(this.lsPathO.Items.Count > 0 && this.lsPathO.SelectedIndex > 0) {
				int index = this.lsPathO.SelectedIndex - 1;
				string tmp = this.lsPathO.SelectedItem.ToString();
				this.lsPathO.Items.Insert((this.lsPathO.SelectedIndex - 1), tmp);
				this.lsPathO.Items.RemoveAt(this.lsPathO.SelectedIndex);
				this.lsPathO.SelectedIndex = index;
			}		
		}
		private void btnDownO_Click(object sender, System.EventArgs e)
		{
			// The last entry cannot move down. The copy goes after the next entry, and then the
			// original is removed. Example: [A,B,C] with 0 selected becomes [A,B,A,C] and then
			// [B,A,C], with index 1 selected.
			if(this.lsPathO.Items.Count > 0 
				&& this.lsPathO.SelectedIndex >= 0
				&& this.lsPathO.SelectedIndex < (this.lsPathO.Items.Count - 1)) {
				int index = this.lsPathO.SelectedIndex + 1;
				string tmp = this.lsPathO.SelectedItem.ToString();
				// Inserting after the selection leaves SelectedIndex on the original entry, so the
				// RemoveAt below removes that original.
				this.lsPathO.Items.Insert((this.lsPathO.SelectedIndex + 2), tmp);
				this.lsPathO.Items.RemoveAt(this.lsPathO.SelectedIndex);
				this.lsPathO.SelectedIndex = index;
			}		
		}
		private void btnDeleteO_Click(object sender, System.EventArgs e)
		{
			if(this.lsPathO.Items.Count > 0 && this.lsPathO.SelectedIndex >= 0 ) {
				this.lsPathO.Items.RemoveAt(this.lsPathO.SelectedIndex);
			}		
		}
		private void btnUpC_Click(object sender, System.EventArgs e)
		{
			// Same move-up logic as btnUpO_Click, applied to the copy/move source list.
			if(this.lsPathC.Items.Count > 0 && this.lsPathC.SelectedIndex > 0) {
				int index = this.lsPathC.SelectedIndex - 1;
				string tmp = this.lsPathC.SelectedItem.ToString();
				this.lsPathC.Items.Insert((this.lsPathC.SelectedIndex - 1), tmp);
				this.lsPathC.Items.RemoveAt(this.lsPathC.SelectedIndex);
				this.lsPathC.SelectedIndex = index;
			}	
		}
		private void btnDownC_Click(object sender, System.EventArgs e)
		{
			// Same move-down logic as btnDownO_Click, applied to the copy/move source list.
			if(this.lsPathC.Items.Count > 0 
				&& this.lsPathC.SelectedIndex >= 0
				&& this.lsPathC.SelectedIndex < (this.lsPathC.Items.Count - 1)) {
				int index = this.lsPathC.SelectedIndex + 1;
				string tmp = this.lsPathC.SelectedItem.ToString();
				this.lsPathC.Items.Insert((this.lsPathC.SelectedIndex + 2), tmp);
				this.lsPathC.Items.RemoveAt(this.lsPathC.SelectedIndex);
				this.lsPathC.SelectedIndex = index;
			}		
		}
		private void btnDeleteC_Click(object sender, System.EventArgs e)
		{
			if(this.lsPathC.Items.Count > 0 && this.lsPathC.SelectedIndex >= 0 ) {
				this.lsPathC.Items.RemoveAt(this.lsPathC.SelectedIndex);
			}		
		}
		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shared by both path lists; the tooltip shows the full text of the selected entry,
			// which can be wider than the list.
			System.Windows.Forms.ListBox lsb = (ListBox)sender;
			if(lsb.SelectedIndex < 0)
				return;
			this.toolTip.SetToolTip(lsb, lsb.SelectedItem.ToString());
		}
		private void btnEditO_Click(object sender, System.EventArgs e)
		{
			this.lsPathO.StartLabelEdit();
		}
		private void btnEditC_Click(object sender, System.EventArgs e)
		{
			this.lsPathC.StartLabelEdit();
		}
		private void btnFilterExp_Click(object sender, System.EventArgs e)
		{
			this.btnFilterExp.ContextMenu = this.contextExp;
			this.contextExp.Show(this.btnFilterExp, new Point(0, this.btnFilterExp.Height));
			this.btnFilterExp.ContextMenu = null;
		}
		private void expMenuItem_Click(object sender, System.EventArgs e)
		{
			LanlalorImageMenuItem clickedMenuItem = (LanlalorImageMenuItem)sender;
			string key = clickedMenuItem.ShortCutKey;
			// Replaces any selected text in the filter with the item's ShortCutKey, or inserts it
			// at the caret, then moves the caret to the end.
			this.txtFilterC.SelectedText = key;
			this.txtFilterC.SelectionStart = this.txtFilterC.Text.Length;
			this.txtFilterC.SelectionLength = 0;
			this.txtFilterC.Focus();
		}
		private void contextMenu_Popup(object sender, EventArgs e)
		{
			// The *.* entry is enabled only for the command types that mnOpenAddContentsMark_Click
			// handles.
			FavoriteCommandTypeEnum cmdType = (FavoriteCommandTypeEnum)this.cbCommandType.SelectedIndex;
			switch(cmdType)
			{
				case FavoriteCommandTypeEnum.Copy:
				case FavoriteCommandTypeEnum.Move:
				case FavoriteCommandTypeEnum.Kill:
					this.mnOpenAddContentsMark.Enabled = true;
					break;
				default:
					this.mnOpenAddContentsMark.Enabled = false;
					break;
			}
			// The submenu is rebuilt on each popup so it reflects the MDI windows open at that
			// moment without piling up duplicates.
			this.mnOpenDirList.MenuItems.Clear();

			foreach(Form form in FileController.GetInstance().MainForm.MdiChildren) {
				// Every MDI child is cast to ListViewForm; a window's text is listed only if it
				// resolves to an existing directory.
				ListViewForm lsForm = (ListViewForm)form;
                if (LanlalorDirectory.ExistsDir(FileUtility.GetPhisicalPath(lsForm.Text)))
                {
                    LanlalorImageMenuItem dirMenu = new LanlalorImageMenuItem(lsForm.Text);
                    dirMenu.Click += new EventHandler(dirListMenu_Click);
                    this.mnOpenDirList.MenuItems.Add(dirMenu);
                }
			}
		}
		private void dirListMenu_Click(object sender, System.EventArgs e)
		{
			LanlalorImageMenuItem clickedMenuItem = (LanlalorImageMenuItem)sender;
			// Writes into whichever path textbox is currently visible.
			this.ActiveTextBox.Text = clickedMenuItem.Text;
		}
		private void mnOpenDirList_Click(object sender, System.EventArgs e)
		{
		}
		private void contextDest_Popup(object sender, EventArgs e)
		{
			// Same rebuild as contextMenu_Popup, but the items write into the destination textbox.
			this.mnDestOpenDirList.MenuItems.Clear();
			foreach(Form form in FileController.GetInstance().MainForm.MdiChildren) {
				ListViewForm lsForm = (ListViewForm)form;
                if (LanlalorDirectory.ExistsDir(FileUtility.GetPhisicalPath(lsForm.Text)))
                {
                    LanlalorImageMenuItem dirMenu = new LanlalorImageMenuItem(lsForm.Text);
                    dirMenu.Click += new EventHandler(destDirListMenu_Click);
                    this.mnDestOpenDirList.MenuItems.Add(dirMenu);
                }
			}
		}
		private void destDirListMenu_Click(object sender, System.EventArgs e)
		{
			LanlalorImageMenuItem clickedMenuItem = (LanlalorImageMenuItem)sender;
			this.txtDest.Text = clickedMenuItem.Text;
		}
		private void mnDestOpenDir_Click(object sender, System.EventArgs e)
		{
			OpenDirectory(this.txtDest);
		}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// フォルダ・ファイルのお気に入りの事前入力
		/// </summary>
		public void SetFolderFavorite(string[] pathArray)
		{
			// 名前
			string name = System.IO.Path.GetFileNameWithoutExtension(pathArray[0]);
			// The name comes from the first path without its extension, so pathArray needs at
			// least one element.
			this.txtName.Text = name;
			
			bool isFileItemExists = false;
			// リストに積む
			foreach (string filePath in pathArray)
			{
                // Directories go into both lists. Files go only into the copy/move list. Paths
                // that are neither are dropped.
                if (LanlalorDirectory.ExistsDir(filePath))
				{
					this.lsPathO.Items.Add(filePath);
					this.lsPathC.Items.Add(filePath);
				}
                else if (LanlalorDirectory.ExistsFile(filePath))
				{
					this.lsPathC.Items.Add(filePath);
					// One file selects index 2 (third combo item) and fills the launcher path; a
					// second file switches to index 3 (fourth item).
					if(isFileItemExists)
						this._preparedCmdIndex = 3;
					else {
						this._preparedCmdIndex = 2;
						this.txtPathL.Text = filePath;
					}
					isFileItemExists = true;
				}
			}
		}

		public void SetFileOperationFavorite(FileTask fileTask)
		{
			// The file command value is offset by 2 to give the combo index.
			this._preparedCmdIndex = (int)fileTask.CmdType + 2;
			if(fileTask.CmdType == LanlalorFileCommandTypeEnum.Copy 
				|| fileTask.CmdType == LanlalorFileCommandTypeEnum.Move){
			
				foreach(string path in fileTask.SourceArray) {
					this.lsPathC.Items.Add(path);
				}
				this.txtDest.Text = fileTask.Dest;
			}
			else {
				foreach(string path in fileTask.SourceArray) {
					this.lsPathO.Items.Add(path);

				}
			}

			string name = string.Empty;
			switch(fileTask.CmdType) 
			{
				case LanlalorFileCommandTypeEnum.Copy:
					name = "コピー";
					break;
				case LanlalorFileCommandTypeEnum.Move:
					name = "移動";
					break;
				case LanlalorFileCommandTypeEnum.Kill:
					name = "完全削除";
					break;
			}
			this.txtName.Text = name;
			this.txtFilterC.Text = fileTask.Filter;
			// Makes Application_Idle apply _preparedCmdIndex.
			this._prepared = true;
		}
		#endregion
		
		#region プライベートメソッド
		/// <summary>
		/// 入力値の検証
		/// </summary>
		private bool ValidateInput()
		{
			bool isOk = true;
			// A missing name is the only failure that moves focus; it returns at once without
			// checking the panels.
			if(this.txtName.Text == String.Empty) {
				MsgBoxManager.ShowWarning(Application.ProductName ,"名前が入力されていません。");
				this.txtName.Focus();
				return false;
			}
			
			// Only the visible panel is checked, matching what CreateFavorite will read.
			if(this.pnLauncher.Visible == true) {
				if(this.txtPathL.Text == string.Empty) {
					MsgBoxManager.ShowWarning(Application.ProductName ,"ファイル名が入力されていません。");
					isOk = false;
				}
			}else if(this.pnOther.Visible == true) {
				if(this.lsPathO.Items.Count == 0) {
					MsgBoxManager.ShowWarning(Application.ProductName ,"ファイル・フォルダが一項目も登録されていません。");
					isOk = false;
				}
			}else if(this.pnCopyMove.Visible == true) {
				if(this.lsPathC.Items.Count == 0) {
					MsgBoxManager.ShowWarning(Application.ProductName ,"コピー・移動元が一項目も登録されていません。");
					isOk = false;
				}
				else if(this.txtDest.Text == string.Empty) {
					MsgBoxManager.ShowWarning(Application.ProductName ,"コピー・移動先が入力されていません。");
					isOk = false;
				}
				
				// ファイルだった場合
				if(LanlalorDirectory.ExistsFile(this.txtDest.Text)) {
					MsgBoxManager.ShowWarning(Application.ProductName ,"コピー・移動先にファイルが指定されています。");
					isOk = false;
				}


			}
			return isOk;
		}
		/// <summary>
		/// Favoriteの作成
		/// </summary>
		private Favorite CreateFavorite()
		{
			Favorite fav = new Favorite(this.txtName.Text);
			// Encoding example for copy/move: sources [C:\a, C:\b], destination D:\x, overwrite
			// index 1, filter *.txt gives Path "C:\a|C:\b>D:\x" and Option "1|*.txt".
			fav.CommandType = (FavoriteCommandTypeEnum)this.cbCommandType.SelectedIndex;
			switch(fav.CommandType)
			{
				case FavoriteCommandTypeEnum.FavoriteFolder:
				case FavoriteCommandTypeEnum.FolderCombine:
				case FavoriteCommandTypeEnum.Delete:
					fav.Path = GetListBoxItemsString(this.lsPathO);				
					break;
				case FavoriteCommandTypeEnum.Kill:
					fav.Path	= GetListBoxItemsString(this.lsPathO);
					fav.Option	= this.txtFilterC.Text;
					break;
				case FavoriteCommandTypeEnum.Launcher:
					fav.Path	= this.txtPathL.Text;
					fav.Option	= this.txtOptionL.Text;
					break;
				case FavoriteCommandTypeEnum.Copy:
				case FavoriteCommandTypeEnum.Move:
					fav.Path = GetListBoxItemsString(this.lsPathC) + ">" +  this.txtDest.Text;
					fav.Option = this.cbFileOpeOverwrite.SelectedIndex.ToString() + "|" +  this.txtFilterC.Text;
					break;
			}
			return fav;
		}
		/// <summary>
		/// フォームへフォルダ情報をバインド
		/// </summary>
		private void FavoriteBind()
		{
			// Nothing to bind when adding a new favorite.
			if(this._targetTn == null) return;
			this.txtName.Text	= this._targetTn.Favorite.Name;

			switch(this._targetTn.Favorite.CommandType) 
			{
				case FavoriteCommandTypeEnum.FavoriteFolder:
				case FavoriteCommandTypeEnum.FolderCombine:
				case FavoriteCommandTypeEnum.Delete:
				{
					// Reverses GetListBoxItemsString; empty pieces are skipped, so "a||b" loads as
					// two entries.
					string[] pathList = this._targetTn.Favorite.Path.Split('|');
					foreach (string item in pathList)
					{
						if(item != String.Empty)
							this.lsPathO.Items.Add(item);
					}
					break;
				}
				case FavoriteCommandTypeEnum.Kill:
				{
					string[] path  = this._targetTn.Favorite.Path.Split('|');
					foreach (string item in path)
					{
						if(item != String.Empty)
							this.lsPathO.Items.Add(item);
					}
					this.txtFilterC.Text = this._targetTn.Favorite.Option;
					break;
				}
				case FavoriteCommandTypeEnum.Launcher:
					this.txtPathL.Text	= this._targetTn.Favorite.Path;
					this.txtOptionL.Text	= this._targetTn.Favorite.Option;
					break;
				case FavoriteCommandTypeEnum.Copy:
				case FavoriteCommandTypeEnum.Move:
				{
					// コピー元・コピー先
					string[] path  = this._targetTn.Favorite.Path.Split('>');
					// Text before '>' holds the sources; the destination is taken from the second
					// piece.
					string[] pathSource = path[0].Split('|');
					foreach (string item in pathSource)
					{
						if(item != String.Empty)
							this.lsPathC.Items.Add(item);
					}
					this.txtDest.Text	= path[1];

					// 上書きオプション
					try
					{
						// The first piece is the overwrite index. The remaining pieces are joined
						// back with '|', so "0|a|b" gives index 0 and filter "a|b".
						string[] options = this._targetTn.Favorite.Option.Split('|');
						if(options.Length > 0) {
							this.cbFileOpeOverwrite.SelectedIndex = System.Convert.ToInt32(options[0]);
						}
						if(options.Length > 1) {
							this.txtFilterC.Text = string.Join("|", options, 1, options.Length - 1);
						}
					}
					catch
					{
						// A non-numeric or out-of-range index falls back to the first overwrite
						// choice.
						this.cbFileOpeOverwrite.SelectedIndex = 0;
					}
					break;
				}
			}
			return;
		}
		/// <summary>
		/// ファイル参照
		/// </summary>
		private void OpenFile(TextBox textBox)
		{
			// 参照開始位置の変更
			if(textBox.Text != string.Empty) {
				// Starts the dialog at the current path when one is entered.
				this.ofDlg.FileName = textBox.Text;
			}
			DialogResult result = this.ofDlg.ShowDialog();
			// Any result other than Cancel copies the chosen file back into the textbox.
			if(result != DialogResult.Cancel) {
				textBox.Text = this.ofDlg.FileName;
			}
		}

		/// <summary>
		/// フォルダ参照
		/// </summary>
		private void OpenDirectory(TextBox textBox)
		{
			// 参照開始位置の変更
			if(textBox.Text != string.Empty) {
				// Starts the browser at the current path when one is entered.
				this.fbDlg.SelectedPath = textBox.Text;
			}
			DialogResult result = this.fbDlg.ShowDialog();
			
			// Any result other than Cancel copies the chosen folder back into the textbox.
			if(result != DialogResult.Cancel) {
				textBox.Text = this.fbDlg.SelectedPath;
			}
		}
		/// <summary>
		/// 末尾に*.*を付与
		/// </summary>
		private void AddContentsMark(TextBox textBox)
		{
			if(textBox.Text != string.Empty) {
				// Path.Combine inserts a separator only when one is missing: "C:\temp" becomes
				// "C:\temp\*.*". Empty text is left unchanged.
				textBox.Text = System.IO.Path.Combine(textBox.Text, "*.*");
			}
		}

		private string GetListBoxItemsString(ListBox listBox)
		{
			string path = string.Empty;
			// Each item is followed by '|'. TrimEnd then removes all trailing '|' characters, so
			// [a,b] gives "a|b" and an empty list gives "".
			foreach(object item in listBox.Items) {
				path += item.ToString() + "|";
			}
			return path.TrimEnd('|');
		}

		private void SetAutoComplete()
		{
			// Only the path and destination boxes get file-system completion; the name, option and
			// filter boxes do not.
			TextBox[] textBoxArray = {this.txtDest, this.txtPathC, this.txtPathL, this.txtPathO};
			SetAutoComplete(textBoxArray);
		}
		private void SetAutoComplete(TextBox[] textBoxes)
		{
			foreach(TextBox tb in textBoxes) {
                // Suggestions come from the file system only, and completion text is appended as
                // the user types.
                LANLALOR.Utility.Win32.SetAutoComplete(tb, LANLALOR.Utility.Win32.SHAutoCompleteFlags.SHACF_FILESYS_ONLY |
                                            LANLALOR.Utility.Win32.SHAutoCompleteFlags.SHACF_AUTOAPPEND_FORCE_ON );
            }

		}
		#endregion
	}
}
