/*
 * Loads the toolbar images from the assembly at ViewConst.DLL_RESOURCE and manages the thumbnail
 * size setting. The size menu has one item per entry of ViewConst.THUMBNAIL_SIZE, with the Size
 * kept in its Tag. Picking an item, or cycling with ChangeNextThumbnailSize, writes
 * Setting.ThumbnailSize. Every MDI child is then cast to ListViewForm, and only those in Thumbnail
 * view are refreshed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ビュー関連の機能を行うヘルパークラスです。
	/// </summary>
	public class ToolBarHelper
	{
		/// <summary>
		/// ツールバーの画像を読み込みます。
		/// </summary>
		public static void LoadImage(ImageList imageList)
		{
			// Images are added in a fixed order, so any code that picks them by index depends on
			// it: 0 is newWin24, 3 moveParent, 8 search and 10 setting24.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(ViewConst.DLL_RESOURCE);
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.newWin24.png")));
			// The .ico resources are loaded as Icon and the .png ones through Image.FromStream. A
			// resource name that is not found makes GetManifestResourceStream return null, and
			// loading then fails.
			imageList.Images.Add(new Icon(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.prev.ico")));
			imageList.Images.Add(new Icon(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.next.ico")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.moveParent.png")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.viewChange.png")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.newFolder.png")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.newFolderEx.png")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.rename.png")));
			imageList.Images.Add(new Icon(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.search.ico")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.sizeChange.png")));
			imageList.Images.Add(Image.FromStream(assembly.GetManifestResourceStream("LANLALOR.ValviDor.Resources.Image.ToolBar.setting24.png")));
		}
		
		/// <summary>
		/// サムネールサイズ変更メニューを作成します。
		/// </summary>
		public static void CreateThumbSizeMenu(ContextMenu cm)
		{
			//コンテキストメニュー作成
			foreach (Size size in ViewConst.THUMBNAIL_SIZE)
			{
				LanlalorImageMenuItem item = new LanlalorImageMenuItem();
				// A Size of 96 by 96 is shown as "96×96".
				item.Text = size.Width + "×" + size.Height;
				item.Tag  = size;
				item.Click += new EventHandler(ToolBarHelper.ThumbSizeChangeMenuItem_Click);
				cm.MenuItems.Add(item);
			}
		}
		
		private static void ThumbSizeChangeMenuItem_Click(Object sender, EventArgs e)
		{
			FileController controller = FileController.GetInstance();
			LanlalorImageMenuItem item = (LanlalorImageMenuItem)sender;
			// Tag holds the Size stored by CreateThumbSizeMenu, and it becomes the new setting
			// before any form is refreshed.
			controller.Setting.ThumbnailSize = (Size)item.Tag;

			//サムネール表示更新
			foreach (Form form in controller.MainForm.MdiChildren)
			{
				ListViewForm lform = (ListViewForm)form;
				if (lform.ViewType == ListViewType.Thumbnail)
				{
					lform.RefreshView();
				}
			}
		}
		/// <summary>
		/// サムネールサイズを次のサイズに変更します。
		/// </summary>
		public static void ChangeNextThumbnailSize()
		{
			FileController controller = FileController.GetInstance();
			// Cycles through THUMBNAIL_SIZE and wraps from the last entry to the first, so with 4
			// sizes index 3 goes to 0. A current size not in the array gives -1, and the increment
			// then picks index 0.
			int idx = Array.IndexOf(ViewConst.THUMBNAIL_SIZE, controller.Setting.ThumbnailSize);
			if (idx == ViewConst.THUMBNAIL_SIZE.Length - 1)
			{
				idx = 0;
			}
			else
			{
				idx++;
			}
			
			controller.Setting.ThumbnailSize = ViewConst.THUMBNAIL_SIZE[idx];
			
			//サムネール表示更新
			foreach (Form form in controller.MainForm.MdiChildren)
			{
				// Every MDI child is assumed to be a ListViewForm, and only those in Thumbnail
				// view are redrawn.
				ListViewForm lform = (ListViewForm)form;
				if (lform.ViewType == ListViewType.Thumbnail)
				{
					lform.RefreshView();
				}
			}
		}
	}
}
