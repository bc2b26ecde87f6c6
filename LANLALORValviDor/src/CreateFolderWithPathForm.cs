/*
 * A dialog that creates a folder at a typed path. The caller sets FolderPath, which also fills the
 * text box, and on Load the caret moves to the end so a name can be typed after it. The OK handler
 * trims the input. It rejects input that is empty or unchanged and paths that already exist. It
 * resolves relative input against FolderPath, then creates the folder and closes with OK. If
 * creation fails, an error is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 入力したパスのフォルダを、途中のフォルダも含めて作成する画面です。
	/// </summary>
	public class CreateFolderWithPathForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.TextBox txtPath;
		private LanlalorButton btnOk;
		private LanlalorButton btnCancel;
		private System.ComponentModel.Container components = null;
		/// <summary>基準のフォルダ（末尾に区切り文字付き）</summary>
		private string _folderPath = string.Empty;
		#endregion

		#region ■ コンストラクタ
		public CreateFolderWithPathForm()
		{
			InitializeComponent();

			MainViewHelper.ChangeControlsColor(this);
		}
		#endregion

		#region ■ プロパティ
		/// <summary>
		/// 基準のフォルダ。入力欄の初期値になり、相対パスはここから作成します。
		/// </summary>
		public string FolderPath
		{
			get
			{
				return this._folderPath;
			}
			set
			{
				this._folderPath = value;
				// Overwrites whatever the text box holds, so set it before showing the dialog.
				this.txtPath.Text = value;
			}
		}
		#endregion

		#region ■ メソッド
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
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Location = new System.Drawing.Point(8, 12);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(440, 16);
			this.lblMsg.TabIndex = 0;
			this.lblMsg.Text = "作成するフォルダのパスを入力してください。(&P)";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(8, 32);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(440, 19);
			this.txtPath.TabIndex = 1;
			this.txtPath.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point(248, 64);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 23);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "作成(&O)";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(352, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 23);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル(&C)";
			// 
			// CreateFolderWithPathForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(456, 96);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.lblMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateFolderWithPathForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "パスからフォルダ作成";
			this.Load += new System.EventHandler(this.CreateFolderWithPathForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region ■ イベントハンドラ
		private void CreateFolderWithPathForm_Load(object sender, System.EventArgs e)
		{
			// 基準フォルダに続けて名前を打てるよう、カーソルを末尾に置く
			this.txtPath.SelectionStart = this.txtPath.Text.Length;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string path = this.txtPath.Text.Trim();

			// 基準フォルダのままでは作るフォルダの名前がない
			if(path == string.Empty || path == this._folderPath)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "フォルダ名が入力されていません。");
				this.txtPath.Focus();
				return;
			}

			// 相対パスは基準フォルダから
			if(!Path.IsPathRooted(path) && this._folderPath != string.Empty)
			{
				path = Path.Combine(this._folderPath, path);
			}

			if(LanlalorDirectory.ExistsFileOrDir(path))
			{
				MsgBoxManager.ShowWarning(Application.ProductName, path + "はすでに存在します。別の名前を指定してください。");
				this.txtPath.Focus();
				return;
			}

			try
			{
				LanlalorDirectory.Create(path);
				// Only success sets DialogResult, which closes the modal dialog; an exception
				// shows its message and keeps the typed path for correction.
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
		}
		#endregion
	}
}
