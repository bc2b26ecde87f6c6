/*
 * Managed copy of the bitmap header fields plus one trailing int for the colour table, marshalled
 * sequentially at a fixed 44 bytes: 40 for the header fields and 4 for colors.
 */
using System.Runtime.InteropServices;

namespace LANLALOR.UnmanageUtil
{
	/// <summary>
	/// BITMAPINFO(C++SDK見てConvertしました・・^^)
	/// </summary>
	[ StructLayout( LayoutKind.Sequential, Size = 44 ) ]
	public class BITMAPINFO 
	{
		public int biSize;
		public int biWidth;
		public int biHeight;
		public short biPlanes;
		public short biBitCount;
		public int biCompression;
		public int biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public int biClrUsed;
		public int biClrImportant;
		/// <summary>
		/// int不定配列を表す定数0
		/// </summary>
		public int colors;
	}
}
