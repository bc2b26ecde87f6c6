/*
 * Moves settings between the form's controls and the shared Setting object, the custom command
 * service, the gesture service and the Susie plug-in manager, all reached through _controller or
 * singletons. SettingForm_Load fills the controls through the four Load methods. OK and Apply both
 * run BindSetting, then SaveCustomContext, then SaveGestures; OK then closes and Apply recolors
 * the form, and any exception is shown in an error box. The other handlers edit three lists in
 * place: the user-defined commands (ten at most when adding, with _editIndex at -1 for add mode or
 * the row being overwritten), the gesture definitions (kept in _gesDict between load and save) and
 * the loaded plug-ins.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.FileMasterService;
using LANLALOR.UnmanageUtil;
using LANLALOR.ValviDor.ShellExt;

namespace LANLALOR.ValviDor
{
    /// <summary>
    /// 設定フォーム
    /// </summary>
    public partial class SettingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 設定を反映
        /// </summary>
        private void LoadSetting()
        {
            //  設定クラス
            Setting sett = _controller.Setting;
            // The command manager supplies the lists of selectable mouse actions bound to the
            // action combos below.
            CommandManager cmdMgr = CommandManager.GetInstance();

            //  ショートカット
            this.chkShortcutDesktop.Checked = IsCreatedDesktop;
            this.chkShortcutQuicklaunch.Checked = IsCreatedQuickLaunch;
            //  コンテキスト
            this.chkContextMenuOpen.Checked = IsCreateShellOpen;
            this.chkAssociateFolder.Checked = AssociatedFolder;

            //  画像ビューワ
            this.chkEnabledImageViewer.Checked = sett.EnabledImageViewer;
            this.chkEnabledImageViewerSingleton.Checked = sett.EnabledImageViewerSingleton;
            this.chkAllowParentItem.Checked = sett.AllowParentItem;
            //  その他
            this.chkOnCloseTaskTray.Checked = sett.OnCloseTaskTray;
            // The combo's item order must follow the enum's values, because BindSetting casts
            // SelectedIndex straight back to ListViewType; the same holds for the other
            // enum-indexed combos here.
            cbDefaultView.SelectedIndex = (int)sett.DefaultListViewType;
            this.chkEnabledLastOpenAddress.Checked = sett.EnabledLastOpenAddess;
            this.chkNoFolderThumbnail.Checked = sett.NoCreateFolderThumbnail;
            this.chkFileTaskTabActive.Checked = sett.EnabledFileTaskTabActive;
            this.tbCharaOpacity.Value = sett.CharaOpacity;
            this.chkConfirmSameDriveMove.Checked = sett.ConfirmSameDriveMove;
            this.chkConfirmOverwrite.Checked = FileTask.IsOverWriteConfirm;
            this.chkShellXpSorting.Checked = sett.EnabledShellXpSorting;
            this.chkAllowRepeatTab.Checked = sett.AllowRepeatTab;
            this.chkActiveNewTab.Checked = sett.ActiveNewTab;
            this.chkActiveNaviLockTab.Checked = sett.ActiveNaviLockTab;
            this.chkActiveFolderLockTab.Checked = sett.ActiveFolderLockTab;
            this.cbTabAddStyle.SelectedIndex = (int)sett.TabAddStyle;
            this.cbTabAddType.SelectedIndex = (int)sett.TabAddType;
            // Index 0 means top and 1 means the other alignment; BindSetting stores SelectedIndex
            // == 0 as IsTabAlignmentTop.
            this.cbTabAlignment.SelectedIndex = sett.IsTabAlignmentTop ? 0 : 1;

            //ツリービュー
            this.cbTvForeColor.SelectedColor = sett.TreeViewForeColor;
            this.cbTvBackColor.SelectedColor = sett.TreeViewBackColor;

            //リストビュー色、フォント
            this.txtLvBgImage.Text = sett.ListViewBgImagePath;
            this.cbLvBackColor.SelectedColor = sett.ListViewBackColor;
            this.cbLvNormalForeColor.SelectedColor = sett.ListViewNormalForeColor;
            this.cbLvCompressForeColor.SelectedColor = sett.ListViewCompressForeColor;
            this.cbLvEncryptForeColor.SelectedColor = sett.ListViewEncryptForeColor;

            //上下余白色
            this.cbHoleForeColor.SelectedColor = sett.HoleForeColor;
            this.cbHoleBackColor.SelectedColor = sett.HoleBackColor;

            //ツリービュー、リストビュー、タブマウスアクション
            ArrayList treeViewWheelList = (ArrayList)cmdMgr.GetCommands(CommandCategoryType.TreeViewMouseAction);
            // Each combo gets its own shallow copy of the list, because combos on one form bound
            // to the same list instance share a CurrencyManager, and choosing an item in one would
            // move the others with it.
            this.cbTreeViewWheelClickAction.DataSource = treeViewWheelList.Clone();
            // Selects the entry whose value equals the stored action string; BindSetting reads
            // SelectedValue back as a string.
            this.cbTreeViewWheelClickAction.SelectedValue = sett.TreeViewMiddleClickAction;
            ArrayList listViewWheelList = (ArrayList)cmdMgr.GetCommands(CommandCategoryType.ListViewMouseAction);
            this.cbListViewWheelClickAction.DataSource = listViewWheelList.Clone();
            this.cbListViewWheelClickAction.SelectedValue = sett.ListViewMiddleClickAction;
            this.cbListViewDblClickAction.DataSource = listViewWheelList.Clone();
            this.cbListViewDblClickAction.SelectedValue = sett.ListViewDblClickAction;
            ArrayList tabWheelList = (ArrayList)cmdMgr.GetCommands(CommandCategoryType.MainTabMouseAction);
            this.cbTabWheelClickAction.DataSource = tabWheelList.Clone();
            this.cbTabWheelClickAction.SelectedValue = sett.TabMiddleClickAction;
            this.cbTabRightClickAction.DataSource = tabWheelList.Clone();
            this.cbTabRightClickAction.SelectedValue = sett.TabRightClickAction;
            this.cbTabDblClickAction.DataSource = tabWheelList.Clone();
            this.cbTabDblClickAction.SelectedValue = sett.TabDblClickAction;

            // A stored size missing from ViewConst.THUMBNAIL_SIZE gives IndexOf -1, so the first
            // size is shown, and saving then writes THUMBNAIL_SIZE[0] in its place.
            int thumbnailSizeIdx = Array.IndexOf(ViewConst.THUMBNAIL_SIZE, sett.ThumbnailSize);
            this.cbThumbnailSize.SelectedIndex = thumbnailSizeIdx >= 0 ? thumbnailSizeIdx : 0;
            this.txtEditorPath.Text = sett.EditorPath;
            this.chkEnabledGesture.Checked = sett.EnabledGesture;
            this.cbFileOpeOverwrite.SelectedIndex = (int)sett.DefaultOverWriteType;
            this.chkRenameUseProperty.Checked = sett.RenameUseProperty;
            // XButton1 maps to index 0 and any other button to index 1; BindSetting turns index 0
            // back into XButton1 and everything else into XButton2.
            this.cbWheelGestureLeft.SelectedIndex = sett.WheelGesTabChangeButtonType == MouseButtons.XButton1 ? 0 : 1;

            // The index is the SusieRecognizeType value; cbSusiePluginDir_SelectedIndexChanged
            // uses it to show the folder text box only for Custom.
            this.cbSusiePluginDir.SelectedIndex = (int)sett.SusieRecognizeType;
            this.txtSusiePluginDir.Text = sett.SusiePluginDir;
            this.chkUseSusieContentsPreview.Checked = sett.SusiePluginUseContentsPreview;
            this.chkUseSusieThumbnail.Checked = sett.SusiePluginUseThumbnail;
        }

        /// <summary>
        /// ユーザー定義コマンドの読み込み
        /// </summary>
        private void LoadCustomContext()
        {
            // A null result leaves the command list empty.
            CustomContext[] customs = _controller.CustomContextSvc.GetCustomContexts();
            if (customs == null)
            {
                return;
            }

            ListViewItem item;
            foreach (CustomContext cust in customs)
            {
                // Column 0 holds the name and sub-item 1 the command; SaveCustomContext and
                // btnContextEdit_Click read them from those positions.
                item = new ListViewItem(cust.Name);
                item.SubItems.Add(cust.Command);

                lvContext.Items.Add(item);
            }
        }

        /// <summary>
        /// ジェスチャー定義の読み込み
        /// </summary>
        private void LoadGestures()
        {
            //  ジェスチャー定義
            this._gesDict = _controller.GestureSvc.GetGestures();
            // _gesDict maps gesture text to a command and is kept for SaveGestures, which refills
            // it from the list.
            ListViewItem item;
            GestureCommandType commType;
            foreach (string key in this._gesDict.Keys)
            {
                item = new ListViewItem(key);
                commType = (GestureCommandType)this._gesDict[key];
                item.SubItems.Add(GestureService.GetDisplayName(commType));
                // The third column holds the enum name, and SaveGestures parses that column, not
                // the display name, to rebuild the command.
                item.SubItems.Add(commType.ToString());

                lvGesture.Items.Add(item);
            }

            GestureCommand command;

            {   //  ジェスチャーコマンド
                // Offers every GestureCommandType value as a choice, in enum declaration order.
                GestureCommandType[] commandTypes = (GestureCommandType[])Enum.GetValues(typeof(GestureCommandType));
                ArrayList list = new ArrayList();

                foreach (GestureCommandType type in commandTypes)
                {
                    command = new GestureCommand();
                    command.CommandType = type;
                    command.DisplayName = GestureService.GetDisplayName(type);
                    list.Add(command);
                }

                // DisplayMember and ValueMember are set before DataSource, so the binding shows
                // DisplayName and SelectedValue yields the GestureCommandType that
                // btnGestureRegist_Click writes into the third column.
                this.cbGestureCommand.DisplayMember = "DisplayName";
                this.cbGestureCommand.ValueMember = "CommandType";
                this.cbGestureCommand.DataSource = list;
            }
        }

        /// <summary>
        /// 読み込んだプラグインの一覧を再読み込み
        /// </summary>
        private void LoadSusiePlugins()
        {
            // Rows are appended, not replaced, so a reload must clear lvSusiePlugin first, as
            // btnReloadSusiePlugin_Click does.
            SusiePluginManager manager = SusiePluginManager.GetInstance();

            foreach (SusiePluginOperator plugin in manager.PluginList)
            {
                string[] values = { plugin.PluginName, plugin.AboutInfo };
                ListViewItem item = new ListViewItem(values);
                this.lvSusiePlugin.Items.Add(item);
            }
        }

        /// <summary>
        /// 設定を保存
        /// </summary>
        private void BindSetting()
        {
            //  設定クラス
            Setting sett = _controller.Setting;
            // The main form is needed to push sorting, colors and background images to the views
            // that are already open.
            MainForm mainForm = _controller.MainForm;

            // Stack-frame logging is off while saving and is turned back on only by the last line
            // of this method.
            LanlalorLogger.GetInstance().WriteStackFrame = false;

            //ショートカット
            FileWrite("設定保存開始");
            // FileWrite has an empty body, so these progress messages produce no output.
            FileWrite("ショートカット更新");
            // The shortcut and shell properties are assigned straight from the check boxes;
            // whatever they do on assignment happens during this save.
            this.IsCreatedDesktop = this.chkShortcutDesktop.Checked;
            this.IsCreatedQuickLaunch = this.chkShortcutQuicklaunch.Checked;
            //コンテキスト
            this.IsCreateShellOpen = this.chkContextMenuOpen.Checked;
            this.AssociatedFolder = this.chkAssociateFolder.Checked;


            FileWrite("その他の設定変更");
            //  その他
            sett.DefaultListViewType = (ListViewType)this.cbDefaultView.SelectedIndex;
            sett.EnabledLastOpenAddess = this.chkEnabledLastOpenAddress.Checked;
            sett.EnabledImageViewer = this.chkEnabledImageViewer.Checked;
            sett.EnabledImageViewerSingleton = this.chkEnabledImageViewerSingleton.Checked;
            sett.OnCloseTaskTray = this.chkOnCloseTaskTray.Checked;
            sett.NoCreateFolderThumbnail = this.chkNoFolderThumbnail.Checked;
            sett.EnabledFileTaskTabActive = this.chkFileTaskTabActive.Checked;
            sett.EnabledGesture = this.chkEnabledGesture.Checked;
            sett.EditorPath = this.txtEditorPath.Text;
            // The selected index is looked up in the same size table LoadSetting searched, so the
            // stored value is always one of its entries.
            sett.ThumbnailSize = ViewConst.THUMBNAIL_SIZE[this.cbThumbnailSize.SelectedIndex];
            sett.DefaultOverWriteType = (OverWriteTypeEnum)this.cbFileOpeOverwrite.SelectedIndex;
            sett.CharaOpacity = this.tbCharaOpacity.Value;
            sett.ConfirmSameDriveMove = this.chkConfirmSameDriveMove.Checked;
            sett.ConfirmOverwrite = this.chkConfirmOverwrite.Checked;
            sett.EnabledShellXpSorting = this.chkShellXpSorting.Checked;
            // The sorting flag is also given to the static list comparer and to the tree view, so
            // views that are already open pick it up without restarting.
            ListViewItemComparer.EnabledShellXpCompare = sett.EnabledShellXpSorting;
            mainForm.TreeView.EnabledXpShellSort = sett.EnabledShellXpSorting;
            sett.AllowRepeatTab = this.chkAllowRepeatTab.Checked;
            sett.ActiveNewTab = this.chkActiveNewTab.Checked;
            sett.ActiveNaviLockTab = this.chkActiveNaviLockTab.Checked;
            sett.ActiveFolderLockTab = this.chkActiveFolderLockTab.Checked;
            sett.TabAddStyle = (TabAddStyleEnum)this.cbTabAddStyle.SelectedIndex;
            sett.TabAddType = (TabAddType)this.cbTabAddType.SelectedIndex;
            sett.IsTabAlignmentTop = this.cbTabAlignment.SelectedIndex == 0;
            sett.TreeViewMiddleClickAction = (string)this.cbTreeViewWheelClickAction.SelectedValue;
            sett.ListViewMiddleClickAction = (string)this.cbListViewWheelClickAction.SelectedValue;
            sett.ListViewDblClickAction = (string)this.cbListViewDblClickAction.SelectedValue;
            sett.TabMiddleClickAction = (string)this.cbTabWheelClickAction.SelectedValue;
            sett.TabRightClickAction = (string)this.cbTabRightClickAction.SelectedValue;
            sett.TabDblClickAction = (string)this.cbTabDblClickAction.SelectedValue;
            sett.WheelGesTabChangeButtonType =
                (this.cbWheelGestureLeft.SelectedIndex == 0) ? MouseButtons.XButton1 : MouseButtons.XButton2;

            // Opacity is applied to the character form immediately, not only stored.
            _controller.CharaForm.SetOpacity(sett.CharaOpacity);
            //  SusiePluginの設定
            sett.SusieRecognizeType = (SusieRecognizeType)this.cbSusiePluginDir.SelectedIndex;
            sett.SusiePluginDir = this.txtSusiePluginDir.Text;
            sett.SusiePluginUseContentsPreview = this.chkUseSusieContentsPreview.Checked;
            sett.SusiePluginUseThumbnail = this.chkUseSusieThumbnail.Checked;

            //  タブ幅調整
            MainViewHelper.AdjustTabWidth();

            //  リストビュー色、フォント
            sett.ListViewBackColor = this.cbLvBackColor.SelectedColor;
            sett.ListViewNormalForeColor = this.cbLvNormalForeColor.SelectedColor;
            sett.ListViewCompressForeColor = this.cbLvCompressForeColor.SelectedColor;
            sett.ListViewEncryptForeColor = this.cbLvEncryptForeColor.SelectedColor;

            // 上下余白色
            sett.HoleForeColor = this.cbHoleForeColor.SelectedColor;
            sett.HoleBackColor = this.cbHoleBackColor.SelectedColor;
            // The old background path is kept before it is overwritten so the loop can tell
            // whether the image changed.
            string currentPath = sett.ListViewBgImagePath;

            sett.ListViewBgImagePath = this.txtLvBgImage.Text;
            sett.AllowParentItem = this.chkAllowParentItem.Checked;

            sett.RenameUseProperty = this.chkRenameUseProperty.Checked;

            FileWrite("リストビュー設定開始");
            int count = 1;
            // Every MDI child is cast to ListViewForm; any other kind of child would throw, and
            // the exception would reach the OK or Apply handler's error box.
            foreach (Form subForm in mainForm.MdiChildren)
            {
                ListViewForm listForm = (ListViewForm)subForm;
                FileWrite(count + "個目のリストビューの設定開始");
                // The image is reapplied only when the path changed, and then only if the new path
                // is empty, which clears it, or names an existing file. For example, switching to
                // a missing file saves the path but leaves each view showing its old image.
                if (sett.ListViewBgImagePath != currentPath)
                {
                    if (sett.ListViewBgImagePath == string.Empty ||
                        LanlalorDirectory.ExistsFile(sett.ListViewBgImagePath))
                    {
                        FileWrite("背景画像更新");
                        listForm.listView.SetBackgroundImage(sett.ListViewBgImagePath);
                    }
                }

                FileWrite("リストビュー色変更");

                    //  ListViewFormはHinaListViewと違ってPaintしないのでここで色を変更しなければ
                    //  反映されない
                    listForm.BackColor = sett.ListViewBackColor;
                    listForm.listView.BackColor = sett.ListViewBackColor;

                // The parent-folder option is pushed to every open list view, not only stored.
                listForm.listView.AllowParentFolderSelection = sett.AllowParentItem;

                FileWrite("リストビュー更新");
                // Each view is refreshed so the new colors, sorting and option take effect.
                listForm.RefreshView();
                count++;
            }
            FileWrite("リストビュー設定完了");

            //その他の色
            FileWrite("その他の色の変更");
            // Margin colors go to the main form; tree view colors are stored and applied after the
            // list views are done.
            MainViewHelper.ChangeMainFormColor(sett.HoleForeColor, sett.HoleBackColor);
            //ツリービューforeColor
            sett.TreeViewForeColor = cbTvForeColor.SelectedColor;
            mainForm.TreeView.InnerTreeView.ForeColor = cbTvForeColor.SelectedColor;
            //ツリービューbackColor
            sett.TreeViewBackColor = cbTvBackColor.SelectedColor;
            mainForm.TreeView.InnerTreeView.BackColor = cbTvBackColor.SelectedColor;
            //TreeViewPanelにも適用するのがはたして仕様的に正しいのか危惧
            PanelManager.GetInstance().TreeViewPanel.SetColor(sett.TreeViewForeColor, sett.TreeViewBackColor);

            // Tab position is applied last from the stored alignment flag.
            MainViewHelper.ChangeTabPosition(sett.IsTabAlignmentTop);

            FileWrite("設定保存完了");
            LanlalorLogger.GetInstance().WriteStackFrame = true;
        }

        /// <summary>
        /// 設定保存の経過出力（何もしない）
        /// </summary>
        private void FileWrite(string text)
        {
        }

        /// <summary>
        /// ユーザー定義コマンドを保存
        /// </summary>
        private void SaveCustomContext()
        {
            // The array is sized to the row count and filled in row order, so reordering with the
            // up and down buttons is what gets saved; an empty list passes an empty array.
            CustomContext[] customs = new CustomContext[this.lvContext.Items.Count];

            int idx = 0;
            CustomContext cust;
            foreach (ListViewItem lvItem in this.lvContext.Items)
            {
                cust = new CustomContext();
                cust.Name = lvItem.Text;
                // Sub-item 1 is the command column written by LoadCustomContext and
                // btnContextRegist_Click.
                cust.Command = lvItem.SubItems[1].Text;
                customs[idx] = cust;

                idx++;
            }

            this._controller.CustomContextSvc.SetCustomContexts(customs);
        }

        /// <summary>
        /// ジェスチャー定義を保存
        /// </summary>
        private void SaveGestures()
        {
            // With no rows the method returns before clearing _gesDict or calling the service, so
            // the gesture definitions stay as they were loaded.
            if (lvGesture.Items.Count == 0)
            {
                return;
            }

            this._gesDict.Clear();

            foreach (ListViewItem item in lvGesture.Items)
            {
                // The indexer replaces any earlier entry with the same text; rows are kept unique
                // by ValidateRegistGesture.
                this._gesDict[item.Text] = Enum.Parse(typeof(GestureCommandType), item.SubItems[2].Text);
            }

            this._controller.GestureSvc.SetGestures(this._gesDict);
        }

        /// <summary>
        /// ジェスチャー登録時の整合性チェック、既存リストのインデックスを返す
        /// </summary>
        private int ValidateRegistGesture()
        {
            //  ジェスチャーが未記入ならメッセージボックス
            string gesStr = txtGesture.Text;

            // Empty input moves focus to the text box and throws; btnGestureRegist_Click catches
            // the exception and shows its message as a warning.
            if (gesStr == string.Empty)
            {
                txtGesture.Focus();
                throw new ApplicationException("ジェスチャーが入力されていません。");
            }

            // Stays null unless a row's text matches exactly, and the first match wins.
            int? existsIndex = null;
            //  すでに同じジェスチャーが登録されている場合
            foreach (ListViewItem item in lvGesture.Items)
            {
                if (gesStr == item.Text)
                {
                    existsIndex = item.Index;
                    break;
                }
            }

            //OK
            if (existsIndex == null)
            {
                // -1 tells the caller to add a new row; any other value is the index of the row to
                // overwrite.
                return -1;
            }

            return existsIndex.Value;
        }

        /// <summary>
        /// ショートカット作成
        /// </summary>
        /// <param name="path">作成先</param>
        private void CreateShortCut(string path)
        {
            // The link points at this executable with its startup folder as working directory, is
            // saved to the given path and is disposed by the using block.
            using (ShellLink link = new ShellLink())
            {
                link.TargetPath = Application.ExecutablePath;
                link.WorkingDirectory = Application.StartupPath;
                link.Save(path);
            }
        }


        /// <summary>
        /// OKボタンクリック時
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, so it also comes back after an error.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The steps run in this order, and an exception skips the remaining steps and
                // Close, so the form stays open showing the error.
                this.BindSetting();
                this.SaveCustomContext();
                this.SaveGestures();
                this.Close();
            }
            catch (Exception ex)
            {
                MsgBoxManager.ShowError(Application.ProductName, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written back; the only change already in effect is a plug-in reload,
            // which btnReloadSusiePlugin_Click applies to the manager directly.
            this.Close();
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Same steps as OK, except the form stays open and its own colors are refreshed
            // afterwards.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.BindSetting();
                this.SaveCustomContext();
                this.SaveGestures();
                // Runs only if all three save steps succeeded.
                MainViewHelper.ChangeControlsColor(this);
            }
            catch (Exception ex)
            {
                MsgBoxManager.ShowError(Application.ProductName, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 設定フォームロード
        /// </summary>
        private void SettingForm_Load(object sender, EventArgs e)
        {
            // LoadGestures must run before any save, because SaveGestures writes into the _gesDict
            // it fills.
            this.LoadSetting();
            this.LoadCustomContext();
            this.LoadGestures();
            this.LoadSusiePlugins();
        }

        /// <summary>
        /// エディタパス開始
        /// </summary>
        private void txtEditorPath_OnBeforeClick(object sender, EventArgs e)
        {
            // openDlg is shared by several pickers, so each one sets its own filter before the
            // dialog is used.
            openDlg.Filter = "実行ファイル(*.exe)|*.exe";
        }

        /// <summary>
        /// 背景画像の選択
        /// </summary>
        private void txtLvBgImage_OnBeforeClick(object sender, EventArgs e)
        {
            openDlg.Filter = "イメージファイル|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.emf;*.tiff;*.wmf";
        }

        /// <summary>
        /// キャラ透明度
        /// </summary>
        private void tbCharaOpacity_ValueChanged(object sender, EventArgs e)
        {
            // Shows the slider value as a percentage; a value of 80 reads "80%".
            this.lblCharaOpacity.Text = this.tbCharaOpacity.Value + "%";
        }


        /// <summary>
        /// 左右ジェスチャー　左ボタン変更時、右ボタンを反転設定
        /// </summary>
        private void cbWheelGestureLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the two wheel-gesture combos opposite: left at 0 puts right at 1, and any
            // other left index puts right at 0.
            if (this.cbWheelGestureLeft.SelectedIndex == 0)
            {
                this.cbWheelGestureRight.SelectedIndex = 1;
            }
            else
            {
                this.cbWheelGestureRight.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 左右ジェスチャー　右ボタン変更時、左ボタンを反転設定
        /// </summary>
        private void cbWheelGestureRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mirror of the left handler: right at 0 puts left at 1, otherwise left goes to 0.
            if (this.cbWheelGestureRight.SelectedIndex == 0)
            {
                this.cbWheelGestureLeft.SelectedIndex = 1;
            }
            else
            {
                this.cbWheelGestureLeft.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 色を反映（上下余白、ツリーリストビュー）
        /// </summary>
        private void btnUseColorHole_Click(object sender, EventArgs e)
        {
            // Positions, not colors, are copied, so this relies on all these color combos listing
            // the same colors in the same order.
            int forecolor = cbHoleForeColor.SelectedIndex;
            int backcolor = cbHoleBackColor.SelectedIndex;

            cbTvForeColor.SelectedIndex = forecolor;
            cbTvBackColor.SelectedIndex = backcolor;

            cbLvNormalForeColor.SelectedIndex = forecolor;
            cbLvBackColor.SelectedIndex = backcolor;
        }

        /// <summary>
        /// 定義可能コマンドメニュー表示
        /// </summary>
        private void btnContextHelp_Click(object sender, EventArgs e)
        {
            // The menu is attached only for the call to Show, at the button's lower left corner,
            // and is detached afterwards.
            btnContextHelp.ContextMenu = this.contextCmdHelp;
            this.contextCmdHelp.Show(btnContextHelp, new Point(0, this.btnContextHelp.Height));
            btnContextHelp.ContextMenu = null;
        }

        /// <summary>
        /// ユーザー定義コマンド
        /// ファイル添付（開く）
        /// </summary>
        private void mnContextFileOpen_Click(object sender, EventArgs e)
        {
            openDlg.Filter = "実行ファイル(*.exe)|*.exe|すべてのファイル(*.*)|*.*";
            DialogResult result = openDlg.ShowDialog();
            // Any result other than Cancel copies the chosen file into the command box.
            if (result != DialogResult.Cancel)
            {
                txtContextCommand.Text = openDlg.FileName;
            }
        }

        /// <summary>
        /// ファイルを挿入
        /// </summary>
        private void mnContextInsFile_Click(object sender, EventArgs e)
        {
            // The menu item's ShortCutKey text replaces the current selection, or is inserted at
            // the caret if nothing is selected.
            this.txtContextCommand.SelectedText = this.mnContextInsFile.ShortCutKey;
            this.txtContextCommand.Focus();
        }

        /// <summary>
        /// ディレクトリを挿入
        /// </summary>
        private void mnContextInsDir_Click(object sender, EventArgs e)
        {
            this.txtContextCommand.SelectedText = this.mnContextInsDir.ShortCutKey;
            this.txtContextCommand.Focus();
        }

        /// <summary>
        /// ユーザー定義コマンド登録
        /// </summary>
        private void btnContextRegist_Click(object sender, EventArgs e)
        {
            if (this.txtContextName.Text == string.Empty ||
                this.txtContextCommand.Text == string.Empty)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "名前もしくはコマンド文字列が入力されていません。");
                return;
            }

            // The ten-command cap applies only when adding; overwriting a row through edit mode is
            // allowed even when ten rows exist.
            if (this._editIndex < 0 && this.lvContext.Items.Count >= 10)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "ユーザー定義コマンドは10個まで登録可能です。");
                return;
            }

            if (this._editIndex < 0)
            {
                ListViewItem item = new ListViewItem(this.txtContextName.Text);
                item.SubItems.Add(this.txtContextCommand.Text);
                this.lvContext.Items.Add(item);
            }
            else
            {
                // Edit mode overwrites both columns of the row chosen by btnContextEdit_Click.
                this.lvContext.Items[this._editIndex].Text = this.txtContextName.Text;
                this.lvContext.Items[this._editIndex].SubItems[1].Text = this.txtContextCommand.Text;
            }

            this.txtContextName.Clear();
            this.txtContextCommand.Clear();
            // Resets to add mode and restores the button label, so the next registration adds a
            // row.
            this._editIndex = -1;
            this.btnContextRegist.Text = "追加(&A)";
        }

        /// <summary>
        /// リストビューの選択の一つ前の項目を上へ
        /// </summary>
        private void btnContextUp_Click(object sender, EventArgs e)
        {
            //  選択リストビューアイテムが一つかつ、先頭以外なら
            if (this.lvContext.SelectedItems.Count == 1 &&
                this.lvContext.SelectedItems[0].Index > 0)
            {
                // A copy is inserted one row above the selection and the original is removed; for
                // example a selection at row 2 puts the copy at row 1, the original shifts to row
                // 3 and is then removed.
                ListViewItem cloneItem = (ListViewItem)this.lvContext.SelectedItems[0].Clone();
                ListViewItem insertItem = this.lvContext.Items.Insert(
                    this.lvContext.SelectedItems[0].Index - 1, cloneItem);

                this.lvContext.SelectedItems[0].Remove();

                insertItem.Selected = true;
            }
        }

        /// <summary>
        /// 選択の一つ後の項目と入れ替え
        /// </summary>
        private void btnContextDown_Click(object sender, EventArgs e)
        {
            //  選択リストビューアイテムが一つかつ、末尾以外なら
            if (this.lvContext.SelectedItems.Count == 1 &&
                this.lvContext.SelectedItems[0].Index < this.lvContext.Items.Count - 1)
            {
                // The copy goes in at index + 2 because the original still occupies its row; for a
                // selection at row 2 the copy lands at 4 after row 3, and removing the original
                // leaves it at row 3.
                ListViewItem cloneItem = (ListViewItem)this.lvContext.SelectedItems[0].Clone();
                ListViewItem insertItem = this.lvContext.Items.Insert(
                    this.lvContext.SelectedItems[0].Index + 2, cloneItem);

                this.lvContext.SelectedItems[0].Remove();

                insertItem.Selected = true;
            }
        }

        /// <summary>
        /// 選択項目を削除
        /// </summary>
        private void btnContextDelete_Click(object sender, EventArgs e)
        {
            // Only a single selected row is deleted; with several rows selected nothing happens.
            if (this.lvContext.SelectedItems.Count == 1)
            {
                this.lvContext.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// 再編集用
        /// </summary>
        private void btnContextEdit_Click(object sender, EventArgs e)
        {
            if (this.lvContext.SelectedItems.Count == 1)
            {
                this.txtContextName.Text = this.lvContext.SelectedItems[0].SubItems[0].Text;
                this.txtContextCommand.Text = this.lvContext.SelectedItems[0].SubItems[1].Text;
                // The stored index makes the next registration overwrite this row instead of
                // adding one.
                this._editIndex = lvContext.SelectedIndices[0];
                this.btnContextRegist.Text = "上書き(&O)";
            }
        }

        /// <summary>
        /// リストビューの選択が変更されたら編集フラグをoff
        /// </summary>
        private void lvContext_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selection cancels edit mode, so a row chosen for editing is
            // overwritten only if the selection stays put until registration.
            this._editIndex = -1;
            this.btnContextRegist.Text = "追加(&A)";
        }

        /// <summary>
        /// ダブルクリックで編集可能
        /// </summary>
        private void lvContext_DoubleClick(object sender, EventArgs e)
        {
            // Double-click goes through the edit button, so edit mode needs the same single
            // selection.
            this.btnContextEdit.PerformClick();
        }

        /// <summary>
        /// ジェスチャーを利用するかどうか
        /// </summary>
        private void chkEnabledGesture_CheckedChanged(object sender, EventArgs e)
        {
            // Gesture editing controls are usable only while gestures are enabled.
            gpGesture.Enabled = this.chkEnabledGesture.Checked;
        }

        /// <summary>
        /// ジェスチャー記号を追加
        /// </summary>
        private void btnGesture_Insert(object sender, EventArgs e)
        {
            //  文字列挿入
            LanlalorButton button = (LanlalorButton)sender;
            // The pressed button's text is the symbol to insert.
            string inputText = this.txtGesture.Text;

            string prevText = string.Empty;
            string nextText = string.Empty;

            if (inputText != string.Empty)
            {
                //  以下は正常動作 改行位置＝改行文字
                //  文字列が既にあるならカーソル位置の前後に既に同一記号がないか調べる
                int pos = this.txtGesture.SelectionStart;

                // At caret 0 there is nothing before it, so the character at position 0, which
                // follows the caret, is checked instead.
                if (pos == 0)
                {
                    prevText = inputText.Substring(pos, 1);
                }
                else
                {
                    prevText = inputText.Substring(pos - 1, 1);
                    // At the end of the text only the character before the caret is checked.
                    if (pos != inputText.Length)
                    {
                        nextText = inputText.Substring(pos, 1);
                    }
                }

                // A symbol is never placed next to the same symbol. For example, with text "UL"
                // and the caret at 1, a button labelled "U" or "L" changes nothing, while "R"
                // gives "URL".
                if (prevText != button.Text && nextText != button.Text)
                {
                    this.txtGesture.Text = this.txtGesture.Text.Insert(pos, button.Text);
                    this.txtGesture.Focus();
                    // The caret moves forward by one, which matches single-character button texts.
                    this.txtGesture.SelectionStart = pos + 1;
                    this.txtGesture.SelectionLength = 0;
                }
                else
                {
                    this.txtGesture.Focus();
                    this.txtGesture.SelectionLength = 0;
                }
            }
            else
            {
                // Empty text has no neighbours to compare, so the symbol is simply appended.
                this.txtGesture.AppendText(button.Text);
                this.txtGesture.Focus();
                this.txtGesture.SelectionStart = this.txtGesture.TextLength;
                this.txtGesture.SelectionLength = 0;
            }
        }

        /// <summary>
        /// ジェスチャー記入用テキストをクリア
        /// </summary>
        private void btnGestureClear_Click(object sender, EventArgs e)
        {
            this.txtGesture.Clear();
        }

        /// <summary>
        /// ジェスチャー記入用テキストをBackSpace
        /// </summary>
        private void btnGestureBS_Click(object sender, EventArgs e)
        {
            // Nothing happens at caret 0 or on empty text; otherwise the character before the
            // caret is removed and the caret moves back one.
            if (this.txtGesture.Text != string.Empty && this.txtGesture.SelectionStart > 0)
            {
                string inputText = this.txtGesture.Text;
                int pos = txtGesture.SelectionStart;
                this.txtGesture.Text = inputText.Remove(pos - 1, 1);
                this.txtGesture.Focus();
                this.txtGesture.SelectionStart = pos - 1;
                this.txtGesture.SelectionLength = 0;
            }
        }

        /// <summary>
        /// ジェスチャー登録（予備テキスト作成後の処理と同じ）
        /// </summary>
        private void btnGestureRegist_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item = null;

                //  ジェスチャー登録時の整合性チェック
                int existsIndex = this.ValidateRegistGesture();

                //  新規登録
                if (existsIndex < 0)
                {
                    // The columns match LoadGestures: gesture, display name, and the enum name
                    // that SaveGestures parses.
                    item = new ListViewItem(this.txtGesture.Text);
                    item.SubItems.Add(this.cbGestureCommand.Text);
                    item.SubItems.Add(this.cbGestureCommand.SelectedValue.ToString());

                    this.lvGesture.Items.Add(item);
                }
                //  上書き
                else
                {
                    DialogResult result = MsgBoxManager.ShowQuestion(Application.ProductName,
                                "このジェスチャーはすでに登録されています。\n上書きしてよろしいですか？");
                    // Any answer but Yes returns early, leaving both the row and the typed gesture
                    // unchanged.
                    if (result == DialogResult.Yes)
                    {
                        item = this.lvGesture.Items[existsIndex];
                        item.SubItems[1].Text = this.cbGestureCommand.Text;
                        item.SubItems[2].Text = this.cbGestureCommand.SelectedValue.ToString();
                    }
                    else
                    {
                        return;
                    }
                }

                // Runs for both a new and an overwritten row; the text box is cleared only after a
                // successful registration.
                item.Selected = true;
                item.EnsureVisible();

                this.txtGesture.Clear();
            }
            catch (Exception ex)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
            }
        }

        /// <summary>
        /// ジェスチャー定義削除
        /// </summary>
        private void btnGestureDelete_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed.
            if (this.lvGesture.SelectedItems.Count > 0)
            {
                this.lvGesture.SelectedItems[0].Remove();
            }
        }


        /// <summary>
        /// プラグイン取得先
        /// </summary>
        private void cbSusiePluginDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, meaning no selection, is skipped so it is never cast to the enum.
            if (this.cbSusiePluginDir.SelectedIndex >= 0)
            {
                SusieRecognizeType susieRecType = (SusieRecognizeType)this.cbSusiePluginDir.SelectedIndex;
                this.txtSusiePluginDir.Visible = (susieRecType == SusieRecognizeType.Custom);
            }
        }

        /// <summary>
        /// 画面で選んだフォルダからプラグインを再読込
        /// </summary>
        private void btnReloadSusiePlugin_Click(object sender, EventArgs e)
        {
            // The folder is chosen as ViewerHelper.InitializeSusiePlugin does, but from the values
            // on this form, so a folder can be tried before the settings are saved.
            string dirToLoad = string.Empty;
            // Any type other than SameApplication and Custom leaves the folder empty.
            SusieRecognizeType susieRecType = (SusieRecognizeType)this.cbSusiePluginDir.SelectedIndex;
            if (susieRecType == SusieRecognizeType.SameApplication)
            {
                dirToLoad = Application.StartupPath;
            }
            else if (susieRecType == SusieRecognizeType.Custom)
            {
                dirToLoad = this.txtSusiePluginDir.Text;
            }

            try
            {
                SusiePluginManager.GetInstance().LoadPlugins(dirToLoad);
            }
            catch (Exception ex)
            {
                MsgBoxManager.ShowError(Application.ProductName, ex.Message);
            }

            // LoadSusiePlugins only appends rows, so the old ones are cleared first.
            this.lvSusiePlugin.Items.Clear();
            this.LoadSusiePlugins();
        }

        /// <summary>
        /// プラグインの設定ダイアログを表示
        /// </summary>
        private void lvSusiePlugin_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking without a selection does nothing.
            if (this.lvSusiePlugin.SelectedItems.Count == 0)
            {
                return;
            }

            // The list is sorted, so the plug-in is found by its name rather than by position.
            string pluginName = this.lvSusiePlugin.SelectedItems[0].Text;
            foreach (SusiePluginOperator plugin in SusiePluginManager.GetInstance().PluginList)
            {
                if (plugin.PluginName == pluginName)
                {
                    // The first plug-in with a matching name opens its configuration dialog, owned
                    // by this form's window handle.
                    plugin.ShowConfigDialog(this.Handle);
                    return;
                }
            }
        }

    }

}
