/*
 * Draws a small mascot in a borderless window whose magenta background is made see-through by
 * TransparencyKey. A 200 ms WinForms timer advances two counters. _frame drives bobbing and
 * blinking, and _actionTicks times the automatic changes between actions. PerformAction sets the
 * action and restarts the tick count, and Paint redraws the whole figure from _action and _frame.
 * Position and display options come from the shared Setting, so AnimationLoad must be called after
 * construction to place, start and show the form; dragging writes the position back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ファイルタスクや検索の状態に合わせて動くマスコットキャラクタのウィンドウです。
	/// </summary>
	/// <remarks>
	/// キャラクタは画像を持たず、動作ごとの表情と吹き出しを描画します。
	/// ドラッグで移動でき、位置は設定に保存されます。
	/// </remarks>
	public class CharaForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		/// <summary>一度きりの動作（挨拶・完了・エラー）を見せるTick数</summary>
		private const int TICKS_ONCE = 15;
		/// <summary>通常状態から眠るまでのTick数</summary>
		private const int TICKS_SLEEP = 300;

		private System.Windows.Forms.Timer animationTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>現在の動作</summary>
		private CharaActionEnum _action = CharaActionEnum.Normal;
		/// <summary>アニメーションのコマ</summary>
		private int _frame = 0;
		/// <summary>現在の動作に入ってからのTick数</summary>
		private int _actionTicks = 0;
		/// <summary>ドラッグ開始時のマウス位置（フォーム内）</summary>
		private Point _dragOffset = Point.Empty;
		#endregion

		#region ■ コンストラクタ
		public CharaForm()
		{
			InitializeComponent();

			// User painting with double buffering keeps the full repaint on every tick from
			// flickering; all drawing happens in the Paint handler.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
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
					// The container owns animationTimer, so disposing it also stops and frees the
					// timer.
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
			this.components = new System.ComponentModel.Container();
			this.animationTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// animationTimer
			// 
			this.animationTimer.Interval = 200;
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			// 
			// CharaForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Magenta;
			this.ClientSize = new System.Drawing.Size(96, 112);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CharaForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "キャラクタ";
			this.TransparencyKey = System.Drawing.Color.Magenta;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CharaForm_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CharaForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CharaForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CharaForm_MouseUp);

		}
		#endregion

		/// <summary>
		/// 設定から位置と表示方法を読み込み、アニメーションを開始します。
		/// </summary>
		public void AnimationLoad()
		{
			Setting setting = FileController.GetInstance().Setting;

			// Point.Empty marks a position never saved, so a window left exactly at (0,0) is also
			// treated as unsaved and moved to the corner.
			if(setting.LastCharaLocation != Point.Empty)
			{
				this.Location = setting.LastCharaLocation;
			}
			else
			{
				// 初回は画面の右下
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				// Aligns the form's bottom-right corner with the working area, which excludes the
				// taskbar.
				this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
			}
			this.TopMost = setting.CharaFormTopMost;

			// The timer starts even if the opacity setting then hides the form, so actions keep
			// advancing while hidden.
			this.animationTimer.Enabled = true;
			PerformAction(CharaActionEnum.Hello);
			SetOpacity(setting.CharaOpacity);
		}

		/// <summary>
		/// キャラクタに動作をさせます。
		/// </summary>
		/// <param name="action">動作</param>
		public void PerformAction(CharaActionEnum action)
		{
			this._action = action;
			this._actionTicks = 0;
			this.Invalidate();
		}

		/// <summary>
		/// 不透明度を設定します。0のときは表示しません。
		/// </summary>
		/// <param name="opacity">不透明度(%)</param>
		public void SetOpacity(int opacity)
		{
			// Converts percent to the 0.0–1.0 range Form.Opacity expects: 80 gives 0.8.
			this.Opacity = opacity / 100.0;
			if(opacity > 0)
			{
				this.Show();
			}
			else
			{
				this.Hide();
			}
		}

		/// <summary>
		/// 動作ごとの吹き出しの文字列を取得します。
		/// </summary>
		private string GetActionText()
		{
			// Normal has no text, and an empty string makes Paint skip the balloon.
			switch(this._action)
			{
				case CharaActionEnum.Sleep:
					return "Zzz...";
				case CharaActionEnum.Copy:
					return "コピー中";
				case CharaActionEnum.Move:
					return "移動中";
				case CharaActionEnum.Kill:
					return "削除中";
				case CharaActionEnum.Search:
					return "検索中";
				case CharaActionEnum.TaskComplete:
					return "完了！";
				case CharaActionEnum.Hello:
					return "こんにちは";
				case CharaActionEnum.Error:
					return "エラー！";
				default:
					return string.Empty;
			}
		}
		#endregion

		#region ■ イベントハンドラ
		private void animationTimer_Tick(object sender, System.EventArgs e)
		{
			this._frame++;
			// _actionTicks restarts at 0 in PerformAction, while _frame keeps counting across
			// actions.
			this._actionTicks++;

			// 挨拶・完了・エラーはしばらく見せたら通常に戻り、通常のまま放っておくと眠る
			if((this._action == CharaActionEnum.Hello || this._action == CharaActionEnum.TaskComplete
				|| this._action == CharaActionEnum.Error) && this._actionTicks >= TICKS_ONCE)
			{
				// At the 200 ms interval, 15 ticks is 3 seconds and 300 ticks is 60 seconds. Copy,
				// Move, Kill, Search and Sleep stay until PerformAction is called again.
				PerformAction(CharaActionEnum.Normal);
			}
			else if(this._action == CharaActionEnum.Normal && this._actionTicks >= TICKS_SLEEP)
			{
				PerformAction(CharaActionEnum.Sleep);
			}
			this.Invalidate();
		}

		private void CharaForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			bool isWorking = this._action == CharaActionEnum.Copy || this._action == CharaActionEnum.Move
				|| this._action == CharaActionEnum.Kill || this._action == CharaActionEnum.Search;
			// 作業中と喜んでいるときは跳ねる
			int bob = ((isWorking || this._action == CharaActionEnum.TaskComplete) && this._frame % 2 == 1) ? -4 : 0;
			// On odd frames the body jumps 4 pixels up. The 64-pixel body spans y 40 to 104 inside
			// the 112-pixel client, and even raised to y 36 it stays below the 28-pixel balloon.
			Rectangle body = new Rectangle(16, 40 + bob, 64, 64);

			// Body colours must not be magenta, since the transparency key would make those pixels
			// see-through.
			Color bodyColor = this._action == CharaActionEnum.Error ? Color.LightSalmon : Color.LightPink;
			using(Brush brush = new SolidBrush(bodyColor))
			{
				g.FillEllipse(brush, body);
			}
			g.DrawEllipse(Pens.DeepPink, body);

			// 目：眠っているときと瞬きのコマは閉じる
			int eyeY = body.Top + 24;
			// The eyes close for one tick in every 20, a blink every 4 seconds.
			if(this._action == CharaActionEnum.Sleep || this._frame % 20 == 0)
			{
				g.DrawLine(Pens.Black, body.Left + 18, eyeY + 3, body.Left + 26, eyeY + 3);
				g.DrawLine(Pens.Black, body.Right - 26, eyeY + 3, body.Right - 18, eyeY + 3);
			}
			else
			{
				g.FillEllipse(Brushes.Black, body.Left + 19, eyeY, 6, 8);
				g.FillEllipse(Brushes.Black, body.Right - 25, eyeY, 6, 8);
			}

			// 口
			Rectangle mouth = new Rectangle(body.Left + 24, body.Top + 38, 16, 10);
			switch(this._action)
			{
				case CharaActionEnum.Hello:
				case CharaActionEnum.TaskComplete:
					// Angles run clockwise from the right, so 0 to 180 fills the lower half, an
					// open smile.
					g.FillPie(Brushes.Crimson, mouth, 0, 180);
					break;
				case CharaActionEnum.Error:
					// The upper half-arc, moved down 4 pixels, gives a frown.
					g.DrawArc(Pens.Black, mouth.Left, mouth.Top + 4, mouth.Width, mouth.Height, 180, 180);
					break;
				case CharaActionEnum.Search:
					g.DrawEllipse(Pens.Black, mouth.Left + 4, mouth.Top, 8, 8);
					break;
				default:
					// The 20-to-160-degree arc is a shallow smile used for every other action.
					g.DrawArc(Pens.Black, mouth, 20, 140);
					break;
			}

			// 吹き出し
			string text = GetActionText();
			if(text != string.Empty)
			{
				// Width is one less than the client because DrawRectangle draws one pixel past the
				// width, which would otherwise fall outside the form.
				Rectangle balloon = new Rectangle(0, 0, this.ClientSize.Width - 1, 28);
				g.FillRectangle(Brushes.White, balloon);
				g.DrawRectangle(Pens.DeepPink, balloon);
				using(StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					g.DrawString(text, this.Font, Brushes.Blue, balloon, format);
				}
			}
		}

		private void CharaForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				this._dragOffset = e.Location;
			}
		}

		private void CharaForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				Point pos = Control.MousePosition;
				// Keeps the grabbed point under the cursor. Grabbed at (10,20) with the cursor at
				// screen (500,400), the form moves to (490,380).
				this.Location = new Point(pos.X - this._dragOffset.X, pos.Y - this._dragOffset.Y);
			}
		}

		private void CharaForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				// 次回起動時のために位置を保存
				FileController.GetInstance().Setting.LastCharaLocation = this.Location;
			}
		}
		#endregion
	}
}
