using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// コントロールに配色を設定します。
	/// </summary>
	public class ColorHelper
	{
		private ColorHelper()
		{
		}

		/// <summary>
		/// コントロールとその中のすべてのコントロールに前景色と背景色を設定します。
		/// </summary>
		public static void SetColor(Control ctrl, Color foreColor, Color backColor)
		{
			ctrl.ForeColor = foreColor;
			ctrl.BackColor = backColor;
			foreach(Control child in ctrl.Controls)
			{
				SetColor(child, foreColor, backColor);
			}
		}

		/// <summary>
		/// タブコントロールのすべてのタブページに前景色と背景色を設定します。
		/// </summary>
		public static void SetTabPageColor(TabControl tabCtrl, Color foreColor, Color backColor)
		{
			foreach(TabPage page in tabCtrl.TabPages)
			{
				page.ForeColor = foreColor;
				page.BackColor = backColor;
			}
		}
	}
}
