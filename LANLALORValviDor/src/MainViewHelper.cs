/*
 * Static helpers that drive the main window of a file browser. They set and clear the image
 * preview, move focus between the docked tab panels, and build the back/forward history menus.
 * They also write status-bar text with free disk space, recolor the whole UI, size and sort the
 * strip of MDI-child tabs, and launch shell actions such as Explorer, a command prompt, undoing a
 * file task or memory cleaning. Nearly every method reaches the UI through the FileController and
 * PanelManager singletons, taking the main form and settings afresh on each call. Cross-call state
 * lives in the public static fields below, and many methods cast ActiveMdiChild or a TabPage.Tag
 * straight to ListViewForm.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

using LANLALOR.ExplorerControls;
using LANLALOR.UnmanageUtil;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.FileMasterService;
using Shell32;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// MainViewHelper の概要の説明です。
	/// </summary>
	public class MainViewHelper
	{
		/// <summary>
		/// Re-entry guard for AdjustTabWidth(int). It is set true on entry and false at the end, so
		/// a call that arrives while it is true does nothing at all.
		/// </summary>
		public static bool TabAdjustLock = false;
		/// <summary>
		/// Set to true by ChangeSelectedTabRaiseMouseWheel just before it changes the selected tab.
		/// Nothing in this class resets it.
		/// </summary>
		public static bool OccuredWheelChangeTab = false;
		/// <summary>
		/// Dirty flag for the recently closed tab menu. It starts true so the first
		/// BindRecentCloseTabMenu call builds the menu. AddRecentCloseTab sets it and
		/// BindRecentCloseTabMenu clears it, so the menu is rebuilt only after the list changes.
		/// </summary>
		public static bool RequiredRefreshRecentTabClose = true;

		/// <summary>
		/// Tab that was active in the file-task panel's parent before ActivateFileTaskTab switched
		/// to the file-task tab. RestorePrevActiveFileTaskTab assigns it back and then clears it to
		/// null.
		/// </summary>
		public static TabPage PrevActiveFileTaskTab = null;

		/// <summary>
		/// Serializes RefreshTreeNode across threads, so the IsTreeViewRefresh set/refresh/clear
		/// sequence of one call is not interleaved with another.
		/// </summary>
		private static object _treeLock  = new object();

		/// <summary>
		/// Unit suffixes appended to the rounded free-space figure in SetCurrentViewInfomation.
		/// </summary>
		private const string GB = "GB";
		private const string MB = "MB";
		private const string KB = "KB";
		private const string B  = "B";

		/// <summary>
		/// Private constructor, so no instance can be created outside the class; every member is
		/// used statically.
		/// </summary>
		private MainViewHelper()
		{
		}

		/// <summary>
		/// プレビュー画像をコントロールにセットします。
		/// </summary>
		/// <param name="mainForm"></param>
		/// <param name="imagePath"></param>
		/// <returns></returns>
		public static bool SetPreviewImage(MainForm mainForm, string imagePath)
		{
			// 存在しないファイルなら何もしない
			if(LanlalorDirectory.ExistsFile(imagePath) == false)
			{
				// A missing file returns false before any control is touched, so the current
				// preview stays as it is.
				return false;
			}

			// Any exception while loading, thumbnailing or handing off the image is swallowed and
			// reported as false, so a corrupt or unreadable file just yields no preview.
			try
			{
				PanelManager pm = PanelManager.GetInstance();
				PictureBox pictureBox = pm.ContentsPreviewPanel.picPreview;
				Image img;
				Size imageSize;
				
				// Formats that ViewerHelper reports as managed are loaded with GDI+
				// (Image.FromFile). Every other file goes to SusiePluginManager, which also
				// returns the original dimensions through imageSize.
				if(ViewerHelper.IsManagedImage(imagePath))
				{
					img = Image.FromFile(imagePath);
					// The size is captured before any thumbnailing, so the label later shows the
					// source dimensions, not the reduced ones.
					imageSize = img.Size;
					// Only still images are replaced by a fitted thumbnail. Animated images keep
					// their original Image object so that SetPreviewImage can show them with
					// CenterImage.
					if(ImageAnimator.CanAnimate(img) == false)
					{
						// Fits the image into the picture box with its aspect ratio kept. For
						// example, an 800×400 image in a 200×150 box gives 200×100.
						Size adjustImageSize = GetAdjustImageSize(pictureBox.Size, img);
						Image im = img.GetThumbnailImage(adjustImageSize.Width, adjustImageSize.Height, null, IntPtr.Zero);
						// The full-size source is disposed as soon as the thumbnail exists, so
						// only the smaller copy stays alive and is assigned to the preview.
						img.Dispose();
						img = im;
					}
				}
				else
				{
					img = SusiePluginManager.GetInstance().GetImage(imagePath, pictureBox.Size, out imageSize);
				}

				// The plug-in path can return null when no plug-in handles the file. That case is
				// reported as false and the preview is left unchanged.
				if(img != null)
				{
					SetPreviewImage(mainForm, img, imageSize);
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// イメージをコントロールにセットします。
		/// </summary>
		/// <param name="mainForm"></param>
		/// <param name="img"></param>
		/// <param name="srcSize"></param>
		public static void SetPreviewImage(MainForm mainForm, Image img, Size srcSize)
		{
			PanelManager pm = PanelManager.GetInstance();
			PictureBox pictureBox = pm.ContentsPreviewPanel.picPreview;
			Label lblPreview = pm.ContentsPreviewPanel.lblPreviewImage;
			
			// Layout is suspended while Dock, SizeMode and Image change, and PerformLayout at the
			// end applies them in one pass.
			pictureBox.SuspendLayout();
			pictureBox.Dock = DockStyle.Fill;
			mainForm.Cursor = Cursors.WaitCursor;

			// The label shows the source size given by the caller, for example "1920×1080", even
			// when the image passed in is a smaller thumbnail.
			lblPreview.Text = srcSize.Width + "×" + srcSize.Height;

			// Animated images are shown at their natural size, centered. Still images use Zoom,
			// which scales them to the box with the aspect ratio kept.
			if(ImageAnimator.CanAnimate(img))
			{
				pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
				pictureBox.Image = img;
			}
			else
			{
				pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
				pictureBox.Image = img;
				pictureBox.Enabled = true;
			}

			mainForm.Cursor = Cursors.Default;
			pictureBox.PerformLayout();
		}

		/// <summary>
		/// プレビュー画像をクリアします。
		/// </summary>
		public static void ClearPreviewImage()
		{
			PanelManager pm = PanelManager.GetInstance();
			PictureBox pictureBox = pm.ContentsPreviewPanel.picPreview;
			Label lblPreview = pm.ContentsPreviewPanel.lblPreviewImage;

			// Only when an image is present is it disposed and the size label cleared; with no
			// image the label is left untouched.
			if(pictureBox.Image != null)
			{
				// The image is disposed before the reference is dropped, because the preview box
				// is the last holder of the image set by SetPreviewImage.
				pictureBox.Image.Dispose();
				pictureBox.Image = null;
				lblPreview.Text = string.Empty;
			}
		}

		/// <summary>
		/// 調整した画像サイズを返す
		/// </summary>
		/// <param name="adjustSize"></param>
		/// <param name="img"></param>
		/// <returns></returns>
		public static Size GetAdjustImageSize(Size adjustSize, Image img)
		{
			// A scale factor is worked out per axis and the smaller one is used, so the result
			// fits inside adjustSize on both axes. Example: box 200×150 and image 800×400 give
			// 0.25 and 0.375; 0.25 wins, so the result is 200×100. Small images are enlarged the
			// same way: a 100×50 image gives 2.0 and 3.0, so again 200×100.
			double adjustX = (double)adjustSize.Width  / (double)img.PhysicalDimension.Width;
			double adjustY = (double)adjustSize.Height / (double)img.PhysicalDimension.Height;
			double minAdjust = Math.Min(adjustX, adjustY);

			// The int cast truncates, so the result never exceeds adjustSize through rounding up.
			return new Size((int)(img.PhysicalDimension.Width * minAdjust), (int)(img.PhysicalDimension.Height * minAdjust));
		}

		/// <summary>
		/// 背景画像サイズに合わせた画像の場所を算出します。
		/// </summary>
		/// <param name="imageSize"></param>
		/// <param name="backSize"></param>
		/// <returns></returns>
		public static Point GetAdjustImagePoint(Size imageSize, Size backSize)
		{
			// Offsets that center the image on the background. A 200×100 image on 300×300 gives
			// (50, 100); an image larger than the background gives negative offsets.
			int sx = (backSize.Width  - imageSize.Width) / 2;
			int sy = (backSize.Height - imageSize.Height) / 2;
			return new Point(sx, sy);
		}

		/// <summary>
		/// 拡大率を元にイメージのサイズを取得
		/// </summary>
		/// <param name="img"></param>
		/// <param name="zoom"></param>
		/// <returns></returns>
		public static Size GetZoomImageSize(Image img, int zoom)
		{
			// zoom is a percentage. The width is cast to int before multiplying, and the integer
			// division truncates. Example: width 640 at zoom 150 gives 640*150/100 = 960, and
			// width 333 at 50 gives 166.
			int zx = (int)img.PhysicalDimension.Width  * zoom / 100;
			int zy = (int)img.PhysicalDimension.Height * zoom / 100;
			return new Size(zx, zy);
		}

		public static void PreviewImage_Animate(object sender, EventArgs e)
		{
		}

		#region TextBoxを一番最後までスクロールを保つ
		public static void ScrollToLast(TextBoxBase textBox)
		{
			// The caret is placed after the last character and ScrollToCaret then scrolls the end
			// of the text into view. Focus is given before and after so the box keeps it.
			textBox.Focus();
			textBox.SelectionStart = textBox.Text.Length;
			textBox.Refresh();
			textBox.ScrollToCaret();
			textBox.Focus();
		}
		#endregion

		/// <summary>
		/// ファイル操作タブに移動
		/// </summary>
		public static void ActivateFileTaskTab()
		{
			// The focused control of the active MDI child is remembered and refocused at the end,
			// so switching the panel tab does not take keyboard focus away from the list.
			FileController controller = FileController.GetInstance();
			Control activeControl = null;
			if(controller.MainForm.ActiveMdiChild != null)
			{
				activeControl = controller.MainForm.ActiveMdiChild.ActiveControl;
			}
			PanelManager pm = PanelManager.GetInstance();
			// The switch happens only when the panel reports FinishedFileTask. The tab that was
			// active is then saved for RestorePrevActiveFileTaskTab before the file-task tab is
			// activated.
			if(pm.FileTaskPanel.FinishedFileTask)
			{
				PrevActiveFileTaskTab = pm.FileTaskPanel.ActiveTabPageInParent;
				pm.FileTaskPanel.ActivateTabPage();
			}
			if(activeControl != null)
			{
				activeControl.Focus();
			}
		}

		/// <summary>
		/// ファイル操作タブを以前のタブに戻す
		/// </summary>
		public static void RestorePrevActiveFileTaskTab()
		{
			FileController controller = FileController.GetInstance();
			Control activeControl = null;
			ListViewForm listViewForm = controller.MainForm.ActiveMdiChild as ListViewForm;
			if(listViewForm != null)
			{
				// While a label edit is in progress, the restore is deferred. A handler is
				// attached to AfterLabelEdit, and it calls this method again once editing ends.
				if(listViewForm.IsLabelEditing)
				{
					listViewForm.listView.AfterLabelEdit += new LabelEditEventHandler(listView_AfterLabelEdit);
					return;
				}
				else
				{
					activeControl = listViewForm.ActiveControl;
				}
			}
			PanelManager pm = PanelManager.GetInstance();
			// Puts back the tab saved by ActivateFileTaskTab and clears the saved value, so a
			// second restore assigns null.
			pm.FileTaskPanel.ActiveTabPageInParent = PrevActiveFileTaskTab;
			PrevActiveFileTaskTab = null;
			if(activeControl != null)
			{
				activeControl.Focus();
			}
		}

		private static void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			RestorePrevActiveFileTaskTab();
		}

		/// <summary>
		/// プロパティタブに移動
		/// </summary>
		public static void ActivatePropertyTabForRename()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// If the lower-left pane is hidden, the mnViewProperty menu item is clicked
			// programmatically so the pane is shown before its property tab is activated.
			if(mf.pnLeftBottom.Visible == false)
			{
				mf.mnViewProperty.PerformClick();
			}
			PanelManager pm = PanelManager.GetInstance();
			pm.PropertyPanel.ActivateTabPage();
		}

		/// <summary>
		/// ツリービュータブに移動
		/// </summary>
		public static void ActivateFolderTab()
		{
			FileController controller = FileController.GetInstance();
			// The upper-left pane is shown through its menu item first if it is hidden. The folder
			// tree then gets the focus.
			if(controller.MainForm.pnLeftTop.Visible == false)
			{
				controller.MainForm.mnViewFolder.PerformClick();
			}
			PanelManager pm = PanelManager.GetInstance();
			pm.TreeViewPanel.ActivateTabPage();
			controller.MainForm.TreeView.InnerTreeView.Focus();
		}

		public static void ActivateActiveListViewForm()
		{
			FileController controller = FileController.GetInstance();
			// Direct cast, so an MDI child that is not a ListViewForm throws InvalidCastException;
			// having no active child is allowed and does nothing.
			ListViewForm form = (ListViewForm)controller.MainForm.ActiveMdiChild;
			if(form != null)
			{
				form.Activate();
				form.listView.Focus();
			}
		}

		/// <summary>
		/// お気に入りタブに移動
		/// </summary>
		public static void ActivateFavoriteTab()
		{
			// Same focus-preserving pattern as ActivateFileTaskTab, but the favorites tab is
			// activated unconditionally.
			FileController controller = FileController.GetInstance();
			Control activeControl = null;
			if(controller.MainForm.ActiveMdiChild != null)
			{
				activeControl = controller.MainForm.ActiveMdiChild.ActiveControl;
			}
			PanelManager pm = PanelManager.GetInstance();
			pm.FavTreePanel.ActivateTabPage();
			if(activeControl != null)
			{
				activeControl.Focus();
			}
		}

		/// <summary>
		/// 左上のタブ切り替え
		/// </summary>
		public static void ChangeActiveTabFolder()
		{
			FileController controller = FileController.GetInstance();
			Control activeControl = null;
			if(controller.MainForm.ActiveMdiChild != null)
			{
				activeControl = controller.MainForm.ActiveMdiChild.ActiveControl;
			}
			LanlalorTabControl tabCtrl = controller.MainForm.tcLeftTop.tabCtrl;
			// Cycles to the next tab in the upper-left container and wraps from the last to the
			// first. With three tabs the index goes 0→1→2→0.
			if(tabCtrl.TabPages.Count - 1 == tabCtrl.SelectedIndex)
				tabCtrl.SelectedIndex = 0;
			else
				tabCtrl.SelectedIndex ++;
			if(activeControl != null)
			{
				activeControl.Focus();
			}
		}
		
		/// <summary>
		/// 左下のタブ切り替え
		/// </summary>
		public static void ChangeActiveTabProperty()
		{
			FileController controller = FileController.GetInstance();
			Control activeControl = null;
			if(controller.MainForm.ActiveMdiChild != null)
			{
				activeControl = controller.MainForm.ActiveMdiChild.ActiveControl;
			}
			// Same wrap-around cycling as ChangeActiveTabFolder, applied to the lower-left
			// container.
			LanlalorTabControl tabCtrl = controller.MainForm.tcLeftBottom.tabCtrl;
			if(tabCtrl.TabPages.Count - 1 == tabCtrl.SelectedIndex)
				tabCtrl.SelectedIndex = 0;
			else
				tabCtrl.SelectedIndex ++;
			if(activeControl != null)
			{
				activeControl.Focus();
			}
		}

		/// <summary>
		/// アクティブウィンドウを閉じます
		/// </summary>
		public static void CloseActiveWindow()
		{
			FileController controller = FileController.GetInstance();
			if(controller.MainForm.ActiveMdiChild != null)
			{
				controller.MainForm.ActiveMdiChild.Close();
			}
		}

		/// <summary>
		/// 前の移動履歴メニューを作成
		/// </summary>
		public static void CreatePrevHistories(ListViewForm form, ContextMenu cm)
		{
			// アイテムをクリア
			cm.MenuItems.Clear();
			// The menu is cleared before the null check, so a missing form leaves an empty menu
			// rather than stale entries.
			if(form == null)
				return;

			// 移動履歴を取得
			FileController controller = FileController.GetInstance();
			// A null array means there are no previous entries. The menu then stays empty.
			MoveHistory[] histories = controller.MoveHistoryHolder.GetPrevHistories(form);
			if(histories == null)
			{
				return;
			}

			// SetPrevHistory treats the last element as the nearest previous location. Reversing
			// the array therefore puts that entry at the top of the menu.
			Array.Reverse(histories);
			foreach(MoveHistory mh in histories)
			{
				string name;
				// Paths containing "::{" are shell namespace items, whose display name comes from
				// ViewConst. Ordinary paths use their last segment.
				if(mh.Path.IndexOf("::{") >= 0)
				{
					name = ViewConst.GetDisplayName(mh.Path);
				}
				else
				{
					name = Path.GetFileName(mh.Path);
				}

				// Path.GetFileName returns an empty string for a root such as "C:\", so the full
				// path is shown instead.
				if(name == string.Empty)
					name = mh.Path;

				LanlalorImageMenuItem hMenu = new LanlalorImageMenuItem(name);

				// The MoveHistory is stored in Tag so that historyMenu_Click can read the entry's
				// path and index.
				hMenu.Tag = mh;
				hMenu.Click += new EventHandler(historyMenu_Click);

				cm.MenuItems.Add(hMenu);
			}
		}
		
		/// <summary>
		/// 次の移動履歴メニューを作成
		/// </summary>
		public static void CreateNextHistories(ListViewForm form, ContextMenu cm)
		{
			// アイテムをクリア
			cm.MenuItems.Clear();
			if(form == null)
				return;

			// 移動履歴を取得
			FileController controller = FileController.GetInstance();
			// Not reversed: SetNextHistory uses the first element as the nearest next location, so
			// it is already listed first.
			MoveHistory[] histories = controller.MoveHistoryHolder.GetNextHistories(form);
			if(histories == null)
			{
				return;
			}

			foreach(MoveHistory mh in histories)
			{
				string name;
				if(mh.Path.IndexOf("::{") >= 0)
				{
					name = ViewConst.GetDisplayName(mh.Path);
				}
				else
				{
					// DirectoryInfo.Name returns "C:\" for a root, so unlike the previous-history
					// menu no empty-name fallback is needed here.
					name = new DirectoryInfo(mh.Path).Name;
				}

				LanlalorImageMenuItem hMenu = new LanlalorImageMenuItem(name);

				hMenu.Tag = mh;
				hMenu.Click += new EventHandler(historyMenu_Click);

				cm.MenuItems.Add(hMenu);
			}
		}

		private static void historyMenu_Click(object sender, EventArgs e)
		{
			// 設定するリストビューターを決める
			MainForm mainForm = FileController.GetInstance().MainForm;
			// The entry is applied to whichever child is active when the menu is clicked, not
			// necessarily the form the menu was built for. The direct cast requires that child to
			// be a ListViewForm.
			ListViewForm form = (ListViewForm)mainForm.ActiveMdiChild;
			if(form != null)
			{
				LanlalorImageMenuItem menu = (LanlalorImageMenuItem)sender;
				MoveHistory history = (MoveHistory)menu.Tag;
				// The list view navigates first, and then the holder's current position is moved
				// to the entry's Index so later back/forward calls start from there.
				form.SetSelectPath(history.Path, false);
				// 移動する
				FileController.GetInstance().MoveHistoryHolder.SetMoveHistory(form, history.Index);
			}
		}

		/// <summary>
		/// 前の履歴へ移動
		/// </summary>
		public static void SetPrevHistory(ListViewForm form)
		{
			FileController controller = FileController.GetInstance();
			MoveHistory[] histories = controller.MoveHistoryHolder.GetPrevHistories(form);
			// A null or empty array does nothing. Otherwise the last element, the nearest previous
			// entry, has its path resolved by GetReplaceSpecialPath before navigating.
			if(histories != null && histories.Length > 0)
			{
				string path = GetReplaceSpecialPath(histories[histories.Length - 1].Path);
				form.SetSelectPath(path, false);
				// 移動する
				controller.MoveHistoryHolder.SetMoveHistory(form, histories[histories.Length - 1].Index);
			}
		}
		
		/// <summary>
		/// 次の履歴へ移動
		/// </summary>
		public static void SetNextHistory(ListViewForm form)
		{
			FileController controller = FileController.GetInstance();
			MoveHistory[] histories = controller.MoveHistoryHolder.GetNextHistories(form);
			if(histories != null && histories.Length > 0)
			{
				// The first element is the nearest next entry. It is resolved and applied the same
				// way as in SetPrevHistory.
				string path = GetReplaceSpecialPath(histories[0].Path);
				form.SetSelectPath(path, false);
				// 移動する
				controller.MoveHistoryHolder.SetMoveHistory(form, histories[0].Index);
			}
		}

		public static void SetParentDirectory(ListViewForm form)
		{
			CShItem item = form.listView.SelectFolder;
			// These cases cannot be handled by cutting the last segment off the path string: shell
			// namespace items, UNC paths starting with "\\", disks, My Documents, desktop
			// subfolders and paths that no longer exist. They are resolved through shell items
			// instead.
			if(item.Path.StartsWith("::{")		||
				item.Path.StartsWith(@"\\")		||
				item.IsDisk						||
				FileUtility.IsMyDoc(item.Path)	||
				FileUtility.IsDesktopSubDir(item.Path) ||
				LanlalorDirectory.ExistsDir(item.Path) == false)
			{
				if(item.IsDisk)
				{
					// A disk goes up to the drives list, built from CSIDL.DRIVES.
					form.SetSelectPath(new CShItem(ShellDll.CSIDL.DRIVES));
				}
				else if(FileUtility.IsDesktopChildDir(item.Path))
				{
					// A direct child of the desktop goes up to the desktop shell item.
					form.SetSelectPath(CShItem.GetDeskTop());
				}
				else
				{
					// Every other special case uses the list view's ParentFolder. When that is
					// null nothing happens.
					if(form.listView.ParentFolder != null)
						form.SetSelectPath(form.listView.ParentFolder);
				}
				return;
			}
			// An ordinary existing directory goes to the parent computed from its path string.
			form.SetSelectPath(FileUtility.GetParentDir(item.Path));
		}
		
		public static void SetExistsParentDirectory(ListViewForm form)
		{
			string path = form.listView.SelectDirPath;
			
			// Parent directories are tried upward, with a 150 ms wait between attempts, until one
			// exists. If no ancestor remains, the drives view is shown instead.
			do
			{
				// Example: if the list shows "C:\a\b\c" and only "C:\a" still exists, the loop
				// tries "C:\a\b" (missing) and then "C:\a" (present), waiting 150 ms after each,
				// and navigates to "C:\a".
				path = FileUtility.GetParentDir(path);
				if(path == string.Empty)
				{
					form.SetSelectPath(new CShItem(ShellDll.CSIDL.DRIVES));
					return;
				}
				DateTimeUtility.WaitTime(150);
			}
			while(LanlalorDirectory.ExistsDir(path) == false);
			form.SetSelectPath(path);
		}	

		/// <summary>
		/// ウィンドウ情報(ステータスバーテキスト)を作る
		/// </summary>
		public static void SetCurrentViewInfomation(ListViewForm form)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// GetCreateFolderPath turns the current directory into a path usable for the
			// disk-space query below.
			string path = FileController.GetInstance().GetCreateFolderPath(form.listView.SelectDirPath);
			StringBuilder status = new StringBuilder();

			int itemCount = form.listView.Items.Count;
			// 選択アイテムがある場合
			if(form.listView.SelectedItems.Count > 0)
			{
				// While a path is still being set or icons are being bound, the selection count is
				// left out and only the size panel is updated.
				if(!form.IsSetSelectPath && !form.listView.IsBindIcons)
				{
					status.AppendFormat("{0} 個のオブジェクトを選択 ", form.listView.SelectedItems.Count);
				}
				// Panel 1 shows the total size of the selected files. Panel 0, written through
				// SetStatusText, gets the count text and free space.
				mf.statusBar.Panels[1].Text = ListViewHelper.GetTotalSizeString(form.listView.SelectedFilesLength);
			}
			else
			{
				status.AppendFormat("{0} 個のオブジェクト ", itemCount);
				// With no selection, the total of all files is shown, except while a path is still
				// being set.
				if(!form.IsSetSelectPath)
				{
					mf.statusBar.Panels[1].Text = ListViewHelper.GetTotalSizeString(form.listView.AllFilesLength);
				}
			}

			long diskSize = 0;
			long totalSize = 0;
			long freeSize = 0;

			try
			{
				// The three counters are filled by reference. Only freeSize is used, for the
				// free-space text.
				FileApi.GetDiskFreeSpaceEx(path, ref diskSize, ref totalSize, ref freeSize);
				// A zero result adds no free-space text, so a failed or unknown query leaves only
				// the count.
				if(freeSize != 0)
				{
					string freeSpace;
					// Thresholds are powers of 1024 and the value is rounded to one decimal. For
					// example, 1610612736 bytes gives "1.5GB". The test is strictly greater-than,
					// so exactly 1073741824 bytes shows as "1024MB".
					if(freeSize > 1073741824)
					{
						freeSpace = Math.Round((double)freeSize / 1073741824.0, 1) + GB;
					}
					else if(freeSize > 1048576)
					{
						freeSpace = Math.Round((double)freeSize / 1048576.0, 1) + MB;
					}
					else if(freeSize > 1024)
					{
						freeSpace = Math.Round((double)freeSize / 1024.0, 1) + KB;
					}
					else
					{
						freeSpace = freeSize + B;
					}

					status.AppendFormat("(空きディスク領域: {0})", freeSpace);
				}
			}
			catch
			{
			}

			SetStatusText(status.ToString());
		}

		public static void SetStatusText(string text)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// Writes go to panel 0 only while the status bar is not disposed, so late calls after
			// disposal do nothing.
			if(!mf.statusBar.IsDisposed)
			{
				mf.statusBar.Panels[0].Text = text;
			}
		}

		public static void SetStatusBarPanelText(StatusBarPanel panel, string text)
		{
			// Assigns only when the text differs, skipping the setter, and any redraw it causes,
			// for unchanged text.
			if(panel.Text != text)
				panel.Text = text;
		}

		public static void RequestStatusTextRefresh()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// Writes no text itself. It only sets RequiredSelectChange on the active child, whose
			// own handling of that flag rebuilds the status text.
			if(mf.ActiveMdiChild != null)
			{
				((ListViewForm)mf.ActiveMdiChild).RequiredSelectChange = true;
			}
		}

		public static void ChangeMainFormColor(Color foreColor, Color backColor)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// Layout stays suspended across the whole recolor, and ResumeLayout(true) at the end
			// lays everything out once.
			mf.SuspendLayout();

			mf.ForeColor = foreColor;
			mf.BackColor = backColor;
			// The form background image is replaced by a new 100×100 bitmap filled with backColor.
			mf.BackImage = SetBackgroundColor(backColor);

			// パネル色
			TabContainer[] containers = new TabContainer[]{mf.tcLeftTop,	mf.tcLeftBottom, 
															mf.tcBottomLeft,mf.tcBottomRight};
			foreach(TabContainer container in containers)
			{
				container.SetColor(foreColor, backColor);
			}

			// The array holds only tabCtrlWindows, so each of its pages also gets backColor set
			// directly, after ColorHelper has run.
			LanlalorTabControl[] tabCtrls = new LanlalorTabControl[]{mf.tabCtrlWindows};
			foreach(LanlalorTabControl tabCtrl in tabCtrls)
			{
				ColorHelper.SetTabPageColor(tabCtrl, foreColor, backColor);

				if(mf.tabCtrlWindows == tabCtrl)
				{
					foreach(TabPage page in tabCtrl.TabPages)
					{
						page.BackColor = backColor;
					}
				}
			}

			PanelManager pm = PanelManager.GetInstance();
			pm.SetColor(foreColor, backColor);

			// スプリッター色
			Splitter[] spliters = new Splitter[]{mf.spAddress, mf.spLeft, mf.splitV, mf.spRight, mf.spPreview};
			// Splitter, button and menu shades are all derived from backColor with
			// ControlPaint.Dark and ControlPaint.Light, so only the two passed colors drive the
			// scheme.
			Color splitBack = ControlPaint.Dark(backColor, 0.001F);
			foreach(Splitter spliter in spliters)
			{
				spliter.BackColor = splitBack;
			}
			
			// ボタン色
			Color btnStart = ControlPaint.Light(backColor, 0.01F);
			Color btnEnd   = ControlPaint.Dark(backColor, 0.0001F);
			LanlalorButton[] buttons = new LanlalorButton[]{mf.btnAddressMove, mf.btnAddressExecute, mf.searchBar.btnNext, mf.searchBar.btnPrev};
			foreach(LanlalorButton button in buttons)
			{
				button.ForeColor   = foreColor;
				button.StartColor  = btnStart;
				button.EndColor    = btnEnd;
			}

			// ラベル
			mf.lblAddress.ForeColor  = foreColor;
			mf.lblAddress.BackColor  = backColor;
			mf.lblFilter.ForeColor   = foreColor;
			mf.lblFilter.BackColor   = backColor;

			// コンボボックス
			mf.cbAddress.ForeColor   = foreColor;
			mf.cbAddress.BackColor   = backColor;
			mf.cbAddress.DropDownButtonForeColor = foreColor;
			mf.cbAddress.DropDownButtonBackColor = backColor;

			mf.cbFilter.ForeColor    = foreColor;
			mf.cbFilter.BackColor    = backColor;
			mf.cbFilter.DropDownButtonForeColor = foreColor;
			mf.cbFilter.DropDownButtonBackColor = backColor;

			// フィルタ単語
			mf.cbFilterType.ForeColor= foreColor;
			mf.cbFilterType.BackColor= backColor;
			mf.cbFilterType.DropDownButtonForeColor = foreColor;
			mf.cbFilterType.DropDownButtonBackColor = backColor;

			// 検索コンボ
			mf.searchBar.ForeColor  = foreColor;
			mf.searchBar.BackColor  = backColor;
			mf.searchBar.cbSearch.ForeColor = foreColor;
			mf.searchBar.cbSearch.BackColor = backColor;
			mf.searchBar.cbSearch.DropDownButtonForeColor = foreColor;
			mf.searchBar.cbSearch.DropDownButtonBackColor = backColor;

			// CommandForm
			CommandForm cf = FileController.GetInstance().CommandForm;
			cf.ForeColor = foreColor;
			cf.BackColor = backColor;
			cf.SetButtonColors(foreColor, btnStart, btnEnd);

			// メニュー
			LanlalorImageMenuColors colors = LanlalorImageMenuManager.GetInstance().MenuColors;
			colors.BackColor       = backColor;
			// Normal menu text and separators use a darkened backColor. A selected item uses
			// foreColor for its text and border, on a lightened backColor.
			colors.ForeColor       = ControlPaint.Dark(backColor, 0.5F);
			colors.GradFromColor   = ControlPaint.Light(backColor, 0.1F);
			colors.GradToColor     = ControlPaint.Dark(backColor, 0.0001F);
			colors.SeparatorColor  = colors.ForeColor;
			colors.SelForeColor    = foreColor;
			colors.SelBackColor    = ControlPaint.Light(backColor, 0.5F);
			colors.SelBorderColor  = foreColor;

			// Listeners are notified only after every color property is set, and then the main
			// form rebinds its own menus to the new colors.
			LanlalorImageMenuManager.GetInstance().NotifyChangeColors();
			mf.BindLanlalorImageMenuColors();

			// ConfirmForm
			ConfirmForm.SetColors(foreColor, backColor);

			mf.ResumeLayout(true);
		}

		public static void ChangeControlsColor(Control ctrl)
		{
			Setting setting = FileController.GetInstance().Setting;
			// Applies the setting's HoleForeColor and HoleBackColor to the given control through
			// ColorHelper.
			ColorHelper.SetColor(ctrl, setting.HoleForeColor, setting.HoleBackColor);
		}

		public static bool ShowConnectDialog(string path)
		{
			// Shell namespace paths and directories that already exist need no connection, so they
			// return true without showing a dialog.
			if(path.StartsWith("::{") || LanlalorDirectory.ExistsDir(path) == true)
				return true;

			MainForm mf = FileController.GetInstance().MainForm;
			// 標準コネクトダイアログ
			ShellDll.NETRESOURCE adr;
			adr = new ShellDll.NETRESOURCE();
			adr.dwType = 1;
			adr.dwScope = 2;
			adr.dwDisplayType = 3;
			adr.dwUsage = 1;
			adr.lpLocalName = "\0";
			adr.lpRemoteName = path;
			// Opens the network connection dialog for the path with the main form as its owner.
			int result = ShellDll.WNetAddConnection3(mf.Handle, ref adr, null, null, 0x8 + 0x1);

			// WNet functions return 0 on success. Any other code, including a cancelled dialog,
			// gives false.
			return result == 0;
		}

		#region タブに関する処理
		public static void BeforeAjustTabWidth()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			LanlalorTabControl tabCtrl = mf.tabCtrlWindows;
			// Counts one extra tab so the width is computed for a tab that is about to be added.
			// Only the single-line branch of GetAdjustTabSize uses this count; the other branches
			// read the control's current page count.
			int tabCount = tabCtrl.TabPages.Count + 1;
			AdjustTabWidth(tabCount);
		}
		
		/// <summary>
		/// タブ幅をコントロールの幅に合わせて調整します。
		/// </summary>
		public static void AdjustTabWidth()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			LanlalorTabControl tabCtrl = mf.tabCtrlWindows;
			AdjustTabWidth(tabCtrl.TabPages.Count);
		}

		public static void AdjustTabWidth(int count)
		{
			// While the guard is set, nested or concurrent calls return at once without changing
			// anything.
			if(TabAdjustLock == false)
			{
				TabAdjustLock = true;
				MainForm mf = FileController.GetInstance().MainForm;
				Setting setting = FileController.GetInstance().Setting;
				LanlalorTabControl tabCtrl = mf.tabCtrlWindows;
				// The row height is read before ItemSize may change below, so the multiline panel
				// height uses the old height.
				int tabHeight = tabCtrl.ItemSize.Height;
				tabCtrl.PaintLock = true;
				
				Size adjustSize = GetAdjustTabSize(count);
				// ItemSize is written only when it differs, except that with zero or one tab it is
				// always written.
				if(count <= 1 || adjustSize != tabCtrl.ItemSize)
				{
					tabCtrl.ItemSize = adjustSize;
				}
		
				if(setting.TabAddStyle == TabAddStyleEnum.Multiline)
				{
					// The switch to multiline happens once. It also sets fixed-size tabs drawn as
					// buttons.
					if(tabCtrl.Multiline == false)
					{
						tabCtrl.Multiline = true;
						tabCtrl.SizeMode = TabSizeMode.Fixed;
						tabCtrl.Appearance = TabAppearance.Buttons;
					}
		
					// A RowCount of 0 is treated as one row. Example: a height of 22 with 2 rows
					// gives (22+3)*2 = 50, plus the search bar height when the bar is visible.
					int rowCount = (tabCtrl.RowCount == 0) ? 1 : tabCtrl.RowCount;
					int pnTabHeight = (tabHeight + 3) * rowCount;
		
					if(mf.searchBar.Visible)
					{
						pnTabHeight += mf.searchBar.Height;
					}
		
					mf.pnTabs.Height = pnTabHeight;
				}
				else
				{
					// In single-line mode the layout changes only while dateTimer is enabled. The
					// panel height then becomes 46 with the search bar visible and 26 without.
					if(mf.dateTimer.Enabled)
					{
						if(tabCtrl.Multiline == true)
						{
							tabCtrl.Multiline = false;
							tabCtrl.SizeMode = TabSizeMode.Fixed;
							tabCtrl.Appearance = TabAppearance.Normal;
						}
		
						if(mf.searchBar.Visible && mf.pnTabs.Height != 46)
						{
							mf.pnTabs.Height = 46;		
						}
						else if(mf.searchBar.Visible == false && mf.pnTabs.Height != 26)
						{
							mf.pnTabs.Height = 26;		
						}
					}
				}
		
				tabCtrl.PaintLock = false;
				tabCtrl.Width += 1;
				tabCtrl.Height -= 1;
				TabAdjustLock = false;
			}
		}

		/// <summary>
		/// タブサイズを取得
		/// </summary>
		/// <returns></returns>
		public static Size GetAdjustTabSize(int count)
		{
			// 一つの時は150
			MainForm mf = FileController.GetInstance().MainForm;
			Setting setting = FileController.GetInstance().Setting;
			LanlalorTabControl tabCtrl = mf.tabCtrlWindows;
			Size adjustSize;

			// With zero or one tab page the size is always 150×22, whatever count says.
			if(tabCtrl.TabPages.Count <= 1)
			{
				adjustSize = new Size(150, 22);
			}
			else if(setting.TabAddStyle == TabAddStyleEnum.Multiline)
			{
				// Multiline mode uses a fifth of the width less 15, capped at 180. Zero or
				// negative widths also give 180. Example: width 715 gives 140, and width 1200
				// gives 237, capped to 180.
				int width = (tabCtrl.Width - 15) / 5;
				int fixedWidth = width;
				if(width > 180 || width <= 0)
				{
					fixedWidth = 180;
				}

				adjustSize = new Size(fixedWidth, 24);
			}
			else
			{
				// Single-line mode splits the width less 8 among count tabs and clamps the result
				// to 30..150. Example: width 808 gives 150 for 4 tabs, 40 for 20 tabs and 30 for
				// 40 tabs.
				int width = (tabCtrl.Width - 8) / count;
				if(width < 30)
				{
					width = 30;
				}
				else if(width > 150)
				{
					width = 150;
				}
			
				adjustSize = new Size(width, 22);
			}

			return adjustSize;
		}
		#endregion


		/// <summary>
		/// 色設定に合わせた背景を返す
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static Bitmap SetBackgroundColor(Color color)
		{
			// Returns a new 100×100 bitmap filled with the color. The caller owns it.
			Bitmap img = new Bitmap(100, 100);
			Graphics g = Graphics.FromImage(img);
			g.FillRectangle(new SolidBrush(color), 0, 0, 100, 100);
			g.Dispose();

			return img;
		}
		
		#region ディレクトリ検索に関するメソッド
		/// <summary>
		/// 検索対象のパスを設定する
		/// </summary>
		public static void SetSearchLocation()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			ListViewForm form = (ListViewForm)mf.ActiveMdiChild;
			if(form != null)
			{
				string selPath = form.listView.SelectDirPath;
				// 選択パスが取得できない場合(仮) は何もしない
				selPath = FileController.GetInstance().GetCreateFolderPath(selPath);
				if(LanlalorDirectory.ExistsDir(selPath))
				{
					// ディレクトリ検索パネルを開く
					if(!mf.pnLeftTop.Visible)
					{
						mf.mnViewFolder.PerformClick();
					}
		
					PanelManager pm = PanelManager.GetInstance();
					pm.SearchPanel.ActivateTabPage();
					pm.SearchPanel.SetSearchPath(selPath);
				}
			}
		}
		#endregion

		#region 子ウィンドウに関するメソッド
		/// <summary>
		/// 子ウィンドウをフローティング状態に設定する
		/// </summary>
		public static void ChangeChildrenDockNone()
		{
			// Only sets DivideState on the WindowDivider singleton, which carries out the
			// rearranging of the child windows.
			WindowDivider.GetInstance().DivideState = WindowDivideStateEnum.Windows;
		}

		/// <summary>
		/// 子ウィンドウのタブ状態を元に戻す
		/// </summary>
		public static void ChangeChildrenDockFill()
		{
			WindowDivider.GetInstance().DivideState = WindowDivideStateEnum.Tab;
		}
		#endregion

		/// <summary>
		/// ファイルタスクを元に戻します。
		/// </summary>
		/// <param name="fileTask"></param>
		public static void UndoFileTask(FileTask fileTask)
		{
			try
			{
				// CreateUndoFileTask may return several tasks. They are confirmed together in one
				// dialog and queued only after the user answers Yes.
				FileTask[] fileTasks = fileTask.CreateUndoFileTask();
				int i = 0;
				string confMsg = string.Empty;
				LanlalorFileCommandTypeEnum cmdType = LanlalorFileCommandTypeEnum.None;
				string filter = string.Empty;
				foreach(FileTask ft in fileTasks)
				{
					// These are overwritten on every task, so the last task's command type and
					// filter decide the wording of the message.
					cmdType = ft.CmdType;
					filter = ft.Filter;
					foreach(string source in ft.SourceArray)
					{
						// i counts sources across all tasks, and the test runs before the
						// increment, so the first 11 sources are listed. With 15 sources, 11 are
						// shown, followed by "など...全15アイテム".
						if(i <= 10)
						{
							confMsg += source;
							if(ft.Dest != string.Empty)
							{
								confMsg += "\n-> " + ft.Dest + "\n\n";
							}
							else
							{
								confMsg += "\n";
							}
						}
						i++;
					}
				}

				if(i > 10)
				{
					confMsg += "\nなど...全" + i + "アイテム";
				}
				if(cmdType == LanlalorFileCommandTypeEnum.Move)
				{
					confMsg += "の移動を実行します。\n\n";
				}
				else if(cmdType == LanlalorFileCommandTypeEnum.Kill)
				{
					confMsg += "を完全削除します。\n\n";
					// For a delete with a filter, a note is added that folders are not deleted.
					if(filter != string.Empty)
					{
						confMsg += "※フィルタ【" + filter + "】が指定されているため、フォルダは削除されません。\n";
					}
				}
				else
				{
					// Any undo type other than Move or Kill is rejected. The catch below
					// shows this message as a warning, and nothing is queued.
					throw new ApplicationException("このファイルタスクを元に戻すことはできません。");
				}
				confMsg += "※ファイルが上書きされていた場合は、予期せぬ結果を引き起こす可能性があります。\n本当に実行してよろしいですか？";

				// The question defaults to No, so pressing Enter does not run the undo.
				DialogResult result = MsgBoxManager.ShowQuestionDefaultNo(Application.ProductName, confMsg);
				if(result == DialogResult.Yes)
				{
					// 確認OKなら実行
					foreach(FileTask ft in fileTasks)
					{
						// Tasks are queued through AddFileTask in the order CreateUndoFileTask
						// returned them.
						FileController.GetInstance().AddFileTask(ft);
					}
				}
			}
			catch(Exception ex)
			{
				// Catches the rejection thrown above as well as any exception from building the
				// undo tasks, and shows the message as a warning.
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
		}

		#region マウススクロールによるタブ切り替え
		public static void ChangeSelectedTabRaiseMouseWheel(int delta)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// With no tabs the method returns, which also keeps the wrap-around below from
			// selecting index -1.
			if(mf.tabCtrlWindows.TabPages.Count <= 0)
			{
				return;
			}

			int newIndex;
			// A positive delta moves to the next tab and zero or a negative delta moves to the
			// previous one, wrapping at both ends. With three tabs, index 2 and delta 120 give 0;
			// index 0 and delta -120 give 2.
			if(delta > 0)
			{
				newIndex = mf.tabCtrlWindows.SelectedIndex + 1;
				if(newIndex >= mf.tabCtrlWindows.TabPages.Count)
					newIndex = 0;
			}
			else
			{
				newIndex = mf.tabCtrlWindows.SelectedIndex - 1;
				if(newIndex < 0)
					newIndex = mf.tabCtrlWindows.TabPages.Count - 1;
			}
			// The flag is set before SelectedIndex changes, so code reacting to the selection
			// change can already read it.
			OccuredWheelChangeTab = true;
			mf.tabCtrlWindows.SelectedIndex = newIndex;

			// The selected tab's Tag must be a ListViewForm. Its list then gets the focus.
			ListViewForm form = (ListViewForm)mf.tabCtrlWindows.SelectedTab.Tag;
			form.listView.Focus();
		}
		#endregion


		/// <summary>
		/// 表示リストビューのディレクトリでコマンド実行
		/// </summary>
		public static void CommandExecute(string dirPath, string command)
		{
			// The process's current directory is switched to dirPath so the started process starts
			// there. The finally block restores it even when Process.Start fails.
			string prevCurDir = System.Environment.CurrentDirectory;
			System.Environment.CurrentDirectory = dirPath;
			try
			{
				// A command that names an existing directory is opened in Explorer. Anything else
				// runs in cmd with /K, which keeps the console open after the command, with cmd's
				// color command run first.
				if(LanlalorDirectory.ExistsDir(command))
				{
					Process.Start("explorer.exe", "\"" + command + "\"");
				}
				else
				{
					Process.Start("cmd.exe", "/K color 4f && " + command);
				}
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
			finally
			{
				System.Environment.CurrentDirectory = prevCurDir;
			}
		}

		/// <summary>
		/// 指定ディレクトリをエクスプローラで開く
		/// </summary>
		public static void OpenExplorer(string dirPath)
		{
			try
			{
				// The path is wrapped in quotes so directories with spaces reach Explorer as one
				// argument.
				Process.Start("explorer.exe", "\"" + dirPath + "\"");
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
		}

		/// <summary>
		/// 指定ディレクトリでコマンドプロンプトを開く
		/// </summary>
		public static void OpenCommandPrompt(string dirPath)
		{
			try
			{
				// cd /d changes the drive as well as the directory, so the prompt starts in
				// dirPath even when it is on another drive.
				Process.Start("cmd.exe", "/K color 4f && cd /d \"" + dirPath + "\"");
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
		}

		/// <summary>
		/// ドライブの情報を取得します。
		/// </summary>
		/// <param name="drivePath"></param>
		/// <returns></returns>
		public static string GetDriveInformation(string drivePath)
		{
			long diskSize = 0;
			long totalSize = 0;
			long freeSize = 0;
			FileApi.GetDiskFreeSpaceEx(drivePath, ref diskSize, ref totalSize, ref freeSize);

			uint diskSectorSize = 0;
			// Only the value shown as bytes per sector is requested; the other outputs are passed
			// as 0.
			FileApi.GetDiskFreeSpace(drivePath, 0, ref diskSectorSize, 0, 0);

			StringBuilder fileSystemName = new StringBuilder(256);
			StringBuilder sysName        = new StringBuilder(256);

			uint serialNumber;
			uint maxFileNameLength;
			uint sysFlag;

			FileApi.GetVolumeInformation(
				drivePath,			// ａドライブ
				fileSystemName,		// ボリューム名
				fileSystemName.Capacity,		// ボリューム名のサイズ
				out serialNumber,	// システムのシリアルナンバー
				out maxFileNameLength,		// ファイルの名前の長さの最大値
				out sysFlag,		// ファイル システム フラグ
				sysName,			// ファイル システムの名前を格納した文字列ポインタ
				sysName.Capacity);		// ファイル システムの名前を格納した文字列ポインタの長さ

			// Only the file-system name buffer is used in the text. The volume name, serial
			// number, maximum name length and flags are not shown.
			string fileSystemType = sysName.ToString();
			// drivePath[0] is the drive letter, for example 'C' for "C:\". The usage percentage is
			// truncated: 500 GB total with 125 GB free gives 75.
			string info = string.Format("【{0}ドライブ情報】\r\n空きディスク容量：{1}\r\n使用ディスク容量：{2}\r\n総ディスク容量　：{3}\r\nディスク使用率　：{4}%\r\nバイト数／セクタ：{5}バイト\r\nファイルシステム：{6}\r\n", 
			drivePath[0],
			FileUtility.GetTotalSizeString(freeSize),
			FileUtility.GetTotalSizeString(totalSize - freeSize),
			FileUtility.GetTotalSizeString(totalSize),
			(int)((double)(totalSize - freeSize) / (double)totalSize * 100),
			diskSectorSize,
			fileSystemType);

			return info;
		}

		/// <summary>
		/// ツリービューの対象のノードを更新する
		/// </summary>
		/// <param name="item"></param>
		public static void RefreshTreeNode(CShItem item)
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			// Returns when the tree is already refreshing or when there is no item.
			if(mainForm.IsTreeViewRefresh || item == null)
				return;

			lock(_treeLock)
			{
				// For this one shell namespace path, IsTreeViewRefresh stays true during the
				// refresh, so other calls return at the check above until it finishes.
				if(item.Path == "::{00021400-0000-0000-c000-000000000046}")
				{
					mainForm.IsTreeViewRefresh = true;
				}
				mainForm.TreeView.RefreshTreeSelectedPath(item.Path);
				if(item.Path == "::{00021400-0000-0000-c000-000000000046}")
				{
					mainForm.IsTreeViewRefresh = false;
				}
			}
		}

		/// <summary>
		/// リネーム要求
		/// </summary>
		/// <param name="oldPath"></param>
		/// <param name="newPath"></param>
		public static void RequestRename(string oldPath, string newPath)
		{
			ListViewForm form = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
			if(form != null)
			{
				// Builds a RenamedEventArgs as if the file watcher had reported the rename.
				// Example: "C:\d\a.txt" to "C:\d\b.txt" gives directory "C:\d", name "b.txt" and
				// old name "a.txt"; the directory is always taken from oldPath.
				RenamedEventArgs renamedEvArgs = new RenamedEventArgs(
					WatcherChangeTypes.Renamed, 
					FileUtility.GetParentDir(oldPath), 
					Path.GetFileName(newPath), 
					Path.GetFileName(oldPath)
					);
				form.fileSystemWatcher_Renamed(null, renamedEvArgs);
				// After the synthetic event is handed to the form's watcher handler,
				// FileSystemModifyProcess runs to apply the change to the list.
				form.FileSystemModifyProcess();
			}
		}

		#region ToolTip
		public static void SetToolTip()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			PanelManager pm = PanelManager.GetInstance();
			// tooltip
			BallonToolTip balloonToolTip = new BallonToolTip();
			ToolTip toolTip = new ToolTip();
			StatusBar stBar = mf.statusBar;
			// Status panels 2 to 4 get their tooltips directly through ToolTipText.
			stBar.Panels[2].ToolTipText = "クリックすると日付と時刻のプロパティを表示します。";
			stBar.Panels[3].ToolTipText = "クリックするとメモリ掃除メニューを表示します。";
			stBar.Panels[4].ToolTipText = "クリックするとタスクマネージャを表示します。";
			balloonToolTip.SetToolTip(mf.lblFilter,        "右クリックで正規表現メニューを表示します。");
			balloonToolTip.SetToolTip(mf.btnAddressMove,   "アドレスに移動します(Enter)。右クリックで拡張移動メニューを表示します。");
			balloonToolTip.SetToolTip(mf.btnAddressExecute,"コマンドを実行します。(Shift + Enter)");
			balloonToolTip.SetToolTip(pm.ContentsPreviewPanel.picPreview, "ダブルクリックで画像を内蔵ビューアで表示します。");
			toolTip.SetToolTip(mf.searchBar.cbSearch,      "Shift+Enter　検索結果のアイテムを実行\nCtrl+Enter　リストビューにフォーカスを移動\nAlt+Enter　マークしたアイテムを選択");
			balloonToolTip.SetToolTip(mf.searchBar.picIcon,"右クリックで正規表現メニューを表示します。");
			balloonToolTip.SetToolTip(mf.searchBar.btnNext,"次を検索(コンボボックス内でEnter)");
			balloonToolTip.SetToolTip(mf.searchBar.btnPrev,"前を検索(コンボボックス内でEscape)");
		}
		#endregion ToolTip

		/// <summary>
		/// ファイルリネーム
		/// </summary>
		public static void LabelEdit(CShItem item)
		{
			MainForm mf = FileController.GetInstance().MainForm;

			// ツリービューでリネーム
			if(mf.TreeView.InnerTreeView.Focused)
			{
				// ここで選択されているのは親のフォルダーの場合があるので
				// マークしたノードがあるかどうか調べてなかったら、
				// ノードを取得して、それでリネームする。
				if(mf.TreeView.SelectedItem == item)
				{
					mf.TreeView.InnerTreeView.SelectedNode.BeginEdit();
				}
				else
				{
					TreeNode node = mf.TreeView.GetNodeFromCShItem(item);
					if(node != null)
						node.BeginEdit();
				}
			}
			else
			{
				ListViewForm form = (ListViewForm)mf.ActiveMdiChild;
				if(form != null)
				{
					// Edits the first selected list item, so at least one item must be selected
					// when the tree does not have focus.
					form.listView.SelectedItems[0].BeginEdit();
				}
			}
		}

		public static void NavigateLockedTabPage(TabPage tabPage)
		{
			MainForm mf = FileController.GetInstance().MainForm;

			ListViewForm form = (ListViewForm)tabPage.Tag;
			// Toggles the form's navigate lock and mirrors the new state in the menu check mark.
			form.NavigateLocked = !form.NavigateLocked;
			mf.mnTabWindowsNaviLock.Checked = form.NavigateLocked;
			
			if(form.NavigateLocked)
			{
				// ロック時は鍵をアイコン
				tabPage.ImageIndex = 8;
			}
			else
			{
				// An ImageIndex of -1 removes the icon from the tab.
				tabPage.ImageIndex = -1;
			}

			// マークバインド
			if(form.IsRestore == false)
			{
				string path = form.listView.SelectDirPath;
				TreeNode node = mf.TreeView.GetNodeFromPath(path);
				form.MarkNode(node, path);
			}
		}
		
		public static void FolderLockedTabPage(TabPage tabPage)
		{
			MainForm mf = FileController.GetInstance().MainForm;

			ListViewForm form = (ListViewForm)tabPage.Tag;
			// Same toggle as NavigateLockedTabPage, but for the folder lock, with its own menu
			// item and tab icon.
			form.FolderLocked = !form.FolderLocked;
			mf.mnTabWindowsFolderLock.Checked = form.FolderLocked;
			
			if(form.FolderLocked)
			{
				// ロック時は鍵をアイコン
				tabPage.ImageIndex = 9;
			}
			else
			{
				tabPage.ImageIndex = -1;
			}

			// マークバインド
			if(form.IsRestore == false)
			{
				// Unless the form is being restored, its current directory node is re-marked in
				// the tree, as for the navigate lock.
				string path = form.listView.SelectDirPath;
				TreeNode node = mf.TreeView.GetNodeFromPath(path);
				form.MarkNode(node, path);
			}
		}

		/// <summary>
		/// タブをパス順にソートする
		/// </summary>
		public static void SortTabPages()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			mf.Cursor = Cursors.WaitCursor;

			// Collects the ListViewForm held in each tab's Tag. ListViewFormComparer decides the
			// order.
			ArrayList listParentForm = new ArrayList();
			ListViewForm lform;
			foreach(TabPage tabPage in mf.tabCtrlWindows.TabPages)
			{
				lform = (ListViewForm)tabPage.Tag;
				listParentForm.Add(lform);
			}
			listParentForm.TrimToSize();

			listParentForm.Sort(new ListViewFormComparer());

			TabPage prevActive = mf.tabCtrlWindows.SelectedTab;
			// IsTabSorting is true while the pages are cleared and re-added. It is cleared before
			// the previously active tab is selected again.
			mf.IsTabSorting = true;
			mf.tabCtrlWindows.SuspendLayout();
			mf.tabCtrlWindows.TabPages.Clear();
			foreach(ListViewForm form in listParentForm)
			{
				// Each form's RelationTabPage is re-added, relying on the Tag/RelationTabPage link
				// set in AddMdiChildTabPage.
				mf.tabCtrlWindows.TabPages.Add(form.RelationTabPage);
			}
			mf.IsTabSorting = false;
			mf.tabCtrlWindows.SelectedTab = prevActive;
			mf.tabCtrlWindows.ResumeLayout(true);
			mf.Cursor = Cursors.Default;
		}

		#region タブに関するメソッド

		/// <summary>
		/// タブページに追加
		/// </summary>
		/// <param name="form"></param>
		/// <param name="isTabSelect"></param>
		public static void AddMdiChildTabPage(ListViewForm form, bool isTabSelect)
		{
			FileController controller = FileController.GetInstance();
			MainForm mainForm = FileController.GetInstance().MainForm;
			// 起動時は、表示しようとしているディレクトリパスが取得できないので、仮の文字列を表示する
			string path = "Loading...";
			TabPage page = new TabPage(path);
			page.Tag = form;
			// Links the tab and its form both ways: Tag points to the form and RelationTabPage
			// points back to the tab. Other methods depend on this link.
			form.RelationTabPage = page;
			
			if(!mainForm.pnTabs.Visible)
			{	
				mainForm.pnTabs.Visible  = true;
			}

			if(!controller.Setting.VisibledSearchBar)
			{
				controller.Setting.VisibledSearchBar = true;
				mainForm.mnViewSearchBar.PerformClick();
				// DoEvents lets pending UI messages from the menu click run before the tab is
				// added.
				Application.DoEvents();
			}

			TabPage prevActive = mainForm.tabCtrlWindows.SelectedTab;
			// Painting and index-change handling are locked while the tab is added and selected,
			// and unlocked at the end.
			mainForm.tabCtrlWindows.PaintLock = true;
			mainForm.tabCtrlWindows.SelectedIndexChangeLock = true;

			// The configured insert position is used only while dateTimer is enabled; otherwise
			// the tab is appended on the right.
			TabAddType tabAddType = mainForm.dateTimer.Enabled ? controller.Setting.TabAddType : TabAddType.Right;
			mainForm.tabCtrlWindows.AddTabPage(page, tabAddType);
			AdjustTabWidth();

			// The new tab is selected only when the caller asks for it and the ActiveNewTab
			// setting allows it. Otherwise the previous tab is reselected, but only while
			// dateTimer is enabled.
			if(isTabSelect && controller.Setting.ActiveNewTab)
			{
				mainForm.tabCtrlWindows.SelectedTab = page;
			}
			else
			{
				if(mainForm.dateTimer.Enabled)
					mainForm.tabCtrlWindows.SelectedTab = prevActive;
			}

			mainForm.tabCtrlWindows.SelectedIndexChangeLock = false;
			mainForm.tabCtrlWindows.PaintLock = false;
		}

		/// <summary>
		/// ウィンドウメニュー
		/// </summary>
		public static void AddTabListMenu()
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// The switch menu is rebuilt on each call. Each item stores its TabPage in Tag, and
			// the item for the selected tab is checked.
			mf.mnTabWindowsSwitch.MenuItems.Clear();
			ListViewForm form;
			foreach(TabPage tab in mf.tabCtrlWindows.TabPages)
			{
				form = (ListViewForm)tab.Tag;
				if(form != null)
				{
					string path = ViewConst.GetDisplayName(form.Text);

					LanlalorImageMenuItem hMenu = new LanlalorImageMenuItem(path);
					hMenu.Tag = tab;
					
					if(mf.tabCtrlWindows.SelectedTab == tab)
					{
						hMenu.Checked = true;
					}

					hMenu.Click += new EventHandler(TabListMenu_Click);
					mf.mnTabWindowsSwitch.MenuItems.Add(hMenu);
				}
			}
		}

		private static void TabListMenu_Click(object sender, EventArgs e)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			LanlalorImageMenuItem menu = (LanlalorImageMenuItem)sender;
			TabPage tab = (TabPage)menu.Tag;

			mf.tabCtrlWindows.SelectedTab = tab;
		}

		/// <summary>
		/// タブポジション
		/// </summary>
		public static void ChangeTabPosition(bool isTop)
		{
			MainForm mf = FileController.GetInstance().MainForm;
			// The tab panel docks to the top or the bottom. The tabs themselves align to the top
			// whenever isTop is true or the style is Multiline, so a bottom panel in multiline
			// mode still has top-aligned tabs.
			mf.pnTabs.Dock = isTop ? DockStyle.Top : DockStyle.Bottom;
			bool isMultiline = FileController.GetInstance().Setting.TabAddStyle == TabAddStyleEnum.Multiline;
			mf.tabCtrlWindows.Alignment = isTop ? TabAlignment.Top : TabAlignment.Bottom;
			if(isTop || (isTop == false && isMultiline != false))
			{
				mf.tabCtrlWindows.Alignment = TabAlignment.Top;
			}
			else
			{
				mf.tabCtrlWindows.Alignment = TabAlignment.Bottom;
			}
		}

		/// <summary>
		/// ツリービューのSelectNodeを表示状態にして、右クリックから、コンテキストメニューを表示する
		/// </summary>
		/// <param name="mainForm"></param>
		public static void RequestMouseClickToTreeView(MainForm mainForm)
		{
			// Requires a selected node. It is scrolled into view, and a right-button
			// MouseEventArgs at its top-left corner opens the context menu there as if the user
			// had right-clicked the node.
			mainForm.TreeView.InnerTreeView.SelectedNode.EnsureVisible();
			Rectangle rect = mainForm.TreeView.InnerTreeView.SelectedNode.Bounds;
			int x = rect.X;
			int y = rect.Y;
			MouseEventArgs mEvArg = new MouseEventArgs(
				System.Windows.Forms.MouseButtons.Right,
				0,
				x,
				y,
				0);
			PanelManager pm = PanelManager.GetInstance();
			pm.TreeViewPanel.ShowTreeViewContextMenu(mainForm.TreeView.InnerTreeView.SelectedNode, mEvArg);
		}
		#endregion タブに関するメソッド

		public static string GetReplaceSpecialPath(string path)
		{
			return FileUtility.GetSpecialPath(path);
		}

		public static void InsertSystemMenu(MainForm mainForm)
		{
			// メニューにウィンドウを小さくしてタスクトレイに格納するメニューを挿入
			IntPtr systemMenu = Win32.GetSystemMenu(mainForm.Handle, false);
			// Inserts the item at position 1, making it the second entry of the window's system
			// menu, with command id 256. The window must handle that id for the item to do
			// anything.
			Win32.InsertMenu(new Win32.HMenu() {handle = systemMenu}, 1, Win32.MenuFlags.MF_BYPOSITION, 256, "タスクトレイに格納(&T)");
		}

		/// <summary>
		/// 閉じたタブの履歴を追加する
		/// </summary>
		/// <param name="path"></param>
		public static void AddRecentCloseTab(string path)
		{
			// Null or empty paths are ignored.
			if(path == null || path == string.Empty)
				return;

			Setting setting = FileController.GetInstance().Setting;
			// Most-recent-first list: an existing entry is moved to the front instead of
			// duplicated. With 20 entries, a new path makes 21 and the oldest, at index 20, is
			// dropped.
			if(setting.RecentCloseTabList.Contains(path))
			{
				setting.RecentCloseTabList.Remove(path);
			}
			setting.RecentCloseTabList.Insert(0, path);
			if(setting.RecentCloseTabList.Count > 20)
			{
				setting.RecentCloseTabList.RemoveAt(20);
			}
			RequiredRefreshRecentTabClose = true;
		}

		/// <summary>
		/// 閉じたタブの履歴メニューをバインドする
		/// </summary>
		public static void BindRecentCloseTabMenu()
		{
			// Nothing is rebuilt unless AddRecentCloseTab has marked the list as changed.
			if(!RequiredRefreshRecentTabClose)
				return;

			// The flag is cleared before the rebuild, so entries that fail below are not retried
			// until the list changes again.
			RequiredRefreshRecentTabClose = false;
			MainForm mf = FileController.GetInstance().MainForm;
			if(mf.mnFileCloseRecent.MenuItems.Count > 0)
			{
				mf.mnFileCloseRecent.MenuItems.Clear();
			}
			Setting setting = FileController.GetInstance().Setting;
			foreach(string recent in setting.RecentCloseTabList)
			{
				// An entry whose display name or menu item cannot be created is skipped, and the
				// rest of the menu is still built.
				try
				{
					string name = ViewConst.GetDisplayName(recent);
					LanlalorImageMenuItem hMenu = new LanlalorImageMenuItem(name);
					hMenu.Tag = recent;
					hMenu.Click += new EventHandler(RecentCloseTabMenu_Click);
					mf.mnFileCloseRecent.MenuItems.Add(hMenu);

					// 画面描画待ち
					Application.DoEvents();
				}
				catch
				{
				}
			}
		}

		private static void RecentCloseTabMenu_Click(object sender, EventArgs e)
		{
			LanlalorImageMenuItem menu = (LanlalorImageMenuItem)sender;
			string path = (string)menu.Tag;
			Setting setting = FileController.GetInstance().Setting;
			// Opens the path in a new list view of the default type and activates the new form.
			ListViewForm form = NavigateManager.GetInstance().AddListViewForm(setting.DefaultListViewType, path, false);
			form.Activate();
		}

		#region リネーム
		/// <summary>
		/// アクティブなフォームのディレクトリパスを変換する
		/// </summary>
		public static string RenameActiveForm(string oldPath, string dirName, TreeNode targetTn)
		{
			// 新しいパスを作成する
			FileController controller = FileController.GetInstance();
			// The new path is the parent of oldPath joined with dirName. Rename returns the path
			// actually used, and that value is what the method returns.
			string newFullPath = Path.Combine(FileUtility.GetParentDir(oldPath), dirName);
			newFullPath = controller.Rename(oldPath, newFullPath);

			// The renamed path is passed through CShItem, and its Path is the form used to update
			// the navigate-lock forms.
			CShItem csItem = new CShItem(newFullPath);
			// ナビゲートロックを調整
			NavigateManager.GetInstance().RefreshNavigateLockForms(oldPath, csItem.Path);
			return newFullPath;
		}
		#endregion

		#region メモリ掃除メニュー
		public static ContextMenu CreateMemoryCleaningMenu()
		{
			long totalPmem = Win32.GetPhysicalMemorySize();

			// メモリ掃除メニューの作成
			ContextMenu memCleanCm = new ContextMenu();
		
			// Creates four items for 20, 40, 60 and 80 percent of physical memory. With 8589934592
			// bytes, the first item is 1717986918/1024/1024 = 1638, shown as
			// "メモリを1638MB(20%)掃除する".
			for(int i = 1; i < 5; i++)
			{
				LanlalorImageMenuItem memMenu = new LanlalorImageMenuItem();

				// メガバイトに変換しておく。
				long cleanSize = (totalPmem * i / 5) / 1024 / 1024;
				memMenu.Text = "メモリを" + cleanSize + "MB(" + (i * 100 / 5) + "%)掃除する";
				memMenu.Click += new EventHandler(MemoryCleanMenu_Click);
				// The megabyte value is stored boxed as a long in Tag. MemoryCleanMenu_Click
				// unboxes it and converts it back to bytes.
				memMenu.Tag = cleanSize;
				memCleanCm.MenuItems.Add(memMenu);
			}

			return memCleanCm;
		}

		/// <summary>
		/// Holds a byte count so that Cleaning can run as a ThreadStart on another thread; Cleaning
		/// passes the count to Win32.CleanMemory as a uint.
		/// </summary>
		public class MemoryCleaning
		{
			private long _cleanSize = 0;

			public MemoryCleaning(long cleanSize)
			{
				_cleanSize = cleanSize;
			}
			public void Cleaning()
			{
				Win32.CleanMemory((uint)_cleanSize);
			}
		}

		private static void MemoryCleanMenu_Click(object sender, EventArgs e)
		{
			LanlalorImageMenuItem memMenu = (LanlalorImageMenuItem)sender;
			// Tag must hold a boxed long. The value is converted back from megabytes to bytes.
			long cleanSize = (long)memMenu.Tag;

			MemoryCleaning memClean = new MemoryCleaning(cleanSize * 1024 * 1024);
			Thread thread = new Thread(new ThreadStart(memClean.Cleaning));
			thread.Name = "MemoryCleaning";
			// The cleaning runs on a background thread so the UI thread does not block, and the
			// thread does not keep the process alive at exit.
			thread.IsBackground = true;
			thread.Start();
		}
		#endregion

		public static void DebugWrite(string text)
		{
		}

		public static void DebugAndStatusWrite(string text)
		{
			// DebugWrite has an empty body, so only the status text changes.
			DebugWrite(text);
			SetStatusText(text);
		}

		public static void EraceRecycleBox()
		{
			// ごみ箱拡張
			CShItem item = new CShItem("::{645FF040-5081-101B-9F08-00AA002F954E}");
			// Lists the items of the shell folder named by this namespace path. An empty list only
			// shows a warning.
			System.Collections.ArrayList list = item.GetItems();
			if(list.Count == 0)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "現在ごみ箱は空のため、ごみ箱内の完全削除はできません。");
			}
			else
			{
				DialogResult result = MsgBoxManager.ShowQuestion(Application.ProductName, "ごみ箱内の完全削除を実行します。\r\nよろしいですか？");
				// Only a No answer cancels; any other answer goes ahead.
				if(result == DialogResult.No)
					return;

				string[] paths = new string[list.Count];

				for(int i = 0; i < list.Count; i++)
				{
					CShItem sr = (CShItem)list[i];
					paths[i] = sr.Path;
				}

				// All item paths go into one Kill FileTask with an empty destination, queued
				// through AddFileTask.
				FileTask ft = new FileTask(paths, string.Empty, LanlalorFileCommandTypeEnum.Kill);
				FileController.GetInstance().AddFileTask(ft);
			}
		}

		public static void ToggleDesktop()
		{
			// XP以降はシェル経由でコマンド発行
			if(VersionUtility.IsXpOrAbove())
			{
				// On XP or later, Shell32's IShellDispatch4.ToggleDesktop does the toggle.
				Shell32.IShellDispatch4 shell = (Shell32.IShellDispatch4)new Shell32.ShellClass();
				shell.ToggleDesktop();
			}
			// 2000以前は、Shell_TrayWndを経由してコマンド発行
			else
			{
				IntPtr hWndBar = Win32.FindWindow( "Shell_TrayWnd", null ) ;
				// If the taskbar window is not found, nothing happens; otherwise it is brought to
				// the foreground before the message is posted.
				if( hWndBar != IntPtr.Zero )
				{
					Win32.SetForegroundWindow( hWndBar ) ;
					Win32.PostMessage(hWndBar, 0x111, 407, 0);
				}
			}
		}
	}
}
