using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Owner-drawn list box with its own selection colours, lines between the items, one strong
	/// item drawn in its own colours, images from an ImageList and in-place editing of the
	/// selected item's text.
	/// </summary>
	public class LanlalorColorListBox : ListBox
	{
		#region "Member variables"

		private ImageList _imageList = null;
		private bool _isDrawFocus = true;
		private bool _labelEdit = false;
		private Color _lineColor = SystemColors.ControlLight;
		private Color _selectBackColor = SystemColors.Highlight;
		private Color _selectForeColor = SystemColors.HighlightText;
		private Color _strongBackColor = SystemColors.Info;
		private Color _strongItemColor = SystemColors.InfoText;
		private int _strongItemIndex = -1;

		private TextBox _editor = null;
		private int _editIndex = -1;

		#endregion
		#region "Constructors"

		public LanlalorColorListBox()
		{
			this.DrawMode = DrawMode.OwnerDrawFixed;
		}

		#endregion
		#region "Properties"

		/// <summary>Images of the items: item n is drawn with image n.</summary>
		public ImageList ImageList
		{
			get
			{
				return _imageList;
			}
			set
			{
				_imageList = value;
				this.Invalidate();
			}
		}

		/// <summary>Whether the focus rectangle is drawn.</summary>
		public bool IsDrawFocus
		{
			get
			{
				return _isDrawFocus;
			}
			set
			{
				_isDrawFocus = value;
				this.Invalidate();
			}
		}

		/// <summary>Whether StartLabelEdit edits the selected item.</summary>
		public bool LabelEdit
		{
			get
			{
				return _labelEdit;
			}
			set
			{
				_labelEdit = value;
			}
		}

		/// <summary>Colour of the line under each item.</summary>
		public Color LineColor
		{
			get
			{
				return _lineColor;
			}
			set
			{
				_lineColor = value;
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

		/// <summary>Back colour of the strong item.</summary>
		public Color StrongBackColor
		{
			get
			{
				return _strongBackColor;
			}
			set
			{
				_strongBackColor = value;
				this.Invalidate();
			}
		}

		/// <summary>Text colour of the strong item.</summary>
		public Color StrongItemColor
		{
			get
			{
				return _strongItemColor;
			}
			set
			{
				_strongItemColor = value;
				this.Invalidate();
			}
		}

		/// <summary>Index of the strong item; an index outside the list marks none.</summary>
		public int StrongItemIndex
		{
			get
			{
				return _strongItemIndex;
			}
			set
			{
				_strongItemIndex = value;
				this.Invalidate();
			}
		}

		#endregion
		#region "Label edit"

		/// <summary>
		/// Opens a text box over the selected item. Enter or leaving the box puts its text into
		/// the item; Escape drops it.
		/// </summary>
		public void StartLabelEdit()
		{
			if(!_labelEdit || this.SelectedIndex < 0)
			{
				return;
			}
			EndLabelEdit(false);

			_editIndex = this.SelectedIndex;
			Rectangle rect = this.GetItemRectangle(_editIndex);
			_editor = new TextBox();
			_editor.BorderStyle = BorderStyle.FixedSingle;
			_editor.Font = this.Font;
			_editor.Text = this.GetItemText(this.Items[_editIndex]);
			_editor.Bounds = new Rectangle(rect.Left, rect.Top, rect.Width, Math.Max(rect.Height, _editor.PreferredHeight));
			_editor.KeyDown += new KeyEventHandler(this.editor_KeyDown);
			_editor.Leave += new EventHandler(this.editor_Leave);
			this.Controls.Add(_editor);
			_editor.SelectAll();
			_editor.Focus();
		}

		/// <summary>
		/// Closes the text box; when commit is set, its text replaces the edited item.
		/// </summary>
		private void EndLabelEdit(bool commit)
		{
			if(_editor == null)
			{
				return;
			}
			TextBox editor = _editor;
			int index = _editIndex;
			_editor = null;
			_editIndex = -1;

			if(commit && index < this.Items.Count)
			{
				this.Items[index] = editor.Text;
				this.SelectedIndex = index;
			}
			this.Controls.Remove(editor);
			editor.Dispose();
			this.Focus();
		}

		private void editor_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				EndLabelEdit(true);
			}
			else if(e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				EndLabelEdit(false);
			}
		}

		private void editor_Leave(object sender, EventArgs e)
		{
			EndLabelEdit(true);
		}

		#endregion
		#region "Drawing"

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if(e.Index < 0 || e.Index >= this.Items.Count)
			{
				return;
			}
			Graphics g = e.Graphics;
			Rectangle rect = e.Bounds;
			bool selected = (e.State & DrawItemState.Selected) != 0;

			Color back = this.BackColor;
			Color fore = this.ForeColor;
			if(selected)
			{
				back = _selectBackColor;
				fore = _selectForeColor;
			}
			else if(e.Index == _strongItemIndex)
			{
				back = _strongBackColor;
				fore = _strongItemColor;
			}
			using(SolidBrush brush = new SolidBrush(back))
			{
				g.FillRectangle(brush, rect);
			}

			int left = rect.Left + 2;
			if(_imageList != null && e.Index < _imageList.Images.Count)
			{
				Size size = _imageList.ImageSize;
				_imageList.Draw(g, left, rect.Top + (rect.Height - size.Height) / 2, e.Index);
				left += size.Width + 2;
			}

			using(SolidBrush brush = new SolidBrush(fore))
			using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisPath;
				g.DrawString(this.GetItemText(this.Items[e.Index]), this.Font, brush, new RectangleF(left, rect.Top, rect.Right - left, rect.Height), format);
			}
			using(Pen pen = new Pen(_lineColor))
			{
				g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
			}
			if(_isDrawFocus && (e.State & DrawItemState.Focus) != 0)
			{
				ControlPaint.DrawFocusRectangle(g, rect, fore, back);
			}
		}

		#endregion
	}
}
