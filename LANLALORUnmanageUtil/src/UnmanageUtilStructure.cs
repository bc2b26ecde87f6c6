/*
 * Structures and a delegate shared with native code: a bitmap header, a colour table entry, the
 * progress callback signature handed to plugins, and the packed picture information record that
 * plugins fill in.
 */
using System;
using System.Runtime.InteropServices;

namespace LANLALOR.UnmanageUtil
{
	/// <summary>
	/// The eleven sequential fields total 40 bytes, the same size as the header portion of
	/// BITMAPINFO.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] 
	public struct BITMAPINFOHEADER
	{
		[MarshalAs(UnmanagedType.I4)]
		public int biSize;
		[MarshalAs(UnmanagedType.I4)]
		public int biWidth;
		[MarshalAs(UnmanagedType.I4)]
		public int biHeight;
		[MarshalAs(UnmanagedType.I2)]
		public short biPlanes;
		[MarshalAs(UnmanagedType.I2)]
		public short biBitCount;
		[MarshalAs(UnmanagedType.I4)]
		public int biCompression;
		[MarshalAs(UnmanagedType.I4)]
		public int biSizeImage;
		[MarshalAs(UnmanagedType.I4)]
		public int biXPelsPerMeter;
		[MarshalAs(UnmanagedType.I4)]
		public int biYPelsPerMeter;
		[MarshalAs(UnmanagedType.I4)]
		public int biClrUsed;
		[MarshalAs(UnmanagedType.I4)]
		public int biClrImportant;
	}

	/// <summary>
	/// A four-byte colour entry stored in blue, green, red, reserved order.
	/// </summary>
	[ StructLayout( LayoutKind.Sequential ) ]
	public struct RGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;
	}

	/// <summary>
	/// Susieプラグイン画像処理時のRead時のファイルのプログレス表示の
	/// 更新処理のためのcallbackFunc定義用delegate
	/// コールバック関数(アプリケーションが提供する)
	/// </summary>
	/// <param name="nNum">現在の進捗値</param>
	/// <param name="nDenom">最大値</param>
	/// <param name="lData">コールバック識別子</param>
	public delegate int ProgressCallback( int nNum, int nDenom, uint lData );

	/// <summary>
	/// Pack = 1 removes padding, so the four uints sit at offsets 0, 4, 8 and 12, the densities at
	/// 16 and 18, colorDepth at 20 and hInfo at 22. CreateManagedImage frees hInfo when it is
	/// nonzero.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct PictureInfo 
	{ 
		/// <summary>
		/// 画像の左座標
		/// </summary>
		public uint left; 
		/// <summary>
		/// 画像の上座標
		/// </summary>
		public uint top; 
		/// <summary>
		/// 画像の幅
		/// </summary>
		public uint width; 
		/// <summary>
		/// 画像の高さ
		/// </summary>
		public uint height; 
		/// <summary>
		/// 画像の水平方向の解像度（DPI番号）
		/// </summary>
		public ushort x_density; 
		/// <summary>
		/// 画像の垂直方向の解像度（DPI番号）
		/// </summary>
		public ushort y_density; 
		/// <summary>
		/// ビットマップのビット数
		/// </summary>
		public short colorDepth; 
		/// <summary>
		/// Susie画像プラグインが使用している内部情報構造体へのポインタ
		/// </summary>
		public nint hInfo; 
	}
}
