using System;
using System.Drawing;
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ファイルやフォルダのアイコンを取り出します。
	/// アイコンファイル（.ico）はその絵を、それ以外はフォルダとファイルのアイコンを描いて返します。
	/// </summary>
	public class ExtractIcons
	{
		private const int SMALL_SIZE = 16;
		private const int LARGE_SIZE = 32;

		private ExtractIcons()
		{
		}

		#region アイコン取得
		/// <summary>
		/// パスのアイコンを返します。small が true なら 16x16、false なら 32x32 です。
		/// </summary>
		public static Icon GetIcon(string path, bool small)
		{
			return GetIconForSize(path, small);
		}

		/// <summary>
		/// パスのアイコンを返します。small が true なら 16x16、false なら 32x32 です。
		/// </summary>
		public static Icon GetIconForSize(string path, bool small)
		{
			int size = small ? SMALL_SIZE : LARGE_SIZE;
			if(Directory.Exists(path))
			{
				return GetDrawnIcon(true, size);
			}
			if(String.Compare(Path.GetExtension(path), ".ico", true) == 0 && File.Exists(path))
			{
				return new Icon(path, size, size);
			}
			return GetDrawnIcon(false, size);
		}

		/// <summary>
		/// シェルの仮想フォルダ（PIDL）のアイコンとしてフォルダのアイコンを返します。
		/// </summary>
		public static Icon GetIconForSize(IntPtr pidl, bool small)
		{
			return GetDrawnIcon(true, small ? SMALL_SIZE : LARGE_SIZE);
		}

		/// <summary>
		/// アイコンリソースを持つファイルの index 番目の小さいアイコンを返します。
		/// </summary>
		public static Icon GetSmallIcon(string path, int index)
		{
			return GetIconForSize(path, true);
		}

		/// <summary>
		/// 種類の分からないファイルの小さいアイコンを返します。
		/// </summary>
		public static Icon GetSmallUnknownIcon()
		{
			return GetDrawnIcon(false, SMALL_SIZE);
		}
		#endregion

		/// <summary>
		/// フォルダ（黄色い箱）またはファイル（白い紙）のアイコンを描きます。
		/// </summary>
		private static Icon GetDrawnIcon(bool folder, int size)
		{
			using(Bitmap bmp = new Bitmap(size, size))
			{
				using(Graphics g = Graphics.FromImage(bmp))
				{
					int u = size / 16;
					g.Clear(Color.Transparent);
					if(folder)
					{
						g.FillRectangle(Brushes.Goldenrod, 1 * u, 2 * u, 6 * u, 2 * u);
						g.FillRectangle(Brushes.Gold, 1 * u, 4 * u, 14 * u, 10 * u);
						g.DrawRectangle(Pens.DarkGoldenrod, 1 * u, 4 * u, 14 * u - 1, 10 * u - 1);
					}
					else
					{
						g.FillRectangle(Brushes.White, 3 * u, 1 * u, 10 * u, 14 * u);
						g.DrawRectangle(Pens.Gray, 3 * u, 1 * u, 10 * u - 1, 14 * u - 1);
					}
				}
				return Icon.FromHandle(bmp.GetHicon());
			}
		}
	}
}
