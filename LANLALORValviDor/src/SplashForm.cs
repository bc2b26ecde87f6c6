/*
 * A borderless, topmost startup window centred on the screen that shows the product name, a fixed
 * message and a progress bar running from 0 to 100. Callers report progress through
 * SetLoadingProgress, which sets the bar's value and repaints it at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 起動中に表示するスプラッシュ画面です。
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessage;
		private LANLALOR.WCL.ColorProgressBar pbLoading;
		private System.ComponentModel.Container components = null;
		#endregion

		#region ■ コンストラクタ
		public SplashForm()
		{
			InitializeComponent();

			// The product name replaces the empty designer text of the title label.
			this.lblTitle.Text = Application.ProductName;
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.pbLoading = new LANLALOR.WCL.ColorProgressBar();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 20F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Blue;
			this.lblTitle.Location = new System.Drawing.Point(12, 24);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(296, 40);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Blue;
			this.lblMessage.Location = new System.Drawing.Point(12, 80);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(296, 16);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "起動しています...";
			// 
			// pbLoading
			// 
			this.pbLoading.BarColor = System.Drawing.Color.Moccasin;
			this.pbLoading.BorderColor = System.Drawing.Color.Blue;
			this.pbLoading.FillStyle = LANLALOR.WCL.ColorProgressBar.FillStyles.CircleToCorner;
			this.pbLoading.Location = new System.Drawing.Point(12, 100);
			this.pbLoading.Maximum = 100;
			this.pbLoading.Minimum = 0;
			this.pbLoading.Name = "pbLoading";
			this.pbLoading.Size = new System.Drawing.Size(296, 12);
			this.pbLoading.Step = 10;
			this.pbLoading.TabIndex = 2;
			this.pbLoading.Value = 0;
			// 
			// SplashForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(320, 124);
			this.Controls.Add(this.pbLoading);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashForm";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 読込の進み具合を表示します。
		/// </summary>
		/// <param name="percent">進み具合(%)</param>
		public void SetLoadingProgress(int percent)
		{
			// percent is expected within the bar's designer range of 0 to 100.
			this.pbLoading.Value = percent;
			// 起動処理の間はメッセージが回らないので、その場で描き直す
			this.pbLoading.Refresh();
		}
		#endregion
	}
}
