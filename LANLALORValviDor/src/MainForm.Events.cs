/*
 * Handles the main window's events: painting the MDI background, keeping a tab strip in step with
 * the ListViewForm MDI children, deferred startup work, shutdown persistence, the address bar, the
 * filter box, tab mouse and drag input, and a periodic timer. Startup runs in two stages:
 * MainForm_Load subscribes to Application.Idle, and Application_Idle removes itself, closes the
 * splash, initialises panels, controller and observers, then opens folders from the command line
 * or from the saved session. Each tab's Tag holds its ListViewForm, and ActiveMdiChild is cast to
 * ListViewForm throughout. Shared flags such as _isTabChange, _isTabSorting, _isTreeViewRefresh,
 * _isFilterChange, _isTabWindowsDrag and _doingTimer stop handlers from reacting to changes that
 * another handler is driving. dateTimer is enabled only once startup finishes, and Finish uses it
 * to tell whether shutdown work is still due.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using LANLALOR.FileMasterService;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	public partial class MainForm : LanlalorFlatMenuForm
	{
		/// <summary>
		/// 背景画像などの描画
		/// </summary>
		private void MdiClient_Paint(object sender , PaintEventArgs e)
		{
			MdiClient mdi = (MdiClient)sender;

			// The image is stretched to the whole client rectangle, so its scaled size depends on
			// the current client size.
			e.Graphics.DrawImage(_backImage , mdi.ClientRectangle);
		}

		private void MdiClient_Resize(object sender , EventArgs e)
		{
			MdiClient mdi = (MdiClient)sender;

			// Because the background is stretched, a resize changes every pixel and not only the
			// newly exposed strip, so the whole client area is invalidated.
			mdi.Invalidate();
			// Lets the split-pane layout follow the new MDI client size.
			WindowDivider.GetInstance().NotifyResizeEvent();
		}

		/// <summary>
		/// FormからMdiClientを抽出する
		/// </summary>
		public static MdiClient GetMdiClient(Form f)
		{
			// Only direct children are scanned; the first MdiClient found is returned, and null
			// comes back when the form is not an MDI container.
			foreach(Control c in f.Controls)
			{
				if(c is MdiClient)
				{
					return (MdiClient)c;
				}
			}

			return null;
		}

		/// <summary>
		/// プロパティ情報表示
		/// </summary>
		public void SetPropertyWindow(CShItem item)
		{
			PanelManager.GetInstance().PropertyPanel.SetPropertyWindow(item);
		}

		public void SetPropertyWindowMulti(IList fileSystemInfoList)
		{
			PanelManager.GetInstance().PropertyPanel.SetPropertyWindowMulti(fileSystemInfoList);
		}

		#region ListViewForm関連

		/// <summary>
		/// リストビューフォームの追加（選択結果をTreeﾋﾞｭｰで通知）
		/// </summary>
		public ListViewForm AddListViewForm(ListViewType viewType , string path)
		{
			// isRestore is false for ordinary opens; only the session restore in Application_Idle
			// passes true.
			return this.AddListViewForm(viewType , path , false);

		}

		/// <summary>
		/// リストビューフォームの追加
		/// </summary>
		/// <param name="path">追加するリストビューフォームのパス</param>
		public ListViewForm AddListViewForm(ListViewType viewType , string path , bool isRestore)
		{
			// Form creation and its tab are handled by NavigateManager; this overload only
			// forwards the arguments.
			return NavigateManager.GetInstance().AddListViewForm(viewType , path , isRestore);
		}

		/// <summary>
		/// リストビューフォームの追加（選択項目なし）
		/// </summary>
		public ListViewForm AddListViewForm()
		{
			return NavigateManager.GetInstance().AddListViewForm();
		}

		/// <summary>
		/// TabWindowを指定のListViewForm(activeForm)の状態に応じて切り替える。
        /// アドレスバーの変更時に呼ばれる。
		/// </summary>
		public void ChangeActiveTabPage(ListViewForm activeForm)
		{
			// While _isTabChange is set (for example during session restore), tab selection is
			// being driven elsewhere, so this request is ignored.
			if(_isTabChange)
			{
				return;
			}

			if(activeForm.RelationTabPage == tabCtrlWindows.SelectedTab)
			{
				return;
			}

			// Setting SelectedTab raises SelectedIndexChanged, which reaches ChangeTabWindows
			// unless _isTabChange is set.
			foreach(TabPage t in tabCtrlWindows.TabPages)
			{
				ListViewForm f = (ListViewForm)t.Tag;

				if(f == activeForm && tabCtrlWindows.SelectedTab != t)
				{
					tabCtrlWindows.SelectedTab = t;

					break;
				}
			}
		}

		/// <summary>
		/// TabWindowから指定のListViewFormを除外する。
		/// ListViewFormのFormClosedイベントで呼ばれる。
		/// </summary>
		public void RemoveTabPage(ListViewForm selectForm)
		{
			// The tab selected before removal is captured so it can be compared against the tab
			// being closed.
			TabPage prevTabPage = tabCtrlWindows.SelectedTab;

			foreach(TabPage t in tabCtrlWindows.TabPages)
			{
				ListViewForm f = (ListViewForm)t.Tag;

				if(f == selectForm)
				{
					// True when the closing form owns the currently selected tab.
					bool isChangeTab = (t == tabCtrlWindows.SelectedTab);
					tabCtrlWindows.Focus();

					// When a background tab is closed, its form is brought forward and activated
					// before the tab is removed.
					if(!isChangeTab)
					{
						ListViewForm prevListViewForm = (ListViewForm)prevTabPage.Tag;
						selectForm.BringToFront();
						selectForm.ActivateForm();
					}

					// The page is removed from the control and then disposed; the ListViewForm in
					// its Tag is not disposed here.
					tabCtrlWindows.TabPages.Remove(t);
					t.Dispose();

					// Remaining tabs are re-measured to fill the freed width.
					MainViewHelper.AdjustTabWidth();

					// With no tabs left the whole tab strip panel is hidden.
					if(tabCtrlWindows.TabPages.Count == 0)
					{
						this.pnTabs.Visible = false;
					}

					// Brings the form of whichever tab is now selected to the front.
					ChangeTabWindows();
				}
			}
		}
		#endregion

		#region イベントハンドル
		private void MainForm_Load(object sender, EventArgs e)
		{
			MainViewHelper.DebugWrite("MainForm_Load");

			try
			{
				// The tab strip starts hidden; RemoveTabPage hides it again whenever the last tab
				// closes.
				pnTabs.Visible = false;
			}
			catch{}

			_splashForm.SetLoadingProgress(100);

			// The rest of startup waits until the message loop first goes idle, so the main window
			// appears before the slower initialisation runs.
			Application.Idle += new EventHandler(Application_Idle);
		}

        /// <summary>
        /// ユーザのキャラクタ表示を実行する。
        /// </summary>
        private void LoadCharactorCore()
        {
            // The character form is made an owned form of the main window and is also kept on the
            // controller, where Finish hides it at shutdown.
            CharaForm charaForm = new CharaForm();
            this.AddOwnedForm(charaForm);
            _controller.CharaForm = charaForm;
            charaForm.AnimationLoad();
        }

        /// <summary>
        /// ユーザのキャラクタ表示スレッドを起動する。
        /// </summary>
        private void LoadCharactor()
        {
            // BeginInvoke posts the call to this form's message queue; it runs later on the UI
            // thread and does not start a thread of its own.
            MethodInvoker m = new MethodInvoker(this.LoadCharactorCore);
            // Called from the constructor the window has no handle yet, and BeginInvoke needs
            // one; the call is then posted as soon as the handle is made.
            if (!this.IsHandleCreated)
            {
                EventHandler onHandleCreated = null;
                // The handler unsubscribes itself before posting, so the character loads only once
                // even if the handle is recreated.
                onHandleCreated = delegate
                {
                    this.HandleCreated -= onHandleCreated;
                    this.BeginInvoke(m);
                };
                this.HandleCreated += onHandleCreated;
                return;
            }
            this.BeginInvoke(m);
        }

		private void Application_Idle(object sender, EventArgs e)
		{
			// Idle fires repeatedly; removing the handler first makes startup run exactly once. A
			// new delegate for the same method and target removes the one added in MainForm_Load.
			Application.Idle -= new EventHandler(Application_Idle);

			_splashForm.Close();

			// Each step's name is appended to trace, so when initialisation fails the log shows
			// the last step that was reached.
			string trace = string.Empty;
			bool isInitError = false;

			Setting s = _controller.Setting;

			MainViewHelper.DebugAndStatusWrite("SusiePlug-in読込");

			trace += "SusiePlug-in読込\r\n";

			// A plug-in load failure is only logged; startup carries on without it.
			try
			{
				ViewerHelper.InitializeSusiePlugin(_controller.Setting);
			}
			catch(Exception inner)
			{
				LanlalorLogger.GetInstance().FileWrite("Susie Plug-inの読込中にエラーが発生しました。" , inner);
			}

			try
			{
				MainViewHelper.DebugAndStatusWrite("ツリービュー初期化");
				trace += "ツリービュー初期化\r\n";
				
				PanelManager.GetInstance().TreeViewPanel.Initialize();
					
				MainViewHelper.DebugAndStatusWrite("お気に入り初期化");
				trace += "お気に入り初期化\r\n";
					
				PanelManager.GetInstance().FavTreePanel.Init();

				// Lets queued paint and layout messages run between the heavier startup steps.
				Application.DoEvents();

				trace += "２画面モード復元\r\n";

				MainViewHelper.DebugAndStatusWrite("２画面モード復元");
					
				// The saved split is restored by clicking the matching menu item, so the same code
				// path runs as for a user click; any other state leaves a single pane.
				if(s.DivideState == WindowDivideStateEnum.LeftRight)
				{
					mnWindowDivH.PerformClick();
				}
				else if(s.DivideState == WindowDivideStateEnum.UpDown)
				{
					mnWindowDivideV.PerformClick();
				}
					
				MainViewHelper.DebugAndStatusWrite("コマンドバー表示");
				trace += "コマンドバー表示\r\n";

				this._controller.CommandForm.Show();

				trace += "コントローラー初期化\r\n";
				_controller.Initialize();
				this.AddOwnedForm(_controller.DragImageForm);

				trace += "フォルダオブザーバ初期化\r\n";

				MainViewHelper.DebugAndStatusWrite("フォルダオブザーバ開始");
				FolderObserver.GetInstance().Initialize();

				trace += "ツールチップ設定";
				// ツールチップ初期設定
				MainViewHelper.SetToolTip();
			}
			catch(Exception exception)
			{
				// After a failure the error is logged with the trace and shown, and
				// Application.Exit is requested; isInitError then skips folder restore below.
				isInitError = true;

				string message = "起動後の初期化中にエラーが発生しました。LanlalorLog.txtの内容を作者までお知らせください。\r\n" + 
					"\r\nMessage = " + exception.Message;

				LanlalorLogger.GetInstance().FileWrite(message + "\r\n\r\nTrace->" + trace , exception);

				MsgBoxManager.ShowError(Application.ProductName , message);

				Application.Exit();
			}

			// RequiredAddNode stays true for the whole folder-opening phase and is cleared in the
			// finally block.
			RequiredAddNode = true;

			Application.DoEvents();

			if(isInitError)
			{
				return;
			}

			try
			{
				// args[0] is the program's own path; any further arguments are treated as folders
				// to open.
				string[] args = System.Environment.GetCommandLineArgs();

				//起動引数指定あり
				if(args.Length > 1)
				{
					// Example: args {exe, "C:\\A", "D:\\B"} gives paths {"C:\\A", "D:\\B"}, which
					// are opened together.
					string[] paths = new string[args.Length-1];
					Array.Copy(args , 1 , paths , 0 , paths.Length);

					OpenFolderService.ListViewFormOpener opener = new OpenFolderService.ListViewFormOpener(paths);
					opener.Execute();

					this.Refresh();
				}
				//前回アドレス指定あり
				else
				{
					// Each saved entry is '|' separated: path, view type number, navigate lock,
					// folder lock, folder lock path, sort column, descending flag. Fields missing
					// from the end keep the defaults set below.
					if(s.EnabledLastOpenAddess && s.LastOpenAddressList.Count > 0)
					{
						MainViewHelper.SetStatusText("前回終了時のフォルダを復元します。");
						string path = string.Empty;

						//ここで一時的にリストビューを再描画しないフラグセット
						_isTabSorting = true;
						_isTabChange = true;
						_isTreeViewRefresh = true;
						this.tabCtrlWindows.SelectedIndexChangeLock = true;

						for(int i=0;i<s.LastOpenAddressList.Count;i++)
						{
							string p = (string)s.LastOpenAddressList[i];
							// Example: "C:\\Work|1|False|True|C:\\Work|2|True" restores C:\\Work
							// as view type 1, folder locked to C:\\Work, sorted on column 2
							// descending.
							string[] infos = p.Split('|');

							try
							{
								path = MainViewHelper.GetReplaceSpecialPath(infos[0]);

								ListViewType viewType = s.DefaultListViewType;
								bool isNavigateLock = false;
								bool isFolderLock = false;
								string folderLockPath = string.Empty;
								bool isReverseSortOrder = false;
								int sortOrderColumn = 0;

								if(infos.Length > 1)
								{
									// A non-numeric field throws here or in the conversions below,
									// and the catch then skips that whole entry while later
									// entries still load.
									viewType = (ListViewType)int.Parse(infos[1]);
								}

								if(infos.Length > 2)
								{
									isNavigateLock = Convert.ToBoolean(infos[2]);
								}

								if(infos.Length > 3)
								{
									isFolderLock = Convert.ToBoolean(infos[3]);
								}

								if(infos.Length > 4)
								{
									folderLockPath = infos[4];
								}

								if(infos.Length > 5)
								{
									sortOrderColumn = Convert.ToInt32(infos[5]);
								}

								if(infos.Length > 6)
								{
									isReverseSortOrder = Convert.ToBoolean(infos[6]);
								}
							
								ListViewForm lvf = this.AddListViewForm(viewType , path , true);

								if(isNavigateLock)
								{
									MainViewHelper.NavigateLockedTabPage(lvf.RelationTabPage);
								}

								if(isFolderLock)
								{
									MainViewHelper.FolderLockedTabPage(lvf.RelationTabPage);
									lvf.FolderLockPath = folderLockPath;
								}

								lvf.listView.OrderColumn = sortOrderColumn;
								SortOrder sortOrder = isReverseSortOrder ? SortOrder.Descending : SortOrder.Ascending;

								lvf.SetSortOrder(sortOrder);

								// Pumps messages after each form so the window keeps repainting
								// during a long restore.
								Application.DoEvents();
							}
							catch{}
						}
						// ここでフラグを戻す
						_isTreeViewRefresh = false;
						// Tab selection is unlocked before activation below, because the code then
						// selects index 0 explicitly.
						this.tabCtrlWindows.SelectedIndexChangeLock = false;

						// アクティブ化
						if(tabCtrlWindows.TabPages.Count > 0)
						{
							// The first tab's form is activated. In two-pane mode the second tab's
							// form is also activated, then the first is activated again so both
							// panes are filled and the first keeps focus.
							ListViewForm selectForm = (ListViewForm)tabCtrlWindows.TabPages[0].Tag;

							if(selectForm != null)
							{
								selectForm.BringToFront();
								selectForm.ActivateForm();
								selectForm.Activate();

								tabCtrlWindows.SelectedIndex = 0;
								selectForm.listView.Focus();

								if(WindowDivider.GetInstance().IsTwoDivide && tabCtrlWindows.TabPages.Count > 1)
								{
									ListViewForm leftForm = (ListViewForm)tabCtrlWindows.TabPages[1].Tag;

									if(leftForm != null)
									{
										leftForm.ActivateForm();
									}

									selectForm.Activate();
								}
							}
						}
						
						MainViewHelper.SetStatusText("フォルダの復元完了");

						// The saved list is emptied once its entries have been opened.
						s.LastOpenAddressList.Clear();

						// Growing and shrinking the width by one pixel raises Resize, which
						// re-runs the tab width adjustment after all tabs exist.
						tabCtrlWindows.Width += 1;
						tabCtrlWindows.Width -= 1;

						this.Refresh();
					}
				
					
					// フォーカスをツリーに
					if(!s.EnabledLastOpenAddess || tabCtrlWindows.TabPages.Count == 0)
					{
						// When no folders were restored, keyboard focus starts in the tree.
						TreeView.InnerTreeView.Focus();
					}
				}
				
				// フィルタ一覧の登録
				if(s.FilterList.Count > 0)
				{
					// Previously used filters populate the filter drop-down.
					this.cbFilter.Items.AddRange(s.FilterList.ToArray());
				}

                //ユーザのキャラクタ表示を起動する
                if (Environment.GetCommandLineArgs().Length > 1)
                {
                    // The character is loaded only when the program was started with command-line
                    // arguments.
                    this.LoadCharactor();
                }

				if(s.VisibledCommandBar)
				{
					this._controller.CommandForm.Opacity = 0.6;
				}
			}
			finally
			{
				// Runs even if restore throws: flags are cleared and dateTimer is enabled, which
				// is the mark Finish reads to know startup completed.
				RequiredAddNode = false;

				this.Activate();
				TreeView.Cursor = System.Windows.Forms.Cursors.Default;
				_isTabSorting = false;
				_isTabChange = false;
				dateTimer.Enabled = true;

				MainViewHelper.SetStatusText("初期化完了");

				// Collects the garbage left behind by startup once initialisation is over.
				GC.WaitForPendingFinalizers();
				GC.Collect();
			}
		}

		private void MainForm_Closing(object sender, CancelEventArgs e)
		{

		}

		private bool Finish(bool isShutdown)
		{
			// A disabled timer means startup never completed or Finish already ran (it disables
			// the timer below), so closing proceeds without saving again.
			if(!dateTimer.Enabled)
			{
				return true;
			}

			// With the close-to-tray option set and no tray icon yet, a normal close minimises to
			// the tray and returns false to keep the app running; isShutdown bypasses this.
			if(!isShutdown && _controller.Setting.OnCloseTaskTray && _notifyIcon == null)
			{
				this.IconicWindow();
				return false;
			}
			
			// Pending file tasks prompt the user, with No as the default; No returns false and
			// cancels the exit.
			if(ServiceManager.GetInstance().FileTaskService.IsRemain)
			{
				DialogResult result = MsgBoxManager.ShowQuestionDefaultNo(Application.ProductName , 
					"まだファイルタスクが実行中です。" + "\n" +
					"このまま終了するとファイルが破損したり、予期せぬ結果を引き起こす可能性があります。" + "\n\n"+ 
					"本当に終了してもよろしいですか？");
				if(result == DialogResult.No)
				{
					return false;
				}
			}
			
			this.Text = "終了中...";
			Application.DoEvents();
			

			// 終了処理に時間がかかってしまう（固まって終了できない可能性がある）のを回避するため
			// ウインドウだけを先に隠す。
			this.Hide();
			Application.DoEvents();

			// The character and command bar windows are hidden together with the main window.
			this._controller.CharaForm.Hide();
			this._controller.CommandForm.Hide();
				
			lock(this)
			{
				if(_notifyIcon != null)
				{
					// If the window is currently in the tray, it is restored from there before its
					// state is saved.
					RestoreIconicWindow();
				}
				else if(this.WindowState == FormWindowState.Minimized)
				{
					// 元に戻しておく
					Win32.ShowWindowAsync(this.Handle , Win32.SW_RESTORE);
				}

				dateTimer.Enabled = false;

					if(_controller != null)
					{
						// Layout sizes, split state and search options are copied into Setting so
						// SettingSave below writes them.
						_controller.Setting.LastAddressRightWidth = this.pnAddressRight.Width;
						_controller.Setting.LastMainLeftWidth = this.pnLeft.Width;
						_controller.Setting.LastMainLeftBottomHeight = this.pnLeftBottom.Height;
						_controller.Setting.LastMainBottomHeight = this.pnBottom.Height;
						_controller.Setting.LastClipBoardPreviewWidth = this.pnBottomLeft.Width;

						_controller.Setting.DivideState = WindowDivider.GetInstance().DivideState;

						_controller.Setting.EnabledIncrementalSearchMark = this.searchBar.EnabledIncrementalSearchMark;
						_controller.Setting.EnabledIncrementalSearchKeySearch = this.searchBar.EnabledIncrementalSearchKeySearch;
					
						//お気に入りをシリアライズ
						FavoriteTreeView favTv = PanelManager.GetInstance().FavTreePanel.FavoriteTreeView;
						FavoriteManager.GetInstance().Write(favTv.RootNode.Favorite);

					// Services are stopped before settings are saved.
					_controller.StopService();
					_controller.SettingSave();
				}
            }

			// Every MDI child is cast to ListViewForm and marked as closing.
			foreach (Form f in this.MdiChildren)
			{
				ListViewForm lv = (ListViewForm)f;

				lv.IsClosing = true;
			}

			// Shell change notifications are unregistered last, after settings and forms are
			// handled.
			_shellNotifications.UnregisterChangeNotify();

			return true;
		}

		private void MainForm_Move(object sender, EventArgs e)
		{

		}
		
		private void MainForm_Resize(object sender, EventArgs e)
		{
			// The size grip is hidden while maximised, when the window cannot be resized by
			// dragging.
			statusBar.SizingGrip = !(this.WindowState == FormWindowState.Maximized);
			
			WindowDivider.GetInstance().NotifyResizeEvent();
		}

		/// <summary>
		/// TreeViewにファイルのコピー等を行う
		/// </summary>
		private void PasteDragDropTreeView(LanlalorFileCommandTypeEnum cmdType)
		{
			// ドラッグ中のファイル情報をCloneする
			if(_controller.DragEventArgs != null && _controller.DragEventArgs.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// FileDrop data is an array of full paths of the dragged items.
				string[] items = (string[])_controller.DragEventArgs.Data.GetData(DataFormats.FileDrop);

				CShItem destItem = _controller.DragDropData.DestItem;

				if(destItem != null)
				{
					string path = _controller.GetCreateFolderPath(destItem.Path);

					if(LanlalorDirectory.ExistsDir(path))
					{
						// All sources go as one '|' joined string; for example {"C:\\a.txt",
						// "C:\\b.txt"} becomes "C:\\a.txt|C:\\b.txt".
						FileTaskValidResult result = _controller.AddFileTask(string.Join("|" , items) , path , cmdType);

						// After a move that validates without error, the source tree node is
						// removed so the tree no longer shows the moved folder.
						if(cmdType == LanlalorFileCommandTypeEnum.Move && !result.IsError && _controller.DragDropData.SourceTn != null)
						{
							_controller.DragDropData.SourceTn.Remove();
						}
					}
				}
			}
		}
		#endregion


		private void contextDragDrop_Popup(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// TreeViewにファイルのコピー等を行う
		/// </summary>
		private void mnDragDropCopyHere_Click(object sender, EventArgs e)
		{
			// The three paste menu items differ only in the command type passed to
			// PasteDragDropTreeView.
			this.PasteDragDropTreeView(LanlalorFileCommandTypeEnum.Copy);
		}

		/// <summary>
		/// TreeViewにファイルの移動を行う
		/// </summary>
		private void mnDragDropMoveHere_Click(object sender, EventArgs e)
		{
			this.PasteDragDropTreeView(LanlalorFileCommandTypeEnum.Move);
		}

		/// <summary>
		/// TreeViewにファイルのコピー等を行う
		/// </summary>
		private void mnDragDropCopyTreeHere_Click(object sender, System.EventArgs e)
		{
			this.PasteDragDropTreeView(LanlalorFileCommandTypeEnum.CopyFolderTree);
		}
		
		/// <summary>
		/// TreeViewにショートカットを作成する
		/// </summary>
		private void mnDragDropShortCut_Click(object sender, System.EventArgs e)
		{
			if(_controller.DragEventArgs != null && _controller.DragEventArgs.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] items = (string[])_controller.DragEventArgs.Data.GetData(DataFormats.FileDrop);

				CShItem destItem = _controller.DragDropData.DestItem;

				if(destItem != null && LanlalorDirectory.ExistsDir(destItem.Path))
				{
					foreach(string path in items)
					{
						// One shortcut is created in the destination folder for each dropped item.
						ShortCutUtil.Create(destItem.Path , path);
					}
				}
			}
		}

		/// <summary>
		/// ドロップ操作を終了後、Shellのコンテキストメニューを表示する。
		/// </summary>
		private void mnDragDropChangeShell_Click(object sender, System.EventArgs e)
		{
			_controller.DragDropData.ShowShellContextMenu(TreeView.InnerTreeView);
		}

		#region アドレスバー
		/// <summary>
		/// アドレスバーの移動ボタン
		/// </summary>
		private void btnAddressMove_Click(object sender, EventArgs e)
		{
			// Null when no list view window is open; the else branch below then opens a new one.
			ListViewForm lv = (ListViewForm)this.ActiveMdiChild;
			string path = cbAddress.Text;
			
			// An existing file is opened by Process.Start through its shell association instead of
			// being navigated to; any failure is shown as a message.
			if(LanlalorDirectory.ExistsFile(path))
			{
				try
				{
					Process.Start(path);
				}
				catch(Exception exc)
				{
					MsgBoxManager.ShowError(Application.ProductName , exc.Message);
				}
				return;
			}
			
			// Trailing backslashes are trimmed except on short paths, so "C:\\" keeps its root
			// slash while "D:\\Data\\" becomes "D:\\Data".
			if(path.Length > 3)
			{
				path = path.TrimEnd('\\');
			}

			if(!LanlalorDirectory.ExistsDir(path))
			{
				// For a missing directory the connect dialog is shown; if it returns false,
				// navigation stops.
				if(!MainViewHelper.ShowConnectDialog(path))
				{
					return;
				}
			}
			

			if(path != string.Empty)
			{
				if(lv != null)
				{
					// RequiredAddNode is set only for the duration of this navigation call.
					RequiredAddNode = true;
					lv.SetSelectPath(path);
					RequiredAddNode = false;
				}
				else
				{
					AddListViewForm(_controller.Setting.DefaultListViewType , path);
				}
			}
		}

		/// <summary>
		/// アドレスバーの実行ボタン
		/// </summary>
		private void btnAddressExecute_Click(object sender, EventArgs e)
		{
			string command = cbAddress.Text;
			ListViewForm lv = (ListViewForm)this.ActiveMdiChild;
			
			if(command != string.Empty)
			{
				// The command runs in the active form's selected folder, falling back to My
				// Documents when no form is open or that folder does not exist.
				string workDir = (lv != null) ? this._controller.GetCreateFolderPath(lv.listView.SelectDirPath) : FileUtility.MYDOCUMENTS;

				if(!LanlalorDirectory.ExistsDir(workDir))
				{
					workDir = FileUtility.MYDOCUMENTS;
				}

				MainViewHelper.CommandExecute(workDir , command);
			}
		}
        
        /// <summary>
        /// アドレスバーの移動処理
        /// </summary>
        private void cbAddress_KeyDown(object sender, KeyEventArgs e)
		{
			// Plain Enter navigates and Shift+Enter runs the text as a command. Modifiers must
			// equal Shift exactly, so Ctrl+Shift+Enter navigates.
			if(e.KeyCode== Keys.Enter	)
			{	
                //Shiftを押しながらのエンターで実行処理をコールする
                if (e.Modifiers == Keys.Shift)
                {
                    this.btnAddressExecute.PerformClick();
                }
                else
                {
                    this.btnAddressMove.PerformClick();
                }
			}
		}
        #endregion

        #region フィルター

        private void cbFilterType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipped during session restore, when _isTreeViewRefresh is set.
			if(!_isTreeViewRefresh)
			{
				this.ExecuteFilter();
			}
		}
		#endregion

		private void cbAddress_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cbAddress.SelectedIndex >= 0)
			{
				//こっちでListViewFormのSetSelectPath呼び出さない
				_isAddressChange = true;
				
				// _isAddressChange makes the timer later rewrite the address text from the
				// selected item's path.
				ShellDriveComboItem item = (ShellDriveComboItem)cbAddress.SelectedItem;
				
				// 事前にマイドキュメントだと判断できないためアドレスを手打ちして現在の選択ノードと同じなら、デフォルトパス移動で殺す
				ListViewForm lvf = (ListViewForm)this.ActiveMdiChild;

				if(lvf != null && item.Path !=  null)
				{
					// When the form is already setting a path, this selection came from that
					// navigation and is not sent back to it.
					if(!lvf.IsSetSelectPath)
					{
						if(!item.IsMyDoc)
						{
							lvf.SetSelectPath(item.Path);
						}
						else
						{
							// The My Documents entry is resolved to the item stored on the first
							// child of the tree's first root node.
							CShItem defaultPathItem = (CShItem)TreeView.InnerTreeView.Nodes[0].Nodes[0].Tag;
							lvf.SetSelectPath(defaultPathItem);
						}

						// ListViewに移動
						lvf.listView.Focus();
					}
				}
				else
				{
					// Reached when no list window is active or the item has no path; a new form is
					// created with the default view type.
					lvf = AddListViewForm();
					
					lvf.ViewType = _controller.Setting.DefaultListViewType;
					
					if(!item.IsMyDoc)
					{
						lvf.SetSelectPath(item.Path);
					}
					else
					{
						CShItem defaultPathItem = (CShItem)TreeView.InnerTreeView.Nodes[0].Nodes[0].Tag;
						lvf.SetSelectPath(defaultPathItem);
					}
					
					// ListViewに移動
					lvf.listView.Focus();
				}
			}
		}
		
		#region フィルター
		/// <summary>
		/// フィルター生成関数群(MenuClick)
		/// </summary>
		private void RegexMenuCreatorFilter_MenuClick(object sender, EventArgs e)
		{
			LanlalorImageMenuItem _menuItem = (LanlalorImageMenuItem)sender;

			// The menu item's ShortCutKey text replaces the current selection in the filter box,
			// and the caret is then moved to the end.
			string txt = _menuItem.ShortCutKey;

			cbFilter.SelectedText = txt;
			cbFilter.Focus();
			cbFilter.SelectionStart = cbFilter.Text.Length;
			cbFilter.SelectionLength = 0;
		}

		/// <summary>
		/// フィルターボックスのキーダウン
		/// </summary>
		private void cbFilter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				this.ExecuteFilter();
			}
		}
		
		private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ExecuteFilter();
		}

		/// <summary>
		/// フィルター実行
		/// </summary>
		private void ExecuteFilter()
		{
			// Changing cbFilter's text and items below can raise its change events again, and this
			// flag makes those nested calls return at once.
			if(_isFilterChange)
			{
				return;
			}
			
			_isFilterChange = true;
			
			ListViewForm lv = (ListViewForm)this.ActiveMdiChild;

			if(lv != null)
			{
				lv.listView.Filter = cbFilter.Text;
				// Index 0 of the type box selects a positive (matching) filter; any other index
				// selects the opposite.
				lv.listView.FilterType = cbFilterType.SelectedIndex == 0; //Pos
				lv.listView.RefreshView();
				
				string filter = cbFilter.Text;

				// Filter history is kept most recent first: a repeated filter moves to the top,
				// and the list is capped at 50 by dropping the oldest entry.
				if(filter != string.Empty)
				{
					if(cbFilter.Items.Contains(filter))
					{
						cbFilter.Items.Remove(filter);
					}
					
					cbFilter.Items.Insert(0 , filter);
					cbFilter.Text = filter;

					if(cbFilter.Items.Count > 50)
					{
						cbFilter.Items.RemoveAt(cbFilter.Items.Count-1);
					}

					lv.listView.Focus();
				}
			}
			
			_isFilterChange = false;
		}
		#endregion

		#region TabWindows
		/// <summary>
		/// TabWindowのMouseUpイベント
		/// </summary>
		private void tabCtrlWindows_MouseUp(object sender, MouseEventArgs e)
		{
			ILanlalorCommand com = null;

			// Middle and right clicks run the commands configured in settings; other buttons do
			// nothing.
			if(e.Button == MouseButtons.Middle)
			{
				com = CommandManager.GetInstance().GetCommand(_controller.Setting.TabMiddleClickAction);
			}
			else if(e.Button == MouseButtons.Right)
			{
				com = CommandManager.GetInstance().GetCommand(_controller.Setting.TabRightClickAction);
			}

			if(com != null)
			{
				com.Execute(e);
			}
		}

		/// <summary>
		/// TabWindowのMouseDownイベント
		/// </summary>
		private void tabCtrlWindows_MouseDown(object sender, MouseEventArgs e)
		{
			// タブのメニューやコマンドは、この位置にあるタブを対象にする
			_tabMouseDownPoint = new Point(e.X, e.Y);
		}
		
		/// <summary>
		/// TabWindowのマウスホイール実行
		/// </summary>
		private void tabCtrlWindows_MouseWheel(object sender, MouseEventArgs e)
		{
			// タブコントロールからマウス位置を移動した場合、正確なスクロールを実行する
			Point tabPoint = tabCtrlWindows.PointToClient(Control.MousePosition);
			
			if(tabCtrlWindows.ClientRectangle.Contains(tabPoint))
			{
				// One wheel notch is a Delta of 120. With 3 scroll lines, one notch up gives move
				// 3, and -3 is passed so wheel-down moves forward; integer division truncates
				// small deltas toward zero.
				int move = e.Delta * SystemInformation.MouseWheelScrollLines / 120;

				//ホイールダウンを正、ホイールアップを負にしたいので * -1（マウスのメッセージがよくわからんので）
				if(Math.Abs(move) > 0)
				{
					MainViewHelper.ChangeSelectedTabRaiseMouseWheel(-move);
                    Thread.Sleep(10);
				}
			}
			else
			{
				// A wheel event over the list area instead returns focus to the active list view.
				ListViewForm lv = (ListViewForm)ActiveMdiChild;

				if(lv != null)
				{
					lv.listView.Focus();
				}
			}
		}

		/// <summary>
		/// TabWindowのダブルクリック
		/// </summary>
		private void tabCtrlWindows_DoubleClick(object sender, System.EventArgs e)
		{
			ILanlalorCommand com = CommandManager.GetInstance().GetCommand(_controller.Setting.TabDblClickAction);

			if(com != null)
			{
				com.Execute(e);
			}
		}
		
		public void SwitchNavigateLock()
		{
			// Acts on the tab under the point saved in the last MouseDown, not necessarily the
			// selected tab.
			TabPage page = this.tabCtrlWindows.GetTabPageByTab(_tabMouseDownPoint);
						
			if(page == null)
			{
				return;
			}
			
			ListViewForm lv = (ListViewForm)page.Tag;
			
			if(lv != null)
			{
				// An unlocked tab gets the navigate lock menu action; a tab that is already locked
				// goes through the folder lock menu item.
				if(!lv.NavigateLocked && !lv.FolderLocked)
				{
					this.mnTabWindowsNaviLock.PerformClick();
				}
				else
				{
					this.mnTabWindowsFolderLock.PerformClick();
				}
			}
		}
		
		/// <summary>
		/// フォームのサイズ変更時にタブのサイズを調整
		/// </summary>
		private void tabCtrlWindows_Resize(object sender, EventArgs e)
		{
			MainViewHelper.AdjustTabWidth();
			// The flag makes the next timer tick nudge the tab control width so the layout settles
			// after resizing.
			_requiredTabResize = true;
		}

		private void tabCtrlWindows_SelectedIndexChanged(object sender, EventArgs e)
		{
			// _isTabChange absorbs a single selection change: it is cleared and ChangeTabWindows
			// is skipped for that one event.
			if(_isTabChange)
			{
				_isTabChange = false;
			}
			else
			{
				ChangeTabWindows();
			}
		}

		/// <summary>
		/// CurrentListViewForm(ListViewForm)を最前面へ
		/// </summary>
		public void ChangeTabWindows()
		{
			if(IsTabSorting)
			{
				return;
			}

			if(tabCtrlWindows.TabPages.Count > 0)
			{
				try
				{
					if(tabCtrlWindows.SelectedTab == null)
					{
						// If nothing is selected, the first tab is selected before its form is
						// read.
						tabCtrlWindows.SelectedIndex = 0;
					}

					ListViewForm lv = (ListViewForm)tabCtrlWindows.SelectedTab.Tag;

					// 最前面へ
					if(lv != null && !_isTabWindowsDrag)
					{
						WindowDivider.GetInstance().NotifyTabChangeEvent(lv);
						lv.BringToFront();
						lv.Focus();
					}
				}
				catch
				{
					// Any failure while switching falls back to selecting the first tab.
					tabCtrlWindows.SelectedIndex = 0;
				}
			}
			
			_isTabChange = false;
		}
		#endregion
		
		#region TabWindowsドラッグ＆ドロップ
		private void tabCtrlWindows_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(tabCtrlWindows.TabPages.Count > 0)
			{
				// The drop goes to the selected tab, which DragOver has just activated for the tab
				// under the cursor, and is handed to its list view's drop handler.
				ListViewForm lv = (ListViewForm)tabCtrlWindows.SelectedTab.Tag;
			
				if(lv != null)
				{
					if(e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						lv.listView_DragDrop(sender , e);
					}
				}
			}

			_isTabWindowsDrag = false;
		}
		
		private void tabCtrlWindows_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			_isTabWindowsDrag = true;

			// Tab hovering only reacts while the drag image form is visible.
			if(this._controller.DragImageForm.Visible)	//リストビューのDragOverが処理されているときのみ
			{
				Point pt = new Point(e.X , e.Y);
				// DragEventArgs coordinates are screen based and must be converted before
				// hit-testing the tabs.
				pt = tabCtrlWindows.PointToClient(pt);

				TabPage page = tabCtrlWindows.GetTabPageByTab(pt);

				if(page != null)
				{
					ListViewForm lv = (ListViewForm)page.Tag;

					if(lv != null)
					{
						// ActivateForm also runs the form's activation (its tab comes forward), which
						// Mono does not raise when an MDI child is activated again.
						lv.ActivateForm();

						if(e.Data.GetDataPresent(DataFormats.FileDrop))
						{
							lv.listView_DragOver(sender , e);
						}
					}
				}
			}
		}
		
		private void tabCtrlWindows_DragLeave(object sender, System.EventArgs e)
		{
			_isTabWindowsDrag = false;
		}
		#endregion

		private void dateTimer_Tick(object sender, EventArgs e)
		{
			// １秒間隔
			DateTime dt = DateTime.Now;
			
			// Memory and CPU panels refresh only on even seconds, which is about every other tick.
			if(dt.Second % 2 == 0)
			{
				MainViewHelper.SetStatusBarPanelText(statusBar.Panels[3] , PerformanceService.GetInstance().GetAvailableMemory());
				MainViewHelper.SetStatusBarPanelText(statusBar.Panels[4] , PerformanceService.GetInstance().GetAvailableCPU());
			}
			
			// _doingTimer stops a tick from starting while the previous one, which can wait 500 ms
			// below, is still running.
			if(_doingTimer)
			{
				return;
			}

			_doingTimer = true;
			
			// Queued paths are drained under the queue's SyncRoot and joined with a trailing '|';
			// for example "C:\\a" and "D:\\b" become "C:\\a|D:\\b|", opened in one call.
			lock(_openFolderQuque.SyncRoot)
			{
				string sendPaths = string.Empty;
				while(_openFolderQuque.Count > 0)
				{
					sendPaths += (string)_openFolderQuque.Dequeue() + "|";
				}

				if(sendPaths != string.Empty)
				{
					OpenFolderService op = new OpenFolderService();
					op.OpenFolder(sendPaths);
				}
			}

			// Tree refresh and tab resize are deferred requests set elsewhere and serviced at most
			// once per tick.
			if(_requiredRefreshTree)
			{
				_requiredRefreshTree = false;

				RefreshTree(true);
			}

			if(_requiredTabResize)
			{
				tabCtrlWindows.Width += 1;
				tabCtrlWindows.Width -= 1;
				_requiredTabResize = false;
			}

			if(this.ActiveMdiChild != null)
			{
				ListViewForm lvf = (ListViewForm)this.ActiveMdiChild;

				// 選択項目数が変更されているときは、情報を更新する。
				if(lvf.SelectItemsChange())
				{
					MainViewHelper.SetCurrentViewInfomation(lvf);
				}

				if(dt.Second % 2 == 0)
				{
					MainViewHelper.SetStatusBarPanelText(statusBar.Panels[2] , dt.ToString(FORMAT_DATE));

					if(_isAddressChange)
					{
						// アドレスが移動してパスが現在の選択移動している時刻になるまで待つ
						DateTimeUtility.WaitTime(500);
						// After an address change, the text is replaced with the selected item's
						// path unless it is a shell namespace name starting with "::".
						ShellDriveComboItem item = (ShellDriveComboItem)cbAddress.SelectedItem;

						if(!item.Path.StartsWith("::"))
						{
							cbAddress.Text = item.Path;
						}

						_isAddressChange = false;
					}
				}
			}

			_doingTimer = false;
		}
	}
}
