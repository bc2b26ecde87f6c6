/*
 * Loads images for viewing, through GDI+ for extensions in ViewConst.EXT_IMAGE and through Susie
 * plug-ins otherwise, and opens ViewerForm windows. One static ViewerForm reference lets
 * OpenViewer reuse a window when the singleton setting is on. InitializeSusiePlugin picks the
 * plug-in directory from settings and attaches a callback that pauses now and then during plug-in
 * work. Both GetImage overloads fall back to a drawn placeholder when a plug-in returns no image.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANLALOR.FileMasterService;
using LANLALOR.UnmanageUtil;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 表示ヘルパ
	/// </summary>
	public class ViewerHelper
	{
		/// <summary>
		/// 画像ビューア
		/// </summary>
		private static ViewerForm _viewerForm = null;

		public static void OpenViewer(string filePath)
		{
			// A window is reused only if one exists, is neither disposing nor disposed, and the
			// setting is on; otherwise a new one replaces the stored reference and the older
			// window stays open untracked.
			if (_viewerForm != null && 
				!_viewerForm.Disposing && 
				!_viewerForm.IsDisposed &&
				FileController.GetInstance().Setting.EnabledImageViewerSingleton)
			{
				// シングルトンビューアが有効な場合
				_viewerForm.Activate();
				_viewerForm.FilePath = filePath;
				_viewerForm.Initialize();
			}
			else
			{
				_viewerForm = new ViewerForm();
				_viewerForm.FilePath = filePath;
				_viewerForm.Show();
			}
		}

		/// <summary>
		/// 指定ディレクトリからファイルリストを取得します。
		/// </summary>
		/// <param name="directory"></param>
		/// <returns></returns>
		public static NameValueCollection GetFileCollection(string directory)
		{
			NameValueCollection ret = new NameValueCollection();

			string[] files = Directory.GetFiles(directory);
			foreach(string file in files)
			{
				// 拡張子に変換
				string ext = Path.GetExtension(file).ToUpper();
				// Keys are upper-cased extensions, so "a.jpg" and "b.JPG" are both stored under
				// ".JPG".
				ret.Add(ext,file);
			}

			return ret;
		}
		
		/// <summary>
		/// 画像ファイルを取得します。
		/// </summary>
		/// <param name="directory"></param>
		/// <returns>ファイルパスの一覧</returns>
		public static IList GetImageFiles(string directory)
		{
			// ファイルエントリ
			LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileEntries(directory);
			
			// 画像のみ
			ArrayList retArray = new ArrayList();

			SusiePluginManager sm = SusiePluginManager.GetInstance();

			string ext;
			foreach(string file in entry.Files)
			{
				// 拡張子に変換
				ext = Path.GetExtension(file).ToUpper();
				// The built-in list is checked first; plug-ins are asked only when at least one is
				// loaded.
				if (Array.IndexOf(ViewConst.EXT_IMAGE,ext) >= 0)
				{
					retArray.Add(file);
				}
				else if (sm.HasPlugin && sm.IsSupported(file))
				{
					retArray.Add(file);
				}
			}

			// 取得配列
			return retArray;
		}

		public static bool IsManagedImage(string file)
		{
			string ext = Path.GetExtension(file).ToUpper();
			return Array.IndexOf(ViewConst.EXT_IMAGE,ext) >= 0;
		}

		/// <summary>
		/// susieプラグインを初期化する
		/// </summary>
		/// <param name="setting"></param>
		public static void InitializeSusiePlugin(Setting setting)
		{
			SusiePluginManager spManager = SusiePluginManager.GetInstance();
			spManager.OnProgressCallback += new LANLALOR.UnmanageUtil.ProgressCallback(spManager_OnProgressCallback);

			string dirToLoad = string.Empty;
			// SameApplication loads from the program folder, Custom from the configured folder,
			// and any other choice passes an empty string.
			if (setting.SusieRecognizeType == SusieRecognizeType.SameApplication)
			{
				dirToLoad = Application.StartupPath;
			}
			else if (setting.SusieRecognizeType == SusieRecognizeType.Custom)
			{
				dirToLoad = setting.SusiePluginDir;
			}

			spManager.LoadPlugins(dirToLoad);
		}

		/// <summary>
		/// バックグラウンドスレッドの処理に関わらずメインウィンドウを動作
		///  できるように Application.DoEvnetsをして、画像取得で時間が掛かって
		/// ウィンドウがフリーズしないようにする。
		/// </summary>
		/// <param name="nNum"></param>
		/// <param name="nDenom"></param>
		/// <param name="lData"></param>
		/// <returns></returns>
		private static int spManager_OnProgressCallback(int nNum, int nDenom, uint lData)
		{
			// Pauses on multiples of 400 and near the end: with nDenom 1000 it waits at 0, 400 and
			// 800 and on every call from 971 onwards.
			if (nNum % 400 == 0 || nDenom - nNum < 30)
			{
				DateTimeUtility.WaitTime(3);
			}

			return 0;
		}

		/// <summary>
		/// 画像を取得します。
		/// </summary>
		/// <param name="file"></param>
		/// <param name="zoom">倍率</param>
		/// <param name="srcSize"></param>
		/// <returns></returns>
		public static Image GetImage(string file,int zoom,out Size srcSize)
		{
			if (IsManagedImage(file))
			{
				// Image.FromFile keeps the file open while the image lives, so animated images
				// returned as-is keep it open until the caller disposes them.
				Image ret = Image.FromFile(file);
				srcSize = ret.Size;
				
				// アニメーションgifの場合
				if (ImageAnimator.CanAnimate(ret))
				{
					return ret;
				}
				else
				{
					// 倍率計算
					Size containerSize = MainViewHelper.GetZoomImageSize(ret,zoom);
					Image thumImage = null;
					if (zoom != 100)
					{
						// At any zoom but 100 a thumbnail at the size from GetZoomImageSize
						// replaces the original; at 100 a Bitmap copy is made so the original can
						// be disposed.
						thumImage = ret.GetThumbnailImage(
							containerSize.Width,
							containerSize.Height,
							null,System.IntPtr.Zero);
					}
					else
					{
						thumImage = new Bitmap(ret);
					}
				
					ret.Dispose();
					return thumImage;
				}
			}
			else
			{
				SusiePluginManager spManager = SusiePluginManager.GetInstance();
				Image ret = spManager.GetImage(file,zoom,out srcSize);

				if (ret == null)
				{
					// A 200x100 placeholder stands in when the plug-in returns nothing.
					ret = GetNotSupportedImage(200,100);
				}
				return ret;
				
			}
			
		}

		/// <summary>
		/// 画像を取得します。
		/// </summary>
		/// <param name="file"></param>
		/// <param name="containerSize"></param>
		/// <param name="srcSize"></param>
		public static Image GetImage(string file,Size containerSize,out Size srcSize)
		{
			if (IsManagedImage(file))
			{
				Image ret = Image.FromFile(file);
				srcSize = ret.Size;

				// アニメーションgifの場合
				if (ImageAnimator.CanAnimate(ret))
				{
					return ret;
				}
				else
				{
					// フィット画像を作成する
					Size adjustImageSize = MainViewHelper.GetAdjustImageSize(
						containerSize, ret);
					// The Bitmap constructor scales the image to the size GetAdjustImageSize
					// computes for the container.
					Image adjustImage = new Bitmap(ret, adjustImageSize);
					ret.Dispose();
					ret = null;

					return adjustImage;
				}
			}
			else
			{
				SusiePluginManager spManager = SusiePluginManager.GetInstance();
				Image ret = spManager.GetImage(file,containerSize,out srcSize);

				if (ret == null)
				{
					ret = GetNotSupportedImage(200,100);
				}
				return ret;
			}
		}

        /// <summary>
        /// 未対応の画像を取得する
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static Image GetNotSupportedImage(int width,int height)
        {
            // The placeholder is white with black text drawn at offset 50,45.
            Image img = new Bitmap(width, height);

            using (Graphics g = Graphics.FromImage(img))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);
                g.DrawString("未対応のフォーマット", SystemInformation.MenuFont,
                    Brushes.Black, 50, 45);
            }

            return img;
        }
	}
}
