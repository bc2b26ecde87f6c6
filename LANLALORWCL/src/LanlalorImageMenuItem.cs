using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Owner-drawn menu item with an icon or image, a shortcut text and the colours of
	/// LanlalorImageMenuManager. A top-level item is drawn as an item of the menu bar.
	/// </summary>
	public class LanlalorImageMenuItem : MenuItem
	{
		#region "Constants"

		/// <summary>Width of the image column at the left of a drop-down item.</summary>
		private const int IMAGE_WIDTH = 24;
		private const int IMAGE_SIZE = 16;
		private const int SEPARATOR_HEIGHT = 5;
		private const int TEXT_GAP = 8;
		private const int SHORTCUT_GAP = 24;

		#endregion
		#region "Member variables"

		private Icon _icon = null;
		private Image _image = null;
		private string _shortCutKey = String.Empty;
		private bool _topLevel = false;

		#endregion
		#region "Constructors"

		public LanlalorImageMenuItem()
		{
			Initialize();
		}

		public LanlalorImageMenuItem(string text) : base(text)
		{
			Initialize();
		}

		/// <summary>
		/// Turns on owner drawing. The size is measured in a MeasureItem handler, because Mono
		/// measures an owner-drawn item only when that event has a handler.
		/// </summary>
		private void Initialize()
		{
			this.OwnerDraw = true;
			this.MeasureItem += new MeasureItemEventHandler(this.LanlalorImageMenuItem_MeasureItem);
		}

		#endregion
		#region "Properties"

		/// <summary>Icon drawn in the image column; takes precedence over Image.</summary>
		public Icon Icon
		{
			get
			{
				return _icon;
			}
			set
			{
				_icon = value;
			}
		}

		/// <summary>Image drawn in the image column.</summary>
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

		/// <summary>
		/// Shortcut text drawn at the right of the item. When empty, the Shortcut of the item is
		/// shown instead if ShowShortcut is set.
		/// </summary>
		public string ShortCutKey
		{
			get
			{
				return _shortCutKey;
			}
			set
			{
				_shortCutKey = (value == null) ? String.Empty : value;
			}
		}

		/// <summary>Whether the item sits in the menu bar.</summary>
		public bool TopLevel
		{
			get
			{
				return _topLevel;
			}
			set
			{
				_topLevel = value;
			}
		}

		private bool IsSeparator
		{
			get
			{
				return this.Text == "-";
			}
		}

		/// <summary>The shortcut text that is drawn.</summary>
		private string ShortCutText
		{
			get
			{
				if(_shortCutKey.Length > 0)
				{
					return _shortCutKey;
				}
				if(this.ShowShortcut && this.Shortcut != Shortcut.None)
				{
					return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.Shortcut);
				}
				return String.Empty;
			}
		}

		#endregion
		#region "Measuring"

		private void LanlalorImageMenuItem_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			Font font = SystemInformation.MenuFont;

			if(_topLevel)
			{
				using(StringFormat format = CreateFormat())
				{
					SizeF size = e.Graphics.MeasureString(this.Text, font, PointF.Empty, format);
					e.ItemWidth = (int)Math.Ceiling(size.Width) + TEXT_GAP;
					e.ItemHeight = SystemInformation.MenuHeight;
				}
				return;
			}
			if(this.IsSeparator)
			{
				e.ItemWidth = IMAGE_WIDTH;
				e.ItemHeight = SEPARATOR_HEIGHT;
				return;
			}
			using(StringFormat format = CreateFormat())
			{
				SizeF textSize = e.Graphics.MeasureString(this.Text, font, PointF.Empty, format);
				int width = IMAGE_WIDTH + TEXT_GAP + (int)Math.Ceiling(textSize.Width) + TEXT_GAP * 2;
				string shortCut = this.ShortCutText;
				if(shortCut.Length > 0)
				{
					width += SHORTCUT_GAP + (int)Math.Ceiling(e.Graphics.MeasureString(shortCut, font).Width);
				}
				e.ItemWidth = width;
				e.ItemHeight = Math.Max(IMAGE_SIZE + 6, font.Height + 6);
			}
		}

		#endregion
		#region "Drawing"

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			LanlalorImageMenuColors colors = LanlalorImageMenuManager.GetInstance().DrawColors;
			Graphics g = e.Graphics;
			Rectangle bounds = e.Bounds;
			bool selected = (e.State & (DrawItemState.Selected | DrawItemState.HotLight)) != 0 && this.Enabled;

			if(_topLevel)
			{
				DrawTopLevel(g, bounds, colors, selected);
				return;
			}

			Rectangle imageRect = new Rectangle(bounds.Left, bounds.Top, IMAGE_WIDTH, bounds.Height);
			using(SolidBrush back = new SolidBrush(colors.BackColor))
			{
				g.FillRectangle(back, bounds);
			}
			if(imageRect.Width > 0 && imageRect.Height > 0)
			{
				using(LinearGradientBrush grad = new LinearGradientBrush(imageRect, colors.GradFromColor, colors.GradToColor, LinearGradientMode.Horizontal))
				{
					g.FillRectangle(grad, imageRect);
				}
			}

			if(this.IsSeparator)
			{
				int y = bounds.Top + bounds.Height / 2;
				using(Pen pen = new Pen(colors.SeparatorColor))
				{
					g.DrawLine(pen, imageRect.Right + TEXT_GAP, y, bounds.Right - 1, y);
				}
				return;
			}

			if(selected)
			{
				Rectangle sel = new Rectangle(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3);
				using(SolidBrush brush = new SolidBrush(colors.SelBackColor))
				{
					g.FillRectangle(brush, sel);
				}
				using(Pen pen = new Pen(colors.SelBorderColor))
				{
					g.DrawRectangle(pen, sel);
				}
			}

			DrawImage(g, imageRect, colors, selected);

			Color textColor = !this.Enabled ? SystemColors.GrayText : (selected ? colors.SelForeColor : colors.ForeColor);
			Rectangle textRect = new Rectangle(imageRect.Right + TEXT_GAP, bounds.Top, bounds.Width - IMAGE_WIDTH - TEXT_GAP * 3, bounds.Height);
			Font font = SystemInformation.MenuFont;
			using(SolidBrush brush = new SolidBrush(textColor))
			using(StringFormat format = CreateFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(this.Text, font, brush, textRect, format);

				string shortCut = this.ShortCutText;
				if(shortCut.Length > 0)
				{
					format.Alignment = StringAlignment.Far;
					format.HotkeyPrefix = HotkeyPrefix.None;
					g.DrawString(shortCut, font, brush, textRect, format);
				}
			}
			if(this.IsParent)
			{
				Rectangle arrow = new Rectangle(bounds.Right - TEXT_GAP - 2, bounds.Top + (bounds.Height - TEXT_GAP) / 2, TEXT_GAP, TEXT_GAP);
				ControlPaint.DrawMenuGlyph(g, arrow, MenuGlyph.Arrow, textColor, Color.Transparent);
			}
		}

		/// <summary>
		/// Draws the item as an item of the menu bar: the bar gradient, and the selection box
		/// while it is open or under the mouse.
		/// </summary>
		private void DrawTopLevel(Graphics g, Rectangle bounds, LanlalorImageMenuColors colors, bool selected)
		{
			if(bounds.Width <= 0 || bounds.Height <= 0)
			{
				return;
			}
			using(LinearGradientBrush grad = new LinearGradientBrush(bounds, colors.GradFromColor, colors.GradToColor, LinearGradientMode.Vertical))
			{
				g.FillRectangle(grad, bounds);
			}
			if(selected)
			{
				Rectangle sel = new Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
				using(SolidBrush brush = new SolidBrush(colors.SelBackColor))
				{
					g.FillRectangle(brush, sel);
				}
				using(Pen pen = new Pen(colors.SelBorderColor))
				{
					g.DrawRectangle(pen, sel);
				}
			}
			Color textColor = !this.Enabled ? SystemColors.GrayText : (selected ? colors.SelForeColor : colors.ForeColor);
			using(SolidBrush brush = new SolidBrush(textColor))
			using(StringFormat format = CreateFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(this.Text, SystemInformation.MenuFont, brush, bounds, format);
			}
		}

		/// <summary>
		/// Draws the icon or the image in the middle of the image column; a checked item without
		/// either gets a check mark there.
		/// </summary>
		private void DrawImage(Graphics g, Rectangle imageRect, LanlalorImageMenuColors colors, bool selected)
		{
			Rectangle rect = new Rectangle(imageRect.Left + (imageRect.Width - IMAGE_SIZE) / 2,
				imageRect.Top + (imageRect.Height - IMAGE_SIZE) / 2, IMAGE_SIZE, IMAGE_SIZE);

			if(_icon != null)
			{
				g.DrawIcon(_icon, rect);
			}
			else if(_image != null)
			{
				if(this.Enabled)
				{
					g.DrawImage(_image, rect);
				}
				else
				{
					ControlPaint.DrawImageDisabled(g, _image, rect.Left, rect.Top, colors.BackColor);
				}
			}
			else if(this.Checked)
			{
				ControlPaint.DrawMenuGlyph(g, rect, this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark,
					selected ? colors.SelForeColor : colors.ForeColor, Color.Transparent);
			}
		}

		private static StringFormat CreateFormat()
		{
			StringFormat format = new StringFormat();
			format.HotkeyPrefix = HotkeyPrefix.Show;
			format.FormatFlags |= StringFormatFlags.NoWrap;
			return format;
		}

		#endregion
	}
}
