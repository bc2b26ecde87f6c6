/*
 * Handles the main window's status-bar, tab, toolbar and menu events, and filters its window
 * messages. Most handlers pass the work to helper singletons or to the active ListViewForm child.
 * Tab-menu handlers act on the tab found at _tabMouseDownPoint, or on the selected tab when none
 * is there, and each tab's Tag holds its ListViewForm. View-menu handlers flip a visibility flag
 * in _controller.Setting, then work out panel, splitter and dock states from that flag and its
 * paired flag. WndProc turns several messages into state rather than acting on them directly, such
 * as _requiredRefreshTree, _requiredTabResize and paths queued in _openFolderQuque. Many items
 * reuse another item's handler through PerformClick.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.ValviDor.ShellExt;
using LANLALOR.Utility;
using LANLALOR.WCL;
using File = System.IO.File;

namespace LANLALOR.ValviDor;

/// <summary>
///     ValviDor のメインウィンドウです
/// </summary>
public partial class MainForm : LanlalorFlatMenuForm
{
    #region メニューイベントハンドラ

    /// <summary>
    /// The case is the clicked panel's index in statusBar.Panels: 0 shows the download-abort menu,
    /// 2 opens the date/time control panel, 3 shows the memory-cleaning menu and 4 starts Task
    /// Manager. Any other index, including 1, does nothing. An exception, for example from
    /// Process.Start, is shown as a warning and not rethrown into the message loop.
    /// </summary>
    private void statusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
    {
        try
        {
            var index = statusBar.Panels.IndexOf(e.StatusBarPanel);

            switch (index)
            {
                case 0:
                    var context = WebDownloadManager.GetInstance().CreateAbortContextMenu();
                    // Control.MousePosition is in screen coordinates, but ContextMenu.Show places
                    // the menu relative to the given control, so the point is converted to this
                    // form's client coordinates first.
                    var xx = PointToClient(Control.MousePosition);
                    context.Show(this, xx);
                    break;
                case 2:
                    Process.Start("timedate.cpl");
                    break;
                case 3:
                    var context2 = MainViewHelper.CreateMemoryCleaningMenu();
                    var xy = PointToClient(Control.MousePosition);
                    context2.Show(this, xy);
                    break;
                case 4:
                    Process.Start("taskmgr.exe");
                    break;
            }
        }
        catch (Exception err)
        {
            MsgBoxManager.ShowWarning(Application.ProductName, err.Message);
        }
    }

    private void lblFilter_MouseDown(object sender, MouseEventArgs e)
    {
        // On a right button press the regex menu is attached to the label only for the Show call
        // and detached again afterward. The menu opens just below the label, at y equal to its
        // height, and not at the cursor.
        if (e.Button == MouseButtons.Right)
        {
            lblFilter.ContextMenu = contextFilterRegex;
            contextFilterRegex.Show(lblFilter, new Point(0, lblFilter.Height));
            lblFilter.ContextMenu = null;
        }
    }

    private void contextThumbSizeChange_Popup(object sender, EventArgs e)
    {
        // Checks each item whose Tag Size equals the current thumbnail size setting and unchecks
        // the rest. Every item must be a LanlalorImageMenuItem with a Size in its Tag, or the cast
        // or unboxing throws.
        foreach (LanlalorImageMenuItem item in contextThumbSizeChange.MenuItems)
        {
            item.Checked = (Size)item.Tag == _controller.Setting.ThumbnailSize;
        }
    }

    private void closeLabel_Click(object sender, EventArgs e)
    {
        // Here sender is the TabPage itself, and its Tag is the ListViewForm shown in that tab. A
        // null Tag makes the method do nothing.
        var sendTabPage = (TabPage)sender;
        var selectForm = (ListViewForm)sendTabPage.Tag;

        if (selectForm != null)
        {
            var baseTabPage = tabCtrlWindows.SelectedTab;
            // Records whether the closed tab was the selected one before anything changes, so the
            // earlier selection can be restored afterward.
            var activeSelect = sendTabPage == baseTabPage;

            // The tab page is removed and widths recalculated only while more than one MDI child
            // exists, so the last child's tab is never removed here.
            if (MdiChildren.Length > 1)
            {
                tabCtrlWindows.TabPages.Remove(sendTabPage);
                MainViewHelper.AdjustTabWidth();
            }
            selectForm.Close();

            // When a background tab was closed, the previously selected tab is selected again and
            // its form brought to the front and activated, so the user stays on the tab they were
            // viewing.
            if (!activeSelect)
            {
                tabCtrlWindows.SelectedTab = baseTabPage;
                var selectedForm = (ListViewForm)baseTabPage.Tag;
                selectedForm.BringToFront();
                selectedForm.ActivateForm();
            }
            Refresh();
        }
    }

    private void OnTabControlClose(object sender, EventArgs e)
    {
        // Maps the closed docking container back to its View menu item by the tab control's name.
        // PerformClick runs that item's toggle handler, so the setting flag and the panel layout
        // change together. Names that are not listed do nothing.
        var container = (TabContainer)sender;

        lock (container)
        {
            if (container.tabCtrl.Name == "tabLeftTop")
            {
                mnViewFolder.PerformClick();
            }
            else if (container.tabCtrl.Name == "tabLeftBottom")
            {
                mnViewProperty.PerformClick();
            }
            else if (container.tabCtrl.Name == "tabBottomLeft")
            {
                mnViewContentsPreview.PerformClick();
            }
            else if (container.tabCtrl.Name == "tabBottomRight")
            {
                mnViewClipboardPreview.PerformClick();
            }
        }
    }

    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            // If Finish(false) returns false the close is cancelled: the message never reaches
            // base.WndProc, so the window stays open.
            case 0x0010: // WM_CLOSE
                if (!Finish(false))
                {
                    break;
                }

                base.WndProc(ref m);

                break;

            // At session end, Finish(true) and Close run whatever Finish returns, and then the
            // default handling runs.
            case 0x0011: // WM_QUERYENDSESSION
                Finish(true);
                Close();
                base.WndProc(ref m);

                break;

            case 0x004A: // WM_COPYDATA
                // When _notifyIcon is set, the window is restored from its iconic state before the
                // sent string is read.
                if (_notifyIcon != null)
                {
                    RestoreIconicWindow();
                }

                var cds = (LANLALOR.Utility.Win32.COPYDATASTRUCT)m.GetLParam(typeof(LANLALOR.Utility.Win32.COPYDATASTRUCT));
                unsafe
                {
                    // cbData is a byte count but the data is read as UTF-16 chars, so it is
                    // halved: 20 bytes give 10 characters, and an odd last byte is dropped. An
                    // empty string is not queued.
                    var objectString = new string((char*)(nint)cds.lpData, 0, cds.cbData / 2);

                    if (objectString != string.Empty)
                    {
                        _openFolderQuque.Enqueue(objectString);
                    }
                }

                base.WndProc(ref m);

                break;
            case 0x0112: // WM_SYSCOMMAND
                // Each system command passes to base.WndProc after its branch runs. Commands other
                // than these three only get the default handling.
                if (m.WParam.ToInt32() == 0x0100)
                {
                    IconicWindow();
                }
                else if (m.WParam.ToInt32() == 0xF020) // SC_MINIMIZE
                {
                    // While minimized, the command bar's timer is stopped and the bar hidden.
                    // Focus goes back to this form.
                    if (_controller.Setting.VisibledCommandBar)
                    {
                        _controller.CommandForm.timer.Enabled = false;
                        _controller.CommandForm.Hide();
                    }
                    Focus();
                }
                else if (m.WParam.ToInt32() == 0xF120) // SC_RESTORE
                {
                    // On restore, the command bar is shown at opacity 0 with its timer re-enabled.
                    // A tab resize is flagged to run later.
                    if (_controller.Setting.VisibledCommandBar)
                    {
                        _controller.CommandForm.Opacity = 0;
                        _controller.CommandForm.Show();
                        _controller.CommandForm.timer.Enabled = true;
                    }

                    _requiredTabResize = true;
                }

                base.WndProc(ref m);

                break;


            //デバイス状態変化
            case 0x0219: // WM_DEVICECHANGE
                // The default handling runs first. Only device arrival and removal-complete events
                // flag a tree refresh; other device events are ignored.
                base.WndProc(ref m);

                if (m.WParam.ToInt32() == 0x8000 || // DBT_DEVICEARRIVAL
                    m.WParam.ToInt32() == 0x8004)   // DBT_DEVICEREMOVECOMPLETE
                {
                    _requiredRefreshTree = true;
                }
                break;

            case 0x0496: // シェル変更通知
                // Shell change notifications go to _shellNotifications only and are not passed to
                // base.WndProc.
                _shellNotifications.NotificationReceipt(m.WParam, m.LParam);
                break;
            default:
                base.WndProc(ref m);
                break;
        }
    }

    private void mnTabWindowsClose_Click(object sender, EventArgs e)
    {
        // The target is the tab at _tabMouseDownPoint, falling back to the selected tab. Closing
        // its form is the whole action.
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        var form = (ListViewForm)page.Tag;
        form.Close();
    }

    private void mnTabWindowsCloseAll_Click(object sender, EventArgs e)
    {
        ListViewCloser.CloseAll();
    }

    private void mnTabWindowsCloseAllButThis_Click(object sender, EventArgs e)
    {
        // Same target rule as the other tab-menu items; ListViewCloser closes every other tab.
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        ListViewCloser.CloseAllButThis(page);
    }

    private void mnTabWindowsRight_Click(object sender, EventArgs e)
    {
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        ListViewCloser.CloseRight(page);
    }

    private void mnTabWindowsLeft_Click(object sender, EventArgs e)
    {
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        ListViewCloser.CloseLeft(page);
    }

    private void mnTabWindowsNew_Click(object sender, EventArgs e)
    {
        mnFileNewWin.PerformClick();
    }

    private void mnTabWindowsFav_Click(object sender, EventArgs e)
    {
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        var selectForm = (ListViewForm)page.Tag;
        AddFavoriteCore(selectForm);
    }

    private void mnTabWindowsFavAllTab_Click(object sender, EventArgs e)
    {
        // Collects the physical path of each MDI child whose text maps to an existing directory
        // and skips the rest. Every MDI child must be a ListViewForm, or the cast throws.
        var array = new ArrayList();

        foreach (Form childForm in MdiChildren)
        {
            var selectForm = (ListViewForm)childForm;
            var dirPath = FileUtility.GetPhisicalPath(selectForm.Text);

            if (LanlalorDirectory.ExistsDir(dirPath))
            {
                array.Add(dirPath);
            }
        }

        // With no qualifying folder, the method returns without opening the favorites dialog.
        if (array.Count == 0)
        {
            return;
        }
        else
        {
            array.TrimToSize();
        }

        var favTreeView = PanelManager.GetInstance().FavTreePanel.FavoriteTreeView;
        // The new favorites go under the folder currently selected in the favorites tree.
        var node = favTreeView.GetSelectedFolder();

        var form = new FavoriteForm(node);
        form.SetFolderFavorite((string[])array.ToArray(typeof(string)));

        form.ShowDialog();
    }

    private void AddFavoriteCore(ListViewForm form)
    {
        // Only a directory listing whose path still exists can be added. Any other listing shows a
        // warning and nothing is added.
        if (form.listView.ContentsType != ListViewContentsTypeEnum.Directory ||
            !LanlalorDirectory.ExistsDir(form.listView.SelectDirPath))
        {
            MsgBoxManager.ShowWarning(Application.ProductName, "このウィンドウをお気に入りに追加することはできません。");
            return;
        }
        // The listing's current shell folder is passed as a one-element array.
        var item = new CShItem[] { form.listView.SelectFolder };

        ShellMenuHelper.AddFavorite(item);
    }

    private void mnTabWindowsNaviLock_Click(object sender, EventArgs e)
    {
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;
        // The target tab is selected first, so the lock applies to the tab that is shown.
        tabCtrlWindows.SelectedTab = page;
        MainViewHelper.NavigateLockedTabPage(page);
    }

    private void mnTabWindowsFolderLock_Click(object sender, EventArgs e)
    {
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;
        // Same as the navigation lock: select the target tab, then lock its folder.
        tabCtrlWindows.SelectedTab = page;
        MainViewHelper.FolderLockedTabPage(page);
    }

    private void mnTabWindowsSort_Click(object sender, EventArgs e)
    {
        MainViewHelper.SortTabPages();
    }

    private void contextTabWindows_Popup(object sender, EventArgs e)
    {
        // Before the tab menu shows, the two lock checkmarks are synced with the target tab's
        // form, and the tab list entries are rebuilt.
        var page = tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint) ?? tabCtrlWindows.SelectedTab;

        var selectForm = (ListViewForm)page.Tag;

        mnTabWindowsNaviLock.Checked = selectForm.NavigateLocked;
        mnTabWindowsFolderLock.Checked = selectForm.FolderLocked;

        MainViewHelper.AddTabListMenu();
    }

    private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        // The cases are indexes into toolBar.Buttons. Indexes without a case, such as 1, 5, 7, 11
        // and 13, do nothing, and adding or reordering buttons shifts every case.
        switch (toolBar.Buttons.IndexOf(e.Button))
        {
            case 0: //新しいウィンドウ
                mnFileNewWin.PerformClick();
                break;

            case 2: //戻る
                if (current != null)
                {
                    MainViewHelper.SetPrevHistory(current);
                }

                break;

            case 3: //進む
                if (current != null)
                {
                    MainViewHelper.SetNextHistory(current);
                }

                break;

            case 4: //親階層へ移動
                if (current != null)
                {
                    MainViewHelper.SetParentDirectory(current);
                }

                break;

            case 6: //表示切替え
                if (current != null)
                {
                    // Cycles the view: Thumbnail wraps to LargeIcon, and any other view moves to
                    // the next ListViewType value. The cycle therefore follows the enum's declared
                    // order, and column widths are reset only on the non-wrapping step.
                    if (current.ViewType == ListViewType.Thumbnail)
                    {
                        current.ViewType = ListViewType.LargeIcon;
                    }
                    else
                    {
                        current.ViewType = (ListViewType)(int)current.ViewType + 1;
                        current.SetDetailViewColumnWidth();
                    }
                }

                break;

            case 8: //新しいフォルダ
                if (current != null)
                {
                    current.CreateNewFolder();
                }

                break;

            case 9: //新しいフォルダ(連番)
                if (current != null)
                {
                    current.ShowNewFolderEx();
                }

                break;

            case 10: //一括リネーム
                if (current != null)
                {
                    current.ShowBatchRenameForm();
                }

                break;

            case 12: //サーチバー表示
                MainViewHelper.SetSearchLocation();
                break;

            case 14: //サムネイルサイズ変更
                ToolBarHelper.ChangeNextThumbnailSize();
                break;

            case 15: //オプション
                mnToolSetting.PerformClick();
                break;
        }
    }

    private void toolBar_ButtonDropDown(object sender, ToolBarButtonClickEventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        // Fills the back or forward drop-down with history entries. current is passed even when no
        // child is active.
        switch (toolBar.Buttons.IndexOf(e.Button))
        {
            case 2: //戻る
                MainViewHelper.CreatePrevHistories(current, contextPrevList);
                break;

            case 3: //進む
                MainViewHelper.CreateNextHistories(current, contextNextList);
                break;
        }
    }

    private void mnMoveSameWin_Click(object sender, EventArgs e)
    {
        btnAddressMove.PerformClick();
    }

    private void mnMoveNewWin_Click(object sender, EventArgs e)
    {
        mnFileNewWin.PerformClick();
    }

    private void mnMoveOpenExplorer_Click(object sender, EventArgs e)
    {
        var address = cbAddress.Text;
        // An empty address box opens nothing.
        if (address != string.Empty)
        {
            MainViewHelper.OpenExplorer(address);
        }
    }

    private void mnMoveOpenCmd_Click(object sender, EventArgs e)
    {
        var address = cbAddress.Text;
        if (address != string.Empty)
        {
            MainViewHelper.OpenCommandPrompt(address);
        }
    }

    private void mnFileCreateNew_Click(object sender, EventArgs e)
    {
    }

    private void mnFileNewWin_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;

        // With AllowRepeatTab, the new window opens at the path selected in the tree and uses the
        // default view type.
        if (setting.AllowRepeatTab)
        {
            AddListViewForm(setting.DefaultListViewType, TreeView.SelectedItem.Path);
            return;
        }

        // Otherwise a fresh form is created with the default view and sent to the fixed shell
        // namespace path.
        var newForm = AddListViewForm();
        newForm.ViewType = setting.DefaultListViewType;
        newForm.SetSelectPath("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
    }

    private void mnFileBatchRename_Click(object sender, EventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        if (current != null)
        {
            current.ShowBatchRenameForm();
        }
    }

    private void mnFileExit_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void mnFile_Popup(object sender, EventArgs e)
    {
    }

    private void mnFileCreateNew_Select(object sender, EventArgs e)
    {
        // With no active child, the New submenu is disabled and left unbuilt.
        var current = (ListViewForm)ActiveMdiChild;

        if (current == null)
        {
            mnFileCreateNew.Enabled = false;
            return;
        }

        //新規作成メニューが未作成なら作成する
        if (mnFileCreateNew.Tag == null || mnFileCreateNew.MenuItems.Count <= 3)
        {
            Cursor = Cursors.WaitCursor;

            if (mnFileCreateNew.Tag == null)
            {
                mnFileCreateNew.Tag = new object();

                var dirItem = new LanlalorImageMenuItem("フォルダ作成(&D)");
                // The images are cloned from the active form's items, so the submenu holds its own
                // Image objects.
                dirItem.Image = (Image)current.mnNewDir.Image.Clone();
                mnFileCreateNew.MenuItems.Add(dirItem);
                dirItem.Click += mnNewDir_Click;

                var dirExItem = new LanlalorImageMenuItem("連番フォルダ(&N)...");
                dirExItem.Image = (Image)current.mnNewDirEx.Image.Clone();
                mnFileCreateNew.MenuItems.Add(dirExItem);
                dirExItem.Click += mnNewDirEx_Click;

                Application.DoEvents();
                mnFileCreateNew.MenuItems.Add(new LanlalorImageMenuItem("-"));
            }

            ListViewHelper.CreateShellNewItem(current, mnFileCreateNew);
            Cursor = Cursors.Default;
        }

        // New-item creation and batch rename are enabled only when the active listing is a
        // directory.
        var isDirectory = current.listView.ContentsType == ListViewContentsTypeEnum.Directory;
        mnFileCreateNew.Enabled = isDirectory;
        mnFileBatchRename.Enabled = isDirectory;
    }

    private void mnFileCloseRecent_Select(object sender, EventArgs e)
    {
        // The recently closed tab menu is rebuilt on each selection, under a wait cursor.
        Cursor = Cursors.WaitCursor;
        MainViewHelper.BindRecentCloseTabMenu();
        Cursor = Cursors.Default;
    }

    private void mnNewDir_Click(object sender, EventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        if (current != null)
        {
            current.CreateNewFolder();
        }
    }

    private void mnNewDirEx_Click(object sender, EventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        if (current != null)
        {
            current.ShowNewFolderEx();
        }
    }

    private void mnFileRenameHistory_Click(object sender, EventArgs e)
    {
        var form = new RenameHistoryForm();
        form.ShowDialog();

        // After the modal dialog closes, the form and all its children are repainted.
        Invalidate(true);
    }

    private void mnFileAddFav_Click(object sender, EventArgs e)
    {
        var current = (ListViewForm)ActiveMdiChild;

        if (current != null)
        {
            AddFavoriteCore(current);
        }
    }

    private void mnWinCascade_Click(object sender, EventArgs e)
    {
        // Children are undocked first so LayoutMdi can place them. Each of these four arrange
        // items follows the same pattern.
        MainViewHelper.ChangeChildrenDockNone();
        LayoutMdi(MdiLayout.Cascade);
    }

    private void mnWinTileVertical_Click(object sender, EventArgs e)
    {
        MainViewHelper.ChangeChildrenDockNone();
        LayoutMdi(MdiLayout.TileVertical);
    }

    private void mnWinTileHorizontal_Click(object sender, EventArgs e)
    {
        MainViewHelper.ChangeChildrenDockNone();
        LayoutMdi(MdiLayout.TileHorizontal);
    }

    private void mnWinArrangeIcons_Click(object sender, EventArgs e)
    {
        MainViewHelper.ChangeChildrenDockNone();
        LayoutMdi(MdiLayout.ArrangeIcons);
    }

    private void mnWinAllClose_Click(object sender, EventArgs e)
    {
        // Reuses the tab menu's close-all handler.
        mnTabWindowsCloseAll.PerformClick();
    }

    private void mnWindowDivideV_Click(object sender, EventArgs e)
    {
        // The vertical item sets UpDown, and the item below sets LeftRight, on the shared
        // WindowDivider.
        WindowDivider.GetInstance().DivideState = WindowDivideStateEnum.UpDown;
    }

    private void mnWindowDivH_Click(object sender, EventArgs e)
    {
        WindowDivider.GetInstance().DivideState = WindowDivideStateEnum.LeftRight;
    }

    private void ChangeAcitiveListViewType(ListViewType viewType)
    {
        // With an active child, its view and detail column widths change. With none, a new child
        // opens at the fixed shell namespace path in the requested view.
        var selectForm = (ListViewForm)ActiveMdiChild;

        if (selectForm != null)
        {
            selectForm.ViewType = viewType;
            selectForm.SetDetailViewColumnWidth();
        }
        else
        {
            AddListViewForm(viewType, "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
        }
    }

    private void mnViewIcon_Click(object sender, EventArgs e)
    {
        ChangeAcitiveListViewType(ListViewType.LargeIcon);
    }

    private void mnViewList_Click(object sender, EventArgs e)
    {
        ChangeAcitiveListViewType(ListViewType.List);
    }

    private void mnViewDetails_Click(object sender, EventArgs e)
    {
        ChangeAcitiveListViewType(ListViewType.Details);
    }

    private void mnViewThumnail_Click(object sender, EventArgs e)
    {
        ChangeAcitiveListViewType(ListViewType.Thumbnail);
    }

    private void mnViewRefresh_Click(object sender, EventArgs e)
    {
        RefreshTree(false);
    }

    public void RefreshTree(bool myComputerRefresh)
    {
        // Re-entrancy guard: a call made while a refresh runs returns at once, and
        // _requiredAddNode stays set during the refresh.
        if (_isTreeViewRefresh)
        {
            return;
        }
        _isTreeViewRefresh = true;
        _requiredAddNode = true;

        // With myComputerRefresh the tree is refreshed twice, with a 200 ms wait before the first
        // refresh and a 400 ms wait after it; otherwise it is refreshed once.
        if (myComputerRefresh)
        {
            DateTimeUtility.WaitTime(200);
            TreeView.RefreshTree(null);
            DateTimeUtility.WaitTime(400);
        }

        TreeView.RefreshTree(null);
        // Cached address entries are cleared and the folder observer is set up again after the
        // tree rebuild.
        cbAddress.Items.Clear();
        FolderObserver.GetInstance().Initialize();

        var selectForm = (ListViewForm)ActiveMdiChild;

        if (selectForm != null)
        {
            // For a path starting with two backslashes, the guard is cleared before navigating to
            // the listing's folder again. Other paths are only redrawn with RefreshView.
            if (selectForm.listView.SelectDirPath.StartsWith("\\\\"))
            {
                _isTreeViewRefresh = false;
                selectForm.SetSelectPath(selectForm.listView.SelectFolder);
            }
            else
            {
                selectForm.RefreshView();
            }

            selectForm.listView.Focus();
        }

        // Both flags are reset at the end, so a later refresh can run.
        _requiredAddNode = false;
        _isTreeViewRefresh = false;
    }

    private void mnViewMoveParent_Click(object sender, EventArgs e)
    {
        var selectForm = (ListViewForm)ActiveMdiChild;

        if (selectForm != null)
        {
            MainViewHelper.SetParentDirectory(selectForm);
        }
    }

    private void mnViewToolBar_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        // Each of these three bar toggles flips the stored setting first, then applies it, so the
        // setting stays the source of the visible state.
        setting.VisibledToolBar = !setting.VisibledToolBar;
        toolBar.Visible = setting.VisibledToolBar;
    }

    private void mnViewAddressBar_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledAddressBar = !setting.VisibledAddressBar;
        pnAddress.Visible = setting.VisibledAddressBar;
    }

    private void mnViewStatusBar_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledStatusBar = !setting.VisibledStatusBar;
        statusBar.Visible = setting.VisibledStatusBar;
    }

    private void mnViewContentsPreview_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledContentsPreview = !setting.VisibledContentsPreview;
        pnBottomLeft.Visible = setting.VisibledContentsPreview;

        // The preview splitter shows only when both previews are on. The bottom panel and the
        // right splitter show when either one is on.
        spPreview.Visible = setting.VisibledContentsPreview & setting.VisibledClipboardPreview;
        pnBottom.Visible = setting.VisibledContentsPreview || setting.VisibledClipboardPreview;
        spRight.Visible = pnBottom.Visible;

        if (spPreview.Visible)
        {
            //パネルが消えてしまっていたら戻す
            if (pnBottomLeft.Width <= 0)
            {
                // A contents preview collapsed to zero width is reset to half the bottom panel: a
                // 600-pixel bottom panel gives 300.
                pnBottomLeft.Width = pnBottom.Width / 2;
            }
        }

        //左ドックにする
        if (spPreview.Visible)
        {
            pnBottomLeft.Dock = DockStyle.Left;
        }
    }

    private void mnViewClipboardPreview_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledClipboardPreview = !setting.VisibledClipboardPreview;
        pnBottomRight.Visible = setting.VisibledClipboardPreview;
        spPreview.Visible = setting.VisibledContentsPreview & setting.VisibledClipboardPreview;
        pnBottom.Visible = setting.VisibledContentsPreview || setting.VisibledClipboardPreview;
        spRight.Visible = pnBottom.Visible;

        //ドックを LEFT か FILL にする
        if (setting.VisibledClipboardPreview && setting.VisibledContentsPreview)
        {
            pnBottomLeft.Dock = DockStyle.Left;
        }
        else if (!setting.VisibledClipboardPreview)
        {
            pnBottomLeft.Dock = DockStyle.Fill;
        }

        if (spPreview.Visible)
        {
            //パネルが消えてしまっていたら戻す
            if (pnBottomLeft.Width <= 0)
            {
                pnBottomLeft.Width = pnBottom.Width / 2;
            }
        }
    }

    private void mnViewFolder_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledFolder = !setting.VisibledFolder;

        // With the folder pane hidden and the property pane shown, the property pane fills the
        // left column. Otherwise the folder pane fills the column and the property pane docks at
        // the bottom.
        if (!setting.VisibledFolder && setting.VisibledProperty)
        {
            pnLeftTop.Dock = DockStyle.Top;
            pnLeftBottom.Dock = DockStyle.Fill;
        }
        else
        {
            pnLeftBottom.Dock = DockStyle.Bottom;
            pnLeftTop.Dock = DockStyle.Fill;
        }

        pnLeftTop.Visible = setting.VisibledFolder;
        spLeft.Visible = setting.VisibledFolder && setting.VisibledProperty;

        if (spLeft.Visible)
        {
            // If either pane has collapsed to zero height, the property pane is reset to half the
            // left column: 500 pixels give 250.
            if (pnLeftBottom.Height <= 0 || pnLeftTop.Height <= 0)
            {
                pnLeftBottom.Height = pnLeft.Height / 2;
            }
        }
        // The whole left column is hidden once both panes are off.
        VisibleLeftPanel();
    }

    private void mnViewProperty_Click(object sender, EventArgs e)
    {
        var setting = _controller.Setting;
        setting.VisibledProperty = !setting.VisibledProperty;
        pnLeftBottom.Visible = setting.VisibledProperty;

        // Same rule as the folder toggle: the splitter shows only when both panes are on, and
        // collapsed heights are restored to half.
        spLeft.Visible = setting.VisibledFolder && setting.VisibledProperty;

        if (spLeft.Visible)
        {
            if (pnLeftBottom.Height <= 0 || pnLeftTop.Height <= 0)
            {
                pnLeftBottom.Height = pnLeft.Height / 2;
            }
        }
        VisibleLeftPanel();
    }

    private void mnViewSearchBar_Click(object sender, EventArgs e)
    {
        _controller.Setting.VisibledSearchBar = !_controller.Setting.VisibledSearchBar;

        // pnTabs stays hidden while its height and the search bar change, and is shown again at
        // the end. It is 46 pixels tall with the search bar and 26 without.
        pnTabs.Visible = false;

        if (_controller.Setting.VisibledSearchBar)
        {
            pnTabs.Height = 46;
        }
        else
        {
            pnTabs.Height = 26;
        }
        searchBar.Visible = _controller.Setting.VisibledSearchBar;

        //少し動かさないと適正に再描画されない
        tabCtrlWindows.Width += 1;
        tabCtrlWindows.Width -= 1;

        pnTabs.Visible = true;
    }

    private void mnViewCommandBar_Click(object sender, EventArgs e)
    {
        _controller.Setting.VisibledCommandBar = !_controller.Setting.VisibledCommandBar;

        // After the command bar is shown, focus goes back to the active listing so keyboard input
        // reaches the list.
        if (_controller.Setting.VisibledCommandBar)
        {
            _controller.CommandForm.Show();
            var selectForm = (ListViewForm)ActiveMdiChild;
            if (selectForm != null)
            {
                selectForm.listView.Focus();
            }
        }
        else
        {
            _controller.CommandForm.Hide();
        }
    }

    private void VisibleLeftPanel()
    {
        var setting = _controller.Setting;
        // The left column and its splitter are visible when either the folder pane or the property
        // pane is enabled.
        var visible = setting.VisibledFolder || setting.VisibledProperty;

        pnLeft.Visible = visible;
        splitV.Visible = visible;
    }

    #endregion
}
