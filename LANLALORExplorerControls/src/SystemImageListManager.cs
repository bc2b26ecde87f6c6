using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// ファイルとフォルダのアイコンを持つシステムイメージリスト (小 16x16、大 32x32) です。
	/// </summary>
	/// <remarks>
	/// アイコンは一度だけ描きます。位置 3 (XP 以降) と 5 はリストビューが既定に使う不明なファイルのアイコン、
	/// INDEX_FOLDER は通常のフォルダです。
	/// </remarks>
	public class SystemImageListManager
	{
		#region "Constants"

		internal const int INDEX_DESKTOP = 0;
		internal const int INDEX_MYCOMPUTER = 1;
		internal const int INDEX_DRIVE = 2;
		internal const int INDEX_FILE = 3;
		internal const int INDEX_FOLDER = 4;
		internal const int INDEX_NETWORK = 6;
		internal const int INDEX_RECYCLE = 7;
		private const int OVERLAY_LINK = 2;

		/// <summary>位置ごとの絵柄 (5 も不明なファイル)</summary>
		private static readonly int[] KINDS = { INDEX_DESKTOP, INDEX_MYCOMPUTER, INDEX_DRIVE, INDEX_FILE, INDEX_FOLDER, INDEX_FILE, INDEX_NETWORK, INDEX_RECYCLE };

		#endregion

		#region "Member variables"

		private static ImageList _smallImageList = CreateImageList(16);
		private static ImageList _largeImageList = CreateImageList(32);
		private static byte[][] _smallIcons = CreateIcons(_smallImageList);
		private static byte[][] _largeIcons = CreateIcons(_largeImageList);

		#endregion

		private SystemImageListManager()
		{
		}

		internal static ImageList SmallImageList
		{
			get { return _smallImageList; }
		}

		#region "Methods"

		/// <summary>
		/// パスのアイコンの位置を返します。大小のリストで位置は同じです。
		/// </summary>
		public static SystemIconIndex GetFileIconIndex(string path, bool large)
		{
			try
			{
				return GetIconIndex(new CShItem(path));
			}
			catch (IOException)
			{
				return new SystemIconIndex(-1, 0);
			}
		}

		/// <summary>
		/// ID リストのアイコンの位置を返します。
		/// </summary>
		public static SystemIconIndex GetFileIconIndex(IntPtr pidl, bool large)
		{
			return GetFileIconIndex(CShItem.GetPathFromPidl(pidl), large);
		}

		internal static SystemIconIndex GetIconIndex(CShItem item)
		{
			int index;
			switch (item.Path)
			{
				case CShItem.DESKTOP_PATH:
					index = INDEX_DESKTOP;
					break;
				case CShItem.MYCOMPUTER_PATH:
					index = INDEX_MYCOMPUTER;
					break;
				case CShItem.NETWORK_PATH:
					index = INDEX_NETWORK;
					break;
				case CShItem.RECYCLE_PATH:
					index = INDEX_RECYCLE;
					break;
				default:
					index = item.IsDisk ? INDEX_DRIVE : (item.IsFolder ? INDEX_FOLDER : INDEX_FILE);
					break;
			}
			return new SystemIconIndex(index, item.IsLink ? OVERLAY_LINK : 0);
		}

		/// <summary>大きいアイコン (呼び出し側で破棄します)</summary>
		public static Icon GetIcon(int index)
		{
			return new Icon(new MemoryStream(_largeIcons[index]));
		}

		/// <summary>小さいアイコン (呼び出し側で破棄します)</summary>
		public static Icon GetSmallIcon(int index)
		{
			return new Icon(new MemoryStream(_smallIcons[index]));
		}

		/// <summary>
		/// リストビューにシステムイメージリストを設定します。リストは一度作ったものなので、読み直すものはありません。
		/// </summary>
		public static void SetListViewImageList(ListView listView, bool large, bool forceLoad)
		{
			if (large)
			{
				listView.LargeImageList = _largeImageList;
			}
			else
			{
				listView.SmallImageList = _smallImageList;
			}
		}

		private static ImageList CreateImageList(int size)
		{
			ImageList list = new ImageList();
			list.ColorDepth = ColorDepth.Depth32Bit;
			list.ImageSize = new Size(size, size);
			foreach (int kind in KINDS)
			{
				list.Images.Add(DrawIcon(kind, size));
			}
			return list;
		}

		/// <summary>
		/// 16x16 の格子で絵柄を描き、大きさに合わせて拡大します。
		/// </summary>
		private static Bitmap DrawIcon(int kind, int size)
		{
			Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.ScaleTransform(size / 16f, size / 16f);
				switch (kind)
				{
					case INDEX_DESKTOP:
						DrawShape(g, Color.CornflowerBlue, new Rectangle(1, 2, 14, 10));
						DrawShape(g, Color.DimGray, new Rectangle(5, 12, 6, 2));
						break;
					case INDEX_MYCOMPUTER:
						DrawShape(g, Color.LightSteelBlue, new Rectangle(2, 1, 12, 9));
						DrawShape(g, Color.Silver, new Rectangle(1, 11, 14, 4));
						break;
					case INDEX_DRIVE:
						DrawShape(g, Color.Silver, new Rectangle(1, 5, 14, 7));
						DrawShape(g, Color.LimeGreen, new Rectangle(11, 9, 2, 1));
						break;
					case INDEX_FILE:
						DrawShape(g, Color.White, new Point(3, 1), new Point(10, 1), new Point(13, 4), new Point(13, 15), new Point(3, 15));
						break;
					case INDEX_FOLDER:
						DrawShape(g, Color.Gold, new Point(1, 3), new Point(6, 3), new Point(7, 5), new Point(15, 5), new Point(15, 14), new Point(1, 14));
						break;
					case INDEX_NETWORK:
						DrawShape(g, Color.LightSkyBlue, new Rectangle(1, 1, 14, 14), true);
						break;
					case INDEX_RECYCLE:
						DrawShape(g, Color.Gainsboro, new Point(3, 4), new Point(13, 4), new Point(12, 15), new Point(4, 15));
						DrawShape(g, Color.Gray, new Rectangle(2, 2, 12, 2));
						break;
				}
			}
			return bitmap;
		}

		private static void DrawShape(Graphics g, Color fill, Rectangle bounds)
		{
			DrawShape(g, fill, bounds, false);
		}

		private static void DrawShape(Graphics g, Color fill, Rectangle bounds, bool ellipse)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				if (ellipse)
				{
					path.AddEllipse(bounds);
				}
				else
				{
					path.AddRectangle(bounds);
				}
				FillShape(g, fill, path);
			}
		}

		private static void DrawShape(Graphics g, Color fill, params Point[] points)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(points);
				FillShape(g, fill, path);
			}
		}

		private static void FillShape(Graphics g, Color fill, GraphicsPath path)
		{
			using (SolidBrush brush = new SolidBrush(fill))
			using (Pen pen = new Pen(Color.DimGray, 1f))
			{
				g.FillPath(brush, path);
				g.DrawPath(pen, path);
			}
		}

		/// <summary>
		/// 各絵柄を .ico の形 (32 ビット BMP とマスク) にします。アイコンは呼び出しごとにここから作ります。
		/// </summary>
		private static byte[][] CreateIcons(ImageList list)
		{
			byte[][] icons = new byte[list.Images.Count][];
			for (int i = 0; i < icons.Length; i++)
			{
				using (Bitmap bitmap = (Bitmap)list.Images[i])
				{
					icons[i] = ToIconBytes(bitmap);
				}
			}
			return icons;
		}

		private static byte[] ToIconBytes(Bitmap bitmap)
		{
			int size = bitmap.Width;
			int maskStride = (size + 31) / 32 * 4;
			int imageSize = 40 + size * size * 4 + maskStride * size;
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			// ICONDIR and its one ICONDIRENTRY
			writer.Write((short)0);
			writer.Write((short)1);
			writer.Write((short)1);
			writer.Write((byte)size);
			writer.Write((byte)size);
			writer.Write((short)0);
			writer.Write((short)1);
			writer.Write((short)32);
			writer.Write(imageSize);
			writer.Write(22);
			// BITMAPINFOHEADER: the height counts the colour rows and the mask rows
			writer.Write(40);
			writer.Write(size);
			writer.Write(size * 2);
			writer.Write((short)1);
			writer.Write((short)32);
			writer.Write(0);
			writer.Write(imageSize - 40);
			writer.Write(0L);
			writer.Write(0L);
			for (int y = size - 1; y >= 0; y--)
			{
				for (int x = 0; x < size; x++)
				{
					writer.Write(bitmap.GetPixel(x, y).ToArgb());
				}
			}
			for (int y = size - 1; y >= 0; y--)
			{
				byte[] row = new byte[maskStride];
				for (int x = 0; x < size; x++)
				{
					if (bitmap.GetPixel(x, y).A == 0)
					{
						row[x / 8] |= (byte)(0x80 >> (x % 8));
					}
				}
				writer.Write(row);
			}
			return stream.ToArray();
		}

		#endregion
	}
}
