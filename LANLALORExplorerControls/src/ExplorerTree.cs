/*
 * Shows the shell namespace as a folder tree that loads lazily, with a CShItem in each node's Tag.
 * A node whose item has subfolders gets a placeholder child with no Tag. BeforeExpand replaces the
 * placeholder by reading the folders through FillNode, and IsFilled tells the two states apart.
 * The refresh methods record expanded nodes and the selection by TreeNode.FullPath, rebuild or
 * refill, then reopen the same display-name paths. AddNode, DeleteNode and RenameNode patch loaded
 * nodes found by normalized path, while ExpandANode walks CShItem.Parent up to the desktop and
 * opens the tree down to an item.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// デスクトップから下のフォルダのツリーです。ノードの Tag は CShItem で、子は展開するときに読みます。
	/// </summary>
	public class ExplorerTree : UserControl
	{
		#region "Nested types"

		/// <summary>
		/// 起動時のフォルダ。POINTED_DIR はデスクトップを根とするツリーです。
		/// </summary>
		public enum StartDir
		{
			POINTED_DIR,
		}

		#endregion

		#region "Member variables"

		/// <summary>通常のフォルダのアイコンの位置</summary>
		public static int INDEX_NORMAL_FOLDER = SystemImageListManager.INDEX_FOLDER;

		/// <summary>まだ読んでいない子の代わりに置くノードの文字</summary>
		private const string DUMMY_TEXT = " : ";

		private ExplorerTreeView _treeView;
		private TreeNode _root = null;
		private TreeNode _lastExpandSelectNode = null;
		private bool _enabledXpShellSort = true;
		private bool _enabledMouseOverActive = false;
		private StartDir _startUpDirectory = StartDir.POINTED_DIR;

		/// <summary>RefreshTree でツリーを作り直した後に発生します。</summary>
		public event EventHandler AfterRefreshTreeAsync;

		/// <summary>Ctrl の付いたキーを、ツリーやメニューが処理する前に知らせます。Handled にすると処理を止めます。</summary>
		public event KeyEventHandler PreKeyDownWithControl;

		#endregion

		public ExplorerTree()
		{
			_treeView = new ExplorerTreeView();
			_treeView.Dock = DockStyle.Fill;
			// Keeps the selected folder highlighted while the focus is in another control.
			_treeView.HideSelection = false;
			_treeView.ImageList = SystemImageListManager.SmallImageList;
			// BeforeExpand is where placeholders get replaced by real folders.
			_treeView.BeforeExpand += new TreeViewCancelEventHandler(treeView_BeforeExpand);
			_treeView.MouseMove += new MouseEventHandler(treeView_MouseMove);
			this.Controls.Add(_treeView);
		}

		#region "Properties"

		public ExplorerTreeView InnerTreeView
		{
			get { return _treeView; }
		}

		/// <summary>根 (デスクトップ) のノード</summary>
		public TreeNode Root
		{
			get { return _root; }
		}

		public CShItem RootItem
		{
			get { return (_root == null) ? null : (CShItem)_root.Tag; }
		}

		/// <summary>選択中のノードのアイテム</summary>
		public CShItem SelectedItem
		{
			get { return (_treeView.SelectedNode == null) ? null : _treeView.SelectedNode.Tag as CShItem; }
		}

		/// <summary>ExpandANode が最後にたどり着いたノード</summary>
		public TreeNode LastExpandSelectNode
		{
			get { return _lastExpandSelectNode; }
			set { _lastExpandSelectNode = value; }
		}

		/// <summary>フォルダ名の数字を数として並べるか (XP のシェルの並び)</summary>
		public bool EnabledXpShellSort
		{
			get { return _enabledXpShellSort; }
			set { _enabledXpShellSort = value; }
		}

		/// <summary>アクティブなウィンドウでマウスが乗ったときにツリーにフォーカスを移すか</summary>
		public bool EnabledMouseOverActive
		{
			get { return _enabledMouseOverActive; }
			set { _enabledMouseOverActive = value; }
		}

		public StartDir StartUpDirectory
		{
			get { return _startUpDirectory; }
			set { _startUpDirectory = value; }
		}

		#endregion

		#region "Building the tree"

		/// <summary>
		/// デスクトップを根にしてツリーを作り、根を選択します。
		/// </summary>
		public void Initialize()
		{
			BuildTree(CShItem.GetDeskTop());
		}

		protected override void OnLoad(EventArgs e)
		{
			// A tree that nobody initialized is built when it is first shown.
			if (_root == null)
			{
				Initialize();
			}
			base.OnLoad(e);
		}

		private void BuildTree(CShItem rootItem)
		{
			// BeginUpdate and EndUpdate bracket the rebuild so the control repaints once. The root
			// is filled and expanded right away, since the desktop always has children.
			_treeView.BeginUpdate();
			_treeView.Nodes.Clear();
			_root = MakeNode(rootItem);
			_treeView.Nodes.Add(_root);
			FillNode(_root);
			_root.Expand();
			// Selecting the root gives RefreshTree a default selection when the earlier one is not
			// found again.
			_treeView.SelectedNode = _root;
			_treeView.EndUpdate();
		}

		/// <summary>
		/// アイテムのノードを作ります。サブフォルダがあれば展開できるように仮の子を置きます。
		/// </summary>
		public TreeNode MakeNode(CShItem item)
		{
			// HasSubFolders probes the disk for every node made; without a child node the tree
			// would show no expand button.
			TreeNode node = new TreeNode(item.DisplayName);
			node.Tag = item;
			node.ImageIndex = item.IconIndexNormal;
			node.SelectedImageIndex = node.ImageIndex;
			if (item.HasSubFolders)
			{
				node.Nodes.Add(new TreeNode(DUMMY_TEXT));
			}
			return node;
		}

		/// <summary>
		/// 子を読んだノードか (仮の子を持たない)
		/// </summary>
		private static bool IsFilled(TreeNode node)
		{
			// Only placeholders lack a Tag, so a node with no children at all counts as filled.
			// RefreshNode will read such a node again, which lets a folder that gained subfolders
			// show them.
			foreach (TreeNode child in node.Nodes)
			{
				if (child.Tag == null)
				{
					return false;
				}
			}
			return true;
		}

		private void FillNode(TreeNode node)
		{
			CShItem item = (CShItem)node.Tag;
			CShItem[] folders = item.GetDirectories();
			// Folder listings are sorted here; the desktop and My Computer keep their own order.
			if (item.IsFileSystem)
			{
				// Sorting uses CompareNames on display names. The desktop's own folders, listed
				// after its virtual ones, keep the ordinal order that AddChildren gave them.
				Array.Sort(folders, delegate(CShItem x, CShItem y)
				{
					return CompareNames(x.DisplayName, y.DisplayName);
				});
			}
			// Clearing removes the placeholder as well as any stale children.
			node.Nodes.Clear();
			foreach (CShItem folder in folders)
			{
				node.Nodes.Add(MakeNode(folder));
			}
		}

		private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Only the first expansion reads the disk; later ones show the nodes already loaded
			// until a refresh.
			if (!IsFilled(e.Node))
			{
				_treeView.BeginUpdate();
				FillNode(e.Node);
				_treeView.EndUpdate();
			}
		}

		/// <summary>
		/// 名前を比べます。EnabledXpShellSort のときは数字の並びを数として比べます ("a2" は "a10" の前)。
		/// </summary>
		private int CompareNames(string x, string y)
		{
			if (!_enabledXpShellSort)
			{
				return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
			}
			int i = 0, j = 0;
			while (i < x.Length && j < y.Length)
			{
				// Digit runs are compared as numbers: leading zeros are dropped, the longer run is
				// larger, and runs of equal length compare digit by digit, so no run can overflow.
				// "a2" against "a10" compares 2 with 10 by length and sorts first, while "a007"
				// and "a7" compare equal.
				if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
				{
					int startX = i, startY = j;
					while (i < x.Length && char.IsDigit(x[i])) i++;
					while (j < y.Length && char.IsDigit(y[j])) j++;
					string numberX = x.Substring(startX, i - startX).TrimStart('0');
					string numberY = y.Substring(startY, j - startY).TrimStart('0');
					int result = (numberX.Length != numberY.Length) ? numberX.Length - numberY.Length : string.CompareOrdinal(numberX, numberY);
					if (result != 0)
					{
						return result;
					}
				}
				else
				{
					// Other characters are compared one at a time after upper-casing, so letter
					// case is ignored.
					int result = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
					if (result != 0)
					{
						return result;
					}
					i++;
					j++;
				}
			}
			// When one name runs out, the one with characters left sorts later, so "ab" comes
			// before "abc".
			return (x.Length - i) - (y.Length - j);
		}

		#endregion

		#region "Refresh"

		/// <summary>
		/// ツリーを作り直します。開いていたノードと選択は、同じ場所にあればそのまま戻します。
		/// </summary>
		public void RefreshTree(CShItem root)
		{
			// The keys are FullPath strings built from node texts. A node is reopened only when
			// the same chain of display names exists after the rebuild, and with a different root
			// nothing matches.
			Hashtable expanded = new Hashtable();
			CollectExpanded(_treeView.Nodes, expanded);
			string selected = (_treeView.SelectedNode == null) ? null : _treeView.SelectedNode.FullPath;
			BuildTree((root == null) ? CShItem.GetDeskTop() : root);
			RestoreNodes(_treeView.Nodes, expanded, selected);
			// Raised after the rebuild and the restore, within this call.
			if (AfterRefreshTreeAsync != null)
			{
				AfterRefreshTreeAsync(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 選択中のノードの子を読み直します。
		/// </summary>
		public void RefreshTreeSelectedPath()
		{
			RefreshNode(_treeView.SelectedNode);
		}

		/// <summary>
		/// パスのノードの子を読み直します。
		/// </summary>
		public void RefreshTreeSelectedPath(string path)
		{
			RefreshNode(GetNodeFromPath(path));
		}

		/// <summary>
		/// パスのノード (ツリーのどこにあっても) の子を読み直します。
		/// </summary>
		public void UpdateNode(string path)
		{
			// Every loaded node with this path is refreshed, since one folder can appear in
			// several places, such as under the desktop and under its drive.
			foreach (TreeNode node in FindNodes(CShItem.GetNormalPath(path), false))
			{
				RefreshNode(node);
			}
		}

		private void RefreshNode(TreeNode node)
		{
			// A node whose children were never read reads them when it is expanded.
			if (node == null || !IsFilled(node))
			{
				return;
			}
			Hashtable expanded = new Hashtable();
			// Only the nodes below this one are recorded. This node's own expanded state is saved
			// separately, because FillNode clears its children.
			CollectExpanded(node.Nodes, expanded);
			string selected = (_treeView.SelectedNode == null) ? null : _treeView.SelectedNode.FullPath;
			bool isExpanded = node.IsExpanded;
			_treeView.BeginUpdate();
			FillNode(node);
			if (isExpanded)
			{
				node.Expand();
			}
			RestoreNodes(node.Nodes, expanded, selected);
			_treeView.EndUpdate();
		}

		private static void CollectExpanded(TreeNodeCollection nodes, Hashtable expanded)
		{
			foreach (TreeNode node in nodes)
			{
				// Only expanded nodes are descended into, so expanded nodes inside a collapsed
				// branch are not recorded.
				if (node.IsExpanded)
				{
					expanded[node.FullPath] = node;
					CollectExpanded(node.Nodes, expanded);
				}
			}
		}

		private void RestoreNodes(TreeNodeCollection nodes, Hashtable expanded, string selected)
		{
			foreach (TreeNode node in nodes)
			{
				// The selection is restored only for nodes this walk reaches, that is, nodes at
				// this level or below a reopened node.
				if (node.FullPath == selected && _treeView.SelectedNode != node)
				{
					_treeView.SelectedNode = node;
				}
				// Placeholders have no Tag and are skipped. A reopened node is filled first so
				// that its new children can be matched in turn.
				if (node.Tag != null && expanded.ContainsKey(node.FullPath))
				{
					if (!IsFilled(node))
					{
						FillNode(node);
					}
					node.Expand();
					RestoreNodes(node.Nodes, expanded, selected);
				}
			}
		}

		#endregion

		#region "Finding and expanding"

		/// <summary>
		/// デスクトップからアイテムまでの親を順に開き、アイテムのノードを選択します。
		/// 途中で見つからなければ false で、LastExpandSelectNode はたどり着いた最後のノードです。
		/// </summary>
		public bool ExpandANode(CShItem item)
		{
			if (_root == null || item == null)
			{
				return false;
			}
			ArrayList chain = new ArrayList();
			// Each step may derive a new parent, so the chain holds new items that are matched to
			// nodes by Path, not by reference. For "/mnt/usb/a" on drive "/mnt/usb" the chain is
			// the desktop, My Computer, "/mnt/usb/" and the item.
			for (CShItem i = item; i != null; i = i.Parent)
			{
				chain.Insert(0, i);
			}
			// A root other than the desktop, or a chain that does not reach it, ends the walk at
			// once.
			if (((CShItem)chain[0]).Path != RootItem.Path)
			{
				return false;
			}
			TreeNode node = _root;
			_lastExpandSelectNode = node;
			for (int i = 1; i < chain.Count; i++)
			{
				// Each ancestor is filled and opened before its child is looked up; the target
				// node is selected but not expanded.
				if (!IsFilled(node))
				{
					FillNode(node);
				}
				node.Expand();
				node = FindChild(node, ((CShItem)chain[i]).Path);
				if (node == null)
				{
					// On a miss, LastExpandSelectNode keeps the deepest node that was reached.
					return false;
				}
				_lastExpandSelectNode = node;
			}
			_treeView.SelectedNode = node;
			return true;
		}

		/// <summary>
		/// パスのノードを、読んであるノードの中から探します。
		/// </summary>
		public TreeNode GetNodeFromPath(string path)
		{
			// Only loaded nodes are searched, depth first, and the first match is returned.
			ArrayList nodes = FindNodes(CShItem.GetNormalPath(path), false);
			return (nodes.Count == 0) ? null : (TreeNode)nodes[0];
		}

		public TreeNode GetNodeFromCShItem(CShItem item)
		{
			return (item == null) ? null : GetNodeFromPath(item.Path);
		}

		private static TreeNode FindChild(TreeNode parent, string path)
		{
			foreach (TreeNode child in parent.Nodes)
			{
				if (child.Tag != null && ((CShItem)child.Tag).Path == path)
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>
		/// パスのノード (contents のときはそのフォルダの中身を子に持つノード) をすべて返します。
		/// </summary>
		private ArrayList FindNodes(string path, bool contents)
		{
			ArrayList found = new ArrayList();
			FindNodes(_treeView.Nodes, path, contents, found);
			return found;
		}

		private static void FindNodes(TreeNodeCollection nodes, string path, bool contents, ArrayList found)
		{
			foreach (TreeNode node in nodes)
			{
				// Placeholders are skipped, but collapsed branches that are already loaded are
				// still searched.
				CShItem item = node.Tag as CShItem;
				if (item == null)
				{
					continue;
				}
				// With contents set, the folder a node lists is compared instead, so the desktop
				// node matches the desktop folder and My Documents matches the home folder.
				if ((contents ? item.ContentsPath : item.Path) == path)
				{
					found.Add(node);
				}
				FindNodes(node.Nodes, path, contents, found);
			}
		}

		#endregion

		#region "Changes on disk"

		/// <summary>
		/// 作られたフォルダのノードを、子を読んである親ノードに名前順で加えます。
		/// </summary>
		public void AddNode(string path)
		{
			// Only folders appear in the tree, so a path that is not an existing folder is
			// ignored.
			if (!Directory.Exists(path))
			{
				return;
			}
			string fullPath = CShItem.GetNormalPath(path);
			// The trailing slash is trimmed first so that GetDirectoryName goes up one level:
			// "/home/u/new" gives "/home/u".
			string parentPath = CShItem.GetNormalPath(System.IO.Path.GetDirectoryName(fullPath.TrimEnd('/')));
			// Searching by contents also reaches virtual nodes that list this folder, such as the
			// desktop.
			foreach (TreeNode parent in FindNodes(parentPath, true))
			{
				// An unread parent will list the folder when it is expanded, and an existing child
				// means the folder is already shown. A filled parent has only tagged children, so
				// the casts below never meet a placeholder.
				if (!IsFilled(parent) || FindChild(parent, fullPath) != null)
				{
					continue;
				}
				CShItem item = new CShItem(fullPath);
				item.Parent = (CShItem)parent.Tag;
				int index = 0;
				// The new node goes before the first file-system child whose text it sorts ahead
				// of; virtual children, such as those at the top of the desktop, are always passed
				// over.
				while (index < parent.Nodes.Count && !(((CShItem)parent.Nodes[index].Tag).IsFileSystem
					&& CompareNames(item.DisplayName, parent.Nodes[index].Text) < 0))
				{
					index++;
				}
				parent.Nodes.Insert(index, MakeNode(item));
			}
		}

		/// <summary>
		/// 消されたフォルダのノードを取り除きます。
		/// </summary>
		public void DeleteNode(string path)
		{
			foreach (TreeNode node in FindNodes(CShItem.GetNormalPath(path), false))
			{
				// Removing a node also removes its loaded descendants.
				node.Remove();
			}
		}

		/// <summary>
		/// 名前の変わったフォルダのノードと、その下の読んであるノードのパスを変えます。
		/// 別のフォルダに移ったときは、消して加え直します。
		/// </summary>
		public void RenameNode(string oldPath, string newPath)
		{
			string oldFullPath = CShItem.GetNormalPath(oldPath);
			string newFullPath = CShItem.GetNormalPath(newPath);
			// A folder that has vanished or moved to another parent is handled as a delete
			// followed by an add; AddNode then ignores a path that is not a folder.
			if (!Directory.Exists(newFullPath)
				|| System.IO.Path.GetDirectoryName(oldFullPath) != System.IO.Path.GetDirectoryName(newFullPath))
			{
				DeleteNode(oldFullPath);
				AddNode(newFullPath);
				return;
			}
			foreach (TreeNode node in FindNodes(oldFullPath, false))
			{
				// The old item's parent is reused, because the containing folder has not changed.
				SetNodePath(node, newFullPath, ((CShItem)node.Tag).Parent);
			}
		}

		private void SetNodePath(TreeNode node, string path, CShItem parent)
		{
			// Each node gets a new item read from disk, and its loaded children are rewritten
			// under the new path: renaming "/h/u/old" to "/h/u/new" turns child "/h/u/old/x" into
			// "/h/u/new/x". The node keeps its old place among its siblings.
			CShItem item = new CShItem(path);
			item.Parent = parent;
			node.Tag = item;
			node.Text = item.DisplayName;
			foreach (TreeNode child in node.Nodes)
			{
				if (child.Tag != null)
				{
					SetNodePath(child, System.IO.Path.Combine(path, System.IO.Path.GetFileName(((CShItem)child.Tag).Path)), item);
				}
			}
		}

		#endregion

		#region "Mouse and keys"

		private void treeView_MouseMove(object sender, MouseEventArgs e)
		{
			// The focus moves only while this control's form is the active one, so hovering never
			// takes focus from another window.
			if (_enabledMouseOverActive && !_treeView.Focused && Form.ActiveForm != null && Form.ActiveForm == this.FindForm())
			{
				_treeView.Focus();
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl combinations reach subscribers before the tree and its menus do; returning true
			// marks the key as processed, so WinForms handles it no further.
			if ((keyData & Keys.Control) == Keys.Control && PreKeyDownWithControl != null)
			{
				KeyEventArgs e = new KeyEventArgs(keyData);
				PreKeyDownWithControl(this, e);
				if (e.Handled)
				{
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
	}
}
