/*
 * Wraps one Susie image plugin DLL. The constructor loads the module and reads its description and
 * supported extension patterns; the other methods look up exported functions by name on each call
 * and reach them through the InvokeFunc wrapper. Decoding happens in two stages:
 * PreparedGetPicture asks the plugin for picture information and for handles to the decoded bits
 * and header, then CreateManagedImage stretches those bits into a new managed Bitmap and frees the
 * handles. Free unloads the module.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace LANLALOR.UnmanageUtil
{
	/// <summary>
	/// SusiePluginOperator の概要の説明です。
	/// </summary>
	public class SusiePluginOperator : UnmanageOperatorBase
	{
		private string _pluginPath = string.Empty;
		//プラグインに関する情報文字列
		private string _aboutInfo = string.Empty;
		//サポートする拡張子配列
		private string[] _fileExtentions = null;
		//プラグインのモジュールハンドル
		private int _hmod = 0;

		#region 外部参照定義 *************************************************
		/// <summary>
		/// LocalLock, LocalUnlock and LocalFree act on the memory handles that a plugin returns
		/// from GetPicture and in PictureInfo.hInfo.
		/// </summary>
		[DllImport( "kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true  )]
		private static extern nint LocalFree( nint hMem );

		[DllImport( "kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true  )]
		private static extern nint LocalLock( nint hMem );

		[DllImport( "kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true  )]
		private static extern bool LocalUnlock( nint hMem );

		[DllImport( "gdi32.dll" , CharSet = CharSet.Ansi)]
		private static extern bool SetStretchBltMode( nint hdc, int iStretchMode );

		/// <summary>
		/// DIBデータを拡大縮小して指定したデバイスに描画する
		/// </summary>
		[DllImport( "gdi32.dll", CharSet = CharSet.Ansi )] 
		private static extern int StretchDIBits( nint hdc, int XDest, int YDest, int nDestWidth, int nDestHeight, int XSrc, int YSrc, int nSrcWidth, int nSrcHeight, nint lpBits, nint lpBitsInfo, uint iUsage, uint dwRop );

		/// <summary>
		/// 指定したDIBデータから，指定したデバイスに長方形のデータを描画する．
		/// </summary>
		[DllImport( "gdi32.dll", CharSet = CharSet.Ansi)]
		private static extern int SetDIBitsToDevice( nint hdc, int XDest, int YDest, uint dwWidth, uint dwHeight, int XSrc, int YSrc, uint uStartScan, uint cScanLines, nint lpvBits, nint lpbmi, uint fuColorUse );

		/// <summary>
		/// 指定したデバイスコンテキストと互換性のあるメモリデバイスコンテキストを作成する
		/// </summary>
		[DllImport("gdi32.dll" , CharSet = CharSet.Ansi , ExactSpelling = true , SetLastError = true)]
		public static extern nint CreateCompatibleDC(nint hDC);

		/// <summary>
		/// 指定したデバイスコンテキストを削除する
		/// </summary>
		[DllImport("gdi32.dll" , CharSet = CharSet.Ansi , ExactSpelling = true , SetLastError = true)]
		public static extern bool DeleteDC (nint hdc);

		/// <summary>
		/// 指定したオブジェクトをデバイスコンテキストに選択
		/// </summary>
		[DllImport("gdi32.dll" , CharSet = CharSet.Ansi , ExactSpelling = true)]
		public static extern nint SelectObject(nint hDC , nint hObject);

		/// <summary>
		/// 論理ペン・ブラシを削除
		/// </summary>
		[DllImport("gdi32.dll" , CharSet = CharSet.Ansi)]
		public static extern bool DeleteObject(nint hObject);

		/// <summary>
		/// プラグイン情報を返す関数を呼び出すC/C++用のラッパー呼び出し
		/// </summary>
		[DllImport("Invoke" , EntryPoint="InvokeFunc")]
		public static extern int InvokeGetPluginInfo( int funcptr, int infono, [MarshalAs(UnmanagedType.LPStr)]StringBuilder buf, int buflen );

		/// <summary>
		/// サポートしているか
		/// </summary>
		[DllImport("Invoke" , EntryPoint="InvokeFunc" , CharSet = CharSet.Ansi)]
		private static extern int InvokeIsSupported(int funcptr,string filePath,nint dw);

		/// <summary>
		/// 画像情報取得
		/// </summary>
		[DllImport("Invoke" , EntryPoint="InvokeFunc" , CharSet = CharSet.Ansi)]
		private static extern int InvokeGetPictureInfo(int funcptr, nint buf, uint len, uint flag, ref PictureInfo lpInfo);

		/// <summary>
		/// 画像データ受け渡し
		/// </summary>
		[DllImport("Invoke" , EntryPoint="InvokeFunc" , CharSet = CharSet.Ansi)]
		private static extern int InvokeGetPicture(int funcptr, nint buf, uint len, uint flag, ref nint pHBInfo, ref nint pHBm, ProgressCallback lpProgressCallback, uint lData);

		/// <summary>
		/// プラグインダイアログを表示する関数を呼び出すC/C++用のラッパー呼び出し
		/// </summary>
		[DllImport("Invoke" , EntryPoint="InvokeFunc" , CharSet = CharSet.Ansi)]
		private static extern int InvokeConfigurationDlg( int funcptr, nint parent, int fnc );
		#endregion
		/// <summary>
		/// プログレスが変更された時のイベント
		/// </summary>
		public event ProgressCallback OnProgressCallback;

		/// <summary>
		/// Throws ArgumentException with the Win32 error code if the module or its GetPluginInfo
		/// export cannot be found. Every Invoke declaration binds the same InvokeFunc export with a
		/// different argument list, passing the function address first. Info number 1 gives the
		/// about text and 2 the extension patterns, which are upper-cased and split on ';', so
		/// "*.bmp;*.dib" becomes "*.BMP" and "*.DIB". When a call returns 0, the field keeps its
		/// initial value.
		/// </summary>
		public SusiePluginOperator( string pluginPath )
		{
			_pluginPath = pluginPath;
			string pluginName = Path.GetFileName( _pluginPath );
			int lastError = 0;

			//プラグインをロードする
			_hmod = LoadLibrary( _pluginPath );
			if ( _hmod == 0)
			{
				lastError = Marshal.GetLastWin32Error();
				throw new ArgumentException( "プラグインの読込中にエラーが発生しました。->CODE:" + lastError +  " " + pluginName );
			}

			//必須関数のアドレスを取得する
			int pFunc = GetProcAddress( _hmod, "GetPluginInfo" );
			if ( pFunc == 0 )
			{
				lastError = Marshal.GetLastWin32Error();
				throw new ArgumentException( "GetPluginInfoのアドレスの取得に失敗しました。->CODE:" + lastError + " " + pluginName );
			}

			//プラグインに関する情報を取得する
			StringBuilder infoBuf = new StringBuilder(255);
			//AboutInfo
			if ( InvokeGetPluginInfo( pFunc, 1, infoBuf ,255 ) != 0 )
				_aboutInfo = infoBuf.ToString();

			//サポートするファイル形式を取得する
			infoBuf = new StringBuilder(255);
			//TypeInfo
			if ( InvokeGetPluginInfo( pFunc, 2, infoBuf ,255 ) != 0 )
				_fileExtentions = infoBuf.ToString().ToUpper().Split( new char[]{';'} );
		}

		~SusiePluginOperator()
		{
			Free();
		}

		public string PluginPath
		{
			get
			{
				return _pluginPath;
			}
		}

		public string PluginName
		{
			get
			{
				return Path.GetFileName( _pluginPath );
			}
		}

		public string AboutInfo
		{
			get
			{
				return _aboutInfo;
			}
		}

		/// <summary>
		/// 確保したメモリを開放する
		/// </summary>
		public void Free()
		{
			//プラグインライブラリを開放する
			if ( _hmod != 0 )
			{
				FreeLibrary( _hmod );
				_hmod = 0;
			}
		}

		/// <summary>
		/// GetPluginInfoで定義する拡張子に該当しているか
		/// </summary>
		public bool IsSupportedFile( string filePath, nint dw )
		{
			// The export is looked up on every call, and its absence throws ArgumentException.
			int pFunc = GetProcAddress( _hmod, "IsSupported" );
			if ( pFunc == 0 ) throw new ArgumentException( "アドレスの取得に失敗しました。" );
			int retVal = 0;
			//大文字に変更して検索する(大文字小文字を無視する)
			string fileExt = "*" + Path.GetExtension( filePath ).ToUpper();

			// The plugin is asked only when the extension is in its list: "photo.png" becomes
			// "*.PNG" and matches a "*.png" entry. dw is passed through unchanged as the header
			// buffer, and any nonzero reply counts as supported.
			if ( Array.IndexOf( _fileExtentions, fileExt ) >= 0 )
			{
				retVal = InvokeIsSupported( pFunc, filePath, dw );
			}
			return !( retVal == 0 );
		}

		/// <summary>
		/// 指定したズーム倍率で画像を展開して取得する
		/// </summary>
		/// <param name="filePath">画像ファイルのパス</param>
		/// <param name="zoom">ズーム倍率(%)</param>
		/// <param name="srcSize">元画像のサイズ</param>
		public System.Drawing.Image GetPicture( string filePath, int zoom, out System.Drawing.Size srcSize )
		{
			PictureInfo lpInfo;
			nint pHBm, pHBInfo;
			// The source size comes from PictureInfo; for example, 640x480 at zoom 150 gives a
			// 960x720 image.
			PreparedGetPicture( filePath, out lpInfo, out pHBm, out pHBInfo );
			srcSize = new System.Drawing.Size( (int)lpInfo.width, (int)lpInfo.height );
			return CreateManagedImage( lpInfo, pHBm, pHBInfo, GetZoomSize( srcSize, zoom ) );
		}

		/// <summary>
		/// 指定したサイズに縦横比を保って収まるように画像を展開して取得する
		/// </summary>
		/// <param name="filePath">画像ファイルのパス</param>
		/// <param name="containerSize">収めるサイズ</param>
		/// <param name="srcSize">元画像のサイズ</param>
		public System.Drawing.Image GetPicture( string filePath, System.Drawing.Size containerSize, out System.Drawing.Size srcSize )
		{
			PictureInfo lpInfo;
			nint pHBm, pHBInfo;
			PreparedGetPicture( filePath, out lpInfo, out pHBm, out pHBInfo );
			srcSize = new System.Drawing.Size( (int)lpInfo.width, (int)lpInfo.height );
			return CreateManagedImage( lpInfo, pHBm, pHBInfo, GetAdjustSize( containerSize, srcSize ) );
		}

		/// <summary>
		/// Fills the picture information and the two memory handles that CreateManagedImage later
		/// unlocks and frees, so the two are always called as a pair. The path goes to the plugin
		/// as an ANSI string in unmanaged memory, with length and flag 0. A nonzero return code
		/// means failure.
		/// </summary>
		private void PreparedGetPicture( string filePath, out PictureInfo lpInfo, out nint pHBm, out nint pHBInfo )
		{
			int pFunc;
			int retVal = 0;

			pFunc = GetProcAddress( _hmod, "GetPictureInfo" );
			if ( pFunc == 0 ) throw new ArgumentException( "GetPictureInfoのアドレスの取得に失敗しました。" );
			nint hMemFileName = Marshal.StringToHGlobalAnsi( filePath );
			lpInfo = new PictureInfo();
			retVal = InvokeGetPictureInfo( pFunc, hMemFileName, 0, 0, ref lpInfo );
			if ( retVal != 0 ) throw new ApplicationException( "画像情報の取得に失敗しました。CODE:" + retVal );

			pFunc = GetProcAddress( _hmod, "GetPicture" );
			if ( pFunc == 0 ) throw new ArgumentException( "GetPictureのアドレスの取得に失敗しました。" );
			pHBInfo = IntPtr.Zero;
			//Infoの場所のハンドル
			pHBm = IntPtr.Zero;	//ビットマップデータ
			// This delegate sends the plugin's progress reports to this instance's event.
			ProgressCallback callback = new ProgressCallback( this.ProgressCallback );
			retVal = InvokeGetPicture( pFunc, hMemFileName, 0, 0, ref pHBInfo, ref pHBm, callback, 0 );
			// A failed first attempt is retried once with 128 as the length argument. Only a
			// second failure throws, carrying the plugin's return code.
			if ( retVal != 0 )
			{
				retVal = InvokeGetPicture( pFunc, hMemFileName, 128, 0, ref pHBInfo, ref pHBm, callback, 0 );
				if ( retVal != 0 ) throw new ApplicationException( "画像の展開に失敗しました。CODE:" + retVal );
			}
		}

		/// <summary>
		/// Keeps the aspect ratio inside the container. Fitting 1600x900 into 800x600 gives ratios
		/// 0.5 and 0.667; the smaller wins, so the result is 800x450.
		/// </summary>
		private System.Drawing.Size GetAdjustSize( System.Drawing.Size adjustSize, System.Drawing.Size srcSize )
		{
			double adjustWidthRatio = (double)adjustSize.Width/(double)srcSize.Width;
			double adjustHeightRatio = (double)adjustSize.Height/(double)srcSize.Height;
			double ratio = Math.Min( adjustWidthRatio, adjustHeightRatio );

			return new System.Drawing.Size( (int)(srcSize.Width * ratio ), (int)(srcSize.Height * ratio ) );
		}
		/// <summary>
		/// 指定したサイズをズーム倍率とを掛け算して、指定されたズーム倍率での
		/// サイズを返す(小数点切捨て)
		/// </summary>
		/// <param name="srcSize"></param>
		/// <param name="zoom"></param>
		/// <returns></returns>
		private Size GetZoomSize( System.Drawing.Size srcSize, int zoom )
		{
			// Integer arithmetic truncates: a 333-pixel side at zoom 50 gives 16650 / 100 = 166.
			int width = srcSize.Width * zoom / 100;
			int height = srcSize.Height * zoom / 100;
			return new Size( width, height );
		}
		
		/// <summary>
		/// The Bitmap constructor throws ArgumentException for a zero width or height (for example
		/// zoom 0, or a container with a zero side), and the manager then moves on to the next
		/// plugin.
		/// </summary>
		private System.Drawing.Image CreateManagedImage( PictureInfo lpInfo, nint pHBm, nint pHBInfo, System.Drawing.Size newSize )
		{
			//再度描画して、拡大縮小
			Bitmap resizeBmp = new Bitmap( newSize.Width, newSize.Height );
			Graphics g = Graphics.FromImage( resizeBmp );
			nint dc = g.GetHdc();

			nint ptr , ptrbuff;
			// LocalLock turns the plugin's bit and header handles into pointers that StretchDIBits
			// can read.
			ptr = LocalLock( pHBm );
			ptrbuff = LocalLock( pHBInfo );
			SetStretchBltMode( dc, 4 );	//ハーフトーン補間

			// Scales the whole source rectangle onto the whole new bitmap. Here 0 is
			// DIB_RGB_COLORS, so the colour table holds RGB values, and 0x00CC0020 is SRCCOPY.
			StretchDIBits( dc, 0, 0, newSize.Width, newSize.Height, 0, 0, (int)lpInfo.width, (int)lpInfo.height, ptr, ptrbuff, 0, 0x00CC0020);

			// The device context must be released before the Graphics is disposed, because GDI+
			// rejects other calls on it while the handle is out.
			g.ReleaseHdc( dc );
			g.Dispose();
			g = null;

			//確保したメモリを開放
			LocalUnlock( pHBInfo );
			LocalUnlock( pHBm );
			LocalFree( pHBInfo );
			LocalFree( pHBm );
			// hInfo is freed only when the plugin filled it in.
			if ( lpInfo.hInfo != IntPtr.Zero )
			{
				LocalFree( lpInfo.hInfo );
			}
			return resizeBmp;
		}

		public bool ShowConfigDialog( nint hwnd )
		{
			int pFunc = GetProcAddress( _hmod, "ConfigurationDlg" );
			if ( pFunc == 0 )
				return false;

			// The plugin's return value is ignored, so true only means the export exists.
			InvokeConfigurationDlg( pFunc, hwnd, 1 );
			return true;
		}

		/// <summary>
		/// Returns the subscriber's value to the plugin, or 0 when there is none.
		/// </summary>
		private int ProgressCallback(int nNum, int nDenom, uint lData)
		{
			if ( this.OnProgressCallback != null ) 
				return OnProgressCallback( nNum, nDenom, lData );
			return 0;
		}
	}
}
