/*
 * Hosts the folder tree in a tab panel and routes its events into the main form and a shared
 * controller. Selecting a node opens a list form or points the active one at that folder. Mouse
 * clicks open context menus or configured commands, and drags from or onto nodes become copy,
 * move, shortcut or recycle operations. Drag state lives on the controller: ItemDrag fills it, and
 * DragEnter, DragOver and DragDrop read it. The main form's IsTreeViewRefresh flag is shared with
 * AfterSelect, so that selections made by code are not treated as navigation. Initialize must be
 * called to wire the handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;


namespace LANLALOR.ValviDor {
	public class TreeViewPanel : TabPanel {
		private const int WM_DRAWITEM = 0x002B;
		private const int WM_MEASUREITEM = 0x002C;
		private const int WM_INITMENUPOPUP = 0x0117;

		public ExplorerTree treeView;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// True from the start of an inline rename until it ends or is cancelled. While it is set,
		/// the Delete key does not send the folder to the recycle bin.
		/// </summary>
		private bool _isTreeLableEditing = false;

		#region 初期化処理

		public TreeViewPanel() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.treeView = new LANLALOR.ExplorerControls.ExplorerTree();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.treeView);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(751, 570);
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.EnabledMouseOverActive = true;
			this.treeView.LastExpandSelectNode = null;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(751, 570);
			this.treeView.TabIndex = 0;
			// 
			// TreeViewPanel
			// 
			this.Name = "TreeViewPanel";
			this.Size = new System.Drawing.Size(751, 570);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// treeViewを取得
		/// </summary>
		public ExplorerTree TreeView {
			get { return treeView; }
		}

		/// <summary>
		/// タブ情報のセット
		/// </summary>
		public override void BindTabInfo() {
			RelatedTabPage.Text = "フォルダ";
			RelatedTabPage.ImageIndex = 0;
		}

		/// <summary>初期化</summary>
		public void Initialize() {
			// Copies the tree's normal-folder image index into the list item's static field, so
			// list items use the same folder image index as the tree. It then prepares the tree
			// and wires the handlers.
			ExplorerListViewItem.INDEX_NORMAL_FOLDER = ExplorerTree.INDEX_NORMAL_FOLDER;
			this.treeView.Initialize();

			InitializeTreeView();
		}

		/// <summary>
		/// TreeViewの初期化
		/// </summary>
		public void InitializeTreeView() {
			this.treeView.AllowDrop = true;
			this.treeView.InnerTreeView.AllowDrop = true;

			this.treeView.InnerTreeView.LabelEdit = true;//Treeノードの編集
			this.treeView.InnerTreeView.HotTracking = false;//ノードの下線を消す。
			this.treeView.InnerTreeView.BorderStyle = BorderStyle.None; // ボーダースタイルをなくす。
			this.treeView.InnerTreeView.Font = FontUtility.Create(9f);

			// Raised after an asynchronous tree refresh. Its handler clears IsTreeViewRefresh,
			// ending the period in which selection changes are ignored.
			this.treeView.AfterRefreshTreeAsync += new EventHandler(treeView_AfterRefreshTreeAsync); // 非同期でツリーが変更された後のイベント
			#region Event
			this.treeView.InnerTreeView.KeyDown += new KeyEventHandler(this.treeView_KeyDown); // キーの動作ノード

			// The same handler serves plain key-down events and the tree's control-key pre-event,
			// so Ctrl shortcuts follow one path either way.
			this.treeView.PreKeyDownWithControl += new KeyEventHandler(this.treeView_KeyDown); // コントロールキーが押された時のイベント

			this.treeView.InnerTreeView.DragOver += new DragEventHandler(this.treeView_DragOver); // jvf移動時にノードを選択
			this.treeView.InnerTreeView.DragDrop += new DragEventHandler(this.treeView_DragDrop); // ノードにドロップされた時コピー移動処理

			this.treeView.InnerTreeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect); // ノードが選択されたとのイベント
			this.treeView.InnerTreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit); // ノードのラベルを変更する直前のイベント
			this.treeView.InnerTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.treeView_AfterLabelEdit); // ノードのラベルを変更した

			this.treeView.InnerTreeView.QueryContinueDrag += new QueryContinueDragEventHandler(treeView_QueryContinueDrag);
			this.treeView.InnerTreeView.MouseUp += new MouseEventHandler(treeView_MouseUp);
			this.treeView.InnerTreeView.ItemDrag += new ItemDragEventHandler(this.treeView_ItemDrag); // ドラッグを開始した
			this.treeView.InnerTreeView.DragEnter += new DragEventHandler(this.treeView_DragEnter); // ツリー上にドラッグアンドドロップが入ったとき
			this.treeView.InnerTreeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
			this.treeView.InnerTreeView.MouseWheel += new MouseEventHandler(treeView_MouseWheel);
			#endregion
		}

		/// <summary>
		/// 色のセット
		/// </summary>
		/// <param name="foreColor">前景色</param>
		/// <param name="backColor">背景色</param>
		public override void SetColor(Color foreColor, Color backColor) {
			base.SetColor(foreColor, backColor);
			// Selected nodes get white text on the panel background darkened by 0.2, so the
			// selection follows whatever colors SetColor receives.
			this.treeView.InnerTreeView.SelectNodeForeColor = Color.White;
			this.treeView.InnerTreeView.SelectNodeBackColor = ControlPaint.Dark(backColor, 0.2f);
		}

		/// <summary>TreeViewでパスを選択した時にListViewのパスが変更される
		/// Tag情報にフォルダ情報が追加されるのでそちらで処理</summary>
		/// <param name="sender">TreeView</param>
		/// <param name="e"></param>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e) {
			string path = string.Empty;
			CShItem item = null;
			Form activeChild = null;

			try {
				// Selections caused by code (refreshes, re-expanding in DragDrop, or this
				// handler's own node removal) arrive while the flag is set and are ignored.
				if (this.MainForm.IsTreeViewRefresh)
					return;

				// While a drag image is showing, DragOver is selecting nodes under the cursor.
				// Here the tree only scrolls a neighbouring node into view so the user can keep
				// dragging, and nothing navigates.
				if (this._controller.DragImageForm.Visible) {
					if (e.Node == this.treeView.InnerTreeView.TopNode) {
						if (e.Node.PrevNode != null)
							e.Node.PrevNode.EnsureVisible();
						else if (e.Node.Parent != null)
							e.Node.Parent.EnsureVisible();
					}
					else if (e.Node.NextNode != null && !e.Node.IsVisible) {
						e.Node.NextNode.EnsureVisible();
					}
					return;
				}

				item = this.treeView.SelectedItem;
				if (item == null) {
					return;
				}
				path = item.Path;
				if (item.IsLink) {
					path = FolderItemUtil.GetLinkPath(path);
				}
				activeChild = this.MainForm.ActiveMdiChild;

			} catch (Exception e2) {
				LanlalorLogger.GetInstance().FileWrite(e2);
			}

			if (path != string.Empty) {
				try {
					// The flag is set for the whole block, so any nested AfterSelect (for example
					// from Remove changing the selection) returns at once. The finally block
					// clears it again.
					this.MainForm.IsTreeViewRefresh = true;
					// A file-system folder that no longer exists on disk is not opened. A disk
					// node just scrolls the previous visible node into view; any other node is
					// removed from the tree.
					if (item.IsFileSystem && item.IsFolder && !LanlalorDirectory.ExistsDir(path)) {
						if (item.IsDisk) {
							this.treeView.InnerTreeView.SelectedNode.PrevVisibleNode.EnsureVisible();
						}
						else {
							this.treeView.InnerTreeView.SelectedNode.Remove();
						}
					}
					else if (activeChild != null) {
						// With an MDI child open, that child is assumed to be a ListViewForm and
						// is navigated in place. Otherwise a new list form is opened with the
						// default view type.
						ListViewForm form = (ListViewForm)activeChild;
						form.SetSelectPath(item);
					}
					else {
						if (FileUtility.IsMyDocSubDir(path)) {
							path = MainViewHelper.GetReplaceSpecialPath(path);
						}
						this.MainForm.AddListViewForm(this._controller.Setting.DefaultListViewType, path);
					}
				}
				finally {
					this.MainForm.IsTreeViewRefresh = false;
				}
			}
		}

		private void treeView_MouseDown(object sender, MouseEventArgs e) {
		}

		private void treeView_MouseUp(object sender, MouseEventArgs e) {
			// Menus and commands act on mouse-up over a node. Clicks on empty tree area do
			// nothing.
			TreeNode node = this.treeView.InnerTreeView.GetNodeAt(e.X, e.Y);

			if (node != null) {
				ShowTreeViewContextMenu(node, e);
			}
		}

		public void ShowTreeViewContextMenu(TreeNode tn, MouseEventArgs e) {

			CShItem item = (CShItem)tn.Tag;
			if (e.Button == MouseButtons.Right) {
				CShItem parentItem = tn.Parent == null ? null : (CShItem)tn.Parent.Tag;
				Win32.POINTAPI apiPoint = new Win32.POINTAPI();

				// マウスを取得する。
				Win32.ClientToScreen(base.Handle, ref apiPoint);

				// e comes from the inner tree view, so its point is converted using that control
				// before the controller builds the menu at screen coordinates.
				var clientPoint = this.treeView.InnerTreeView.PointToScreen(new Point(e.X, e.Y));
				this._controller.GetExplorerContextMenu(item, parentItem, this.Handle, clientPoint.X, clientPoint.Y);
			} else if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Shift) {
				if (item.Path.StartsWith("::") || LanlalorDirectory.ExistsDir(item.Path)) {
					string sPath = MainViewHelper.GetReplaceSpecialPath(item.Path);
					this.MainForm.AddListViewForm(this._controller.Setting.DefaultListViewType, sPath);
				} else {
					var form = this.MainForm.AddListViewForm();
					form.ViewType = this._controller.Setting.DefaultListViewType;
					form.SetSelectPath(item);
				}
			} else if (e.Button == MouseButtons.Middle) {
				var command = CommandManager.GetInstance().GetCommand(_controller.Setting.TreeViewMiddleClickAction);
				if (command != null) {
					// The node is put on the command's Tag before Execute, so the command receives
					// both the item and its tree node.
					command.Tag = tn;
					command.Execute(item);
				}
			}
		}

		/// <summary>
		/// TreeViewからドラック
		/// </summary>
		/// <param name="sender">TreeView</param>
		/// <param name="e"></param>
		private void treeView_ItemDrag(object sender, ItemDragEventArgs e) {
			TreeNode nd = (TreeNode)e.Item;
			CShItem item = (CShItem)nd.Tag;
			// The drag starts only for items that are folders or file-system items; anything else
			// returns before any drag state is touched.
			if (!item.IsFolder && !item.IsFileSystem)
				return;

			try {
				// If the icon cannot be extracted, the drag image is shown without one instead of
				// aborting the drag.
				Icon icon = Utility.ExtractIcons.GetIconForSize(item.Path, false);
				this._controller.DragImageForm.SetImage(icon);
			} catch {
				this._controller.DragImageForm.SetImage(null);
			}
			this._controller.DragImageForm.Visible = true;


			treeView.Focus();
			string sPath = item.Path;

			//Drag and Dropの準備
			this._controller.DragDropData.Clear();
			// The controller keeps the single source item, its node, the mouse button and the
			// start path. DragDrop later uses DragButton to choose between acting at once and
			// showing the drop menu.
			this._controller.DragDropData.SourceItems = new CShItem[] { item };
			this._controller.DragDropData.SourceTn = nd;
			this._controller.DragButton = e.Button;
			this._controller.DragStartPath = sPath;
			this._controller.DragImageForm.TargetName = System.IO.Path.GetFileName(sPath);

			// The path is offered as FileDrop so this tree's own drop handler and other programs
			// can read it. DoDragDrop returns only when the drag ends.
			DataObject obj = new DataObject(DataFormats.FileDrop, new string[] { sPath });
			treeView.DoDragDrop(obj, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
		}

		/// <summary>
		/// TreeViewにドロップされたときの処理
		/// </summary>
		/// <param name="sender">TreeView</param>
		/// <param name="e"></param>
		private void treeView_DragDrop(object sender, DragEventArgs e) {
			// The event args are stored on the controller, and the data and effect below are read
			// back from there.
			this._controller.DragEventArgs = e;
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// ファイルのパスを取得する。
				Point p = treeView.InnerTreeView.PointToClient(new Point(e.X, e.Y));
				TreeNode node = treeView.InnerTreeView.GetNodeAt(p);
				string[] sourceItemPaths = (string[])this._controller.DragEventArgs.Data.GetData(DataFormats.FileDrop);

				if (node != null) {
					CShItem item = (CShItem)node.Tag;
					if (this._controller.DragButton == MouseButtons.Left) {
						this.Cursor = Cursors.WaitCursor;
						//移動操作を行う。
						string sDestPath = this._controller.GetCreateFolderPath(item.Path);
						if (LanlalorDirectory.ExistsDir(sDestPath)) {
							if (this._controller.DragEventArgs.Effect == DragDropEffects.Link) {
								// ショートカットを作る
								this.MainForm.mnDragDropShortCut.PerformClick();
							} else {
								bool isCopy = (this._controller.DragEventArgs.Effect == DragDropEffects.Copy);
								// Several source paths are joined with "|". For example, C:\a.txt
								// and C:\b.txt become "C:\a.txt|C:\b.txt" in one copy or move
								// task.
								this._controller.AddFileTask(string.Join("|", sourceItemPaths), sDestPath,
									isCopy ? LanlalorFileCommandTypeEnum.Copy : LanlalorFileCommandTypeEnum.Move);
							}
						} else {
							//ごみ箱の場合
							if (item.Path == "::{645FF040-5081-101B-9F08-00AA002F954E}") {
								//ごみ箱に移動
								if (this._controller.DragEventArgs.Effect == DragDropEffects.Copy) {
									this.Cursor = Cursors.Default;
									MsgBoxManager.ShowWarning(Application.ProductName, "ここにコピーすることはできません。");
									return;
								}
								LanlalorFile.MoveRecycleBox(sourceItemPaths);
							}
						}
						this.Cursor = Cursors.Default;
					} else if (this._controller.DragButton == MouseButtons.Right) {
						//移動先ディレクトリが存在しないならreturn
						string sDrct = this._controller.GetCreateFolderPath(item.Path);
						if (!LanlalorDirectory.ExistsDir(sDrct))
							return;

						this._controller.DragDropData.DestItem = item;
						this._controller.DragDropData.DropPoint = new Point(e.X, e.Y);

						this.treeView.ContextMenu = this.MainForm.contextDragDrop;
						this.MainForm.contextDragDrop.Show(this.treeView, p);
						this.treeView.ContextMenu = null;
					}
				}
			}

			// After any drop, the active list form's folder is expanded in the tree again. The
			// flag is set around this so the resulting selection does not trigger navigation.
			var activeListViewForm = (ListViewForm)this.MainForm.ActiveMdiChild;
			if (activeListViewForm != null) {
				CShItem folder = activeListViewForm.listView.SelectFolder;
				if (folder != null && LanlalorDirectory.ExistsDir(folder.Path)) {
					this.MainForm.IsTreeViewRefresh = true;
					this.treeView.ExpandANode(folder);
					this.MainForm.IsTreeViewRefresh = false;
				}
			}
		}

		/// <summary>
		/// ドラック時にTreeView上にマウスがある時に呼ばれる。
		/// 付け加えて、マウスの場所にTreeNodeがあるか確認
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">DragEventArgs</param>
		private void treeView_DragEnter(object sender, DragEventArgs e) {
			//効果適用
			if ((e.KeyState & 8) > 0) {
				e.Effect = DragDropEffects.Copy;
			} else if ((e.KeyState & 4) > 0) {
				e.Effect = DragDropEffects.Move;
			} else if ((e.KeyState & 32) > 0) {
				e.Effect = DragDropEffects.Link;
			} else {
				e.Effect = DragDropEffects.Move;

				Point p = this.treeView.InnerTreeView.PointToClient(new Point(e.X, e.Y));
				TreeNode node = treeView.InnerTreeView.GetNodeAt(p.X, p.Y);
				string[] items = (string[])e.Data.GetData(DataFormats.FileDrop);

				if (items != null && items.Length > 0 && node != null) {
					//同ドライブか否か
					string sourceDrive = FileUtility.GetPathRoot(items[0]).ToUpper();

					CShItem item = (CShItem)node.Tag;
					string sDestPath = this._controller.GetCreateFolderPath(item.Path);
					string destDrive = FileUtility.GetPathRoot(sDestPath).ToUpper();

					if (sourceDrive != destDrive) {
						e.Effect = DragDropEffects.Copy;
					}
				}
			}
			this.treeView.InnerTreeView.Focus();
		}

		/// <summary>ドラック 変更直後に呼ばれる　なんじゃこりゃ
		/// </summary>
		/// <param name="sender">ドラック＆ドロップの送信元</param>
		/// <param name="e">ドラック＆ドロップのイベント情報</param>
		private void treeView_DragOver(object sender, DragEventArgs e) {
			// DragOver runs the DragEnter logic again so the effect follows modifier keys pressed
			// mid-drag. It then selects the node under the cursor if that node is an existing
			// directory or one of the two fixed shell paths. That selection is why AfterSelect
			// must ignore selections while the drag image is visible.
			treeView_DragEnter(sender, e);
			Point p = this.treeView.InnerTreeView.PointToClient(new Point(e.X, e.Y));
			TreeNode node = this.treeView.InnerTreeView.GetNodeAt(p.X, p.Y);
			if (node != null && !node.IsSelected) {
				CShItem item = (CShItem)node.Tag;
				if (LanlalorDirectory.ExistsDir(item.Path) || item.Path == "::{645FF040-5081-101B-9F08-00AA002F954E}" || item.Path == "::{00021400-0000-0000-c000-000000000046}") {
					this.treeView.InnerTreeView.SelectedNode = node;
				}
			}
		}

		private void treeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
			// Escape hides the drag image. It does not touch the drag data on the controller.
			if (e.EscapePressed) {
				this._controller.DragImageForm.Visible = false;
			}
		}

		/// <summary>ツリーでノードを変更する前のイベント</summary>
		/// <param name="sender">TreeView</param>
		/// <param name="e">e.CancelEdit :キャンセル(初期化で必要)
		/// e.Label :変更するノードの文字列(e.Label=e.Labelでデフォルトのノードの文字列が入る)</param>
		private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e) {
			// The editing flag is raised only if the edit was not already cancelled.
			if (!e.CancelEdit)
				this._isTreeLableEditing = true;

			// With RenameUseProperty on, renaming an existing file-system folder is redirected:
			// the inline edit is cancelled and the property window is opened on its rename tab.
			if (this._controller.Setting.RenameUseProperty) {
				CShItem item = this.treeView.SelectedItem;
				if (item.IsFileSystem && LanlalorDirectory.ExistsDir(item.Path)) {
					e.CancelEdit = true;
					this._isTreeLableEditing = false;
					this.MainForm.SetPropertyWindow(item);
					this.MainForm.EnabledPropertyWindow = true;
					MainViewHelper.ActivatePropertyTabForRename();
				}
			}
		}

		/// <summary>ツリーでノードを変更した後のイベント</summary>
		/// <param name="sender">objectエラーが出るときはこいつで解決して</param>
		/// <param name="e">キャンセル,ノードの新しい名前(作成したe.Node.BeginEdit()とかで使用）</param>
		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
			// A null label means the edit ended with no new text, so nothing is renamed.
			if (e.Label == null) {
				this._isTreeLableEditing = false;
				e.CancelEdit = true;
			} else {
				//名称変更
				CShItem item = (CShItem)e.Node.Tag;
				TreeNode node = e.Node;
				string newPath = e.Label;

				try {
					string sRtnPath = MainViewHelper.RenameActiveForm(item.Path, newPath, node);
					// The edit is cancelled so the tree does not apply the typed text itself. The
					// node shows the file name of the path the rename returned, for example
					// "C:\docs\New" gives "New".
					e.CancelEdit = true;
					string label = System.IO.Path.GetFileName(sRtnPath);
					e.Node.Text = label;
				} catch (Exception e2) {
					// On failure the error is shown, and cancelling leaves the old label in place.
					e.CancelEdit = true;
					MsgBoxManager.ShowError(Application.ProductName, e2.Message);
				}
				finally {
					this.MainForm.IsTreeViewRefresh = false;
					this._isTreeLableEditing = false;
					this.treeView.InnerTreeView.EndUpdate();
				}
			}
		}

		private void treeView_AfterRefreshTreeAsync(Object sender, EventArgs e) {
			this.MainForm.IsTreeViewRefresh = false;
		}

		/// <summary>treeViewでkeyが押された時のイベント</summary>
		/// <param name="sender">TreeView</param>
		/// <param name="e">e.Handled :keydownなどの処理をコントロールのKeyDownにもっていく</param>
		private void treeView_KeyDown(object sender, KeyEventArgs e) {
			// Keys count as handled by default. Branches that match no action set Handled back to
			// false so the key passes on. Ctrl and Shift match only when they are the sole
			// modifier held.
			e.Handled = true;
			if (e.Modifiers == Keys.Control) {
				if (e.KeyCode == Keys.C) { // ctrl+c
					this.MainForm.mnEditCopy.PerformClick();
					return;
				} else if (e.KeyCode == Keys.V) {
					this.MainForm.mnEditPaste.PerformClick();
					return;
				} else if (e.KeyCode == Keys.M) {
					this.MainForm.mnEditMove.PerformClick();
					return;
				} else if (e.KeyCode == Keys.X) {
					this.MainForm.mnEditCut.PerformClick();
					return;
				} else {
					e.Handled = false;
				}
			} else if (e.Modifiers == Keys.Shift) {
				if (e.KeyCode == Keys.Delete) {
					this.MainForm.mnEditKill.PerformClick();
					return;
				} else {
					e.Handled = false;
				}
			} else if (e.KeyCode == Keys.Tab) {
				MainViewHelper.ActivateActiveListViewForm();
			} else if (e.KeyCode == Keys.Apps) {
				MainViewHelper.RequestMouseClickToTreeView(this.MainForm);
			} else if (e.KeyCode == Keys.Delete) {
				// Delete while a label is being edited is left to the edit box instead of
				// recycling the folder.
				if (!this._isTreeLableEditing) {
					this.MainForm.mnEditRecycle.PerformClick();
				}
			} else if (e.KeyCode == Keys.F2) {
				// F2 starts an inline rename only when the inner tree has focus and the selected
				// path is an existing directory.
				if (this.treeView.InnerTreeView.Focused && LanlalorDirectory.ExistsDir(this.treeView.SelectedItem.Path)) {
					this.treeView.InnerTreeView.SelectedNode.BeginEdit();
				}
			} else if (e.KeyCode == Keys.F5) {
				this.treeView.RefreshTreeSelectedPath();
			} else if (e.KeyCode == Keys.Escape) {
				if (this._controller.DragImageForm.Visible) {
					this._controller.DragImageForm.Visible = false; // ドラッグ中断
				}
			} else {
				e.Handled = false;
			}
		}

		/// <summary>
		/// The wheel moves focus to the list form under the pointer instead of scrolling the tree.
		/// In non-tab layouts each MDI child's screen rectangle is tested, built from its client
		/// origin and form size, and the first match wins. In tab layout only the active child is
		/// tested.
		/// </summary>
		private void treeView_MouseWheel(object sender, MouseEventArgs e) {
			var mousePos = Control.MousePosition;
			if (this.MainForm.MdiChildren.Length > 0) {
				if (WindowDivider.GetInstance().DivideState != WindowDivideStateEnum.Tab) {
					foreach (Form mdiChild in this.MainForm.MdiChildren) {
						var form = (ListViewForm)mdiChild;
						Win32.POINTAPI p = new Win32.POINTAPI();
						Win32.ClientToScreen(form.Handle, ref p);
						var screenPoint = new Point(p.x, p.y);
						var forRect = new Rectangle(screenPoint, form.Size);
						if (forRect.Contains(mousePos)) {
							form.Activate();
							form.listView.Focus();
							return;
						}
					}
				}
				else {
					#region その他
					ListViewForm actForm = (ListViewForm)this.MainForm.ActiveMdiChild;
					Win32.POINTAPI p = new Win32.POINTAPI();
					Win32.ClientToScreen(actForm.Handle, ref p);
					var screenPoint = new Point(p.x, p.y);
					var forRect = new Rectangle(screenPoint, actForm.Size);
					if (forRect.Contains(mousePos)) {
						actForm.Activate();
						actForm.listView.Focus();
						return;
					}
					#endregion
				}
			}
		}

		/// <summary>
		///	ShellContextMenu処理のために追加
		/// </summary>
		/// <see cref="http://www.codeproject.com/Articles/4978/NET-Shell-Context-Menu"/>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m) {
			// The three menu messages are passed to the controller's shell context menu only while
			// the tree has focus and that menu exists. This lets the menu draw and measure its own
			// items. Errors from it are swallowed, and the result is set to zero. In all other
			// cases the message goes to the base.
			switch (m.Msg) {
				case WM_INITMENUPOPUP:
				case WM_MEASUREITEM:
				case WM_DRAWITEM:
					if (treeView.InnerTreeView.Focused && _controller.ContextMenu2 != null) {
						try {
							_controller.ContextMenu2.HandleMenuMsg((uint)m.Msg, m.WParam, m.LParam);
						} catch {
						}
						// Need to get the lresult here in case the menu itself has a menu item
						m.Result = System.IntPtr.Zero;
						break;
					}
					base.WndProc(ref m);
					break;
				default:
					base.WndProc(ref m);
					break;
			}

		}
	}
}
