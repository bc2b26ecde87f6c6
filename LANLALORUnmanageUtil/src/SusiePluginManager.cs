/*
 * Holds one process-wide list of Susie image plugins and routes image requests to them.
 * LoadPlugins fills the list from a folder or from the registered install folder, and each
 * plugin's progress reports are relayed through the manager's own event. GetImage and IsSupported
 * read up to 2 KB of the file into unmanaged memory, offer it to each plugin in list order, stop
 * at the first plugin that accepts (and, for GetImage, decodes) the file, and then free the
 * buffer.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace LANLALOR.UnmanageUtil
{
	/// <summary>
	/// SusiePluginManager の概要の説明です。
	/// </summary>
	public class SusiePluginManager
	{
		/// <summary>
		/// Created eagerly, and the constructor is private, so GetInstance is the only way to reach
		/// this object.
		/// </summary>
		private static SusiePluginManager _instance = new SusiePluginManager();

		public event ProgressCallback OnProgressCallback;

		private System.Collections.IList _pluginList = new System.Collections.ArrayList();
		/// <summary>
		/// LoadPlugins sets this even when no folder was found or some plugins failed, so it
		/// records that loading was attempted, not that anything loaded.
		/// </summary>
		private bool _isLoadedPlugin = false;

		private SusiePluginManager()
		{
		}

		~SusiePluginManager()
		{
			FreeAllPlugin();
		}

		public bool HasPlugin
		{
			get
			{
				return _pluginList.Count > 0;
			}
		}

		public bool IsLoadedPlugin
		{
			get
			{
				return _isLoadedPlugin;
			}
		}

		public IList PluginList
		{
			get
			{
				return _pluginList;
			}
		}

		public static SusiePluginManager GetInstance()
		{
			return _instance;
		}

		public void FreeAllPlugin()
		{
			foreach ( SusiePluginOperator po in _pluginList )
				po.Free();

			_pluginList.Clear();
		}

		public void LoadPlugins()
		{
			LoadPlugins( string.Empty );
		}

		public void LoadPlugins( string dir )
		{
			// Earlier plugins are unloaded first, so calling this twice does not keep duplicate
			// modules.
			FreeAllPlugin();
			string dirPath = dir;
			// An empty argument falls back to the default value of the per-user Susie install key.
			// If that key is missing, the path stays empty and nothing is loaded.
			if ( dirPath == string.Empty )
			{
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Takechin\Susie\InstallRoot");
				if ( rk != null ) 
				{
					dirPath = rk.GetValue( string.Empty ).ToString();
				}
			}
			string tmpMsg = string.Empty;
			if ( dirPath != string.Empty && Directory.Exists( dirPath) )
			{
				string[] pluginFiles = Directory.GetFiles( dirPath, "*.spi" );
				SusiePluginOperator so = null;
				foreach( string pluginFile in pluginFiles )
				{
					try
					{
						so = new SusiePluginOperator( pluginFile );
						so.OnProgressCallback += new ProgressCallback( pluginOperator_OnProgressCallback );
						_pluginList.Add( so );
					}
					catch( Exception ex )
					{
						// A plugin that fails to load is skipped and its message is collected, so
						// the remaining files are still tried.
						tmpMsg += ex.Message + "\r\n";
					}
				}
			}
			//プラグインの読込を行った
			_isLoadedPlugin = true;
			// Thrown only after the loop, so plugins that did load stay in the list and remain
			// usable even though the caller sees an exception.
			if ( tmpMsg != string.Empty ) 
				throw new FileLoadException( "Susie Plug-inの読込中にエラーが発生しました。詳細：" + tmpMsg );
		}

		/// <summary>
		/// 指定したファイルから拡張サポートされた画像を取得します
		/// </summary>
		public Image GetImage( string filePath, int zoom, out Size srcSize )
		{
			srcSize = System.Drawing.Size.Empty;
			//ファイルの存在チェック
			if ( !File.Exists( filePath ) ) 
				return null;

			Image img = null;
			nint lpData = ReadHeader( filePath );

			if ( lpData == IntPtr.Zero )
				return null;

			foreach( SusiePluginOperator po in _pluginList )
			{
				if ( po.IsSupportedFile( filePath, lpData ) )
				{
					// A plugin that accepts the file but throws while decoding is ignored and the
					// next supporting plugin is tried. If none succeeds, the result is null and
					// srcSize stays empty.
					try
					{
						img = po.GetPicture( filePath, zoom, out srcSize );
						break;
					}
					catch(Exception)
					{
					}
				}
			}
			Marshal.FreeHGlobal( lpData );
			return img;
		}

		public Image GetImage( string filePath, Size containerSize, out Size srcSize )
		{
			srcSize = System.Drawing.Size.Empty;
			//ファイルの存在チェック
			if ( filePath.StartsWith( "::" ) || !File.Exists( filePath ) ) 
				return null;

			Image img = null;
			nint lpData = ReadHeader( filePath );
			if ( lpData == IntPtr.Zero )
				return null;

			foreach( SusiePluginOperator po in _pluginList )
			{
				if ( po.IsSupportedFile( filePath, lpData ) )
				{
					try
					{
						img = po.GetPicture( filePath, containerSize, out srcSize );
						break;
					}
					catch(Exception)
					{
					}
				}
			}
			Marshal.FreeHGlobal( lpData );
			return img;
		}

		/// <summary>
		/// 指定したファイルから拡張サポートされた画像がロードできているかどうかを調べます
		/// </summary>
		public bool IsSupported(string filePath )
		{
			bool retVal = false;
			//ファイルの存在チェック
			if ( filePath.StartsWith( "::" ) || !File.Exists( filePath ) ) 
				return retVal;

			nint lpData = ReadHeader( filePath );

			foreach( SusiePluginOperator po in _pluginList )
			{
				if ( po.IsSupportedFile( filePath, lpData ) )
				{
					retVal = true;
					break;
				}
			}
			Marshal.FreeHGlobal( lpData );
			return retVal;
		}

		/// <summary>
		/// Copies the first min(length, 2048) bytes of the file into memory from AllocHGlobal: for
		/// example 500 bytes for a 500-byte file, or 2048 for a 10 KB file. The caller owns the
		/// block and releases it with FreeHGlobal. Any exception returns a zero pointer.
		/// </summary>
		private nint ReadHeader( string filePath )
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream( filePath, FileMode.Open, FileAccess.Read, FileShare.Read );
				nint lpData = IntPtr.Zero;
				int searchSize = (fs.Length > 2048) ? 2048 : (int)fs.Length;
				byte[] buff = new byte[searchSize];	//2Kbyte読込
				fs.Read( buff, 0, searchSize );
				fs.Close();
				fs = null;
				lpData = Marshal.AllocHGlobal(buff.Length);	//メモリ確保
				Marshal.Copy(buff, 0, lpData, buff.Length);
				return lpData;
			}
			catch ( Exception )
			{
				return IntPtr.Zero;
			}
			finally
			{
				if ( fs != null ) fs.Close();
			}
		}
		/// <summary>
		/// Passes a plugin's progress report on to the manager's subscribers, returning 0 when
		/// nobody listens.
		/// </summary>
		private int pluginOperator_OnProgressCallback(int nNum, int nDenom, uint lData)
		{
			if ( this.OnProgressCallback != null )
				return OnProgressCallback( nNum, nDenom, lData );
			return 0;
		}
	}
}
