/*
 * A dialog that creates a run of numbered folders inside the directory given to the constructor.
 * Each name is the text box text followed by the start number plus an index, zero-padded to the
 * chosen digit count. GetFolderName builds each name, BindPreview shows the first and last, and
 * every input change refreshes that preview. The OK handler builds and checks every path before
 * creating any, then creates them in order and closes with OK.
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
	/// 連番フォルダ作成画面です。「名前＋連番」のフォルダをまとめて作成します。
	/// </summary>
	public class NewFolderExForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.NumericUpDown nudStart;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.NumericUpDown nudCount;
		private System.Windows.Forms.Label lblDigits;
		private System.Windows.Forms.NumericUpDown nudDigits;
		private System.Windows.Forms.Label lblPreview;
		private LanlalorButton btnOk;
		private LanlalorButton btnCancel;
		private System.ComponentModel.Container components = null;
		/// <summary>作成先のフォルダ</summary>
		private string _targetDir;
		#endregion

		#region ■ コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="targetDir">作成先のフォルダ</param>
		public NewFolderExForm(string targetDir)
		{
			InitializeComponent();

			MainViewHelper.ChangeControlsColor(this);

			this._targetDir = targetDir;
			this.Text = "連番フォルダ作成 - " + targetDir;
			// The designer sets initial values before attaching the change handlers, so there is
			// no preview until this call.
			BindPreview();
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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblStart = new System.Windows.Forms.Label();
			this.nudStart = new System.Windows.Forms.NumericUpDown();
			this.lblCount = new System.Windows.Forms.Label();
			this.nudCount = new System.Windows.Forms.NumericUpDown();
			this.lblDigits = new System.Windows.Forms.Label();
			this.nudDigits = new System.Windows.Forms.NumericUpDown();
			this.lblPreview = new System.Windows.Forms.Label();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDigits)).BeginInit();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(80, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "名前(&N)";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(96, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 19);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "新しいフォルダ";
			this.txtName.TextChanged += new System.EventHandler(this.input_Changed);
			// 
			// lblStart
			// 
			this.lblStart.Location = new System.Drawing.Point(8, 40);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(80, 16);
			this.lblStart.TabIndex = 2;
			this.lblStart.Text = "開始番号(&S)";
			// 
			// nudStart
			// 
			this.nudStart.Location = new System.Drawing.Point(96, 36);
			this.nudStart.Maximum = new System.Decimal(new int[] {99999, 0, 0, 0});
			this.nudStart.Name = "nudStart";
			this.nudStart.Size = new System.Drawing.Size(80, 19);
			this.nudStart.TabIndex = 3;
			this.nudStart.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudStart.ValueChanged += new System.EventHandler(this.input_Changed);
			// 
			// lblCount
			// 
			this.lblCount.Location = new System.Drawing.Point(8, 68);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(80, 16);
			this.lblCount.TabIndex = 4;
			this.lblCount.Text = "作成数(&C)";
			// 
			// nudCount
			// 
			this.nudCount.Location = new System.Drawing.Point(96, 64);
			this.nudCount.Maximum = new System.Decimal(new int[] {999, 0, 0, 0});
			this.nudCount.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudCount.Name = "nudCount";
			this.nudCount.Size = new System.Drawing.Size(80, 19);
			this.nudCount.TabIndex = 5;
			this.nudCount.Value = new System.Decimal(new int[] {10, 0, 0, 0});
			this.nudCount.ValueChanged += new System.EventHandler(this.input_Changed);
			// 
			// lblDigits
			// 
			this.lblDigits.Location = new System.Drawing.Point(8, 96);
			this.lblDigits.Name = "lblDigits";
			this.lblDigits.Size = new System.Drawing.Size(80, 16);
			this.lblDigits.TabIndex = 6;
			this.lblDigits.Text = "桁数(&D)";
			// 
			// nudDigits
			// 
			this.nudDigits.Location = new System.Drawing.Point(96, 92);
			this.nudDigits.Maximum = new System.Decimal(new int[] {5, 0, 0, 0});
			this.nudDigits.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudDigits.Name = "nudDigits";
			this.nudDigits.Size = new System.Drawing.Size(80, 19);
			this.nudDigits.TabIndex = 7;
			this.nudDigits.Value = new System.Decimal(new int[] {2, 0, 0, 0});
			this.nudDigits.ValueChanged += new System.EventHandler(this.input_Changed);
			// 
			// lblPreview
			// 
			this.lblPreview.Location = new System.Drawing.Point(8, 124);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(288, 16);
			this.lblPreview.TabIndex = 8;
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point(96, 148);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 23);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 9;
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
			this.btnCancel.Location = new System.Drawing.Point(200, 148);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 23);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "キャンセル(&C)";
			// 
			// NewFolderExForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 180);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblPreview);
			this.Controls.Add(this.nudDigits);
			this.Controls.Add(this.lblDigits);
			this.Controls.Add(this.nudCount);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.nudStart);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFolderExForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "連番フォルダ作成";
			((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDigits)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 連番のフォルダ名を取得します。
		/// </summary>
		/// <param name="index">何番目か（0から）</param>
		private string GetFolderName(int index)
		{
			// Start ranges from 0 to 99999 and count from 1 to 999, so numbers reach at most
			// 100997; PadLeft never shortens, so 100 with 2 digits stays 100.
			int number = (int)this.nudStart.Value + index;
			// 桁数に満たない番号は0で埋める（2桁なら 1 → 01）
			return this.txtName.Text + number.ToString().PadLeft((int)this.nudDigits.Value, '0');
		}

		/// <summary>
		/// 作成されるフォルダ名の最初と最後を表示します。
		/// </summary>
		private void BindPreview()
		{
			// Example: name A, start 1, count 10, digits 2 shows A01 ～ A10, the last index being
			// count minus 1.
			this.lblPreview.Text = GetFolderName(0) + " ～ " + GetFolderName((int)this.nudCount.Value - 1);
		}
		#endregion

		#region ■ イベントハンドラ
		private void input_Changed(object sender, System.EventArgs e)
		{
			BindPreview();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			int count = (int)this.nudCount.Value;
			// The check loop fills this array and the creation loop reuses it, so names are built
			// once per click.
			string[] paths = new string[count];
			for(int i = 0; i < count; i++)
			{
				paths[i] = Path.Combine(this._targetDir, GetFolderName(i));
				// 一つでも既にあれば何も作らない
				if(LanlalorDirectory.ExistsFileOrDir(paths[i]))
				{
					MsgBoxManager.ShowWarning(Application.ProductName, "すでに存在するファイル・フォルダが含まれています。");
					return;
				}
			}

			try
			{
				foreach(string path in paths)
				{
					// If one creation throws, folders already made in this loop remain and the
					// dialog stays open showing the error.
					LanlalorDirectory.Create(path);
				}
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
