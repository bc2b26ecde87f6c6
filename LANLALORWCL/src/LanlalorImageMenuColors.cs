using System;
using System.Drawing;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Colours in which the LanlalorImageMenuItems are drawn.
	/// </summary>
	public class LanlalorImageMenuColors
	{
		#region "Member variables"

		private Color _backColor = SystemColors.Menu;
		private Color _foreColor = SystemColors.MenuText;
		private Color _gradFromColor = SystemColors.ControlLightLight;
		private Color _gradToColor = SystemColors.Control;
		private Color _selBackColor = SystemColors.GradientInactiveCaption;
		private Color _selBorderColor = SystemColors.Highlight;
		private Color _selForeColor = SystemColors.MenuText;
		private Color _separatorColor = SystemColors.ControlDark;

		#endregion
		#region "Properties"

		/// <summary>Back colour of the items and of the menu bar.</summary>
		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}

		/// <summary>Text colour of an item that is not selected.</summary>
		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				_foreColor = value;
			}
		}

		/// <summary>Start colour of the gradient behind the images and of the menu bar.</summary>
		public Color GradFromColor
		{
			get
			{
				return _gradFromColor;
			}
			set
			{
				_gradFromColor = value;
			}
		}

		/// <summary>End colour of the gradient behind the images and of the menu bar.</summary>
		public Color GradToColor
		{
			get
			{
				return _gradToColor;
			}
			set
			{
				_gradToColor = value;
			}
		}

		/// <summary>Back colour of the selected item.</summary>
		public Color SelBackColor
		{
			get
			{
				return _selBackColor;
			}
			set
			{
				_selBackColor = value;
			}
		}

		/// <summary>Border colour of the selected item.</summary>
		public Color SelBorderColor
		{
			get
			{
				return _selBorderColor;
			}
			set
			{
				_selBorderColor = value;
			}
		}

		/// <summary>Text colour of the selected item.</summary>
		public Color SelForeColor
		{
			get
			{
				return _selForeColor;
			}
			set
			{
				_selForeColor = value;
			}
		}

		/// <summary>Colour of the separator lines.</summary>
		public Color SeparatorColor
		{
			get
			{
				return _separatorColor;
			}
			set
			{
				_separatorColor = value;
			}
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Copies every colour of another set into this one.
		/// </summary>
		internal void CopyFrom(LanlalorImageMenuColors colors)
		{
			_backColor = colors._backColor;
			_foreColor = colors._foreColor;
			_gradFromColor = colors._gradFromColor;
			_gradToColor = colors._gradToColor;
			_selBackColor = colors._selBackColor;
			_selBorderColor = colors._selBorderColor;
			_selForeColor = colors._selForeColor;
			_separatorColor = colors._separatorColor;
		}

		#endregion
	}
}
