using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// フォントを作成します。
	/// </summary>
	public class FontUtility
	{
		private FontUtility()
		{
		}

		/// <summary>
		/// 既定の UI フォントと同じ書体で、指定したポイント数のフォントを作成します。
		/// </summary>
		public static Font Create(float size)
		{
			return new Font(Control.DefaultFont.FontFamily, size);
		}
	}
}
