/*
 * Hosts a favorites tree in a tab panel, with a context menu and keys to open, run, batch-run,
 * add, rename, delete and edit favorites. After construction, Init must be called to load the
 * nodes. A right-click first selects the node under the cursor. The menu's Popup handler then
 * enables items to suit that selection. A rename turns the tree's LabelEdit on just for that edit,
 * and AfterLabelEdit turns it off again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// お気に入りツリーパネル
	/// </summary>
	public class FavoriteTreePanel : TabPanel
	{
		private FavoriteTreeView favTreeView;
		private ContextMenu contextFav;
		private LanlalorImageMenuItem mnFavAdd;
		private LanlalorImageMenuItem mnFavAddDir;
		/// <summary>
		/// menuItem3 and menuItem19 are separators (text "-"), but the Popup loop still toggles
		/// their Enabled state like any other item.
		/// </summary>
		private LanlalorImageMenuItem menuItem19;
		private LanlalorImageMenuItem mnFavDelete;
		private LanlalorImageMenuItem mnFavProperty;
		private LanlalorImageMenuItem mnExecute;
		private LanlalorImageMenuItem mnBatchExecute;
		private LanlalorImageMenuItem menuItem3;
		private LanlalorImageMenuItem mnOpenView;
		private LanlalorImageMenuItem mnOpenViewIcon;
		private LanlalorImageMenuItem mnOpenViewList;
		private LanlalorImageMenuItem mnOpenViewDetail;
		private LanlalorImageMenuItem mnOpenViewThumbnail;
		private LanlalorImageMenuItem mnFavRename;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FavoriteTreePanel() : base()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			// Labels are not editable by default; only the rename and new-folder paths set
			// LabelEdit to true, and they do so just before BeginEdit.
			favTreeView.Font = FontUtility.Create(9);
			favTreeView.LabelEdit = false;
		}

		public void Init()
		{
			// The designer sets RootNode to null, so the Expand below depends on Init and
			// LoadNodes having given the tree a root node.
			this.favTreeView.Init();
			this.favTreeView.LoadNodes();
			favTreeView.RootNode.Expand();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base panel is
			// disposed in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoriteTreePanel));
			this.favTreeView = new LANLALOR.ValviDor.FavoriteTreeView();
			this.contextFav = new System.Windows.Forms.ContextMenu();
			this.mnExecute = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenView = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenViewIcon = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenViewList = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenViewDetail = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnOpenViewThumbnail = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBatchExecute = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFavAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFavAddDir = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem19 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFavDelete = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFavProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFavRename = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.favTreeView);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(763, 449);
			// 
			// favTreeView
			// 
			this.favTreeView.AllowDrop = true;
			this.favTreeView.BackColor = System.Drawing.Color.Pink;
			this.favTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.favTreeView.ContextMenu = this.contextFav;
			this.favTreeView.Cursor = System.Windows.Forms.Cursors.Hand;
			this.favTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.favTreeView.HideSelection = false;
			this.favTreeView.HotTracking = true;
			this.favTreeView.Indent = 19;
			this.favTreeView.ItemHeight = 18;
			this.favTreeView.Location = new System.Drawing.Point(0, 0);
			this.favTreeView.Name = "favTreeView";
			this.favTreeView.RootNode = null;
			this.favTreeView.ShowLines = false;
			this.favTreeView.ShowPlusMinus = false;
			this.favTreeView.Size = new System.Drawing.Size(763, 449);
			this.favTreeView.TabIndex = 0;
			this.favTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.favTreeView_KeyDown);
			this.favTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.favTreeView_MouseDown);
			this.favTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.favTreeView_AfterLabelEdit);
			// 
			// contextFav
			// 
			this.contextFav.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnExecute,
																					   this.mnOpenView,
																					   this.mnBatchExecute,
																					   this.menuItem3,
																					   this.mnFavAdd,
																					   this.mnFavAddDir,
																					   this.menuItem19,
																					   this.mnFavRename,
																					   this.mnFavDelete,
																					   this.mnFavProperty});
			this.contextFav.Popup += new System.EventHandler(this.contextFav_Popup);
			// 
			// mnExecute
			// 
			this.mnExecute.Icon = null;
			this.mnExecute.Image = null;
			this.mnExecute.Index = 0;
			this.mnExecute.OwnerDraw = true;
			this.mnExecute.ShortCutKey = "";
			this.mnExecute.Tag = null;
			this.mnExecute.Text = "開く／実行(&O)";
			this.mnExecute.TopLevel = false;
			this.mnExecute.Click += new System.EventHandler(this.mnExecute_Click);
			// 
			// mnOpenView
			// 
			this.mnOpenView.Icon = null;
			this.mnOpenView.Image = null;
			this.mnOpenView.Index = 1;
			this.mnOpenView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnOpenViewIcon,
																					   this.mnOpenViewList,
																					   this.mnOpenViewDetail,
																					   this.mnOpenViewThumbnail});
			this.mnOpenView.OwnerDraw = true;
			this.mnOpenView.ShortCutKey = "";
			this.mnOpenView.Tag = null;
			this.mnOpenView.Text = "表示形式を選択して開く(&V)";
			this.mnOpenView.TopLevel = false;
			// 
			// mnOpenViewIcon
			// 
			this.mnOpenViewIcon.Icon = null;
			this.mnOpenViewIcon.Image = null;
			this.mnOpenViewIcon.Index = 0;
			this.mnOpenViewIcon.OwnerDraw = true;
			this.mnOpenViewIcon.ShortCutKey = "";
			this.mnOpenViewIcon.Tag = null;
			this.mnOpenViewIcon.Text = "アイコン(&N)";
			this.mnOpenViewIcon.TopLevel = false;
			this.mnOpenViewIcon.Click += new System.EventHandler(this.mnOpenViewIcon_Click);
			// 
			// mnOpenViewList
			// 
			this.mnOpenViewList.Icon = null;
			this.mnOpenViewList.Image = null;
			this.mnOpenViewList.Index = 1;
			this.mnOpenViewList.OwnerDraw = true;
			this.mnOpenViewList.ShortCutKey = "";
			this.mnOpenViewList.Tag = null;
			this.mnOpenViewList.Text = "一覧(&L)";
			this.mnOpenViewList.TopLevel = false;
			this.mnOpenViewList.Click += new System.EventHandler(this.mnOpenViewList_Click);
			// 
			// mnOpenViewDetail
			// 
			this.mnOpenViewDetail.Icon = null;
			this.mnOpenViewDetail.Image = null;
			this.mnOpenViewDetail.Index = 2;
			this.mnOpenViewDetail.OwnerDraw = true;
			this.mnOpenViewDetail.ShortCutKey = "";
			this.mnOpenViewDetail.Tag = null;
			this.mnOpenViewDetail.Text = "詳細(&D)";
			this.mnOpenViewDetail.TopLevel = false;
			this.mnOpenViewDetail.Click += new System.EventHandler(this.mnOpenViewDetail_Click);
			// 
			// mnOpenViewThumbnail
			// 
			this.mnOpenViewThumbnail.Icon = null;
			this.mnOpenViewThumbnail.Image = null;
			this.mnOpenViewThumbnail.Index = 3;
			this.mnOpenViewThumbnail.OwnerDraw = true;
			this.mnOpenViewThumbnail.ShortCutKey = "";
			this.mnOpenViewThumbnail.Tag = null;
			this.mnOpenViewThumbnail.Text = "縮小版(&H)";
			this.mnOpenViewThumbnail.TopLevel = false;
			this.mnOpenViewThumbnail.Click += new System.EventHandler(this.mnOpenViewThumbnail_Click);
			// 
			// mnBatchExecute
			// 
			this.mnBatchExecute.Icon = null;
			this.mnBatchExecute.Image = null;
			this.mnBatchExecute.Index = 2;
			this.mnBatchExecute.OwnerDraw = true;
			this.mnBatchExecute.ShortCutKey = "";
			this.mnBatchExecute.Tag = null;
			this.mnBatchExecute.Text = "一括実行(&B)";
			this.mnBatchExecute.TopLevel = false;
			this.mnBatchExecute.Click += new System.EventHandler(this.mnBatchExecute_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 3;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Tag = null;
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnFavAdd
			// 
			this.mnFavAdd.Icon = null;
			this.mnFavAdd.Image = ((System.Drawing.Image)(resources.GetObject("mnFavAdd.Image")));
			this.mnFavAdd.Index = 4;
			this.mnFavAdd.OwnerDraw = true;
			this.mnFavAdd.ShortCutKey = "";
			this.mnFavAdd.Tag = null;
			this.mnFavAdd.Text = "お気に入りの追加(&A)";
			this.mnFavAdd.TopLevel = false;
			this.mnFavAdd.Click += new System.EventHandler(this.mnFavAdd_Click);
			// 
			// mnFavAddDir
			// 
			this.mnFavAddDir.Icon = null;
			this.mnFavAddDir.Image = ((System.Drawing.Image)(resources.GetObject("mnFavAddDir.Image")));
			this.mnFavAddDir.Index = 5;
			this.mnFavAddDir.OwnerDraw = true;
			this.mnFavAddDir.ShortCutKey = "";
			this.mnFavAddDir.Tag = null;
			this.mnFavAddDir.Text = "フォルダの追加(&D)";
			this.mnFavAddDir.TopLevel = false;
			this.mnFavAddDir.Click += new System.EventHandler(this.mnFavAddDir_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Icon = null;
			this.menuItem19.Image = null;
			this.menuItem19.Index = 6;
			this.menuItem19.OwnerDraw = true;
			this.menuItem19.ShortCutKey = "";
			this.menuItem19.Tag = null;
			this.menuItem19.Text = "-";
			this.menuItem19.TopLevel = false;
			// 
			// mnFavDelete
			// 
			this.mnFavDelete.Icon = null;
			this.mnFavDelete.Image = null;
			this.mnFavDelete.Index = 8;
			this.mnFavDelete.OwnerDraw = true;
			this.mnFavDelete.ShortCutKey = "Del";
			this.mnFavDelete.Tag = null;
			this.mnFavDelete.Text = "削除(&L)";
			this.mnFavDelete.TopLevel = false;
			this.mnFavDelete.Click += new System.EventHandler(this.mnFavDelete_Click);
			// 
			// mnFavProperty
			// 
			this.mnFavProperty.Icon = null;
			this.mnFavProperty.Image = null;
			this.mnFavProperty.Index = 9;
			this.mnFavProperty.OwnerDraw = true;
			this.mnFavProperty.ShortCutKey = "";
			this.mnFavProperty.Tag = null;
			this.mnFavProperty.Text = "プロパティ(&R)";
			this.mnFavProperty.TopLevel = false;
			this.mnFavProperty.Click += new System.EventHandler(this.mnFavProperty_Click);
			// 
			// mnFavRename
			// 
			this.mnFavRename.Index = 7;
			this.mnFavRename.ShortCutKey = "F2";
			this.mnFavRename.Text = "名前の変更(&M)";
			this.mnFavRename.Click += new System.EventHandler(this.mnFavRename_Click);
			// 
			// FavoriteTreePanel
			// 
			this.Name = "FavoriteTreePanel";
			this.Size = new System.Drawing.Size(763, 449);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ツリービュー
		/// </summary>
		public FavoriteTreeView FavoriteTreeView
		{
			get
			{
				// Returns the same tree instance the panel hosts, so outside callers work on the
				// live nodes.
				return favTreeView;
			}
		}

		#region TabPanelのオーバーライド

		public override void BindTabInfo()
		{
			// ImageIndex 1 refers to the related tab page's image list.
			this.RelatedTabPage.Text = "お気に入り";
			this.RelatedTabPage.ImageIndex = 1;
		}

		#endregion


		#region イベント
		/// <summary>
		/// ノード上で右クリックされたらそのノードを選択状態にします。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void favTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// フォルダツリーで右クリックされたなら そのノードを選択状態にする。
				FavoriteTreeNode tn = (FavoriteTreeNode)this.favTreeView.GetNodeAt(e.X, e.Y);
				// GetNodeAt returns null over empty space, which clears the selection, so Popup
				// then disables every item except the two add items.
				this.favTreeView.SelectedNode = tn;
			}
		}

		private void favTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				favTreeView.ExecuteFavoriteCommand();
			}
			else if (e.KeyCode == Keys.Delete)
			{
				// Delete and F2 reuse the menu handlers through PerformClick, so they share those
				// handlers' checks and confirmation.
				this.mnFavDelete.PerformClick();
			}
			else if (e.KeyCode == Keys.F2)
			{
				this.mnFavRename.PerformClick();
			}
		}

		/// <summary>
		/// ラベル編集後にイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void favTreeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			FavoriteTreeNode tn = (FavoriteTreeNode)e.Node;
			// Label is null when the edit is cancelled or the text is left unchanged, and then the
			// node keeps its old name.
			if (e.Label != null)
			{
				// 改名
				tn.Text = e.Label;
				tn.Favorite.Name = e.Label;
			}

			// This runs whether or not a new label was given, so editing is closed again after
			// every edit.
			favTreeView.LabelEdit = false;
		}
		#endregion

		#region メニューイベント
		/// <summary>
		/// お気に入りの追加イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnFavAdd_Click(object sender, System.EventArgs e)
		{
			// The selected folder becomes the parent for the new favorite that the dialog creates.
			FavoriteTreeNode selectedFolder = this.favTreeView.GetSelectedFolder();

			FavoriteForm form = new FavoriteForm(selectedFolder);
			form.ShowDialog();
			// Repaints after the modal dialog closes so that any nodes it added or changed are
			// shown.
			this.Refresh();
		}

		/// <summary>
		/// お気に入りのフォルダ追加イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnFavAddDir_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode selectedFolder = this.favTreeView.GetSelectedFolder();
			Favorite newFolder = new Favorite("新しいフォルダ");
			newFolder.IsFolder = true;

			// AddFavorite returns the new node so that the label edit can start on it right away.
			FavoriteTreeNode newFolderTreeNode = this.favTreeView.AddFavorite(selectedFolder, newFolder);
			// TreeNode.BeginEdit throws when the tree's LabelEdit is false, so this line must run
			// first.
			this.favTreeView.LabelEdit = true;
			newFolderTreeNode.BeginEdit();

		}

		/// <summary>
		/// お気に入りの削除イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnFavDelete_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode tn = (FavoriteTreeNode)this.favTreeView.SelectedNode;
			if (tn == null)
				return;
			
			// Only folders ask for confirmation; an ordinary favorite is removed at once.
			if (tn.IsFolder==true)
			{
				DialogResult dr = MsgBoxManager.ShowQuestion(Application.ProductName, tn.Favorite.Name + "を削除してもよろしいですか？");
				// cancel
				if(dr == DialogResult.No)
					return;
			}

			this.favTreeView.RemoveFavorite(tn);
		}

		/// <summary>
		/// お気に入りのプロパティ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnFavProperty_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode tn = (FavoriteTreeNode)favTreeView.SelectedNode;
			// Folders and system entries have no property dialog and are skipped.
			if (tn.IsFolder==true || tn.IsSystem==true)
				return;

			// The parameterless form with TargetTn edits an existing node, while the folder
			// constructor in mnFavAdd_Click adds a new one.
			FavoriteForm form = new FavoriteForm();
			form.TargetTn = tn;
			form.ShowDialog();
			this.Refresh();
		}

		/// <summary>
		/// コンテキストメニューのpopupイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextFav_Popup(object sender, System.EventArgs e)
		{
			// b is false when nothing is selected or the root is selected. Every item, including
			// the separators, is disabled first; for example, with the root selected only the two
			// add items end up enabled.
			bool b = (favTreeView.SelectedNode != null && favTreeView.SelectedNode != favTreeView.RootNode);
			foreach(MenuItem mi in contextFav.MenuItems)
			{
				mi.Enabled = b;
			}
			if (b)
			{
				FavoriteTreeNode tn = (FavoriteTreeNode)favTreeView.SelectedNode;
				// Choosing a view style applies only to FavoriteFolder and FolderCombine commands; folders
				// never get it, whatever their command type.
				if (tn.Favorite.CommandType != FavoriteCommandTypeEnum.FavoriteFolder 
					&& tn.Favorite.CommandType != FavoriteCommandTypeEnum.FolderCombine
					|| tn.IsFolder==true)
				{
					mnOpenView.Enabled = false;
				}

				// For a folder node, batch execute is on and execute and properties are off. For a
				// non-folder node it is the other way round.
				mnBatchExecute.Enabled = tn.IsFolder;
				mnExecute.Enabled = !tn.IsFolder;
				mnFavProperty.Enabled = !tn.IsFolder;
			}
			// Adding stays possible with any selection, even none, because the target is resolved
			// through GetSelectedFolder.
			mnFavAdd.Enabled = true;
			mnFavAddDir.Enabled = true;
		}

		/// <summary>
		/// 実行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnExecute_Click(object sender, System.EventArgs e)
		{
			favTreeView.ExecuteFavoriteCommand();
		}

		/// <summary>
		/// 表示形式を選択して開く - アイコン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnOpenViewIcon_Click(object sender, System.EventArgs e)
		{
			// The four view handlers differ only in the ListViewType that they pass to
			// OpenFavoriteCommand.
			favTreeView.OpenFavoriteCommand(ListViewType.LargeIcon);
		}

		/// <summary>
		/// 表示形式を選択して開く - 一覧
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnOpenViewList_Click(object sender, System.EventArgs e)
		{
			favTreeView.OpenFavoriteCommand(ListViewType.List);
		}

		/// <summary>
		/// 表示形式を選択して開く - 詳細
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnOpenViewDetail_Click(object sender, System.EventArgs e)
		{
			favTreeView.OpenFavoriteCommand(ListViewType.Details);
		}

		/// <summary>
		/// 表示形式を選択して開く - 縮小版
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnOpenViewThumbnail_Click(object sender, System.EventArgs e)
		{
			favTreeView.OpenFavoriteCommand(ListViewType.Thumbnail);
		}

		/// <summary>
		/// フォルダ内のコマンドを一括実行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnBatchExecute_Click(object sender, System.EventArgs e)
		{
			// Reached only from the menu, which Popup enables only for folder nodes.
			favTreeView.BatchExecuteFavoriteCommands();
		}

		/// <summary>
		/// 名前の変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnFavRename_Click(object sender, System.EventArgs e)
		{
			//選択されているノードをrenameします。
			FavoriteTreeNode f = (FavoriteTreeNode)favTreeView.SelectedNode;
			// Nothing happens when no node is selected or when the node is a system entry.
			if (f != null && f.IsSystem==false)
			{
				favTreeView.LabelEdit = true;
				f.BeginEdit();
			}
		}
		#endregion
	}
}
