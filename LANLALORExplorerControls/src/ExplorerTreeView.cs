/*
 * Extends the WinForms TreeView to draw the selected node's text in chosen colors, to ignore
 * middle-button presses, and to take Tab as an input key. Setting either color switches the view
 * to OwnerDrawText. Until then the default drawing with the system highlight colors applies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// ExplorerTree の中のツリービューです。選択中のノードを指定の色で描きます。
	/// </summary>
	public class ExplorerTreeView : TreeView
	{
		private Color _selectNodeForeColor = SystemColors.HighlightText;
		private Color _selectNodeBackColor = SystemColors.Highlight;

		/// <summary>選択中のノードの文字色</summary>
		public Color SelectNodeForeColor
		{
			get { return _selectNodeForeColor; }
			set
			{
				_selectNodeForeColor = value;
				// Owner drawing starts with the first color that is set and is never switched back
				// off in this class.
				this.DrawMode = TreeViewDrawMode.OwnerDrawText;
				this.Invalidate();
			}
		}

		/// <summary>選択中のノードの背景色</summary>
		public Color SelectNodeBackColor
		{
			get { return _selectNodeBackColor; }
			set
			{
				_selectNodeBackColor = value;
				this.DrawMode = TreeViewDrawMode.OwnerDrawText;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 中ボタンではノードを選択しません (Windows のツリービューと同じ)。Mono は中ボタンを離した時にも
		/// 押した時のノードを選択するため、押したことを伝えません。
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Middle)
			{
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// Tab reaches KeyDown (the tree's owner moves to the list on it) instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Tab || base.IsInputKey(keyData);
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			// Unselected nodes and nodes with empty bounds use the default drawing.
			if ((e.State & TreeNodeStates.Selected) == 0 || e.Bounds.IsEmpty)
			{
				e.DrawDefault = true;
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(_selectNodeBackColor))
				{
					e.Graphics.FillRectangle(brush, e.Bounds);
				}
				TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? this.Font, e.Bounds, _selectNodeForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
			}
			// The base call still raises DrawNode for any subscribers.
			base.OnDrawNode(e);
		}
	}
}
