/*
 * A borderless bar that floats in front of its owner form, hosts an EditToolBar and stays out of
 * the taskbar. It starts fully transparent. Each 50 ms timer tick checks whether the mouse is
 * inside the form bounds: while it is, the bar widens to 114 pixels and fades up to full opacity,
 * and otherwise it narrows to 20 pixels at 0.6 opacity. SetFull always changes the toolbar's
 * IsFull flag and the form width together, and the tick reads that flag to detect changes. Closing
 * from the toolbar clears the shared VisibledCommandBar setting, so later ticks do nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 編集ツールバー（EditToolBar）を載せる、メインフォームの手前に浮かぶコマンドバーです。
	/// </summary>
	/// <remarks>
	/// 普段はアイコンだけに畳まれて半透明で表示され、マウスが乗ると全体を開きます。
	/// </remarks>
	public class CommandForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		/// <summary>畳んだときの不透明度</summary>
		private const double OPACITY_NORMAL = 0.6;
		/// <summary>開いたときの不透明度</summary>
		private const double OPACITY_FULL = 1.0;
		/// <summary>1回のTickで変える不透明度</summary>
		private const double OPACITY_STEP = 0.1;
		/// <summary>畳んだときの幅（EditToolBarのアイコン幅）</summary>
		private const int WIDTH_ICON = 20;
		/// <summary>開いたときの幅（EditToolBarの幅）</summary>
		private const int WIDTH_FULL = 114;

		/// <summary>
		/// フェードインとマウスの出入りを見るタイマー。最小化の間は止められます。
		/// </summary>
		public System.Windows.Forms.Timer timer;
		private EditToolBar editToolBar;
		private System.ComponentModel.IContainer components;
		#endregion

		#region ■ コンストラクタ
		public CommandForm()
		{
			InitializeComponent();
			// Starting collapsed means the first tick only expands the bar if the pointer is
			// really over it.
			this.editToolBar.IsFull = false;
			this.Width = WIDTH_ICON;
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

		/// <summary>
		/// 表示してもメインフォームからアクティブを奪いません。
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.editToolBar = new LANLALOR.ValviDor.EditToolBar();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 50;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// editToolBar
			// 
			this.editToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editToolBar.Location = new System.Drawing.Point(0, 0);
			this.editToolBar.Name = "editToolBar";
			this.editToolBar.Size = new System.Drawing.Size(114, 48);
			this.editToolBar.TabIndex = 0;
			this.editToolBar.OnClose += new System.EventHandler(this.editToolBar_OnClose);
			this.editToolBar.OnClickLink += new System.EventHandler(this.editToolBar_OnClickLink);
			// 
			// CommandForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(114, 48);
			this.Controls.Add(this.editToolBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CommandForm";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "コマンドバー";
			this.Load += new System.EventHandler(this.CommandForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// コマンドボタンの色を設定します。
		/// </summary>
		/// <param name="foreColor">文字色</param>
		/// <param name="startColor">グラデーション開始色</param>
		/// <param name="endColor">グラデーション終了色</param>
		public void SetButtonColors(Color foreColor, Color startColor, Color endColor)
		{
			foreach(LanlalorButton button in this.editToolBar.GetCommandButtons())
			{
				button.ForeColor = foreColor;
				button.StartColor = startColor;
				button.EndColor = endColor;
			}
		}

		/// <summary>
		/// ツールバーを開く、または畳みます。
		/// </summary>
		private void SetFull(bool isFull)
		{
			this.editToolBar.IsFull = isFull;
			this.Width = isFull ? WIDTH_FULL : WIDTH_ICON;
		}
		#endregion

		#region ■ イベントハンドラ
		private void CommandForm_Load(object sender, System.EventArgs e)
		{
			// 初回はメインフォームのクライアント領域の左下に置く
			if(this.Owner != null)
			{
				Rectangle rect = this.Owner.RectangleToScreen(this.Owner.ClientRectangle);
				// Places the bar 8 pixels in from the owner's client left edge, with its bottom 32
				// pixels above the client bottom; without an owner the location is left unchanged.
				this.Location = new Point(rect.Left + 8, rect.Bottom - this.Height - 32);
			}
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// 非表示の設定では、起動時の透明なままにしておく
			if(!FileController.GetInstance().Setting.VisibledCommandBar || !this.Visible)
			{
				return;
			}

			// マウスが乗ったら開き、離れたら畳む
			bool isOver = this.Bounds.Contains(Control.MousePosition);
			// Comparing with IsFull resizes the form only when the pointer crosses the edge, not
			// on every tick.
			if(isOver != this.editToolBar.IsFull)
			{
				SetFull(isOver);
			}

			// 目標の不透明度まで少しずつ近づける（フェードイン）
			double target = isOver ? OPACITY_FULL : OPACITY_NORMAL;
			// Rising is gradual, 0.1 per tick, so going from 0 to 0.6 takes six ticks (about 300
			// ms), with Math.Min capping rounding overshoot; falling to a lower target is
			// immediate.
			if(this.Opacity < target)
			{
				this.Opacity = Math.Min(this.Opacity + OPACITY_STEP, target);
			}
			else if(this.Opacity > target)
			{
				this.Opacity = target;
			}
		}

		private void editToolBar_OnClose(object sender, System.EventArgs e)
		{
			// Once this is false, every later tick returns at the first check.
			FileController.GetInstance().Setting.VisibledCommandBar = false;
			this.Hide();
		}

		private void editToolBar_OnClickLink(object sender, System.EventArgs e)
		{
			// Collapses even if the pointer is still over the bar; the next tick sees isOver
			// differ from IsFull and reopens it.
			SetFull(false);
		}
		#endregion
	}
}
