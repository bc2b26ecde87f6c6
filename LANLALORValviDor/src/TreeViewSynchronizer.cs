/*
 * Keeps the main tree view in step with the folder shown in a list-view form, using a
 * lowest-priority background thread. RequestSyncTreeView pushes a request. ProcessObserve keeps
 * only the newest request and runs SyncTreeView if no newer one arrived during a 20 ms wait.
 * SyncTreeView expands the folder's node through Invoke; if no node is found, it builds the
 * missing nodes under the last expanded node and then marks nodes on the form. StartObserve must
 * be called before any request is handled.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// Pairs the requesting form with the folder it shows, so both can travel together through the
	/// request stack.
	/// </summary>
	public class TreeViewSyncRequest {
		public ListViewForm RequestForm = null;
		public CShItem RequestFolder = null;

		public TreeViewSyncRequest(ListViewForm form, CShItem folder) {
			this.RequestForm = form;
			this.RequestFolder = folder;
		}
	}
	/// <summary>
	/// ツ~\ー~B同期用クラス
	/// </summary>
	public class TreeViewSynchronizer {
		private const int WAIT_20 = 20;
		private const int WAIT_80 = 80;	// 80ms 待つ

		private MainForm _mainForm;

		private Thread _thread = null;
		private Stack _requestStack = null;
		private bool _isDisposed = false;
		private Object _lock = new Object();
		private ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

		public TreeViewSynchronizer(MainForm mainForm) {
			this._mainForm = mainForm;
			_requestStack = new Stack();
		}

		/// <summary>
		/// Creates a new thread on each call, so it should be called once per synchronizer.
		/// </summary>
		public void StartObserve() {
			_thread = new Thread(new ThreadStart(this.ProcessObserve));
			_thread.Name = "TreeViewSyncronizerProcessObserve";
			_thread.IsBackground = true;
			_thread.ApartmentState = ApartmentState.STA;
			_thread.Priority = ThreadPriority.Lowest;
			_thread.Start();
		}

		public void StopObserve() {
			_isDisposed = true;
			// Waits 500 ms after setting the flag so the loop can exit on its own. The thread is
			// aborted only if it is still running after that.
			DateTimeUtility.WaitTime(500);
			if (_thread != null) {
				if (_thread.ThreadState == System.Threading.ThreadState.Running) {
					try {
						_thread.Abort();
						Thread.Sleep(WAIT_20);
					}
					catch {
						// スレッド強制終了なので無視
					}
					finally {
						_thread = null;
					}
				}
			}
		}

		/// <summary>
		/// ツリービュー同期
		/// </summary>
		/// <param name="form"></param>
		/// <param name="folder"></param>
		public void RequestSyncTreeView(ListViewForm form, CShItem folder) {
			lock (_requestStack.SyncRoot) {
				_requestStack.Push(new TreeViewSyncRequest(form, folder));
			}
		}

		private void ProcessObserve() {
			TreeViewSyncRequest request = null;

			while (!_isDisposed) {
				lock (_requestStack.SyncRoot) {
					if (_requestStack.Count > 0) {
						// Only the newest request survives; earlier ones are cleared because only
						// the latest folder needs syncing.
						request = (TreeViewSyncRequest)_requestStack.Pop();
						_requestStack.Clear();
					}
				}

				DateTimeUtility.WaitTime(WAIT_20);

				// A request that arrived during the wait makes this pass skip, and the next pop
				// replaces the held request.
				if (_requestStack.Count <= 0) {
					_manualResetEvent.Reset();

					lock (_lock) {
						if (request != null) {
							SyncTreeView(request);
							request = null;
							_manualResetEvent.Set();
							continue;
						}
					}
					_manualResetEvent.Set();

					Thread.Sleep(WAIT_80);
				}
			}
		}

		/// <summary>
		/// ツリービュー対応
		/// </summary>
		/// <param name="request"></param>
		private void SyncTreeView(TreeViewSyncRequest request) {
			ListViewForm form = request.RequestForm;
			CShItem folder = request.RequestFolder;

			try {
				// Returns without touching IsTreeViewRefresh, which has not been set at this
				// point.
				if (form == null || folder == null) {
					return;
				}

				bool retVal = true;

				// Only the active MDI child drives expansion, and only when no other refresh is
				// running. IsTreeViewRefresh is cleared on every exit path after it is set here:
				// the early return, the normal end and the catch block.
				if (!_mainForm.IsTreeViewRefresh && _mainForm.ActiveMdiChild == form) {
					// ツリービューの同期
					_mainForm.IsTreeViewRefresh = true;

					// 親ノードがある場合のみノードのExpandを行う
					ExpandANodeHandler method = new ExpandANodeHandler(_mainForm.TreeView.ExpandANode);
					// ExpandANode runs on the tree view's thread through Invoke. False means no
					// existing node matched the folder.
					retVal = (bool)_mainForm.TreeView.Invoke(method, new object[] { folder });

					// 対象ノードが見つからなかった
					if (!retVal && _mainForm.TreeView.InnerTreeView.SelectedNode != null) {
						// 親ツリーノードを作成
						TreeNode parentTn = _mainForm.TreeView.MakeNode(folder);

						// 空ノードを作成
						TreeNode tmpTn = new TreeNode(" : ");
						// A dummy child is added so the new node can be expanded before its real
						// children exist.
						parentTn.Nodes.Add(tmpTn);

						// A UNC path whose anchor folder sits directly under the network root gets
						// a machine node first. Other paths are built downward from the anchor
						// node.
						if (_mainForm.TreeView.LastExpandSelectNode != null) {
							CShItem lastFolder = (CShItem)_mainForm.TreeView.LastExpandSelectNode.Tag;
							if (folder.Path.StartsWith(@"\\")
								&& lastFolder.Parent.Path == "Microsoft Windows Network") {
								AddNetworkMachine(folder, parentTn);
							}
							else {
								AddNotFoundFolder(_mainForm.TreeView.LastExpandSelectNode, parentTn);
							}
						}
						else {
							// With no anchor node nothing can be built; IsTreeViewRefresh is
							// cleared before returning.
							_mainForm.IsTreeViewRefresh = false;
							return;
						}

						// The newly built node is selected, and retVal is set to true so it is
						// marked like a found node.
						SelectTreeNode(parentTn);
						retVal = true;
					}
				}

				// Read after the sync so marking follows what the tree now shows. If expansion
				// failed or nothing is selected, the node for the list view's current folder is
				// marked instead.
				TreeNode tn = _mainForm.TreeView.InnerTreeView.SelectedNode;
				_mainForm.IsTreeViewRefresh = false;
				_mainForm.RequiredAddNode = false;

				if (retVal && tn != null) {
					form.MarkNode(tn, folder.Path);
				}
				else {
					TreeNode tn2 = _mainForm.TreeView.GetNodeFromCShItem(form.listView.SelectFolder);
					form.MarkNode(tn2, form.listView.SelectDirPath);
				}

				// A folder-locked form also gets its lock folder's node marked.
				if (form.FolderLocked) {
					TreeNode tn3 = _mainForm.TreeView.GetNodeFromPath(form.FolderLockPath);
					form.MarkNode(tn3, form.FolderLockPath);
				}
			}
			catch(Exception ex) {
				_mainForm.IsTreeViewRefresh = false;
				LanlalorLogger.GetInstance().FileWrite(ex);
			}
		}

		private delegate void SelectTreeNodeHandler(TreeNode tn);

		private void SelectTreeNode(TreeNode tn) {
			if (_mainForm.TreeView.InvokeRequired) {
				_mainForm.TreeView.Invoke(new SelectTreeNodeHandler(SelectTreeNode), new object[] { tn });
			}
			else {
				_mainForm.TreeView.InnerTreeView.SelectedNode = tn;
			}
		}

		/// <summary>
		/// ネットワークコンピュータ追加デリゲート
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="tn"></param>
		private void AddNetworkMachine(CShItem folder, TreeNode tn) {
			if (_mainForm.TreeView.InvokeRequired) {
				AddNetworkMachineHandler method = new AddNetworkMachineHandler(AddNetworkMachine);
				_mainForm.TreeView.Invoke(method, new object[] { folder, tn });
			}
			else {
				Application.DoEvents();
				// Removes the backslash pairs and keeps the first segment. For example,
				// \\server\share\dir becomes server\share\dir, whose first part gives \\server.
				string machineNodePath = @"\\" + folder.Path.Replace(@"\\", string.Empty).Split('\\')[0];
				CShItem machineCsItem = new CShItem(machineNodePath);

				// 空ノードを作成
				TreeNode parentTn = _mainForm.TreeView.MakeNode(machineCsItem);
				TreeNode tmpTn = new TreeNode(" : ");
				parentTn.Nodes.Add(tmpTn);

				_mainForm.TreeView.LastExpandSelectNode.Nodes.Add(parentTn);
				parentTn.Expand();
				// Waits 100 ms after expanding the machine node. If the folder is still not found,
				// the path is built downward from the machine node.
				DateTimeUtility.WaitTime(WAIT_20 * 5);

				if (!_mainForm.TreeView.ExpandANode(folder)) {
					AddNotFoundFolder(parentTn, tn);
				}
			}
		}

		/// <summary>
		/// 見つからないノードを追加デリゲート
		/// </summary>
		/// <param name="parentTn"></param>
		/// <param name="targetTn"></param>
		private void AddNotFoundFolder(TreeNode parentTn, TreeNode targetTn) {
			if (_mainForm.TreeView.InvokeRequired) {
				AddNotFoundFolderHandler method = new AddNotFoundFolderHandler(AddNotFoundFolder);
				_mainForm.TreeView.Invoke(method, new object[] { parentTn, targetTn });
			}
			else {
				CShItem folder = (CShItem)parentTn.Tag;
				CShItem lastFolder = (CShItem)targetTn.Tag;

				string[] fromNames = GetNameArray(folder.Path);
				string[] toNames = GetNameArray(lastFolder.Path);

				// ひとつ下のフォルダまでのツリー作成
				if ((toNames.Length - fromNames.Length) > 1) {
					string uncPath = string.Join("\\", toNames, 0, fromNames.Length + 1);

					// GetNameArray removed the leading \\ of a UNC path, so it is put back here.
					if (lastFolder.Path.StartsWith(@"\\")) {
						uncPath = @"\\" + uncPath;
					}

					CShItem csItem = new CShItem(uncPath);
					csItem.Parent = folder;

					TreeNode tn = _mainForm.TreeView.MakeNode(csItem);

					// 空ノードを作成
					tn.Nodes.Add(new TreeNode(" : "));
					parentTn.Nodes.Add(tn);
					tn.Expand();
					DateTimeUtility.WaitTime(WAIT_20 * 5);

					if (!_mainForm.TreeView.ExpandANode(lastFolder)) {
						AddNotFoundFolder(tn, targetTn);
					}
				}
				else {
					// Parentを再設定
					if (targetTn.Parent == null) {
						// The target node is attached only if it has no parent yet, which avoids
						// adding it to a second parent.
						parentTn.Nodes.Add(targetTn);
					}
					_mainForm.TreeView.ExpandANode(lastFolder);
				}

				DateTimeUtility.WaitTime(WAIT_20 * 5);
			}
		}

		private string[] GetNameArray(string uncPath) {
			// Every double backslash is removed before splitting, so \\srv\share gives srv and
			// share, and C:\A gives C: and A.
			return uncPath.Replace(@"\\", string.Empty).Split('\\');
		}
	}
}
