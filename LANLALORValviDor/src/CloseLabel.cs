/*
 * A small control that paints a centered "×" and, while the mouse is over it, a thin frame. Hover
 * and leave both trigger a repaint, so the frame appears and disappears.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// フローティング ツールバーのボタン
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.Button))]
	public class CloseLabel : System.Windows.Forms.UserControl
	{
		public override Color ForeColor
		{
			get{return base.ForeColor;}
			set
			{
				base.ForeColor = value;
				// Replaces the brush used by OnPaint so the glyph follows ForeColor.
				_foreBrush = new SolidBrush(value);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;

			Rectangle rect = this.ClientRectangle;
			// The text area is shifted one pixel right and down, then inset two pixels from each
			// edge.
			rect.Offset(1, 1);
			rect.Inflate(-2, -2);

			e.Graphics.Clear(this.BackColor);
			e.Graphics.DrawString("×", this.Font, _foreBrush, rect, strFormat);

			// Hover is decided at paint time from the current cursor position, not from stored
			// state.
			Point position = PointToClient(Control.MousePosition);
			if(ClientRectangle.Contains(position))
			{
				rect.Offset(-1, -1);
				rect.Inflate(1, -2);
				e.Graphics.DrawRectangle(new Pen(this.ForeColor), rect);
				Pen borderPen = new Pen(ControlPaint.Dark(this.BackColor, 0.1f));
				e.Graphics.DrawLine(borderPen, rect.Left, rect.Top, rect.Left, rect.Bottom);
				e.Graphics.DrawLine(borderPen, rect.Left, rect.Top, rect.Right, rect.Top);
			}
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			this.Invalidate();
		}

		private Brush _foreBrush = new SolidBrush(Color.Black);

		public CloseLabel()
		{
		}
	}
}
