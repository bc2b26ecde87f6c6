/*
 * Serves the main window's View, Edit, Tool and Help menus, its keyboard shortcuts and its tray
 * icon. Popup handlers set check marks from the controller's Setting and the active ListViewForm,
 * and set enabled states from which control has focus and whether the clipboard holds a file drop.
 * Copy handlers put file paths on the clipboard as a FileDrop array. Paste-style handlers write
 * into the active ListViewForm, or open one for the tree's selected folder when there is none.
 * IconicWindow and RestoreIconicWindow are a pair that share _notifyIcon, so restore needs a prior
 * minimize.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using LANLALOR.Utility;
using Shell32;
using WCL=LANLALOR.WCL;
using LANLALOR.ExplorerControls;


namespace LANLALOR.ValviDor {
	public partial class MainForm : WCL.LanlalorFlatMenuForm {

		#region Set MenuState

		/// <summary>
		/// Refreshes the View menu check marks each time it opens, so they follow settings changed
		/// elsewhere.
		/// </summary>
		private void mnView_Popup(object sender, System.EventArgs e)
		{
			Setting setting = _controller.Setting;

			mnViewToolBar.Checked = setting.VisibledToolBar;
			mnViewAddressBar.Checked = setting.VisibledAddressBar;
			mnViewStatusBar.Checked = setting.VisibledStatusBar;
			mnViewFolder.Checked = setting.VisibledFolder;
			mnViewProperty.Checked = setting.VisibledProperty;
			mnViewContentsPreview.Checked = setting.VisibledContentsPreview;
			mnViewClipboardPreview.Checked = setting.VisibledClipboardPreview;
			mnViewSearchBar.Checked = setting.VisibledSearchBar;
			mnViewCommandBar.Checked = setting.VisibledCommandBar;

			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			if( current!=null ){
				// The view type's integer value is used as an index, so _viewMenuList must be in
				// enum order; for a value of 2 only the third item is checked and the rest are
				// cleared.
				int index = (int)current.ViewType;
				for(int i=0;i<_viewMenuList.Count;i++){
					((WCL.LanlalorImageMenuItem)_viewMenuList[i]).Checked = (i==index);
				}
			}
		}

		/// <summary>
		/// Same index rule as the View menu: the context menu's items must be ordered like the view
		/// type values.
		/// </summary>
		private void contextViewChange_Popup(object sender, System.EventArgs e)
		{
			ListViewForm form = (ListViewForm)this.ActiveMdiChild;
			if( form!= null ){
				int index = (int)form.ViewType;
				for(int i=0;i<contextViewChange.MenuItems.Count;i++){
					((WCL.LanlalorImageMenuItem)contextViewChange.MenuItems[i]).Checked = (i==index);
				}
			}
		}

		/// <summary>
		/// LanlalorImageMenuManagerで変更したメニュー色をメニューバーに反映します。
		/// </summary>
		public void BindLanlalorImageMenuColors()
		{
			// The owner-drawn items of the menu bar are drawn again only when the bar is set
			// anew; the drop-down items take the colours when they are next opened.
			this.Menu = null;
			this.Menu = this.mainMenu;
		}
		#endregion

		#region Edit Menu
		/// <summary>
		/// The Copy handler runs first so the clipboard holds the paths before the cut mark is set;
		/// Paste later reads ClipBoardUtil.IsMove to choose between move and copy.
		/// </summary>
		private void mnEditCut_Click(object sender, System.EventArgs e)
		{
			mnEditCopy.PerformClick();
			ClipBoardUtil.SetCutInformation();
		}
		private void mnEditCopy_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			System.Collections.ArrayList fileList = new System.Collections.ArrayList();
			// When the folder tree has focus, only its selected folder is copied and the list
			// selection is ignored.
			if( TreeView.InnerTreeView.Focused ){
				fileList.Add(TreeView.SelectedItem.Path);
			}else{
				foreach(ExplorerListViewItem item in current.listView.SelectedItems){
					// List items that are not file system objects have no usable path for a
					// FileDrop, so they are left out; if none qualify, an empty array is still
					// placed on the clipboard.
					if( item.ShellFolderItem.IsFileSystem ){
						fileList.Add( item.Path );
					}
				}
			}

			fileList.TrimToSize();
			DataObject data = new DataObject(DataFormats.FileDrop , fileList.ToArray(typeof(string)) );
			try{
				// The second argument keeps the data after the application exits; any clipboard
				// failure is swallowed and the menu action does nothing.
				Clipboard.SetDataObject(data , true);
			}catch{}
		}

		private void mnEditCopyAdd_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;

			//カレントのクリップボードを取得
			string[] selected = ClipBoardUtil.GetFilePathArray();

			// Starts from the paths already on the clipboard and appends new ones, skipping
			// duplicates; copying a.txt and then b.txt leaves both.
			System.Collections.ArrayList fileList = new System.Collections.ArrayList();
			if( selected != null ){
				fileList.AddRange(selected);
			}

			if( TreeView.InnerTreeView.Focused ){
				string path = TreeView.SelectedItem.Path;
				if(!fileList.Contains( path ) ){
					fileList.Add( path );
				}
			}else{
				foreach(ExplorerListViewItem item in current.listView.SelectedItems){
					if( item.ShellFolderItem.IsFileSystem && (!fileList.Contains( item.Path ))  ){
						fileList.Add( item.Path );
					}
				}
			}

			fileList.TrimToSize();
			DataObject data = new DataObject(DataFormats.FileDrop , fileList.ToArray(typeof(string)) );
			try{
				Clipboard.SetDataObject(data , true);
			}catch{}

		}

		private void mnEditPaste_Click(object sender, System.EventArgs e)
		{
			ListViewForm form = (ListViewForm)this.ActiveMdiChild;
			string path = TreeView.SelectedItem.Path;
			// With no open list window, the tree's selected folder must exist; a list window is
			// then opened on it to receive the paste.
			if(form == null ){
				if( ! LanlalorDirectory.ExistsDir( path ) ){
					MsgBoxManager.ShowWarning( Application.ProductName , "ここに貼り付けることはできません。" );
					return;
				}
				form = AddListViewForm( _controller.Setting.DefaultListViewType , path );
			}

			bool bMove = ClipBoardUtil.IsMove;

			form.PasteHereFromClipboard( bMove );

			// After a move the clipboard is cleared, so the moved paths, which no longer exist at
			// their source, cannot be pasted a second time.
			if( bMove ){
				ClipBoardUtil.Clear();
			}
		}
		private void mnEditMove_Click(object sender, System.EventArgs e)
		{
			ListViewForm form = (ListViewForm)this.ActiveMdiChild;
			string path = TreeView.SelectedItem.Path;
			if(form == null ){
				if( ! LanlalorDirectory.ExistsDir( path ) ){
					MsgBoxManager.ShowWarning( Application.ProductName , "ここに移動することはできません。" );
					return;
				}
				form = AddListViewForm( _controller.Setting.DefaultListViewType , path );
			}

			// Always moves, whatever the clipboard's cut mark says.
			form.PasteHereFromClipboard( true );
		}
		private void mnEditCreateShortCut_Click(object sender, System.EventArgs e)
		{
			ListViewForm form = (ListViewForm)this.ActiveMdiChild;
			// Unlike Paste, the target is first mapped through the controller's
			// GetCreateFolderPath before the existence check.
			string path = _controller.GetCreateFolderPath( TreeView.SelectedItem.Path );
			if(form == null ){
				if( ! LanlalorDirectory.ExistsDir( path ) ){
					MsgBoxManager.ShowWarning( Application.ProductName , "ここにショートカットを作成することはできません。" );
					return;
				}
				form = AddListViewForm( _controller.Setting.DefaultListViewType , path );
			}

			form.CreateShortcutHereFromClipboard();
		}

		private void mnEditSelectAll_Click(object sender, System.EventArgs e)
		{
			ListViewHelper.SelectAll();
		}

		private void mnEditRecycle_Click(object sender, System.EventArgs e)
		{
			ListViewHelper.ExecuteMoveRecycleBox();
		}

		private void mnEditKill_Click(object sender, System.EventArgs e)
		{
			ExecuteKill();
		}

		private void ExecuteKill()
		{
			ListViewHelper.ExecuteKill(string.Empty);
		}

		private void mnEditCopyDialog_Click(object sender, System.EventArgs e)
		{
			ListViewHelper.ShowPasteForm(false);
		}

		private void mnEditMoveDialog_Click(object sender, System.EventArgs e)
		{
			ListViewHelper.ShowPasteForm(true);
		}

		/// <summary>
		/// Asks the list window to build a folder tree from the clipboard into its folder, with the
		/// same fallback to a new window as Paste.
		/// </summary>
		private void mnEditCopyFolderTree_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			if( current == null ){
				string path = TreeView.SelectedItem.Path;
				if( ! LanlalorDirectory.ExistsDir( path ) ){
					MsgBoxManager.ShowWarning( Application.ProductName , "ここに貼り付けることはできません。" );
					return;
				}
				current = AddListViewForm( _controller.Setting.DefaultListViewType , path );
			}
			current.CreateFolderTreeFromClipboard();
		}

		private void mnEditSelectDirAll_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			ListViewHelper.SelectAllFolder(current);
		}

		private void mnEditSelectFileAll_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			ListViewHelper.SelectAllFile(current);
		}

		private void mnEditSelectSwitch_Click(object sender, System.EventArgs e)
		{
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;
			ListViewHelper.SelectSwitch(current);
		}
		/// <summary>
		/// Enabled states are worked out on each open, because focus, selection and clipboard
		/// contents change between openings.
		/// </summary>
		private void mnEdit_Popup(object sender, System.EventArgs e)
		{
			ListViewForm look = (ListViewForm)this.ActiveMdiChild;

			mnEditSelectAll.Enabled = ! (look == null );
			mnEditSelectSwitch.Enabled = mnEditSelectAll.Enabled;
			mnEditSelectDirAll.Enabled = mnEditSelectAll.Enabled;
			mnEditSelectFileAll.Enabled = mnEditSelectAll.Enabled;

			bool activeState;
			// With tree focus, the selection commands need a non-empty path that is an existing
			// directory; otherwise they need at least one selected list item.
			if( TreeView.InnerTreeView.Focused ){
				activeState = TreeView.SelectedItem.Path != string.Empty && LanlalorDirectory.ExistsDir(TreeView.SelectedItem.Path);
			}else{
				activeState = look != null && look.listView.SelectedItems.Count > 0;
			}
			mnEditCut.Enabled = activeState;
			mnEditCopy.Enabled = activeState;

			mnEditCopyAdd.Enabled = activeState;

			mnEditRecycle.Enabled = activeState;
			mnEditKill.Enabled = activeState;

			mnEditCopyDialog.Enabled = activeState;
			mnEditMoveDialog.Enabled = activeState;

			IDataObject data = Clipboard.GetDataObject();
			// Only a FileDrop on the clipboard counts as pasteable content.
			bool bClipboard = data != null && data.GetDataPresent(DataFormats.FileDrop);
			bool canActive;
			if( TreeView.InnerTreeView.Focused ){
				canActive = TreeView.SelectedItem.Path != string.Empty && bClipboard;
			}else{
				// Pasting into a list requires it to show a directory that exists on disk;
				// ContentsType is compared as a byte.
				canActive = look != null && bClipboard && (byte)look.listView.ContentsType == (byte)ListViewContentsTypeEnum.Directory
					&& LanlalorDirectory.ExistsDir(look.listView.SelectDirPath);
				// A list showing this one shell path also accepts a paste, even though it fails
				// the directory checks above.
				if( look != null && look.listView.SelectDirPath == "::{00021400-0000-0000-c000-000000000046}" && bClipboard){
					canActive = true;
				}
			}

			mnEditPaste.Enabled = canActive;
			mnEditMove.Enabled = canActive;
			mnEditCreateShortCut.Enabled = canActive;
			mnEditCopyFolderTree.Enabled = canActive;
		}
		#endregion

		#region Tool MenuItem

		private void mnToolNetworkConnect_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			LANLALOR.Utility.Win32.WNetConnectionDialog( Handle , Win32.RESOURCETYPE_DISK );
		}

		private void mnToolNetworkDisconnect_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			LANLALOR.Utility.Win32.WNetDisconnectDialog( Handle , Win32.RESOURCETYPE_DISK );
		}


		private void mnToolFolderOption_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			// Opens the system folder options through control, waits up to 1000 ms for it to
			// accept input, then brings its main window to the front.
			System.Diagnostics.Process proc =
				System.Diagnostics.Process.Start("control", "FOLDERS");
			proc.WaitForInputIdle(1000);
			Win32.AbsoluteSetForegroundWindow(proc.MainWindowHandle);
			
		}

		private void mnToolSetting_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			// The wait cursor covers building the settings form and stays until its modal dialog
			// closes.
			this.Cursor = Cursors.WaitCursor;
			SettingForm setting = new SettingForm();
			setting.ShowDialog(this);
			this.Invalidate();
			this.Cursor = Cursors.Default;
		}

		private void mnToolCreateFolder_Click(object sender, System.EventArgs e)
		{
			this.Invalidate();
			CreateFolderWithPathForm form = new CreateFolderWithPathForm();
			ListViewForm current = (ListViewForm)this.ActiveMdiChild;

			// The create-folder dialog is prefilled with the active list's target folder plus a
			// backslash only when that folder exists; otherwise it opens empty.
			string createFolder = current != null ? _controller.GetCreateFolderPath( current.listView.SelectDirPath ) : null;
			if( current != null && LanlalorDirectory.ExistsDir( createFolder )){
				form.FolderPath = createFolder + "\\";
			}
			form.ShowDialog();
			this.Invalidate();
		}

		private void mnToolFileRun_Click(object sender, System.EventArgs e)
		{
			Shell shell = new ShellClass();
			shell.FileRun();
		}

		private void mnToolToggleDesktop_Click(object sender, System.EventArgs e)
		{
			MainViewHelper.ToggleDesktop();
		}

		private void mnToolEraceRecycleBox_Click(object sender, System.EventArgs e)
		{
			MainViewHelper.EraceRecycleBox();
		}
		#endregion

		#region Help MenuItem

		private void mnHelp_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{

		}

		private void mnHelpTopic_Click(object sender, System.EventArgs e)
		{
			// Opens the help file through the shell; any failure to start it is ignored.
			try{
				this.Invalidate();
				System.Diagnostics.Process.Start(ViewConst.FILE_HELP);
			}catch(Exception){
			}
		}

		private void mnHelpWebAccess_Click(object sender, System.EventArgs e)
		{
			try{
				this.Invalidate();
				System.Diagnostics.Process.Start("http://www.filetool.example/");
			}catch(Exception){
			}
		}

		private void mnHelpVersion_Click(object sender, System.EventArgs e)
		{
			VersionForm frm = new VersionForm();
			frm.ShowDialog();
			this.Invalidate();
		}

		private void mnHelpVersionConfirm_Click(object sender, System.EventArgs e)
		{
			try{
				this.Invalidate();
				// The running product version is sent as a query value so the page can compare it.
				System.Diagnostics.Process.Start("http://www.filetool.example/VersionConfirm.aspx?appName=ValviDor&version="+Application.ProductVersion);
			}catch(Exception){
			}
		}
		#endregion

		/// <summary>
		/// ProcessCmdKey sees keys before the focused control does, so Ctrl+Tab reaches the tab
		/// switcher from anywhere; returning true stops further handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			//WM_KEYDOWNの処理

			KeyEventArgs keyEventArgs = new KeyEventArgs(keyData);
			if( keyEventArgs.KeyCode == Keys.Tab && keyEventArgs.Control){
				// Shift reverses the direction: Ctrl+Tab gives +1, Ctrl+Shift+Tab gives -1.
				int sign = keyEventArgs.Shift? -1: 1;
				MainViewHelper.ChangeSelectedTabRaiseMouseWheel(sign);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);

		}
		 /// <summary>
		 /// F7 and F8 pick the folder and property tabs; Escape while the window tab strip has
		 /// focus sends focus back to the active list.
		 /// </summary>
		 protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			if( e.KeyCode == Keys.F7){
				MainViewHelper.ChangeActiveTabFolder();
				return;
			}
			
			if( e.KeyCode == Keys.F8){
				MainViewHelper.ChangeActiveTabProperty();
				return;
			}
			
			if(e.KeyCode == Keys.Escape && tabCtrlWindows.Focused && this.ActiveMdiChild != null){
				((ListViewForm)this.ActiveMdiChild).listView.Focus();
			}
				
		}

		/// <summary>
		/// Lets other code route a key into this form's shortcut handling as if it had been pressed
		/// here.
		/// </summary>
		public void SendKeyDown(KeyEventArgs e)
		{
			this.OnKeyDown (e);
		}

		/// <summary>
		/// Minimizes to the tray: hides the form and its companion window, then shows a notify icon
		/// whose click or context menu restores it.
		/// </summary>
		public void IconicWindow()
		{
			this.WindowState = FormWindowState.Minimized;
			this.Hide();
			if (this._controller.CharaForm.Opacity > 0.0)
				this._controller.CharaForm.Hide();

			// Ownership is dropped while minimized so the owned companion form is not shown or
			// hidden along with this form.
			this.RemoveOwnedForm(this._controller.CharaForm);

			this._notifyIcon = new WCL.LanlalorNotifyIcon();
			this._notifyIcon.ParentControl = this;
			this._notifyIcon.ContextMenu = contextNotify;
			this._notifyIcon.Icon = base.Icon;
			this._notifyIcon.Text = Application.ProductName;
			this._notifyIcon.Visible = true;
			this._notifyIcon.Click += new EventHandler(this.NotifyIcon_Click);
		}

		public void RestoreIconicWindow()
		{
			// Requires IconicWindow to have run first, since it removes and clears the icon
			// created there.
			this._notifyIcon.Remove();
			this._notifyIcon = null;
			this.Show();
			Win32.ShowWindowAsync(base.Handle, 9);

			Win32.AbsoluteSetForegroundWindow(this.Handle);
			// Ownership is restored before the companion form is shown again, and only if it is
			// not fully transparent.
			this.AddOwnedForm(this._controller.CharaForm);
			
			if (this._controller.CharaForm.Opacity > 0.0)
				this._controller.CharaForm.Show();

			// Growing and shrinking the width by one pixel forces a resize, so the tab control
			// lays itself out again after the window is shown.
			this.tabCtrlWindows.Width += 1;
			this.tabCtrlWindows.Width -= 1;
			this.Activate();
		}

		private void mnNotifyShow_Click(object sender, EventArgs e)
		{
			this.RestoreIconicWindow();
		}

		private void mnNotifyClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void NotifyIcon_Click(object sender, EventArgs e)
		{
			this.RestoreIconicWindow();
		}

	}
}
