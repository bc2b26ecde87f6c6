/*
 * Shows a tree of favorites in which each FavoriteTreeNode is paired with a Favorite whose
 * ChildList mirrors the node's children. Init must run before LoadNodes or any add: it restores
 * saved data through FavoriteManager and creates the root node that the other methods fall back
 * to. Clicking an item node runs its command through FavoriteCommandFactory, and a folder can run
 * every item beneath it in tree order. Dragging within the tree moves a node by cloning, removing
 * and reinserting it, while files dropped from outside open a FavoriteForm. OnDragOver paints
 * insertion arrows straight onto the control and relies on Invalidate to erase them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// お気に入りのツリービューを表す
	/// </summary>
	[ToolboxBitmap(typeof(TreeView))]
	public class FavoriteTreeView : TreeView
	{
		#region フィールド
		/// <summary>
		/// 画像リスト
		/// </summary>
		private ImageList imageList;

		/// <summary>
		/// コンポーネント
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// TreeViewのルートノード
		/// </summary>
		private FavoriteTreeNode _rootNode;

		/// <summary>
		/// ルートノードを取得または設定する
		/// </summary>
		public FavoriteTreeNode RootNode
		{
			get{ return _rootNode; }
			// Setting this does not add the node to Nodes; only Init both creates the root and
			// attaches it.
			set{ _rootNode = value; }
		}

		/// <summary>
		/// ドロップ時に挿入位置をさす矢印の描画の有無
		/// </summary>
		private bool _isPaintContents = false;

		/// <summary>
		/// マウスでDownした時のTreeNode
		/// </summary>
		private TreeNode _mouseDownNode = null;
		#endregion
		/// <summary>
		/// お気に入りツリービューのクラスコンストラクタ
		/// </summary>
		public FavoriteTreeView()
		{
			InitializeComponent();
			// Expander glyphs are hidden, so folders open and close only through OnAfterSelect,
			// OnMouseUp and the auto-expand in OnDragOver.
			base.ShowPlusMinus = false;
		}

		/// <summary>
		/// コンポーネントの初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoriteTreeView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ImageIndex = 0;
			this.ImageList = this.imageList;
			this.SelectedImageIndex = 0;
			this.LabelEdit = false;

		}
		#region パブリックメソッド

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
			//ファイルからお気に入り情報を復元
			FavoriteManager.GetInstance().Read();

			// The root favorite is a folder created fresh on each Init, so its ChildList starts
			// empty and is filled by LoadNodes.
			Favorite fav = new Favorite("お気に入り");
			fav.IsFolder = true;
			_rootNode = new FavoriteTreeNode("お気に入り", 0, 0, fav);
			// IsSystem makes OnItemDrag refuse to drag the root.
			_rootNode.IsSystem = true;
			// Only the root is attached here; LoadNodes must be called afterwards to build the
			// saved children.
			this.Nodes.Add(_rootNode);
		}

		/// <summary>
		/// ツリービューにノードを追加
		/// </summary>
		/// <param name="parentTn">親となる位置になるノード</param>
		/// <param name="favorite">Favorite情報</param>
		/// <returns>追加したノード</returns>
		public FavoriteTreeNode AddFavorite(FavoriteTreeNode parentTn , Favorite favorite)
		{
			// A null parent falls back to the root, which exists only after Init.
			if(parentTn == null)
			{	//nullならばrootの子に追加
				parentTn = _rootNode;
			}		
			FavoriteTreeNode tn;

			// Folders use image 1 when unselected and 2 when selected. Items use CommandType + 3,
			// so command icons follow the three fixed images; CommandType 2, for example, gives
			// index 5.
			if(favorite.IsFolder)
			{//フォルダならば起動情報はインスタンスを作らない
				tn = new FavoriteTreeNode(favorite.Name , 1 , 2 , favorite);
			}
			else
			{
				tn = new FavoriteTreeNode(favorite.Name);
				tn.ImageIndex = (int)favorite.CommandType + 3;	//リストは定数ナンバリングのため
				tn.SelectedImageIndex = tn.ImageIndex;
				tn.Favorite = favorite;
			}
			// The item is appended to both the node collection and the parent Favorite's
			// ChildList, keeping the view and the model in the same order.
			parentTn.Nodes.Add(tn);
			parentTn.Favorite.ChildList.Add(favorite);

			return tn;
		}

		/// <summary>
		/// ノードの情報を編集
		/// </summary>
		/// <param name="tn">編集するノード</param>
		public void EditFavorite(FavoriteTreeNode tn)
		{		
			// Expects the caller to have already changed tn.Favorite, and only copies its name and
			// icon onto the node.
			tn.Text = tn.Favorite.Name;
			tn.ImageIndex = (int)tn.Favorite.CommandType + 3;
			tn.SelectedImageIndex = tn.ImageIndex;
			SelectedNode = tn;
			tn.EnsureVisible();
		}

		/// <summary>
		///　ツリーからノードを削除
		/// </summary>
		/// <param name="tn">削除するノード情報</param>
		public void RemoveFavorite(FavoriteTreeNode tn)
		{
			// The root is refused with a warning, so every node that reaches the next line has a
			// parent.
			if(tn == RootNode)
			{//ルートノードは削除できない
				MsgBoxManager.ShowWarning(Application.ProductName, "このアイテムは削除できません。");
				return;
			}				
			FavoriteTreeNode pfavTn = tn.Parent as FavoriteTreeNode;
			Favorite pfav = pfavTn.Favorite;
			// The favorite is detached from its parent's model before the node leaves the tree.
			pfav.ChildList.Remove(tn.Favorite);
			tn.Nodes.Clear();
			tn.Remove();
		}

		/// <summary>
		/// 選択されているお気に入りの実行を行う
		/// </summary>
		public void ExecuteFavoriteCommand()
		{
			ExecuteFavoriteCommand((FavoriteTreeNode)this.SelectedNode);
		}

		/// <summary>
		/// 選択しているお気に入りフォルダ配下を実行を行う
		/// </summary>
		public void BatchExecuteFavoriteCommands()
		{
			FavoriteTreeNode tn = (FavoriteTreeNode)this.SelectedNode;
			// Only folders run a batch; if an item is selected, nothing happens.
			if(tn.IsFolder)
			{
				BatchExecuteFavoriteCommands(tn);	//再帰処理でツリー配下を検索
			}			
		}

		/// <summary>
		/// 選択しているお気に入りフォルダ配下を実行を行う
		/// </summary>
		private void BatchExecuteFavoriteCommands(FavoriteTreeNode rootTn)
		{
			// The walk is depth first, so a subfolder's items all run before the siblings that
			// follow it.
			foreach(FavoriteTreeNode tn in rootTn.Nodes)
			{
				if(!tn.IsFolder)
				{
					ExecuteFavoriteCommand(tn);

					// After each file-operation command, the loop waits 500 ms before the next
					// one.
					if(tn.Favorite.IsFileOperation)
					{//ファイルオペーレションは連続動作すると危ないので0.5秒止める
						DateTimeUtility.WaitTime(500);
					}
				}
				else
				{
					BatchExecuteFavoriteCommands(tn);	//再帰処理でツリー配下を検索
				}
			}
		}

		/// <summary>
		/// 指定したお気に入りを実行を行う
		/// </summary>
		/// <param name="tn">実行するお気に入り</param>
		public void ExecuteFavoriteCommand(FavoriteTreeNode tn)
		{
			// Only exceptions from Execute are caught and shown as an error box, so a batch
			// carries on with the next item after a failure.
			FavoriteCommandBase command = FavoriteCommandFactory.GetFavoriteCommand(tn.Favorite);
			try
			{
				command.Execute();
			}
			catch(Exception e)
			{
				MsgBoxManager.ShowError(Application.ProductName, e.Message);
			}
		}

		/// <summary>
		/// 指定したファイルを開く
		/// </summary>
		/// <param name="viewType">指定した表示タイプで開く</param>
		public void OpenFavoriteCommand(ListViewType viewType)
		{
			OpenFavoriteCommand((FavoriteTreeNode)this.SelectedNode , viewType);
		}

		/// <summary>
		/// 指定したファイルを開く
		/// </summary>
		/// <param name="tn">タブで開くツリーノード</param>
		/// <param name="viewType">指定した表示タイプで開く</param>
		public void OpenFavoriteCommand(FavoriteTreeNode tn , ListViewType viewType)
		{
			FavoriteCommandBase command = FavoriteCommandFactory.GetFavoriteCommand(tn.Favorite);
			try
			{
				// Commands that implement IFolderFavoriteCommand receive viewType; any other
				// command runs through its plain Execute and ignores it.
				if(typeof(IFolderFavoriteCommand).IsAssignableFrom(command.GetType()))
				{
					((IFolderFavoriteCommand)command).Execute(viewType);
				}
				else
				{
					command.Execute();

				}
			}
			catch(Exception e)
			{
				MsgBoxManager.ShowError(Application.ProductName, e.Message);
			}
		}

		/// <summary>
		/// 選択しているフォルダを取得する
		/// </summary>
		public FavoriteTreeNode GetSelectedFolder()
		{
			// Maps the selection to a folder: no selection gives the root, the root or a folder
			// gives itself, and an item gives its parent folder.
			FavoriteTreeNode tn = (FavoriteTreeNode)this.SelectedNode;
			if(tn == null)
			{
				return this.RootNode;
			}
			if(tn == this.RootNode)
			{
				return tn;
			}
			else if(tn.IsFolder)
			{
				return tn;
			}
			else
			{
				return (FavoriteTreeNode)tn.Parent;
			}
		}
		#endregion

		#region お気に入りツリー初期化用メソッド
		
		/// <summary>
		/// 渡されたツリーを作る
		/// </summary>
		public void LoadNodes()
		{
			// TopFavorite holds the data that Init restored with Read; each of its top-level
			// children is built under the root.
			Favorite fav = FavoriteManager.GetInstance().TopFavorite;
			foreach(Favorite f in fav.Children)
			{
				this.LoadNodes(_rootNode , f);			
			}			
		}

		/// <summary>
		/// ツリーのTreeNodeを作成
		/// </summary>
		/// <param name="parentTn">子ノードその親</param>
		/// <param name="fav">TreeViewの親</param>
		private void LoadNodes(FavoriteTreeNode parentTn , Favorite fav)
		{
			FavoriteTreeNode tn;
			if(fav.IsFolder)
			{//フォルダならば起動情報はインスタンスを作らない

				tn = new FavoriteTreeNode(fav.Name , 1 , 2 , fav);
			}
			else
			{
				tn = new FavoriteTreeNode(fav.Name);
				tn.ImageIndex = (int)fav.CommandType + 3;	//リストは定数ナンバリングのため
				tn.SelectedImageIndex = tn.ImageIndex;
				tn.Favorite = fav;
			}			
			// Only favorites directly under the root are added to a ChildList, because the root's
			// Favorite starts empty, while deeper favorites already sit in their loaded parent's
			// children and would otherwise be listed twice.
			if(parentTn == null)
			{	//nullならばrootの子に追加
				parentTn = _rootNode;
			}
			parentTn.Nodes.Add(tn);
			if(parentTn == _rootNode)
			{
				parentTn.Favorite.ChildList.Add(fav);
			}

			// Recurses so the whole subtree below fav gets nodes.
			if(fav.ChildList.Count > 0)
			{
				foreach(Favorite f in fav.Children)
				{
					this.LoadNodes(tn , f);			
				}
			}

		}
		#endregion

		#region ドラッグ＆ドロップ関連
		/// <summary>
		/// ドラッグを開始します。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			try
			{
				base.OnItemDrag(e);

				FavoriteTreeNode tn = (FavoriteTreeNode)e.Item;
				// System nodes such as the root are not dragged. Any other node is itself the drag
				// data, and exceptions are swallowed.
				if(tn.IsSystem)
				{
					return;
				}
				DoDragDrop(tn , DragDropEffects.Copy | DragDropEffects.Move);
			}
			catch{}
		}


		/// <summary>
		///　ドラッグ＆ドロップ中にドラッグしているオブジェクトがドロップターゲットにはいった際のイベントをオーバーライド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override	void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);

			//移動の許可を与える
			if(drgevent.Data.GetDataPresent(typeof(FavoriteTreeNode)))
			{//ツリービュー自体のドラッグ＆ドロップ
				// Internal node drags are Move and Explorer file drops are Copy; OnDragOver and
				// OnDragDrop use this effect to tell the two apart.
				drgevent.Effect = DragDropEffects.Move;
				_isPaintContents = false;
			}
			else if(drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{//エクスプローラからファイルをドロップ
				drgevent.Effect = DragDropEffects.Copy;
				_isPaintContents = false;
			}

			
		}

		/// <summary>
		/// ドロップターゲットから出た時に発生するメソッドをオーバーライド
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);			
			// Arrows are drawn directly with Graphics rather than in OnPaint, so a repaint is what
			// erases them.
			Invalidate();
		}

		/// <summary>
		/// ドロップ中にドロップされたオブジェクトが領域内に移動した時のメソッドをオーバーライド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// Other data is ignored without calling the base handler.
			if(!drgevent.Data.GetDataPresent(typeof(FavoriteTreeNode)) && 
				!drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;			
			}

			try
			{
				//マウスポインタの位置の座標を取得
				Point pt = PointToClient(new Point(drgevent.X, drgevent.Y));
				//ドロップされているTreeNode
				FavoriteTreeNode tn = (FavoriteTreeNode)this.GetNodeAt(pt);

				if (tn != null)
				{			
					//矢印描画用のグラフィックスを作成
					Graphics g = this.CreateGraphics();								
					// Within 4 px of the node's top edge, any arrow is erased and none is shown.
					if(tn.Bounds.Top + 4 > pt.Y)
					{
						//ドロップされているノードの上端付近ならば矢印を消す
						Invalidate();
					}
					else
					{
						//ドロップ時に挿入される位置を確認を行うための矢印描画						
						int marginLeft = tn.Bounds.Left - Indent;
						// A folder hovered between 4 and 6 px below its top, or any external file
						// over a folder, gets a blue arrow to the right of its label, meaning "add
						// as child". With Top = 100 and pointer Y = 105, for example, 104 > 105 is
						// false and 106 > 105 is true, so the child arrow is drawn.
						if((tn.IsFolder && tn.Bounds.Top + 6 > pt.Y) || (tn.IsFolder && drgevent.Effect == DragDropEffects.Copy))
						{
							//フォルダの上端付近またはファイルのドロップならば子要素として追加
							if(!_isPaintContents)
							{
								Invalidate();							
							}

							Point[] arrow = new Point[]{new Point(tn.Bounds.Right + 6, tn.Bounds.Top + 2),
														   new Point(tn.Bounds.Right + 6, tn.Bounds.Bottom - 2),
														   new Point(tn.Bounds.Right, tn.Bounds.Top + tn.Bounds.Height/2)};														   
						
							g.FillPolygon(Brushes.Blue, arrow);
							_isPaintContents = true;
						}
						else
						{
							if(_isPaintContents)
							{
								Invalidate();
							}

							// For an internal move, a dark red line with a left arrow at the
							// node's bottom marks insertion as the next sibling. Before drawing,
							// the arrow at the other possible indent is painted over in BackColor
							// so no stale marker remains when the pointer switches between levels.
							if(drgevent.Effect == DragDropEffects.Move)
							{//ドラッグ＆ドロップの場合のドラッグ時の矢印描画
								Point[] arrow = new Point[]{new Point(marginLeft - 5, tn.Bounds.Bottom + 4),
															   new Point(marginLeft - 5, tn.Bounds.Bottom - 4),
															   new Point(marginLeft , tn.Bounds.Bottom)};	

								// Within 6 px of a folder's bottom edge, the marker moves right by
								// Indent to show insertion as that folder's first child, matching
								// OnDragDrop.
								if(tn.IsFolder && tn.Bounds.Bottom - 6 < pt.Y)
								{															
									Pen p = new Pen(this.BackColor);
									try
									{
										g.DrawLine(p , marginLeft , tn.Bounds.Bottom , this.Width , tn.Bounds.Bottom);			
									}
									finally
									{
										if(p != null) ((IDisposable)p).Dispose();
									}

									SolidBrush sb = new SolidBrush(this.BackColor);
									try
									{
										g.FillPolygon(sb, arrow);						
									}
									finally
									{
										if(sb != null) ((IDisposable)sb).Dispose();
									}

									marginLeft += Indent;
								}
								else
								{
									// Erases the indented arrow that is left over from hovering
									// near a folder's bottom.
									arrow = new Point[]{new Point(marginLeft + Indent - 5, tn.Bounds.Bottom + 4),
														   new Point(marginLeft + Indent - 5, tn.Bounds.Bottom - 4),
														   new Point(marginLeft + Indent , tn.Bounds.Bottom)};	
									SolidBrush sb2 = new SolidBrush(this.BackColor);
									try
									{
										g.FillPolygon(sb2, arrow);						
									}
									finally
									{
										if(sb2 != null) ((IDisposable)sb2).Dispose();
									}
								}

								arrow =new Point[]{new Point(marginLeft - 5, tn.Bounds.Bottom + 4),
													   new Point(marginLeft - 5, tn.Bounds.Bottom - 4),
													   new Point(marginLeft , tn.Bounds.Bottom)};	
								g.FillPolygon(Brushes.DarkRed, arrow);
								g.DrawLine(Pens.DarkRed , marginLeft , tn.Bounds.Bottom  , this.Width - 10 , tn.Bounds.Bottom);			
							}
							else
							{
								//他アプリでのファイルドラッグ時の表示矢印
								FavoriteTreeNode parentTn = (FavoriteTreeNode)tn.Parent;
								// An external file over an item marks the item's parent folder,
								// because OnDragDrop opens the form for that parent.
								Point[] arrow = new Point[]{new Point(parentTn.Bounds.Right + 6, parentTn.Bounds.Top + 2),
															   new Point(parentTn.Bounds.Right + 6, parentTn.Bounds.Bottom - 2),
															   new Point(parentTn.Bounds.Right, parentTn.Bounds.Top + parentTn.Bounds.Height/2)};													   
						
								g.FillPolygon(Brushes.Blue, arrow);
								_isPaintContents = true;
							}
							_isPaintContents = false;
						}
					}

					// A collapsed folder whose children are hidden is expanded when the pointer is
					// within 3 px of its bottom edge, so the user can drop deeper.
					if(!tn.IsExpanded && tn.Nodes.Count > 0 && !tn.Nodes[0].IsVisible && tn.IsFolder)
					{//閉じているフォルダの下端付近ならば展開する
						if(tn.Bounds.Bottom - 3 < pt.Y )
						{
							tn.Expand();
							Invalidate();
						}
					}	
						

					//グラフィックスの使用を終了
					g.Dispose();
				}
				
				//UIスレッドにドロップ中のオブジェクトが移動したことを送信する 
				base.OnDragOver(drgevent);			

			}catch{}
		}

		/// <summary>
		/// ドラッグ＆ドロップのドロップ操作が完了すると発生
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragDrop(DragEventArgs e)
		{

			if(!e.Data.GetDataPresent(typeof(FavoriteTreeNode)) &&
				!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}

			try
			{
				Point pt = this.PointToClient(new Point(e.X, e.Y));			
							
				//ターゲットとなっているノードを取得
				FavoriteTreeNode tn = (FavoriteTreeNode)this.GetNodeAt(pt);
				//ドロップしたノードの親ノード
				FavoriteTreeNode prevParentTn;

				if(tn != null)
				{			
					if(e.Effect == DragDropEffects.Move)	//ドラッグドロップの場合
					{
						FavoriteTreeNode ft = (FavoriteTreeNode)e.Data.GetData(typeof(FavoriteTreeNode));
						if(ft != null)
						{
							// Rejects a drop onto the dragged node itself, onto its current
							// parent, or onto any of its descendants. IsAncestorNode(ft, tn) is
							// true when ft lies above tn.
							if(ft != tn && ft != tn.Parent && !IsAncestorNode(ft, tn))
							{	//ドラッグしたノードがドロップした対象自身か、対象の祖先ではない
								//ドラッグしたノードの情報を作る
								Favorite newFav = ft.Favorite.Clone();

								// ドラッグしたノードや情報はもう不要なので、破棄する。
								this.RemoveFavorite(ft);							

								// Uses the same 6 px top zone that OnDragOver uses for the blue
								// arrow. The clone is appended as the folder's last child, then
								// LoadNodes rebuilds its subtree; since the parent is not the
								// root, LoadNodes changes no ChildList.
								if(tn.IsFolder && tn.Bounds.Top + 6 > pt.Y)
								{	//フォルダの上端付近ならば子に追加
									//新規作成
									FavoriteTreeNode newTn = AddFavorite(tn , newFav);

									//子供のノードは再帰してツリー最下層まで入れ込む
									if(newFav.Children.Length > 0)
									{
										foreach(Favorite child in newFav.Children)
										{
											LoadNodes(newTn , child);
										}
									}													
									//見える位置にフォーカスする
									newTn.EnsureVisible();
									if(tn.IsExpanded)
									{//選択しているフォルダが追加で開いていたなら
										tn.Expand();//開いていたノードは展開しておく
									}
								}
								else
								{
									//ドロップ対象のノードの親を取得
									prevParentTn = (FavoriteTreeNode)tn.Parent;
									// This node is built by hand rather than through AddFavorite,
									// because it goes in at a given index instead of at the end;
									// the icon rules match AddFavorite.
									FavoriteTreeNode newTn2 = new FavoriteTreeNode(newFav.Name);
									newTn2.Favorite = newFav;

									if(newTn2.IsFolder)
									{//フォルダだった場合
										newTn2.ImageIndex = 1;
										newTn2.SelectedImageIndex = 2;
									}
									else
									{
										newTn2.ImageIndex = (int)newFav.CommandType + 3;
										newTn2.SelectedImageIndex = newTn2.ImageIndex;
									}

									//マウスカーソルの位置などを計算して子に追加するか兄弟に挿入するかの判断を行う
									if(tn.IsFolder && (tn.Bounds.Bottom - 6 < pt.Y || tn == RootNode))
									{
										tn.Nodes.Insert(0 , newTn2);
										tn.Favorite.ChildList.Insert(0 , newFav);
										// ターゲットノードを開く。
										if(tn.IsExpanded)
										{//選択しているフォルダが追加で開いていたなら
											tn.Expand();//開いていたノードは展開しておく
										}
									}
									else
									{
										//ドラッグ対象をドロップしている対象のノードの次の位置に配置する
										int idx = prevParentTn.Nodes.IndexOf(tn);
										// Inserts right after the target at the same index in both
										// collections; a target at index 2, for example, places
										// the moved node at 3. This relies on Nodes and ChildList
										// already sharing the same order.
										prevParentTn.Nodes.Insert(idx + 1, newTn2);
										prevParentTn.Favorite.ChildList.Insert(idx + 1, newFav);
										// ターゲットノードを開く。
										if(prevParentTn.IsExpanded)
										{//選択しているフォルダが追加で開いていたなら
											prevParentTn.Expand();//開いていたノードは展開しておく
										}								
									}

									//子供のノードは再帰してツリー最下層まで入れ込む
									if(newFav.Children.Length > 0)
									{									
										foreach(Favorite child in newFav.Children)
										{
											LoadNodes(newTn2 , child);
										}
									}	
								}
							}
						}
					}
					else
					{//エクスプローラーからのドロップ
						// External drops open FavoriteForm for the target folder, or for an item's
						// parent folder. ConvertFolderPathArray first drops paths that no longer
						// exist.
						string[] folderList = (string[])e.Data.GetData(DataFormats.FileDrop);
						if(tn.IsFolder)
						{//ドロップしたものがフォルダならば
							FavoriteForm form = new FavoriteForm(tn);
							form.SetFolderFavorite(ConvertFolderPathArray(folderList));
							form.ShowDialog();
						}
						else
						{//ファイルならば
							FavoriteTreeNode parentNode = (FavoriteTreeNode)tn.Parent;
							FavoriteForm form = new FavoriteForm(parentNode);
							form.SetFolderFavorite(ConvertFolderPathArray(folderList));
							form.ShowDialog();
						}
					}
				}
				else
				{		
					// A file dropped on empty space goes to the root; an internal move dropped
					// there does nothing.
					if(e.Effect == DragDropEffects.Copy)
					{//エクスプローラーからTreeView配下がないところにドロップした場合
						string[] folderList = (string[])e.Data.GetData(DataFormats.FileDrop);
						FavoriteForm form = new FavoriteForm(RootNode);
						form.SetFolderFavorite(ConvertFolderPathArray(folderList));
						form.ShowDialog();
					}
				}
				
				//ドロップ操作終了について、UIスレッドに送信
				base.OnDragDrop(e);	
				// Clears any insertion arrow that is still painted after the drop.
				this.Invalidate();
			}catch{}
		}

		/// <summary>
		/// ドラッグ＆ドロップの操作を確認してキャンセルの確認
		/// </summary>
		/// <param name="qcdevent"></param>
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			base.OnQueryContinueDrag(qcdevent);
			// When a drag is cancelled with Escape, the arrows painted during OnDragOver are
			// erased.
			if (qcdevent.EscapePressed)
			{//Escキーが押下されたら再描画
				Invalidate();
			}
		}
		#endregion
		#region マウスイベント

		/// <summary>
		/// キーが押下されたときに発生
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Enter is marked as handled so the key press goes no further.
			if(e.KeyChar == '\r')
			{
				e.Handled = true;
			}			
		}

		/// <summary>
		/// TreeNodeが選択された時のイベント
		/// </summary>
		/// <param name="e"></param>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			
			FavoriteTreeNode tn = (FavoriteTreeNode)e.Node;
			// Selecting any folder except the root collapses every other top-level folder outside
			// its branch and then toggles the selected folder. Selecting a folder under top-level
			// folder A, for example, collapses B and C but leaves A open.
			if(tn != this.RootNode)
			{
				if(tn.IsFolder)
				{
					FavoriteTreeNode subrootTn = GetSubRootNode(tn);
					//選択したフォルダと無関係なフォルダはツリービューを閉じる
					foreach(FavoriteTreeNode ntn in RootNode.Nodes)
					{
						if(ntn.IsFolder)
						{		
							if(ntn != subrootTn)
							{
								ntn.Collapse();
							}			
						}
					}
					e.Node.Toggle();
				}
			}
			return;
		}

		/// <summary>
		/// マウスのボタンが押された時の割り込み
		/// </summary>
		/// <param name="e">マウスのイベント情報</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button == MouseButtons.Left)
			{
				// Records the node under a left press; OnMouseUp acts only when the release lands
				// on the same node, so dragging off a node cancels the click.
				_mouseDownNode = this.GetNodeAt(e.X, e.Y);
			}
		}

		/// <summary>
		/// マウスのボタンが離された時の割り込み
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			//マウスイベントが起こったツリーノードの取得
			if(e.Button == MouseButtons.Left)
			{

				FavoriteTreeNode tn = (FavoriteTreeNode)this.GetNodeAt(e.X, e.Y);
				if(tn != null && tn == _mouseDownNode)
				{
					//フォルダではない起動情報をクリック
					if(!tn.IsFolder)
					{
						// Clicking an item runs its command at once and then selects it.
						ExecuteFavoriteCommand(tn);	//お気に入り実行
						this.SelectedNode = tn ;	
					}
					else
					{
						//選択したフォルダをクリック
						if(this.SelectedNode == tn && tn.IsFolder)
						{
							// Clicking a folder that is already selected toggles it open or
							// closed.
							tn.Toggle();
						}
					}
				}

			}
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// 有効なフォルダパスのパス配列を作る
		/// </summary>
		/// <param name="pathArray">有効なパスかどうかを確認するパス配列</param>
		/// <returns></returns>
		private string[] ConvertFolderPathArray(string[] pathArray)
		{
			// Existing directories are kept once each, existing files are kept even when repeated,
			// and other paths are dropped. Directory d given twice and file f given twice, for
			// example, yield [d, f, f].
			ArrayList al = new ArrayList();
			foreach(string path in pathArray)
			{
				if(LanlalorDirectory.ExistsDir(path))
				{
					if(!al.Contains(path))
					{
						al.Add(path);
					}					
				}
				else if (LanlalorDirectory.ExistsFile(path))
				{
					al.Add(path);					
				}
			}
			return (string[])al.ToArray(typeof(string));
		}

		/// <summary>
		/// 操作対象ノードに関連するサブツリーのルートノードを取得
		/// </summary>
		/// <param name="node">取得したいノードの操作対象ノード</param>
		/// <returns>操作対象ノードに関連するサブツリーのルートノード</returns>
		private FavoriteTreeNode GetSubRootNode(FavoriteTreeNode node)
		{
			FavoriteTreeNode parentNode = node;
			// Climbs until the parent is the root and returns the top-level ancestor; the node
			// must lie below the root, or the loop reaches a null parent.
			while(parentNode.Parent != RootNode)
			{
				parentNode = (FavoriteTreeNode)parentNode.Parent;
			}
			return parentNode;
		}

		/// <summary>
		/// 指定したノードが対象ノードの祖先かどうかを判定
		/// </summary>
		/// <param name="ancestor">祖先かどうかを調べるノード</param>
		/// <param name="node">対象ノード</param>
		/// <returns>祖先ならばtrue</returns>
		private bool IsAncestorNode(TreeNode ancestor, TreeNode node)
		{
			// Starts at node's parent, so a node is never counted as its own ancestor; the loop
			// ends with false at the top of the tree.
			for(TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
			{
				if(parent == ancestor)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
