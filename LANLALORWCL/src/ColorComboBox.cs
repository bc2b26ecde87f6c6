using System;
using System.Drawing;
using System.Windows.Forms;

using LANLALOR.WCL;

namespace LANLALOR.LanlalorMediaSkinEditor
{
	/// <summary>
	/// Drop-down list of colours, each drawn with a swatch and its name. Every box lists the
	/// named colours in the same order; a colour that is not in the list is added when it is
	/// selected.
	/// </summary>
	public class ColorComboBox : LanlalorFlatComboBox
	{
		#region "Constants"

		private const int SWATCH_WIDTH = 24;

		#endregion
		#region "Constructors"

		public ColorComboBox()
		{
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach(KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				Color color = Color.FromKnownColor(known);
				if(!color.IsSystemColor && color.A == 255)
				{
					this.Items.Add(color);
				}
			}
		}

		#endregion
		#region "Properties"

		/// <summary>
		/// The selected colour (Color.Empty when none). Setting it selects the item of the same
		/// colour, preferring the one of the same name, and adds the colour if none matches.
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				return (this.SelectedItem is Color) ? (Color)this.SelectedItem : Color.Empty;
			}
			set
			{
				int index = this.Items.IndexOf(value);
				if(index < 0)
				{
					for(int i = 0; i < this.Items.Count; i++)
					{
						if(((Color)this.Items[i]).ToArgb() == value.ToArgb())
						{
							index = i;
							break;
						}
					}
				}
				if(index < 0)
				{
					index = this.Items.Add(value);
				}
				this.SelectedIndex = index;
			}
		}

		#endregion
		#region "Drawing"

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if(e.Index >= 0 && e.Index < this.Items.Count)
			{
				Color color = (Color)this.Items[e.Index];
				Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, SWATCH_WIDTH, e.Bounds.Height - 5);
				using(SolidBrush brush = new SolidBrush(color))
				{
					e.Graphics.FillRectangle(brush, swatch);
				}
				e.Graphics.DrawRectangle(Pens.Black, swatch);

				string name = color.IsNamedColor ? color.Name : String.Format("#{0:X6}", color.ToArgb() & 0xFFFFFF);
				using(SolidBrush brush = new SolidBrush(e.ForeColor))
				using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					format.LineAlignment = StringAlignment.Center;
					Rectangle text = new Rectangle(swatch.Right + 4, e.Bounds.Top, Math.Max(0, e.Bounds.Right - swatch.Right - 4), e.Bounds.Height);
					e.Graphics.DrawString(name, e.Font, brush, text, format);
				}
			}
			// The swatch and name take the place of the flat box's plain text.
			e.DrawFocusRectangle();
		}

		#endregion
	}
}
