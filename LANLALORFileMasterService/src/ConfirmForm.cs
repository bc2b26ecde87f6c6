/*
 * Shows a modal overwrite prompt that compares an existing file or folder with the item about to
 * replace it, and returns the user's choice as the dialog result. The constructor sets IsFile
 * first, then the filter, then Source and Dest. Their setters fill the path, size and timestamp
 * fields for each side. On Load the combo box shows the current overwrite mode, and on the first
 * idle tick the shell icons for both paths are loaded and painted over hidden picture boxes. Every
 * button writes the confirm-again flag and the chosen mode back before the dialog closes. The
 * rename button instead closes with Retry and a new destination path.
 */
namespace LANLALOR.FileMasterService
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using LANLALOR.Utility;
	using LANLALOR.WCL;

	/// <summary>
	/// 上書き確認画面
	/// </summary>
	public class ConfirmForm : System.Windows.Forms.Form
	{
		#region "定数"

		/// <summary>
		/// Title used when a single item collides; {0} receives the item name.
		/// </summary>
		private const string TITLE = "「{0}」はすでにこのフォルダに存在します。\n上書きしてもよろしいですか？";
		/// <summary>
		/// Title used when the destination ends in "\*.*", meaning any file inside the named folder
		/// may collide.
		/// </summary>
		private const string TITLE2 = "「{0}」フォルダ内のファイルはすでにこのフォルダに存在する可能性があります。\n上書きしてもよろしいですか？";

		/// <summary>更新日時見出し</summary>
		private const string LASTWRITE = "更新日時：";

		#endregion
		#region "メンバー変数"

		private string _source = String.Empty;
		private string _dest = String.Empty;
		private bool _isFile = false;
		private OverWriteTypeEnum _overWriteType;
		private System.Drawing.Icon _icoSource = null;
		private System.Drawing.Icon _icoDest = null;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnYesAll;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PictureBox picSource;
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.GroupBox gpSource;
		private System.Windows.Forms.Label lblFileSizeS;
		private System.Windows.Forms.Label lblLastWriteTimeS;
		private System.Windows.Forms.LinkLabel linkOpenS;
		private System.Windows.Forms.LinkLabel linkPropertyS;
		private System.Windows.Forms.GroupBox gpDest;
		private System.Windows.Forms.LinkLabel linkPropertyD;
		private System.Windows.Forms.LinkLabel linkOpenD;
		private System.Windows.Forms.Label lblLastWriteTimeD;
		private System.Windows.Forms.Label lblFileSizeD;
		private System.Windows.Forms.PictureBox picDest;

		/// <summary>次回から確認メッセージを表示しない（true:表示しない）</summary>
		private System.Windows.Forms.CheckBox chkNoConfirm;
		private System.Windows.Forms.TextBox txtPathS;
		private System.Windows.Forms.TextBox txtPathD;
		/// <summary>
		/// Shown after the destination path only in folder mode, so it must be assigned before
		/// Dest.
		/// </summary>
		private string _filter = String.Empty;
		/// <summary>新しい上書き先パス</summary>
		private string _renamedDest = String.Empty;
		private LANLALOR.WCL.LanlalorFlatComboBox cbOverWriteType;
		private System.Windows.Forms.Button btnRename;

		/// <summary>
		/// Stays null because the designer code adds no components; Dispose checks for that.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region "プロパティ"

		/// <summary>ファイルならtrue</summary>
		public bool IsFile
		{
			set
			{
				// Must be set before Source and Dest, because both setters choose their layout
				// from this flag.
				_isFile = value;

				if(value)
				{
					gpSource.Text = "現在のファイル";
					gpDest.Text = "上書きする新しいファイル";
				}
				else
				{
					gpSource.Text = "現在のフォルダ";
					gpDest.Text = "上書きする新しいフォルダ";
				}
			}
			get{return _isFile;}
		}
		/// <summary>ソースパス</summary>
		public string Source
		{
			set
			{
				_source = value;

				if(IsFile)
				{
					LanlalorFileInfo hfi = new LanlalorFileInfo(_source);

					txtPathS.Text = hfi.Path;
					lblFileSizeS.Text=FileUtility.GetTotalSizeString(hfi.FileSize);
					lblLastWriteTimeS.Text=LASTWRITE + hfi.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss");
				}
				else
				{
					// Folders show no size, only the path and the last write time.
					LanlalorFileInfo hfi = new LanlalorFileInfo(_source);
					
					txtPathS.Text = hfi.Path;
					lblFileSizeS.Text = String.Empty;
					lblLastWriteTimeS.Text=LASTWRITE + hfi.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss");
				}
			}
			get{return _source;}
		}
		/// <summary>ターゲットパス</summary>
		public string Dest
		{
			set
			{
				_dest=value;

				if(IsFile)
				{
					LanlalorFileInfo hfi = new LanlalorFileInfo(_dest);

					txtPathD.Text = hfi.Path;
					lblFileSizeD.Text=FileUtility.GetTotalSizeString(hfi.FileSize);
					lblLastWriteTimeD.Text=LASTWRITE + hfi.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss");
				}
				else
				{
					// Strips the wildcard suffix before reading info, for example "C:\a\b\*.*"
					// becomes "C:\a\b".
					LanlalorFileInfo hfi = new LanlalorFileInfo(_dest.Replace("\\*.*",String.Empty));
					
					txtPathD.Text = hfi.Path;

					if(_filter!=String.Empty)
					{
						// With filter "*.txt" the box reads "C:\a\b\【*.txt】".
						txtPathD.Text+=@"\【"+_filter+@"】";
					}

					lblFileSizeD.Text = String.Empty;
					lblLastWriteTimeD.Text=LASTWRITE + hfi.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss");
				}
			}
			get{return _dest;}
		}
		/// <summary>ファイルの上書き方式 </summary>
		public OverWriteTypeEnum OverWriteType
		{
			set{_overWriteType = value;}
			get{return _overWriteType;}
		}
		/// <summary>新しい上書き先パス</summary>
		public string RenamedDest
		{
			get{return _renamedDest;}
			set{_renamedDest=value;}
		}
		#endregion
		#region "コンストラクタ"

		public ConfirmForm()
		{
			// Controls must exist before the property setters touch them, which is why the other
			// constructor chains here.
			InitializeComponent();
			// Reads the static colors, so SetColors has to be called before the form is
			// constructed.
			ColorHelper.SetColor(this, _foreColor, _backColor);
		}
		public ConfirmForm(string source, string dest, string filter, LanlalorFileCommandTypeEnum commandType, OverWriteTypeEnum overWriteType) : this()
		{
			// --- 初期処理 ---
			IsFile = LanlalorDirectory.ExistsFile(source);

			_filter = filter;

			Source = source;
			Dest = dest;
			OverWriteType = overWriteType;

			// 上書き先が「*.*」でないなら、強制上書き確認
			if(!dest.EndsWith(@"\*.*"))
			{
				// For example "C:\x\report.doc" puts "report.doc" into the single-item title.
				lblTitle.Text = string.Format(TITLE, System.IO.Path.GetFileName(dest));
			}
			else
			{
				// For example "C:\a\b\*.*" is trimmed to "C:\a\b", and "b" fills the folder-level
				// title.
				lblTitle.Text = string.Format(TITLE2, System.IO.Path.GetFileName(dest.Replace(@"\*.*",string.Empty)));
			}

			// 移動先なら確認しない
			if(commandType == LanlalorFileCommandTypeEnum.Move)
			{
				// Move operations always overwrite. The combo box is disabled, so Load shows Force
				// and the button handlers read Force back unchanged.
				this.OverWriteType = OverWriteTypeEnum.Force;
				cbOverWriteType.Enabled = false;
			}
		}
		#endregion
		#region "Disposeメソッド"

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region "Windows フォーム デザイナで生成されたコード "

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfirmForm));
			this.lblTitle = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnYesAll = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.picSource = new System.Windows.Forms.PictureBox();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.chkNoConfirm = new System.Windows.Forms.CheckBox();
			this.gpSource = new System.Windows.Forms.GroupBox();
			this.txtPathS = new System.Windows.Forms.TextBox();
			this.linkPropertyS = new System.Windows.Forms.LinkLabel();
			this.linkOpenS = new System.Windows.Forms.LinkLabel();
			this.lblLastWriteTimeS = new System.Windows.Forms.Label();
			this.lblFileSizeS = new System.Windows.Forms.Label();
			this.gpDest = new System.Windows.Forms.GroupBox();
			this.txtPathD = new System.Windows.Forms.TextBox();
			this.linkPropertyD = new System.Windows.Forms.LinkLabel();
			this.linkOpenD = new System.Windows.Forms.LinkLabel();
			this.lblLastWriteTimeD = new System.Windows.Forms.Label();
			this.lblFileSizeD = new System.Windows.Forms.Label();
			this.picDest = new System.Windows.Forms.PictureBox();
			this.cbOverWriteType = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.btnRename = new System.Windows.Forms.Button();
			this.gpSource.SuspendLayout();
			this.gpDest.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(48, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(472, 40);
			this.lblTitle.TabIndex = 0;
			// 
			// btnYes
			// 
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnYes.Location = new System.Drawing.Point(8, 256);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(100, 24);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "はい(&Y)";
			this.btnYes.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNo.Location = new System.Drawing.Point(320, 256);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(100, 24);
			this.btnNo.TabIndex = 4;
			this.btnNo.Text = "いいえ(&N)";
			this.btnNo.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnYesAll
			// 
			this.btnYesAll.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnYesAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnYesAll.Location = new System.Drawing.Point(112, 256);
			this.btnYesAll.Name = "btnYesAll";
			this.btnYesAll.Size = new System.Drawing.Size(100, 24);
			this.btnYesAll.TabIndex = 2;
			this.btnYesAll.Text = "すべて上書き(&A)";
			this.btnYesAll.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(424, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.Button_Click);
			// 
			// picSource
			// 
			this.picSource.Location = new System.Drawing.Point(16, 24);
			this.picSource.Name = "picSource";
			this.picSource.Size = new System.Drawing.Size(32, 32);
			this.picSource.TabIndex = 5;
			this.picSource.TabStop = false;
			this.picSource.Visible = false;
			// 
			// picIcon
			// 
			this.picIcon.BackColor = System.Drawing.Color.Transparent;
			this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
			this.picIcon.Location = new System.Drawing.Point(8, 0);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(32, 32);
			this.picIcon.TabIndex = 6;
			this.picIcon.TabStop = false;
			// 
			// chkNoConfirm
			// 
			this.chkNoConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkNoConfirm.Location = new System.Drawing.Point(8, 224);
			this.chkNoConfirm.Name = "chkNoConfirm";
			this.chkNoConfirm.Size = new System.Drawing.Size(224, 24);
			this.chkNoConfirm.TabIndex = 6;
			this.chkNoConfirm.Text = "次回から確認ダイアログを表示しない(&D)";
			// 
			// gpSource
			// 
			this.gpSource.Controls.Add(this.txtPathS);
			this.gpSource.Controls.Add(this.linkPropertyS);
			this.gpSource.Controls.Add(this.linkOpenS);
			this.gpSource.Controls.Add(this.lblLastWriteTimeS);
			this.gpSource.Controls.Add(this.lblFileSizeS);
			this.gpSource.Controls.Add(this.picSource);
			this.gpSource.Location = new System.Drawing.Point(8, 56);
			this.gpSource.Name = "gpSource";
			this.gpSource.Size = new System.Drawing.Size(512, 72);
			this.gpSource.TabIndex = 8;
			this.gpSource.TabStop = false;
			this.gpSource.Text = "現在のファイル・フォルダ";
			this.gpSource.Paint += new System.Windows.Forms.PaintEventHandler(this.gpSource_Paint);
			// 
			// txtPathS
			// 
			this.txtPathS.BackColor = System.Drawing.Color.Pink;
			this.txtPathS.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPathS.ForeColor = System.Drawing.Color.MediumBlue;
			this.txtPathS.Location = new System.Drawing.Point(56, 24);
			this.txtPathS.Name = "txtPathS";
			this.txtPathS.ReadOnly = true;
			this.txtPathS.Size = new System.Drawing.Size(336, 12);
			this.txtPathS.TabIndex = 0;
			this.txtPathS.Text = "";
			// 
			// linkPropertyS
			// 
			this.linkPropertyS.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkPropertyS.Location = new System.Drawing.Point(408, 48);
			this.linkPropertyS.Name = "linkPropertyS";
			this.linkPropertyS.Size = new System.Drawing.Size(88, 16);
			this.linkPropertyS.TabIndex = 4;
			this.linkPropertyS.TabStop = true;
			this.linkPropertyS.Text = "プロパティの表示";
			this.linkPropertyS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPropertyS_LinkClicked);
			// 
			// linkOpenS
			// 
			this.linkOpenS.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkOpenS.Location = new System.Drawing.Point(408, 24);
			this.linkOpenS.Name = "linkOpenS";
			this.linkOpenS.Size = new System.Drawing.Size(88, 16);
			this.linkOpenS.TabIndex = 3;
			this.linkOpenS.TabStop = true;
			this.linkOpenS.Text = "開く";
			this.linkOpenS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOpenS_LinkClicked);
			// 
			// lblLastWriteTimeS
			// 
			this.lblLastWriteTimeS.Location = new System.Drawing.Point(56, 48);
			this.lblLastWriteTimeS.Name = "lblLastWriteTimeS";
			this.lblLastWriteTimeS.Size = new System.Drawing.Size(208, 16);
			this.lblLastWriteTimeS.TabIndex = 1;
			this.lblLastWriteTimeS.Text = "更新日時：2005年1月1日 10:00:00";
			// 
			// lblFileSizeS
			// 
			this.lblFileSizeS.Location = new System.Drawing.Point(264, 48);
			this.lblFileSizeS.Name = "lblFileSizeS";
			this.lblFileSizeS.Size = new System.Drawing.Size(56, 16);
			this.lblFileSizeS.TabIndex = 2;
			this.lblFileSizeS.Text = "150KB";
			// 
			// gpDest
			// 
			this.gpDest.Controls.Add(this.txtPathD);
			this.gpDest.Controls.Add(this.linkPropertyD);
			this.gpDest.Controls.Add(this.linkOpenD);
			this.gpDest.Controls.Add(this.lblLastWriteTimeD);
			this.gpDest.Controls.Add(this.lblFileSizeD);
			this.gpDest.Controls.Add(this.picDest);
			this.gpDest.Location = new System.Drawing.Point(8, 144);
			this.gpDest.Name = "gpDest";
			this.gpDest.Size = new System.Drawing.Size(512, 72);
			this.gpDest.TabIndex = 9;
			this.gpDest.TabStop = false;
			this.gpDest.Text = "上書きする新しいファイル・フォルダ";
			this.gpDest.Paint += new System.Windows.Forms.PaintEventHandler(this.gpDest_Paint);
			// 
			// txtPathD
			// 
			this.txtPathD.BackColor = System.Drawing.Color.Pink;
			this.txtPathD.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPathD.ForeColor = System.Drawing.Color.MediumBlue;
			this.txtPathD.Location = new System.Drawing.Point(56, 24);
			this.txtPathD.Name = "txtPathD";
			this.txtPathD.ReadOnly = true;
			this.txtPathD.Size = new System.Drawing.Size(336, 12);
			this.txtPathD.TabIndex = 0;
			this.txtPathD.Text = "";
			// 
			// linkPropertyD
			// 
			this.linkPropertyD.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkPropertyD.Location = new System.Drawing.Point(408, 48);
			this.linkPropertyD.Name = "linkPropertyD";
			this.linkPropertyD.Size = new System.Drawing.Size(88, 16);
			this.linkPropertyD.TabIndex = 4;
			this.linkPropertyD.TabStop = true;
			this.linkPropertyD.Text = "プロパティの表示";
			this.linkPropertyD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPropertyD_LinkClicked);
			// 
			// linkOpenD
			// 
			this.linkOpenD.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkOpenD.Location = new System.Drawing.Point(408, 24);
			this.linkOpenD.Name = "linkOpenD";
			this.linkOpenD.Size = new System.Drawing.Size(88, 16);
			this.linkOpenD.TabIndex = 3;
			this.linkOpenD.TabStop = true;
			this.linkOpenD.Text = "開く";
			this.linkOpenD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOpenD_LinkClicked);
			// 
			// lblLastWriteTimeD
			// 
			this.lblLastWriteTimeD.Location = new System.Drawing.Point(56, 48);
			this.lblLastWriteTimeD.Name = "lblLastWriteTimeD";
			this.lblLastWriteTimeD.Size = new System.Drawing.Size(208, 16);
			this.lblLastWriteTimeD.TabIndex = 1;
			this.lblLastWriteTimeD.Text = "更新日時：2005年1月1日 10:00:00";
			// 
			// lblFileSizeD
			// 
			this.lblFileSizeD.Location = new System.Drawing.Point(264, 48);
			this.lblFileSizeD.Name = "lblFileSizeD";
			this.lblFileSizeD.Size = new System.Drawing.Size(56, 16);
			this.lblFileSizeD.TabIndex = 2;
			this.lblFileSizeD.Text = "150KB";
			// 
			// picDest
			// 
			this.picDest.Location = new System.Drawing.Point(16, 24);
			this.picDest.Name = "picDest";
			this.picDest.Size = new System.Drawing.Size(32, 32);
			this.picDest.TabIndex = 5;
			this.picDest.TabStop = false;
			this.picDest.Visible = false;
			// 
			// cbOverWriteType
			// 
			this.cbOverWriteType.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.CtrlAltDown;
			this.cbOverWriteType.BackColor = System.Drawing.Color.Pink;
			this.cbOverWriteType.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbOverWriteType.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbOverWriteType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOverWriteType.EnabledAutoComplete = false;
			this.cbOverWriteType.EnabledGradient = true;
			this.cbOverWriteType.EnabledHoverPaint = true;
			this.cbOverWriteType.ForeColor = System.Drawing.Color.Blue;
			this.cbOverWriteType.Items.AddRange(new object[] {
																 "日付が新しい、またはサイズが違う",
																 "強制上書き",
																 "上書きなし",
																 "元ファイルをリネーム"});
			this.cbOverWriteType.Location = new System.Drawing.Point(320, 224);
			this.cbOverWriteType.Name = "cbOverWriteType";
			this.cbOverWriteType.Size = new System.Drawing.Size(200, 20);
			this.cbOverWriteType.TabIndex = 7;
			// 
			// btnRename
			// 
			this.btnRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRename.Location = new System.Drawing.Point(216, 256);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(100, 24);
			this.btnRename.TabIndex = 3;
			this.btnRename.Text = "リネームする(&R)";
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// ConfirmForm
			// 
			this.AcceptButton = this.btnYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(530, 288);
			this.Controls.Add(this.btnRename);
			this.Controls.Add(this.cbOverWriteType);
			this.Controls.Add(this.gpSource);
			this.Controls.Add(this.chkNoConfirm);
			this.Controls.Add(this.picIcon);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnYesAll);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.gpDest);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "上書き確認";
			this.Load += new System.EventHandler(this.ConfirmForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConfirmForm_Paint);
			this.gpSource.ResumeLayout(false);
			this.gpDest.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ConfirmForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// ソースのアイコンを表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gpSource_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(_icoSource != null)
			{
				// picSource is hidden and serves only as the drawing position. Until the idle
				// handler has loaded an icon, nothing is drawn.
				e.Graphics.DrawIcon(_icoSource, picSource.Left, picSource.Top);
			}
		}

		/// <summary>
		/// ターゲットのアイコンを表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gpDest_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(_icoDest != null)
			{
				e.Graphics.DrawIcon(_icoDest, picDest.Left, picDest.Top);
			}
		}


		/// <summary>
		/// 画面ロード
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ConfirmForm_Load(object sender, System.EventArgs e)
		{
			// 前回の上書き区分
			cbOverWriteType.SelectedIndex = (int)this.OverWriteType;

			// Icon extraction waits until the form has been shown, so loading does not hold up the
			// first display.
			System.Windows.Forms.Application.Idle +=new EventHandler(Application_Idle);
		}

		/// <summary>
		/// 画面アイドル状態
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Application_Idle(object sender, System.EventArgs e)
		{
			// 一旦、アイドルイベントを止める
			System.Windows.Forms.Application.Idle -=new EventHandler(Application_Idle);
			
			// システムアイコンイメージリストのハンドルを取得する
			try
			{
				// If extraction fails, the exception is swallowed and the icon stays null, and the
				// paint handler then skips it.
				this._icoSource = ExtractIcons.GetIconForSize(this._source, false);
			}
			catch
			{
			}

			try
			{
				// Same wildcard stripping as the Dest setter, so the folder's own icon is fetched.
				this._icoDest = ExtractIcons.GetIconForSize(this._dest.Replace(@"\*.*",String.Empty), false);
			}
			catch
			{
			}
			// Repaints the group boxes so their Paint handlers draw the newly loaded icons.
			this.Refresh();
		}

		/// <summary>
		/// Shared by Yes, No, Yes-to-all and Cancel, so the checkbox and mode are saved whichever
		/// button is pressed, before ShowDialog returns. The cast maps item index to enum value, so
		/// the four combo items must stay in the enum's numeric order.
		/// </summary>
		private void Button_Click(object sender, System.EventArgs e)
		{
			//--------------------------------------
			// ①確認非表示設定を更新
			//--------------------------------------
			FileTask.IsOverWriteConfirm = !chkNoConfirm.Checked;
			//--------------------------------------
			// ②ファイルの上書き方式 を更新
			//--------------------------------------
			this.OverWriteType = (OverWriteTypeEnum)(cbOverWriteType.SelectedIndex);

		}






		/// <summary>
		/// リネーム画面を呼び出す
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRename_Click(object sender, System.EventArgs e)
		{
			//--------------------------------------
			// ①確認非表示設定を更新
			//--------------------------------------
			FileTask.IsOverWriteConfirm = !chkNoConfirm.Checked;

			//--------------------------------------
			// ②ファイルの上書き方式 を更新
			//--------------------------------------
			this.OverWriteType = (OverWriteTypeEnum)(cbOverWriteType.SelectedIndex);

			//--------------------------------------
			// ③リネーム画面へ
			//--------------------------------------
			InputRenameForm frm = new InputRenameForm(this.Source);
			// The rename dialog takes on this dialog's current colors.
			frm.SetColors(this.ForeColor,this.BackColor);

			DialogResult ret=frm.ShowDialog();

			// Any result except Cancel counts as accepted. On Cancel this dialog stays open.
			if(ret!=DialogResult.Cancel)
			{
				RenamedDest = frm.NewDest;
				// Assigning DialogResult closes this modal form. Retry is the only result that
				// comes with RenamedDest filled in.
				base.DialogResult = DialogResult.Retry;
			}
		}


		/// <summary>
		/// ソースパスを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkOpenS_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.Open(_source);
		}
		/// <summary>
		/// ターゲットパスを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkOpenD_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The wildcard suffix is removed so the folder itself is opened.
			this.Open(_dest.Replace(@"\*.*", String.Empty));
		}


		/// <summary>
		/// ソースパスのプロパティ画面を開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkPropertyS_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.ShowProperty(_source);
		}
		/// <summary>
		/// ターゲットパスのプロパティ画面を開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkPropertyD_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The wildcard suffix is removed so the folder's own properties are shown.
			this.ShowProperty(_dest.Replace(@"\*.*",String.Empty));
		}

		/// <summary>
		/// エクスプローラーでパス（ディレクトリ or ファイル）を開く
		/// </summary>
		private void Open(string path)
		{
			// The wait cursor covers the launch and is restored in finally, even when starting the
			// process fails.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				if(LanlalorDirectory.ExistsDir(path))
				{
					// Directories are opened in a new Explorer window. Other paths are started
					// through the shell, which uses the file's associated program.
					System.Diagnostics.Process.Start("explorer.exe", path);
				}
				else
				{
					System.Diagnostics.Process.Start(path);
				}
			}
			catch(Exception e)
			{
				// A launch failure is shown to the user rather than thrown back to the link
				// handler.
				MsgBoxManager.ShowError("起動エラー", e.Message);
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// ファイル・ディレクトリのプロパティダイアログを表示する
		/// ※コンテキストメニューの「プロパティ」と同等
		/// </summary>
		/// <param name="path"></param>
		private void ShowProperty(string path)
		{
			// Passes this window's handle together with the path.
			Win32.ShowFileProperty(Handle, path);
		}


		// 画面の色
		private static System.Drawing.Color _foreColor = System.Drawing.Color.Black;
		/// <summary>
		/// Static, so SetColors changes the colors of every ConfirmForm created afterwards.
		/// </summary>
		private static System.Drawing.Color _backColor = System.Drawing.Color.Pink;

		/// <summary>画面の色を設定する</summary>
		public static void SetColors(System.Drawing.Color foreColor, System.Drawing.Color backColor)
		{
			_foreColor = foreColor;
			_backColor = backColor;
		}
	}
}
