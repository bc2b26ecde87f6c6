using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Flat combo box with a coloured drop-down button, optional gradient and hover painting, and
	/// autocomplete chosen by shell autocomplete flags.
	/// </summary>
	public class LanlalorFlatComboBox : ComboBox
	{
		#region "Nested types"

		/// <summary>
		/// Autocomplete flags in the manner of SHAutoComplete: the low bits choose the source, the
		/// high bits switch suggestion and inline append on or off.
		/// </summary>
		[Flags]
		public enum SHAutoCompleteFlags : uint
		{
			FileSystem = 0x00000001,
			SHACF_FILESYSTEM = 0x00000001,
			SHACF_URLHISTORY = 0x00000002,
			SHACF_URLMRU = 0x00000004,
			SHACF_URLALL = 0x00000006,
			SHACF_URL_ALL = 0x00000006,
			AutoSuggest = 0x10000000,
			Append = 0x40000000,
			SHACF_AUTOAPPEND_FORCE_ON = 0x40000000,
			SuggestAppend = 0x50000000,
			SuggestFileSystem = 0x10000001,
			/// <summary>No suggestion, no append: the list opens only from the keyboard or the button.</summary>
			CtrlAltDown = 0xA0000000,
		}

		#endregion
		#region "Constants"

		private const int WM_PAINT = 0x000F;
		private const uint SUGGEST_OFF = 0x20000000;
		private const uint APPEND_OFF = 0x80000000;

		#endregion
		#region "Member variables"

		private SHAutoCompleteFlags _autoCompleteFlags = SHAutoCompleteFlags.SHACF_URLALL;
		private bool _enabledAutoComplete = false;
		private Color _dropDownButtonBackColor = SystemColors.Control;
		private Color _dropDownButtonForeColor = SystemColors.ControlText;
		private bool _enabledGradient = false;
		private bool _enabledHoverPaint = false;
		private bool _isHover = false;

		#endregion
		#region "Properties"

		/// <summary>Source and mode of the autocomplete.</summary>
		public SHAutoCompleteFlags AutoCompleteFlags
		{
			get
			{
				return _autoCompleteFlags;
			}
			set
			{
				_autoCompleteFlags = value;
				ApplyAutoComplete();
			}
		}

		/// <summary>Whether the autocomplete is used at all.</summary>
		public bool EnabledAutoComplete
		{
			get
			{
				return _enabledAutoComplete;
			}
			set
			{
				_enabledAutoComplete = value;
				ApplyAutoComplete();
			}
		}

		/// <summary>Back colour of the drop-down button.</summary>
		public Color DropDownButtonBackColor
		{
			get
			{
				return _dropDownButtonBackColor;
			}
			set
			{
				_dropDownButtonBackColor = value;
				this.Invalidate();
			}
		}

		/// <summary>Colour of the arrow and of the border.</summary>
		public Color DropDownButtonForeColor
		{
			get
			{
				return _dropDownButtonForeColor;
			}
			set
			{
				_dropDownButtonForeColor = value;
				this.Invalidate();
			}
		}

		/// <summary>Paints the drop-down button with a gradient from white to its back colour.</summary>
		public bool EnabledGradient
		{
			get
			{
				return _enabledGradient;
			}
			set
			{
				_enabledGradient = value;
				this.Invalidate();
			}
		}

		/// <summary>Highlights the button and the border while the mouse is over the box.</summary>
		public bool EnabledHoverPaint
		{
			get
			{
				return _enabledHoverPaint;
			}
			set
			{
				_enabledHoverPaint = value;
				this.Invalidate();
			}
		}

		#endregion
		#region "Autocomplete"

		/// <summary>
		/// Maps the flags onto the WinForms autocomplete. A drop-down list only completes from its
		/// own items.
		/// </summary>
		private void ApplyAutoComplete()
		{
			uint flags = (uint)_autoCompleteFlags;
			this.AutoCompleteMode = AutoCompleteMode.None;
			if(!_enabledAutoComplete || (flags & (SUGGEST_OFF | APPEND_OFF)) == (SUGGEST_OFF | APPEND_OFF))
			{
				return;
			}

			AutoCompleteSource source = AutoCompleteSource.ListItems;
			if(this.DropDownStyle != ComboBoxStyle.DropDownList)
			{
				if((_autoCompleteFlags & SHAutoCompleteFlags.FileSystem) != 0)
				{
					source = AutoCompleteSource.FileSystem;
				}
				else if((_autoCompleteFlags & SHAutoCompleteFlags.SHACF_URLALL) == SHAutoCompleteFlags.SHACF_URLALL)
				{
					source = AutoCompleteSource.AllUrl;
				}
				else if((_autoCompleteFlags & SHAutoCompleteFlags.SHACF_URLHISTORY) != 0)
				{
					source = AutoCompleteSource.HistoryList;
				}
				else if((_autoCompleteFlags & SHAutoCompleteFlags.SHACF_URLMRU) != 0)
				{
					source = AutoCompleteSource.RecentlyUsedList;
				}
			}
			this.AutoCompleteSource = source;

			bool suggest = (flags & SUGGEST_OFF) == 0;
			bool append = (_autoCompleteFlags & SHAutoCompleteFlags.Append) != 0;
			if(suggest && append)
			{
				this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			}
			else if(append)
			{
				this.AutoCompleteMode = AutoCompleteMode.Append;
			}
			else
			{
				this.AutoCompleteMode = AutoCompleteMode.Suggest;
			}
		}

		protected override void OnDropDownStyleChanged(EventArgs e)
		{
			ApplyAutoComplete();
			base.OnDropDownStyleChanged(e);
		}

		#endregion
		#region "Painting"

		protected override void OnMouseEnter(EventArgs e)
		{
			_isHover = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			_isHover = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Draws an item of an owner-drawn box: its text in the selection's colours.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				Color fore = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor;
				using(SolidBrush brush = new SolidBrush(fore))
				using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					format.LineAlignment = StringAlignment.Center;
					e.Graphics.DrawString(this.GetItemText(this.Items[e.Index]), e.Font, brush, e.Bounds, format);
				}
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if(m.Msg == WM_PAINT && this.IsHandleCreated)
			{
				using(Graphics g = this.CreateGraphics())
				{
					PaintFlat(g);
				}
			}
		}

		/// <summary>
		/// Paints the flat border and the drop-down button over what the box drew itself.
		/// </summary>
		private void PaintFlat(Graphics g)
		{
			Rectangle client = this.ClientRectangle;
			if(client.Width <= 2 || client.Height <= 2)
			{
				return;
			}
			bool hover = _enabledHoverPaint && _isHover && this.Enabled;
			int buttonWidth = Math.Min(SystemInformation.VerticalScrollBarWidth, client.Width - 2);
			Rectangle button = new Rectangle(client.Right - buttonWidth - 1, client.Top + 1, buttonWidth, client.Height - 2);

			Color back = this.Enabled ? _dropDownButtonBackColor : SystemColors.Control;
			if(hover)
			{
				back = ControlPaint.Light(back);
			}
			if(_enabledGradient)
			{
				using(LinearGradientBrush brush = new LinearGradientBrush(button, Color.White, back, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, button);
				}
			}
			else
			{
				using(SolidBrush brush = new SolidBrush(back))
				{
					g.FillRectangle(brush, button);
				}
			}

			Color fore = this.Enabled ? _dropDownButtonForeColor : SystemColors.GrayText;
			int cx = button.Left + button.Width / 2;
			int cy = button.Top + button.Height / 2;
			Point[] arrow = new Point[] { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) };
			using(SolidBrush brush = new SolidBrush(fore))
			{
				g.FillPolygon(brush, arrow);
			}

			Color border = hover ? fore : SystemColors.ControlDark;
			using(Pen pen = new Pen(border))
			{
				g.DrawRectangle(pen, client.Left, client.Top, client.Width - 1, client.Height - 1);
				g.DrawLine(pen, button.Left - 1, button.Top, button.Left - 1, button.Bottom - 1);
			}
		}

		#endregion
	}
}
