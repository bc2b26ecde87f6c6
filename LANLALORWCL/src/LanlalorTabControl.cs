using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Owner-drawn tab control with close buttons on the tabs (and one at the end of the tab
	/// strip), tabs that are moved by dragging, and pages that are dragged over to another
	/// LanlalorTabControl of the same TabGroupName. OnClose is raised with the TabPage to close as
	/// sender; the page itself is left to the handler.
	/// </summary>
	public class LanlalorTabControl : TabControl
	{
		#region "Constants"

		private const int WM_PAINT = 0x000F;
		private const int CLOSE_SIZE = 12;
		/// <summary>Index that stands for the close button at the end of the tab strip.</summary>
		private const int STRIP_CLOSE = -2;

		#endregion
		#region "Events"

		/// <summary>Raised when a close button is clicked; sender is the TabPage to close.</summary>
		public event EventHandler OnClose;

		#endregion
		#region "Member variables"

		private bool _canTabDragCopy = false;
		private bool _canTabExchange = false;
		private bool _enabledCloseButton = false;
		private bool _enabledSelectedFontBold = false;
		private bool _enabledTabCloseButton = false;
		private Size _imageSize = new Size(16, 16);
		private bool _isMouseHoverActive = false;
		private Color _noSelectBackColor = SystemColors.Control;
		private Color _noSelectForeColor = SystemColors.ControlText;
		private Color _selectBackColor = SystemColors.Window;
		private Color _selectForeColor = SystemColors.ControlText;
		private bool _paintLock = false;
		private bool _rightclickTabActive = false;
		private bool _selectedIndexChangeLock = false;
		private string _tabGroupName = String.Empty;

		private int _hoverIndex = -1;
		private int _closeDownIndex = -1;
		private TabPage _dragPage = null;
		private Point _dragStart = Point.Empty;

		#endregion
		#region "Constructors"

		public LanlalorTabControl()
		{
			this.DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		#endregion
		#region "Properties"

		/// <summary>A tab dragged out of the control carries its text, to be dropped as a copy.</summary>
		public bool CanTabDragCopy
		{
			get
			{
				return _canTabDragCopy;
			}
			set
			{
				_canTabDragCopy = value;
			}
		}

		/// <summary>Tabs are moved by dragging, also to and from the controls of the same TabGroupName.</summary>
		public bool CanTabExchange
		{
			get
			{
				return _canTabExchange;
			}
			set
			{
				_canTabExchange = value;
			}
		}

		/// <summary>A close button at the end of the tab strip closes the selected page.</summary>
		public bool EnabledCloseButton
		{
			get
			{
				return _enabledCloseButton;
			}
			set
			{
				_enabledCloseButton = value;
				this.Invalidate();
			}
		}

		/// <summary>The text of the selected tab is drawn bold.</summary>
		public bool EnabledSelectedFontBold
		{
			get
			{
				return _enabledSelectedFontBold;
			}
			set
			{
				_enabledSelectedFontBold = value;
				this.Invalidate();
			}
		}

		/// <summary>Every tab has its own close button.</summary>
		public bool EnabledTabCloseButton
		{
			get
			{
				return _enabledTabCloseButton;
			}
			set
			{
				_enabledTabCloseButton = value;
				this.Invalidate();
			}
		}

		/// <summary>Size at which the tab images are drawn.</summary>
		public Size ImageSize
		{
			get
			{
				return _imageSize;
			}
			set
			{
				_imageSize = value;
				this.Invalidate();
			}
		}

		/// <summary>The tab under the mouse is highlighted.</summary>
		public bool IsMouseHoverActive
		{
			get
			{
				return _isMouseHoverActive;
			}
			set
			{
				_isMouseHoverActive = value;
				this.Invalidate();
			}
		}

		public Color NoSelectBackColor
		{
			get
			{
				return _noSelectBackColor;
			}
			set
			{
				_noSelectBackColor = value;
				this.Invalidate();
			}
		}

		public Color NoSelectForeColor
		{
			get
			{
				return _noSelectForeColor;
			}
			set
			{
				_noSelectForeColor = value;
				this.Invalidate();
			}
		}

		public Color SelectBackColor
		{
			get
			{
				return _selectBackColor;
			}
			set
			{
				_selectBackColor = value;
				this.Invalidate();
			}
		}

		public Color SelectForeColor
		{
			get
			{
				return _selectForeColor;
			}
			set
			{
				_selectForeColor = value;
				this.Invalidate();
			}
		}

		/// <summary>While set, the tabs are not drawn; releasing it redraws them.</summary>
		public bool PaintLock
		{
			get
			{
				return _paintLock;
			}
			set
			{
				_paintLock = value;
				if(!value)
				{
					this.Invalidate();
				}
			}
		}

		/// <summary>A right click on a tab selects it.</summary>
		public bool RightclickTabActive
		{
			get
			{
				return _rightclickTabActive;
			}
			set
			{
				_rightclickTabActive = value;
			}
		}

		/// <summary>While set, SelectedIndexChanged is not raised.</summary>
		public bool SelectedIndexChangeLock
		{
			get
			{
				return _selectedIndexChangeLock;
			}
			set
			{
				_selectedIndexChangeLock = value;
			}
		}

		/// <summary>Controls with the same non-empty name take each other's dragged pages.</summary>
		public string TabGroupName
		{
			get
			{
				return _tabGroupName;
			}
			set
			{
				_tabGroupName = (value == null) ? String.Empty : value;
			}
		}

		#endregion
		#region "Public methods"

		/// <summary>
		/// Adds a page at the place that addType names.
		/// </summary>
		public void AddTabPage(TabPage page, TabAddType addType)
		{
			int index;
			switch(addType)
			{
				case TabAddType.Left:
					index = 0;
					break;
				case TabAddType.BeforeActive:
					index = Math.Max(this.SelectedIndex, 0);
					break;
				case TabAddType.AfterActive:
					index = (this.SelectedIndex < 0) ? this.TabPages.Count : this.SelectedIndex + 1;
					break;
				default:
					index = this.TabPages.Count;
					break;
			}
			InsertPage(index, page);
		}

		/// <summary>
		/// Returns the page whose tab lies under the point (client coordinates), or null.
		/// </summary>
		public TabPage GetTabPageByTab(Point pt)
		{
			int index = GetTabIndex(pt);
			return (index < 0) ? null : this.TabPages[index];
		}

		#endregion
		#region "Hit testing"

		private int GetTabIndex(Point pt)
		{
			for(int i = 0; i < this.TabPages.Count; i++)
			{
				if(this.GetTabRect(i).Contains(pt))
				{
					return i;
				}
			}
			return -1;
		}

		private static Rectangle GetCloseRect(Rectangle tab)
		{
			return new Rectangle(tab.Right - CLOSE_SIZE - 3, tab.Top + (tab.Height - CLOSE_SIZE) / 2, CLOSE_SIZE, CLOSE_SIZE);
		}

		private Rectangle GetStripCloseRect()
		{
			int height = this.ItemSize.Height;
			return new Rectangle(this.ClientSize.Width - CLOSE_SIZE - 4, (height - CLOSE_SIZE) / 2 + 1, CLOSE_SIZE, CLOSE_SIZE);
		}

		/// <summary>
		/// Returns the index of the tab whose close button lies under the point, STRIP_CLOSE for
		/// the button at the end of the strip, or -1.
		/// </summary>
		private int GetCloseIndex(Point pt)
		{
			if(_enabledTabCloseButton)
			{
				int index = GetTabIndex(pt);
				if(index >= 0 && GetCloseRect(this.GetTabRect(index)).Contains(pt))
				{
					return index;
				}
			}
			if(_enabledCloseButton && this.TabPages.Count > 0 && GetTabIndex(pt) < 0 && GetStripCloseRect().Contains(pt))
			{
				return STRIP_CLOSE;
			}
			return -1;
		}

		#endregion
		#region "Moving pages"

		private void InsertPage(int index, TabPage page)
		{
			if(index >= this.TabPages.Count)
			{
				this.TabPages.Add(page);
			}
			else
			{
				this.TabPages.Insert(index, page);
			}
		}

		/// <summary>
		/// Moves a page to the given index of this control, taking it from whichever tab control
		/// holds it, and selects it; the selection changes on the way raise no event.
		/// </summary>
		private void MovePage(TabPage page, int index)
		{
			bool oldLock = _selectedIndexChangeLock;
			_selectedIndexChangeLock = true;
			TabControl source = page.Parent as TabControl;
			if(source != null)
			{
				source.TabPages.Remove(page);
			}
			InsertPage(index, page);
			_selectedIndexChangeLock = oldLock;
			this.SelectedTab = page;
		}

		/// <summary>
		/// Whether a dragged page may be dropped here: it comes from another control of the same
		/// group.
		/// </summary>
		private TabPage GetDroppablePage(DragEventArgs e)
		{
			if(!_canTabExchange || _tabGroupName.Length == 0 || !e.Data.GetDataPresent(typeof(TabPage)))
			{
				return null;
			}
			TabPage page = (TabPage)e.Data.GetData(typeof(TabPage));
			LanlalorTabControl source = page.Parent as LanlalorTabControl;
			if(source == null || source == this || source.TabGroupName != _tabGroupName)
			{
				return null;
			}
			return page;
		}

		#endregion
		#region "Mouse and drag"

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				int closeIndex = GetCloseIndex(e.Location);
				if(closeIndex != -1)
				{
					// The press on a close button neither selects the tab nor reaches the handlers.
					_closeDownIndex = closeIndex;
					this.Invalidate();
					return;
				}
				_dragPage = GetTabPageByTab(e.Location);
				_dragStart = e.Location;
			}
			else if(e.Button == MouseButtons.Right && _rightclickTabActive)
			{
				TabPage page = GetTabPageByTab(e.Location);
				if(page != null)
				{
					this.SelectedTab = page;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_dragPage = null;
			if(_closeDownIndex != -1)
			{
				int pressed = _closeDownIndex;
				_closeDownIndex = -1;
				this.Invalidate();
				if(e.Button == MouseButtons.Left && GetCloseIndex(e.Location) == pressed)
				{
					TabPage page = (pressed == STRIP_CLOSE) ? this.SelectedTab : this.TabPages[pressed];
					if(page != null && OnClose != null)
					{
						OnClose(page, EventArgs.Empty);
					}
				}
				return;
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int hover = GetTabIndex(e.Location);
			if(hover != _hoverIndex)
			{
				_hoverIndex = hover;
				if(_isMouseHoverActive || _enabledTabCloseButton)
				{
					this.Invalidate();
				}
			}

			if(_dragPage != null && e.Button == MouseButtons.Left)
			{
				Size drag = SystemInformation.DragSize;
				if(Math.Abs(e.X - _dragStart.X) > drag.Width || Math.Abs(e.Y - _dragStart.Y) > drag.Height)
				{
					DragTab(e.Location);
				}
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Moves the dragged tab onto the tab under the mouse; once the mouse leaves the control,
		/// the page goes on as a drag and drop to the controls of the group (and as text).
		/// </summary>
		private void DragTab(Point pt)
		{
			if(_canTabExchange)
			{
				int target = GetTabIndex(pt);
				if(target >= 0 && this.TabPages[target] != _dragPage)
				{
					MovePage(_dragPage, target);
				}
			}

			bool toGroup = _canTabExchange && _tabGroupName.Length > 0;
			if(!this.ClientRectangle.Contains(pt) && (toGroup || _canTabDragCopy))
			{
				TabPage page = _dragPage;
				_dragPage = null;
				DataObject data = new DataObject();
				DragDropEffects effects = DragDropEffects.None;
				if(toGroup)
				{
					data.SetData(typeof(TabPage), page);
					effects |= DragDropEffects.Move;
				}
				if(_canTabDragCopy)
				{
					data.SetData(DataFormats.Text, page.Text);
					effects |= DragDropEffects.Copy;
				}
				this.DoDragDrop(data, effects);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if(_hoverIndex != -1)
			{
				_hoverIndex = -1;
				this.Invalidate();
			}
			base.OnMouseLeave(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			if(GetDroppablePage(e) != null)
			{
				e.Effect = DragDropEffects.Move;
			}
			base.OnDragOver(e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			TabPage page = GetDroppablePage(e);
			if(page != null)
			{
				int index = GetTabIndex(this.PointToClient(new Point(e.X, e.Y)));
				MovePage(page, (index < 0) ? this.TabPages.Count : index);
			}
			base.OnDragDrop(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if(_selectedIndexChangeLock)
			{
				return;
			}
			base.OnSelectedIndexChanged(e);
		}

		#endregion
		#region "Painting"

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if(_paintLock || e.Index < 0 || e.Index >= this.TabPages.Count)
			{
				return;
			}
			Graphics g = e.Graphics;
			TabPage page = this.TabPages[e.Index];
			Rectangle rect = e.Bounds;
			bool selected = (e.Index == this.SelectedIndex);

			Color back = selected ? _selectBackColor : _noSelectBackColor;
			Color fore = selected ? _selectForeColor : _noSelectForeColor;
			if(!selected && _isMouseHoverActive && e.Index == _hoverIndex)
			{
				back = ControlPaint.Light(_selectBackColor);
			}
			using(SolidBrush brush = new SolidBrush(back))
			{
				g.FillRectangle(brush, rect);
			}

			int left = rect.Left + 4;
			Image image = GetTabImage(page);
			if(image != null)
			{
				g.DrawImage(image, new Rectangle(left, rect.Top + (rect.Height - _imageSize.Height) / 2, _imageSize.Width, _imageSize.Height));
				left += _imageSize.Width + 2;
			}

			int right = rect.Right - 2;
			if(_enabledTabCloseButton)
			{
				Rectangle close = GetCloseRect(rect);
				DrawClose(g, close, fore, e.Index == _closeDownIndex, e.Index == _hoverIndex || selected);
				right = close.Left - 2;
			}

			Font font = (selected && _enabledSelectedFontBold) ? new Font(this.Font, FontStyle.Bold) : this.Font;
			using(SolidBrush brush = new SolidBrush(fore))
			using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				g.DrawString(page.Text, font, brush, new RectangleF(left, rect.Top, Math.Max(0, right - left), rect.Height), format);
			}
			if(font != this.Font)
			{
				font.Dispose();
			}
		}

		private Image GetTabImage(TabPage page)
		{
			ImageList list = this.ImageList;
			if(list == null)
			{
				return null;
			}
			if(page.ImageIndex >= 0 && page.ImageIndex < list.Images.Count)
			{
				return list.Images[page.ImageIndex];
			}
			if(!String.IsNullOrEmpty(page.ImageKey) && list.Images.ContainsKey(page.ImageKey))
			{
				return list.Images[page.ImageKey];
			}
			return null;
		}

		/// <summary>
		/// Draws a close button: a cross, boxed while it is pressed or active.
		/// </summary>
		private static void DrawClose(Graphics g, Rectangle rect, Color fore, bool pressed, bool active)
		{
			if(pressed)
			{
				using(SolidBrush brush = new SolidBrush(Color.FromArgb(64, fore)))
				{
					g.FillRectangle(brush, rect);
				}
			}
			using(Pen pen = new Pen(active ? fore : Color.FromArgb(128, fore), 2F))
			{
				g.DrawLine(pen, rect.Left + 3, rect.Top + 3, rect.Right - 3, rect.Bottom - 3);
				g.DrawLine(pen, rect.Right - 3, rect.Top + 3, rect.Left + 3, rect.Bottom - 3);
			}
			if(pressed || active)
			{
				using(Pen pen = new Pen(fore))
				{
					g.DrawRectangle(pen, rect);
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if(m.Msg == WM_PAINT && _enabledCloseButton && !_paintLock && this.TabPages.Count > 0 && this.IsHandleCreated)
			{
				using(Graphics g = this.CreateGraphics())
				{
					DrawClose(g, GetStripCloseRect(), this.ForeColor, _closeDownIndex == STRIP_CLOSE, true);
				}
			}
		}

		#endregion
	}
}
