/*
 * Finds or creates the list-view tab for a path, and moves tabs that are navigation-locked or
 * folder-locked when their folder is renamed or deleted. One shared instance reads the main form
 * and settings through FileController's singleton on every access. DoNavigate scans each tab
 * page's Tag as a ListViewForm and returns an existing tab that should take the path.
 * AddListViewForm calls DoNavigate first and only builds a new MDI child tab when it returns null.
 * The two Refresh methods walk the same tab pages and re-point the forms that match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// 框~H需~サ作~\一~S~N~B~G~T~S~N~B~G~P{A:D:^~T~^~T~R~Pペ~R底~S~Y~V~D实~P~^~T~T~^~P~^~^~]~^~T~ス作~\~G
	/// </summary>
	public class NavigateManager {
		/// <summary>
		/// 唯一~_~^~@的实例~G
		/// </summary>
		private static NavigateManager _instance = new NavigateManager();

		/// <summary>
		/// Private, so the static field holds the only instance and callers go through GetInstance.
		/// </summary>
		private NavigateManager() {
		}

		/// <summary>
		/// 让充外部~P~^~T~S~^~T~X~W!~R~O~\~D~P~^~T~T~^~P~^
		/// </summary>
		/// <returns>Singletonパタ~サ第~@者需~サ浯~E方法~G</returns>
		public static NavigateManager GetInstance() {
			return _instance;
		}

		/// <summary>
		/// Looked up through the controller on each access rather than cached, so it always
		/// reflects the form the controller currently holds.
		/// </summary>
		private MainForm MainForm {
			get {
				return Controller.MainForm;
			}
		}

		private FileController Controller {
			get {
				return FileController.GetInstance();
			}
		}

		/// <summary>
		/// パス情報败恣~S用栱~O實框~H需~サ作~\択伎~S~N~B~G
		/// </summary>
		/// <param name="path">框~H需~サ浆~C定パス~G</param>
		/// <returns>栱~O實框~H,栱~O實肯~S~N~Y~S場合~Rnull~G</returns>
		public ListViewForm DoNavigate(string path) {
			// The requested path and each tab's restore path go through the same GetPhisicalPath
			// conversion, so both sides are compared alike.
			string phisicalPath = FileUtility.GetPhisicalPath(path);
			ListViewForm form;

			// Tabs are checked in tab order and the first match wins. All three rules are tried on
			// one tab before the next tab is checked, so any rule on an earlier tab beats every
			// rule on a later tab.
			foreach (TabPage tp in this.MainForm.tabCtrlWindows.TabPages) {
				form = (ListViewForm)tp.Tag;
				string formActualPath = FileUtility.GetPhisicalPath(form.RestorePath);

				// A navigation-locked tab is reused only when the setting is on and its directory
				// equals the path. A pending restore tab has no loaded directory yet, so its
				// RestorePath is used instead.
				if (form.NavigateLocked && Controller.Setting.ActiveNaviLockTab) {
					string selDir = form.IsRestore ? formActualPath : form.listView.SelectDirPath;
					if (FormatUtility.IsSameString(selDir, phisicalPath)) {
						return form;
					}
				}
				if (form.FolderLocked && Controller.Setting.ActiveFolderLockTab) {
					// Builds an upper-cased lock folder ending in a backslash. For example,
					// C:\Work becomes C:\WORK\, which is found in C:\WORK\SUB but not in
					// C:\WORKSPACE. A drive root such as D:\ already ends with the separator and
					// is left unchanged.
					string folderLockPath = FormatUtility.ToUpper(form.FolderLockPath);
					if (!form.FolderLockPath.EndsWith(@":\")) {
						folderLockPath += @"\";
					}

					// The lock folder's own path has no trailing separator, so it is matched by
					// the direct comparison with the raw path. Folders beneath it are matched by
					// the substring search.
					if (FormatUtility.IsSameString(form.FolderLockPath, path) ||
						FormatUtility.ToUpper(phisicalPath).IndexOf(folderLockPath) >= 0) {
						// The tab navigates only if it is still a pending restore or shows a
						// different directory, which avoids reloading the same folder. IsRestore
						// is then cleared because the tab now holds a real location.
						if (form.IsRestore || !FormatUtility.IsSameString(form.listView.SelectDirPath, phisicalPath)) {
							form.SetSelectPath(phisicalPath);
						}
						form.IsRestore = false;
						return form;
					}
				}

				// When repeated tabs are not allowed, any tab already showing the path is reused.
				// This is what keeps AddListViewForm from opening a second tab for the same
				// folder.
				if (!Controller.Setting.AllowRepeatTab) {
					string selDir = form.IsRestore ? formActualPath : form.listView.SelectDirPath;
					if (FormatUtility.IsSameString(selDir, phisicalPath)) {
						return form;
					}
				}
			}

			// Null tells AddListViewForm that no tab claims the path and a new one must be
			// created.
			return null;
		}

		/// <summary>
		/// ナビゲートロ~[~N画面~~^~A新パス~G
		/// </summary>
		/// <param name="oldPath">更新~G浆~C定パス~G</param>
		/// <param name="newPath">更新~_浆~C定パス~G</param>
		public void RefreshNavigateLockForms(string oldPath, string newPath) {
			ListViewForm form;

			foreach (TabPage tp in this.MainForm.tabCtrlWindows.TabPages) {
				form = (ListViewForm)tp.Tag;
				// Paths here are compared as given, without GetPhisicalPath. The navigation lock
				// is checked first, so a form with both lock flags is handled only as
				// navigation-locked.
				if (form.NavigateLocked) {
					string selDir = form.IsRestore ? form.RestorePath : form.listView.SelectDirPath;
					if (FormatUtility.IsSameString(selDir, oldPath)) {
						// The lock is switched off around the move and back on afterwards, so the
						// tab can change folder and still keep its lock.
						form.NavigateLocked = false;
						// An empty newPath means the old folder has no replacement, and the tab
						// moves to its parent instead.
						if (newPath != string.Empty) {
							form.SetSelectPath(newPath);
						}
						else {
							MainViewHelper.SetParentDirectory(form);
						}
						form.NavigateLocked = true;
					}
				}
				else if (form.FolderLocked) {
					if (FormatUtility.IsSameString(form.FolderLockPath, oldPath)) {
						form.FolderLocked = false;
						if (newPath != string.Empty) {
							form.SetSelectPath(newPath);
						}
						else {
							MainViewHelper.SetParentDirectory(form);
						}
						form.FolderLocked = true;
					}
				}
			}
		}

		/// <summary>
		/// 肯~S~N~Y~S華~W~K~\ォ~R~R存~S数~R~Nタ~Pペ~Bム~[~N
		/// </summary>
		/// <param name="delPath">削除~G浆~C定パス~G</param>
		public void RefreshNotExistsDirForms(string delPath) {
			ListViewForm form;

			foreach (TabPage tp in this.MainForm.tabCtrlWindows.TabPages) {
				form = (ListViewForm)tp.Tag;
				// A folder-locked tab is affected only when the deleted path is its lock folder
				// itself. It is then passed to FolderLockedTabPage and sent to a parent directory
				// that still exists.
				if (form.FolderLocked) {
					if (FormatUtility.IsSameString(form.FolderLockPath, delPath)) {
						MainViewHelper.FolderLockedTabPage(tp);
						MainViewHelper.SetExistsParentDirectory(form);
					}
				}
				else {
					string selDir = form.IsRestore ? form.RestorePath : form.listView.SelectDirPath;
					if (FormatUtility.IsSameString(selDir, delPath)) {
						// Any other tab whose shown directory was deleted moves to an existing
						// parent. A navigation-locked tab goes through NavigateLockedTabPage
						// first.
						if (form.NavigateLocked) {
							MainViewHelper.NavigateLockedTabPage(tp);
						}
						MainViewHelper.SetExistsParentDirectory(form);
					}
				}
			}
		}

		/// <summary>
		/// 新華肯~G:D~~^~[~iタ~Pペ~PB削除~Nタ~Pペ~Bム~[~N
		/// </summary>
		/// <param name="viewType">ListViewForm/一~Xァ指~W~N。</param>
		/// <returns>add/肯~S~N~Y~S狛~[~iタ~Pペ~PB</returns>
		public ListViewForm AddListViewForm(ListViewType viewType, string path, bool isRestore) {
			// An existing tab found by DoNavigate is returned instead of a new one. It is
			// activated and focused only when isRestore is false.
			ListViewForm tmpForm = DoNavigate(path);
			if (tmpForm != null) {
				if (!isRestore) {
					tmpForm.Activate();
					tmpForm.listView.Focus();
				}

                return tmpForm;
			}

			ListViewForm form = new ListViewForm();
			
			MainViewHelper.SetStatusText("タ~Pペ~B追加中");
			MainViewHelper.AddMdiChildTabPage(form, !isRestore);
			MainViewHelper.SetStatusText("タ~Pペ~B追加完了");

			form.BackColor = Controller.Setting.ListViewBackColor;
			form.listView.BackColor = Controller.Setting.ListViewBackColor;
			form.ViewType = viewType;

			form.MdiParent = this.MainForm;

			// With maximized children the form fills the MDI client area and is placed manually.
			// Otherwise it is a normal sizable window.
			if (this.MainForm.MaximizedChildren) {
				form.Size = this.MainForm.MdiClient.Size;
				form.Dock = DockStyle.Fill;
				form.StartPosition = FormStartPosition.Manual;
			}
			else {
				form.Dock = DockStyle.None;
				form.FormBorderStyle = FormBorderStyle.Sizable;
			}

			// Saved before the new form is shown, so this tab can be reselected afterwards, both
			// when ActiveNewTab is off and when restoring.
			TabPage oldTabPage = this.MainForm.tabCtrlWindows.SelectedTab;

			// 埋~V~N~]タ~Pペ~Bム~[~N領域栱~G:D~^新~B規画面作成~G
			WindowDivider.GetInstance().NotifyAddEvent(form);
			string filePath = Controller.Setting.ListViewBgImagePath;
			if (filePath != string.Empty && LanlalorDirectory.ExistsFile(filePath)) {
				form.listView.SetBackgroundImage(filePath);
			}

			if (!isRestore) {
				form.Show();	// 最~@~F~Y染~\~P~Q定!~R遅~y~S初期表示~T~P~@が~Qずれ~RバグRシ指~W~N乙~V~R!!
				// Show, a one-pixel height change and DoEvents all run before SetSelectPath. The
				// form is therefore displayed and its pending messages handled before the folder
				// is loaded and the detail columns are sized.
				form.Height += 1;
				Application.DoEvents();
				form.SetSelectPath(path);
				form.SetDetailViewColumnWidth();
				// With ActiveNewTab off, the previous tab is reselected and its form activated, so
				// the new tab stays in the background.
				if (!Controller.Setting.ActiveNewTab) {
					this.MainForm.tabCtrlWindows.SelectedTab = oldTabPage;

                    ListViewForm tmp = (ListViewForm)this.MainForm.tabCtrlWindows.SelectedTab.Tag;
                    tmp.ActivateForm();
				}
			}
			else {
				// Restoreの場合は画面外に持っていく
				DockStyle tmpDock = form.Dock;
				Size tmpSize = form.Size;
				FormBorderStyle tmpStyle = form.FormBorderStyle;
				Point tmpLocation = form.Location;
				// In maximized mode the form is shown at 1x1, borderless, at (-100,-100). The
				// dock, size, location and border style saved just above are restored after Show.
				// In normal mode the form is shown unchanged and sent to the back.
				if (this.MainForm.MaximizedChildren) {
					form.Dock = DockStyle.None;
					form.Size = new Size(1, 1);
					form.FormBorderStyle = FormBorderStyle.None;
					form.ControlBox = false;
					form.Location = new Point(-100, -100);
				}

				form.Show();
				form.SendToBack();
				// The restored tab is not loaded. IsRestore and RestorePath make DoNavigate and
				// the refresh methods compare against RestorePath until the tab navigates, and the
				// caption shows the path meanwhile.
				form.IsRestore = true;
				form.RestorePath = path;
				form.Text = path;
				this.MainForm.tabCtrlWindows.SelectedTab = oldTabPage;

				// 元に戻す
				if (this.MainForm.MaximizedChildren) {
					form.Dock = tmpDock;
					form.Size = tmpSize;
					form.Location = tmpLocation;
					form.FormBorderStyle = tmpStyle;
					form.ControlBox = true;
				}
			}

			return form;
		}

		/// <summary>
		/// 新華肯~G:D~~^~[~iタ~Pペ~PB削除~Nタ~Pペ~Bム~[~N
		/// </summary>
		/// <returns>add/肯~S~N~Y~S狛~[~iタ~Pペ~PB</returns>
		public ListViewForm AddListViewForm() {
			// Builds an empty detail-view tab without checking for existing tabs or loading a
			// folder. Unlike the path overload, it passes true when adding the tab page, always
			// shows the form, and sizes the columns before setting the background image.
			ListViewForm form = new ListViewForm();

			MainViewHelper.AddMdiChildTabPage(form, true);

			form.BackColor = Controller.Setting.ListViewBackColor;
			form.listView.BackColor = Controller.Setting.ListViewBackColor;
			form.ViewType = ListViewType.Details;

			form.MdiParent = this.MainForm;

			if (this.MainForm.MaximizedChildren) {
				form.Size = this.MainForm.MdiClient.Size;
				form.Dock = DockStyle.Fill;
			}
			else {
				form.Dock = DockStyle.None;
				form.FormBorderStyle = FormBorderStyle.Sizable;
			}

			// 埋~V~N~]タ~Pペ~Bム~[~N領域栱~G:D~^新~B規画面作成~G
			WindowDivider.GetInstance().NotifyAddEvent(form);

			form.Show();	// 最~@~F~Y染~\~P~Q定!~R遅~y~S初期表示~T~P~@が~Qずれ~RバグRシ指~W~N乙~V~R!!

			form.SetDetailViewColumnWidth();

			string filePath = Controller.Setting.ListViewBgImagePath;
			if (filePath != string.Empty && LanlalorDirectory.ExistsFile(filePath)) {
				form.listView.SetBackgroundImage(filePath);
			}

			form.Height += 1;

			return form;
		}
	}
}
