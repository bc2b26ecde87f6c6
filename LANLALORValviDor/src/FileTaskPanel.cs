/*
 * Hosts the file-task tab: a task list view, per-task and overall progress bars, a status text
 * box, a panel menu button and a context menu for the selected task. Events from the list view
 * come in here. Errors and status changes overwrite the status box and move the two bars. A
 * completion appends file counts, refreshes the active list window when it shows the task's
 * destination, and may restore the previously active tab. Each action lives in one menu-item click
 * handler, and the double-click and keyboard handlers reach it through PerformClick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.FileMasterService;
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor {
	public class FileTaskPanel : TabPanel {
		/// <summary>
		/// Overall progress bar, driven by StatusValueAll in the status-change handler.
		/// </summary>
		private LANLALOR.WCL.ColorProgressBar pbFileStatusAll;
		/// <summary>
		/// Source of the TaskComplete, OnError and StatusChange events handled below, and owner of
		/// the selected, executing and finished task state the menus query.
		/// </summary>
		public FileTaskListView fileTaskListView;
		private System.Windows.Forms.Label lblFileTaskStatus;
		public System.Windows.Forms.TextBox txtFileTaskStatus;
		private System.Windows.Forms.Label lblFileStatusAll;
		/// <summary>
		/// Per-task progress bar, driven by StatusValue in the status-change handler.
		/// </summary>
		private LANLALOR.WCL.ColorProgressBar pbfileTask;
		private System.Windows.Forms.Panel pnFileTaskTop;
		public LANLALOR.WCL.LanlalorButton btnFileTaskMenu;
		private System.Windows.Forms.ContextMenu contextFileTask;
		private LanlalorImageMenuItem mnFileTaskRemoveFinished;
		private LanlalorImageMenuItem mnFileTaskAbort;
		private System.Windows.Forms.ContextMenu contextFileTaskSelect;
		private LanlalorImageMenuItem mnFileTaskSelShowTarget;
		/// <summary>
		/// Separator entry (text "-") between the show-target item and the favourite/undo/repeat
		/// group.
		/// </summary>
		private LanlalorImageMenuItem menuItem14;
		private LanlalorImageMenuItem mnFileTaskSelAddFav;
		private LanlalorImageMenuItem mnFileTaskSelUndo;
		private LanlalorImageMenuItem mnFileTaskSelRepeat;
		private LanlalorImageMenuItem menuItem21;
		private LanlalorImageMenuItem mnFileTaskSelDelete;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent wires every event handler in this class, so the handlers below only
		/// run on an instance built through this constructor.
		/// </summary>
		public FileTaskPanel() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileTaskPanel));
			this.pbFileStatusAll = new LANLALOR.WCL.ColorProgressBar();
			this.fileTaskListView = new LANLALOR.ValviDor.FileTaskListView();
			this.contextFileTaskSelect = new System.Windows.Forms.ContextMenu();
			this.mnFileTaskSelShowTarget = new LanlalorImageMenuItem();
			this.menuItem14 = new LanlalorImageMenuItem();
			this.mnFileTaskSelAddFav = new LanlalorImageMenuItem();
			this.mnFileTaskSelUndo = new LanlalorImageMenuItem();
			this.mnFileTaskSelRepeat = new LanlalorImageMenuItem();
			this.menuItem21 = new LanlalorImageMenuItem();
			this.mnFileTaskSelDelete = new LanlalorImageMenuItem();
			this.lblFileTaskStatus = new System.Windows.Forms.Label();
			this.txtFileTaskStatus = new System.Windows.Forms.TextBox();
			this.lblFileStatusAll = new System.Windows.Forms.Label();
			this.pbfileTask = new LANLALOR.WCL.ColorProgressBar();
			this.pnFileTaskTop = new System.Windows.Forms.Panel();
			this.btnFileTaskMenu = new LANLALOR.WCL.LanlalorButton();
			this.contextFileTask = new System.Windows.Forms.ContextMenu();
			this.mnFileTaskRemoveFinished = new LanlalorImageMenuItem();
			this.mnFileTaskAbort = new LanlalorImageMenuItem();
			this.panel.SuspendLayout();
			this.pnFileTaskTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.pbfileTask);
			this.panel.Controls.Add(this.pbFileStatusAll);
			this.panel.Controls.Add(this.fileTaskListView);
			this.panel.Controls.Add(this.lblFileStatusAll);
			this.panel.Controls.Add(this.lblFileTaskStatus);
			this.panel.Controls.Add(this.txtFileTaskStatus);
			this.panel.Controls.Add(this.pnFileTaskTop);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(751, 522);
			// 
			// pbFileStatusAll
			// 
			this.pbFileStatusAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pbFileStatusAll.BarColor = System.Drawing.Color.Moccasin;
			this.pbFileStatusAll.BorderColor = System.Drawing.Color.Blue;
			this.pbFileStatusAll.FillStyle = LANLALOR.WCL.ColorProgressBar.FillStyles.CircleToCorner;
			this.pbFileStatusAll.Location = new System.Drawing.Point(84, 450);
			this.pbFileStatusAll.Maximum = 100;
			this.pbFileStatusAll.Minimum = 0;
			this.pbFileStatusAll.Name = "pbFileStatusAll";
			this.pbFileStatusAll.Size = new System.Drawing.Size(663, 12);
			this.pbFileStatusAll.Step = 10;
			this.pbFileStatusAll.TabIndex = 13;
			this.pbFileStatusAll.Value = 0;
			// 
			// fileTaskListView
			// 
			this.fileTaskListView.AllowColumnReorder = true;
			this.fileTaskListView.BackColor = System.Drawing.Color.Pink;
			this.fileTaskListView.ContextMenu = this.contextFileTaskSelect;
			this.fileTaskListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileTaskListView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fileTaskListView.FullRowSelect = true;
			this.fileTaskListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.fileTaskListView.HideSelection = false;
			this.fileTaskListView.LabelWrap = false;
			this.fileTaskListView.Location = new System.Drawing.Point(0, 19);
			this.fileTaskListView.MultiSelect = false;
			this.fileTaskListView.Name = "fileTaskListView";
			this.fileTaskListView.Size = new System.Drawing.Size(751, 431);
			this.fileTaskListView.TabIndex = 7;
			this.fileTaskListView.View = System.Windows.Forms.View.Details;
			this.fileTaskListView.TaskComplete += new System.EventHandler(this.fileTaskListView_TaskComplete);
			this.fileTaskListView.DoubleClick += new System.EventHandler(this.fileTaskListView_DoubleClick);
			this.fileTaskListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileTaskListView_KeyDown);
			this.fileTaskListView.OnError += new LANLALOR.FileMasterService.LanlalorFileEventHandler(this.fileTaskListView_OnError);
			this.fileTaskListView.StatusChange += new LANLALOR.FileMasterService.LanlalorFileEventHandler(this.fileTaskListView_StatusChange);
			// 
			// contextFileTaskSelect
			// 
			this.contextFileTaskSelect.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFileTaskSelShowTarget,
            this.menuItem14,
            this.mnFileTaskSelAddFav,
            this.mnFileTaskSelUndo,
            this.mnFileTaskSelRepeat,
            this.menuItem21,
            this.mnFileTaskSelDelete});
			this.contextFileTaskSelect.Popup += new System.EventHandler(this.contextFileTaskSelect_Popup);
			// 
			// mnFileTaskSelShowTarget
			// 
			this.mnFileTaskSelShowTarget.Icon = null;
			this.mnFileTaskSelShowTarget.Image = null;
			this.mnFileTaskSelShowTarget.Index = 0;
			this.mnFileTaskSelShowTarget.OwnerDraw = true;
			this.mnFileTaskSelShowTarget.ShortCutKey = "Enter";
			this.mnFileTaskSelShowTarget.Tag = null;
			this.mnFileTaskSelShowTarget.Text = "ターゲットを表示(&T)";
			this.mnFileTaskSelShowTarget.TopLevel = false;
			this.mnFileTaskSelShowTarget.Click += new System.EventHandler(this.mnFileTaskOpenTarget_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Icon = null;
			this.menuItem14.Image = null;
			this.menuItem14.Index = 1;
			this.menuItem14.OwnerDraw = true;
			this.menuItem14.ShortCutKey = "";
			this.menuItem14.Tag = null;
			this.menuItem14.Text = "-";
			this.menuItem14.TopLevel = false;
			// 
			// mnFileTaskSelAddFav
			// 
			this.mnFileTaskSelAddFav.Icon = null;
			this.mnFileTaskSelAddFav.Image = ((System.Drawing.Image)(resources.GetObject("mnFileTaskSelAddFav.Image")));
			this.mnFileTaskSelAddFav.Index = 2;
			this.mnFileTaskSelAddFav.OwnerDraw = true;
			this.mnFileTaskSelAddFav.ShortCutKey = "Ctrl+D";
			this.mnFileTaskSelAddFav.Tag = null;
			this.mnFileTaskSelAddFav.Text = "このタスクをお気に入りに追加(&D)";
			this.mnFileTaskSelAddFav.TopLevel = false;
			this.mnFileTaskSelAddFav.Click += new System.EventHandler(this.mnFileTaskSelAddFav_Click);
			// 
			// mnFileTaskSelUndo
			// 
			this.mnFileTaskSelUndo.Icon = null;
			this.mnFileTaskSelUndo.Image = ((System.Drawing.Image)(resources.GetObject("mnFileTaskSelUndo.Image")));
			this.mnFileTaskSelUndo.Index = 3;
			this.mnFileTaskSelUndo.OwnerDraw = true;
			this.mnFileTaskSelUndo.ShortCutKey = "Ctrl+Z";
			this.mnFileTaskSelUndo.Tag = null;
			this.mnFileTaskSelUndo.Text = "このタスクを元に戻す(&U)";
			this.mnFileTaskSelUndo.TopLevel = false;
			this.mnFileTaskSelUndo.Click += new System.EventHandler(this.mnFileTaskSelUndo_Click);
			// 
			// mnFileTaskSelRepeat
			// 
			this.mnFileTaskSelRepeat.Icon = null;
			this.mnFileTaskSelRepeat.Image = null;
			this.mnFileTaskSelRepeat.Index = 4;
			this.mnFileTaskSelRepeat.OwnerDraw = true;
			this.mnFileTaskSelRepeat.ShortCutKey = "Ctrl+R";
			this.mnFileTaskSelRepeat.Tag = null;
			this.mnFileTaskSelRepeat.Text = "このタスクを再度実行する(&R)";
			this.mnFileTaskSelRepeat.TopLevel = false;
			this.mnFileTaskSelRepeat.Click += new System.EventHandler(this.mnFileTaskSelRepeat_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Icon = null;
			this.menuItem21.Image = null;
			this.menuItem21.Index = 5;
			this.menuItem21.OwnerDraw = true;
			this.menuItem21.ShortCutKey = "";
			this.menuItem21.Tag = null;
			this.menuItem21.Text = "-";
			this.menuItem21.TopLevel = false;
			// 
			// mnFileTaskSelDelete
			// 
			this.mnFileTaskSelDelete.Icon = null;
			this.mnFileTaskSelDelete.Image = null;
			this.mnFileTaskSelDelete.Index = 6;
			this.mnFileTaskSelDelete.OwnerDraw = true;
			this.mnFileTaskSelDelete.ShortCutKey = "Del";
			this.mnFileTaskSelDelete.Tag = null;
			this.mnFileTaskSelDelete.Text = "このタスクをリストから削除(&L)";
			this.mnFileTaskSelDelete.TopLevel = false;
			this.mnFileTaskSelDelete.Click += new System.EventHandler(this.mnFileTaskSelDelete_Click);
			// 
			// lblFileTaskStatus
			// 
			this.lblFileTaskStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblFileTaskStatus.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFileTaskStatus.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblFileTaskStatus.Location = new System.Drawing.Point(0, 466);
			this.lblFileTaskStatus.Name = "lblFileTaskStatus";
			this.lblFileTaskStatus.Size = new System.Drawing.Size(751, 16);
			this.lblFileTaskStatus.TabIndex = 9;
			this.lblFileTaskStatus.Text = "個別ステータス";
			this.lblFileTaskStatus.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtFileTaskStatus
			// 
			this.txtFileTaskStatus.AllowDrop = true;
			this.txtFileTaskStatus.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(203)));
			this.txtFileTaskStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtFileTaskStatus.ForeColor = System.Drawing.Color.MediumBlue;
			this.txtFileTaskStatus.Location = new System.Drawing.Point(0, 482);
			this.txtFileTaskStatus.Multiline = true;
			this.txtFileTaskStatus.Name = "txtFileTaskStatus";
			this.txtFileTaskStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtFileTaskStatus.Size = new System.Drawing.Size(751, 40);
			this.txtFileTaskStatus.TabIndex = 8;
			this.txtFileTaskStatus.Text = "";
			// 
			// lblFileStatusAll
			// 
			this.lblFileStatusAll.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblFileStatusAll.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFileStatusAll.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblFileStatusAll.Location = new System.Drawing.Point(0, 450);
			this.lblFileStatusAll.Name = "lblFileStatusAll";
			this.lblFileStatusAll.Size = new System.Drawing.Size(751, 16);
			this.lblFileStatusAll.TabIndex = 12;
			this.lblFileStatusAll.Text = "全体ステータス";
			this.lblFileStatusAll.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// pbfileTask
			// 
			this.pbfileTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pbfileTask.BarColor = System.Drawing.Color.Pink;
			this.pbfileTask.BorderColor = System.Drawing.Color.Blue;
			this.pbfileTask.FillStyle = LANLALOR.WCL.ColorProgressBar.FillStyles.CircleToCorner;
			this.pbfileTask.Location = new System.Drawing.Point(84, 466);
			this.pbfileTask.Maximum = 100;
			this.pbfileTask.Minimum = 0;
			this.pbfileTask.Name = "pbfileTask";
			this.pbfileTask.Size = new System.Drawing.Size(663, 12);
			this.pbfileTask.Step = 10;
			this.pbfileTask.TabIndex = 11;
			this.pbfileTask.Value = 0;
			// 
			// pnFileTaskTop
			// 
			this.pnFileTaskTop.Controls.Add(this.btnFileTaskMenu);
			this.pnFileTaskTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnFileTaskTop.Location = new System.Drawing.Point(0, 0);
			this.pnFileTaskTop.Name = "pnFileTaskTop";
			this.pnFileTaskTop.Size = new System.Drawing.Size(751, 19);
			this.pnFileTaskTop.TabIndex = 10;
			// 
			// btnFileTaskMenu
			// 
			this.btnFileTaskMenu.Angle = 0F;
			this.btnFileTaskMenu.EnabledOverColor = true;
			this.btnFileTaskMenu.EndColor = System.Drawing.Color.HotPink;
			this.btnFileTaskMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFileTaskMenu.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnFileTaskMenu.ForeColor = System.Drawing.Color.Blue;
			this.btnFileTaskMenu.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnFileTaskMenu.Location = new System.Drawing.Point(0, 0);
			this.btnFileTaskMenu.Name = "btnFileTaskMenu";
			this.btnFileTaskMenu.Size = new System.Drawing.Size(120, 19);
			this.btnFileTaskMenu.StartColor = System.Drawing.Color.Pink;
			this.btnFileTaskMenu.TabIndex = 0;
			this.btnFileTaskMenu.Text = "ファイルタスクメニュー(&T)";
			this.btnFileTaskMenu.Click += new System.EventHandler(this.btnFileTaskMenu_Click);
			// 
			// contextFileTask
			// 
			this.contextFileTask.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnFileTaskRemoveFinished,
            this.mnFileTaskAbort});
			// 
			// mnFileTaskRemoveFinished
			// 
			this.mnFileTaskRemoveFinished.Icon = null;
			this.mnFileTaskRemoveFinished.Image = ((System.Drawing.Image)(resources.GetObject("mnFileTaskRemoveFinished.Image")));
			this.mnFileTaskRemoveFinished.Index = 0;
			this.mnFileTaskRemoveFinished.OwnerDraw = true;
			this.mnFileTaskRemoveFinished.ShortCutKey = "Ctrl+Del";
			this.mnFileTaskRemoveFinished.Tag = null;
			this.mnFileTaskRemoveFinished.Text = "完了したタスクをリストから削除(&C)";
			this.mnFileTaskRemoveFinished.TopLevel = false;
			this.mnFileTaskRemoveFinished.Click += new System.EventHandler(this.mnFileTaskRemoveFinished_Click);
			// 
			// mnFileTaskAbort
			// 
			this.mnFileTaskAbort.Icon = null;
			this.mnFileTaskAbort.Image = null;
			this.mnFileTaskAbort.Index = 1;
			this.mnFileTaskAbort.OwnerDraw = true;
			this.mnFileTaskAbort.ShortCutKey = "Ctrl+A";
			this.mnFileTaskAbort.Tag = null;
			this.mnFileTaskAbort.Text = "実行中のタスクを中止する(&A)";
			this.mnFileTaskAbort.TopLevel = false;
			this.mnFileTaskAbort.Click += new System.EventHandler(this.mnFileTaskAbort_Click);
			// 
			// FileTaskPanel
			// 
			this.Name = "FileTaskPanel";
			this.Size = new System.Drawing.Size(751, 522);
			this.panel.ResumeLayout(false);
			this.pnFileTaskTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public bool FinishedFileTask {
			get {
				return fileTaskListView.FinishedTask;
			}
		}

		/// <summary>
		/// Caption and image index for the tab page this panel is bound to.
		/// </summary>
		public override void BindTabInfo() {
			RelatedTabPage.Text = "ファイルタスク";
			RelatedTabPage.ImageIndex = 4;
		}

		/// <summary>
		/// The base class colours the panel, then the menu button is coloured separately through
		/// SetButtonColor.
		/// </summary>
		public override void SetColor(Color foreColor, Color backColor) {
			base.SetColor(foreColor,backColor);

			SetButtonColor(btnFileTaskMenu,foreColor,backColor);
		}

		/**
		 * タスクステータスを表示コントロールへ挿入
		 */
		private void SetFileTaskStatus(string text) {
			// Assignment replaces the previous text instead of appending to it.
			txtFileTaskStatus.Text = text;
		}

		private void fileTaskListView_OnError(object sender, LanlalorFileEventArgs e) {
			// The trailing line break means counts later appended by the completion handler start
			// on their own line.
			SetFileTaskStatus(e.Exception.Message + "\r\n");
		}

		private void fileTaskListView_StatusChange(object sender, LanlalorFileEventArgs e) {
			// Status events arrive from worker threads; the handler re-posts itself to the UI
			// thread with BeginInvoke and returns, so the controls below are only touched on the
			// UI thread.
			if(this.InvokeRequired) {
				int workerThreads;
				int portThreads;
				// Counts the currently free thread-pool worker and completion-port threads; only
				// the worker count is checked.
				ThreadPool.GetAvailableThreads(out workerThreads,out portThreads);
				// The re-post is made only while more than one pool worker thread is free;
				// otherwise this status update is dropped rather than queued.
				if(workerThreads > 1) {
					// The delegate points back at this same handler, so the posted call re-enters
					// it on the UI thread, where InvokeRequired is false.
					LanlalorFileEventHandler del = new LanlalorFileEventHandler(this.fileTaskListView_StatusChange);
					BeginInvoke(del,new object[] {sender,e});
				}
				return;
			}

			// Each status change replaces the whole text box, so only the latest status string is
			// shown.
			SetFileTaskStatus(e.StatusString + "\r\n");
			// Both bars were given Minimum 0 and Maximum 100 in InitializeComponent, and the event
			// values are assigned unchanged.
			pbfileTask.Value = e.StatusValue;
			pbFileStatusAll.Value = e.StatusValueAll;
		}

		private void fileTaskListView_TaskComplete(object sender, EventArgs e) {
			// For this event the sender is the completed FileTask itself, not the list view.
			FileTask fileTask = (FileTask)sender;
			if(fileTask.CmdType == LanlalorFileCommandTypeEnum.Copy ||
				fileTask.CmdType == LanlalorFileCommandTypeEnum.Move) {
				// Completion counts are appended after the last status string instead of replacing
				// it.
				txtFileTaskStatus.Text += "処理ファイル数：" + fileTask.ProcessedFileCount + "/" + fileTask.AllFileCount
					+ "　スキップファイル数：" + fileTask.SkipFileCount + "/" + fileTask.AllFileCount;
				//表示
				ListViewForm fileList = (ListViewForm)this.MainForm.ActiveMdiChild;
				// The target list is refreshed only when the active child window is showing the
				// task's destination folder.
				if(fileList != null && fileTask.Dest == fileList.listView.SelectDirPath) {
					// The selection state is read before the refresh, so items the user had
					// already selected are not overridden.
					bool isSelected = fileList.listView.SelectedItems.Count > 0;
					// The list is refreshed first so items for the new files exist before they are
					// looked up by path.
					fileList.FileSystemModifyProcess();
					ListViewItem item = null;
					// With no prior selection, every item found across all files and requests is
					// selected, not only the last one.
					foreach(LanlalorFile file in fileTask.LanlalorFileList) {
						LanlalorFileRequest[] reqs = file.Requests;
						foreach(LanlalorFileRequest req in reqs) {
							// Each request's undo destination path is used to find the list item
							// for the copied or moved file.
							string dest = req.UndoDestPath;
							item = ListViewHelper.GetListViewItemFromIndex(fileList, dest);
							if(item != null) {
								// New items are selected only when nothing was selected before;
								// they are always scrolled into view.
								if(!isSelected) {
									item.Selected = true;
								}
								item.EnsureVisible();
							}
						}
					}
				}
			}
			else if(fileTask.CmdType == LanlalorFileCommandTypeEnum.Delete) {
				// Delete tasks report only the total file count.
				txtFileTaskStatus.Text += "削除ファイル数：" + fileTask.AllFileCount;
			}

			// ファイルタスクタブをアクティブにする
			if(FileController.GetInstance().Setting.EnabledFileTaskTabActive && FinishedFileTask) {
				// This waits 5000 ms inside the completion handler before the previous tab is
				// restored.
				DateTimeUtility.WaitTime(5000);
				// This runs only when the setting is on and the list reports its tasks as
				// finished.
				MainViewHelper.RestorePrevActiveFileTaskTab();
			}
		}

		private void mnFileTaskRemoveFinished_Click(object sender, EventArgs e) {
			fileTaskListView.RemoveFinishedItem();
		}

		private void mnFileTaskOpenTarget_Click(object sender, EventArgs e) {
			// The path comes from the selected task in the list view.
			string path = fileTaskListView.GetSelectedTargetPath();

			// GetSelectedTargetPath yields an empty string when there is no target; that case
			// warns and stops.
			if(path == string.Empty) {
				MsgBoxManager.ShowWarning(Application.ProductName,"ターゲットパスが存在しません。");
				return;
			}

			// The active MDI child is used as the window that navigates to the target.
			ListViewForm fileList = (ListViewForm)this.MainForm.ActiveMdiChild;
			if(fileList != null) {
				fileList.SetSelectPath(path);
			}
			else {
				// With no active list window, a new one of the default type is opened at the path.
				MainForm.AddListViewForm(_controller.Setting.DefaultListViewType,path);
			}
		}

		private void fileTaskListView_DoubleClick(object sender, EventArgs e) {
			// Double-click reuses the show-target menu action, so both follow the same empty-path
			// check.
			mnFileTaskSelShowTarget.PerformClick();
		}

		private void fileTaskListView_KeyDown(object sender, KeyEventArgs e) {
			// With Ctrl held, keys map to the panel-menu and favourite/repeat/undo items; without
			// it, Return and Delete act on the selected task only.
			if(e.Control) {
				if(e.KeyCode == Keys.Delete) {
					// Each Ctrl combination here matches the ShortCutKey text given to the
					// corresponding menu item in InitializeComponent.
					mnFileTaskRemoveFinished.PerformClick();
				}
				else if(e.KeyCode == Keys.A) {
					mnFileTaskAbort.PerformClick();
				}
				else if(e.KeyCode == Keys.D) {
					mnFileTaskSelAddFav.PerformClick();
				}
				else if(e.KeyCode == Keys.R) {
					mnFileTaskSelRepeat.PerformClick();
				}
				else if(e.KeyCode == Keys.Z) {
					mnFileTaskSelUndo.PerformClick();
				}
			}
			else {
				if(e.KeyCode == Keys.Return) {
					mnFileTaskSelShowTarget.PerformClick();
				}
				else if(e.KeyCode == Keys.Delete) {
					mnFileTaskSelDelete.PerformClick();
				}
			}
		}

		private void btnFileTaskMenu_Click(object sender, EventArgs e) {
			// The context menu is attached only while it is shown below the button, then detached
			// so a right-click on the button does not open it.
			btnFileTaskMenu.ContextMenu = contextFileTask;
			// The menu opens at the button's bottom-left corner, one button height below its top.
			contextFileTask.Show(btnFileTaskMenu,new Point(0,btnFileTaskMenu.Height));
			btnFileTaskMenu.ContextMenu = null;
		}

		private void mnFileTaskAbort_Click(object sender, EventArgs e) {
			// ExecutingFileTask yields null when no task is running; that case warns and stops.
			FileTask task = fileTaskListView.ExecutingFileTask;
			if(task == null) {
				MsgBoxManager.ShowWarning(Application.ProductName,"現在実行中のファイルタスクはありません。");
				return;
			}
			// Abort returns false when the task finished before it could be stopped.
			bool isAborted = task.Abort();
			if(!isAborted) {
				MsgBoxManager.ShowWarning(Application.ProductName,"すでにファイルタスクが完了していたため、中止できませんでした。");
			}
		}

		private void mnFileTaskSelAddFav_Click(object sender, EventArgs e) {
			FileTask task = fileTaskListView.SelectedFileTask;
			if(task == null)
				return ;
			// The favourite is proposed under the folder currently selected in the favourites tree
			// panel.
			FavoriteTreeView source = PanelManager.GetInstance().FavTreePanel.FavoriteTreeView;
			FavoriteTreeNode destNode = source.GetSelectedFolder();
			FavoriteForm frmFav = new FavoriteForm(destNode);
			// The task's operation is loaded into the modal favourite dialog before it is shown.
			frmFav.SetFileOperationFavorite(task);
			frmFav.ShowDialog();
			// Repaints the panel after the modal dialog closes.
			this.Refresh();
		}

		private void mnFileTaskSelUndo_Click(object sender, EventArgs e) {
			FileTask task = fileTaskListView.SelectedFileTask;
			// The selected task is handed to MainViewHelper without a null check here; the popup
			// handler disables this item when nothing is selected.
			MainViewHelper.UndoFileTask(task);
		}

		private void mnFileTaskSelDelete_Click(object sender, EventArgs e) {
			// Removes only the selected task; the context menu disables this while that task is
			// executing.
			fileTaskListView.RemoveSelectedItem();
		}

		private void mnFileTaskSelRepeat_Click(object sender, EventArgs e) {
			// The list view re-runs the selected task.
			fileTaskListView.RepeatSelectedItem();
		}

		private void contextFileTaskSelect_Popup(object sender, EventArgs e) {
			FileTask task = fileTaskListView.SelectedFileTask;
			// Every item, separators included, is disabled when nothing is selected.
			foreach(MenuItem item in contextFileTaskSelect.MenuItems) {
				// This also re-enables every item when a task is selected, before the two
				// item-specific checks below narrow it.
				item.Enabled = !(task == null); 
			}
			if(task != null) {
				// A running task cannot be removed, and undo is offered only when the list says
				// the selection can be undone.
				mnFileTaskSelDelete.Enabled = !fileTaskListView.IsSelectedItemExecuting;
				mnFileTaskSelUndo.Enabled = fileTaskListView.CanUndoSelectedItem;
			}
		}
	}
}
