/*
 * Shows a folder, a set of combined folders, or streamed search hits in a Windows list view, with
 * icons or thumbnails attached after the items are in place. Callers start at SetListViewItems:
 * PreparedSetListView resets the view and the image lists, AddItem builds items into _itemList and
 * the path-keyed _itemMap, and ReflectAddItem moves them into Items, sorts them and starts a
 * background BindIcons thread. Search hits arrive as SearchExecutor events, and each one is added
 * and shown at once through ReflectAddItemAbsolute. Worker, search and icon threads reach the
 * control through the Invoke wrapper at the top of most methods. _rwLock, _refrectLock and the
 * AbortBindIcons flag keep the icon pass and a rebuild from overlapping, and cached size totals
 * use -1 to mean "not yet computed".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using LANLALOR.UnmanageUtil;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ファイルシステムのディレクトリ構造を表示するコンポーネントです。
	/// </summary>
	[ ToolboxBitmapAttribute( typeof( ListView ) )]
	[ System.ComponentModel.ToolboxItem( true )]
	public class FileSystemListView : System.Windows.Forms.ListView {
		#region SetBackgroundImage定数
		/// <summary>
		/// Flags for the ulFlags field of LVBKIMAGE; SetBackgroundImage combines TILE and
		/// SOURCE_URL, 16 | 2 = 18, so the image is tiled and loaded from a path string.
		/// </summary>
		private const int LVBKIF_SOURCE_URL = 2;
		private const int LVBKIF_STYLE_NORMAL = 0x0;
		private const int LVBKIF_STYLE_TILE = 16;
		/// <summary>
		/// Passed as the text background colour so that item text is drawn straight over the
		/// background image with no fill behind it.
		/// </summary>
		private const uint CLR_NONE = (uint)0xFFFFFFFF;
		#endregion

		#region メッセージ定数
		/// <summary>
		/// List-view message numbers sent through SendMessage; LVM_SETITEM carries the hidden and
		/// overlay state bits written by SetHiddenImage and SetOverlayImage.
		/// </summary>
		private const int LVM_SETITEM = 0x1006;
		private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
		private const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
		private const int LVM_SETTEXTBKCOLOR = 0x1026;
		private const int LVM_SETBKIMAGE = 0x1044;
		#endregion
		
		/// <summary>
		/// Raised by searchExecutor_OnComplete after _isSearching has been cleared.
		/// </summary>
		public event EventHandler OnSearchComplete;
		/// <summary>
		/// Raised by ListViewItemExecute with the folder to navigate to, and only when the view is
		/// not showing search results.
		/// </summary>
		public event CShItemEventHandler OnItemLoad;
		/// <summary>
		/// Receives keys pressed with Ctrl alone or Shift alone, and also Tab and Escape; in the
		/// Ctrl/Shift case the handler's Handled flag becomes the ProcessCmdKey result.
		/// </summary>
		public event KeyEventHandler PreKeyDownWithControl;
		/// <summary>
		/// Passes on the worker's own OnLoadFinish, with this control as the sender.
		/// </summary>
		public event EventHandler OnLoadFinish;
		/// <summary>
		/// Raised at the end of ReflectAddItem, once the items are in Items and the icon thread has
		/// started.
		/// </summary>
		public event EventHandler OnItemAddFinish;

		private System.ComponentModel.Container components;		// Designer で使用。

		/// <summary>
		/// Exposed read-only through ParentItem.
		/// </summary>
		protected ExplorerListViewItem _parentListViewItem;
		private bool _enableParentFolderSelection;
		/// <summary>
		/// Set by the SelectFolder setter, and empty when that folder is null; ReflectItemCore and
		/// BindIcons look in it for "::{" shell paths.
		/// </summary>
		private string _selectDirPath;

		private FileController _controller;
		private CShItem _parentFolder;
		private CShItem _selectFolder;
		/// <summary>
		/// Set only for DirectoryCombine content; RefreshView hands these folders straight back to
		/// the worker.
		/// </summary>
		private CShItem[] _combineFolders;

		/// <summary>
		/// Items that have been built but not yet added to Items; ReflectItemCore adds the whole
		/// list, and BindIcons works on a copy of it and stops once it has been emptied.
		/// </summary>
		private ArrayList _itemList;
		private ListViewContentsTypeEnum _contentsType;
		/// <summary>
		/// The running search, kept so that SearchAbort can stop it.
		/// </summary>
		private SearchExecutor _searchExec;
		/// <summary>
		/// Lets only one search hit at a time go through AddItem and ReflectAddItemAbsolute.
		/// </summary>
		private object _searchLock;
		
		/// <summary>
		/// Lets only one ReflectAddItemAbsolute call at a time add items and bind their icons.
		/// </summary>
		private object _refrectLock;
		/// <summary>
		/// Volatile because the BindIcons thread reads it while the UI thread sets it; true only
		/// while ReflectItemCore is rebuilding Items.
		/// </summary>
		private volatile bool _abortBindIcons;

		/// <summary>
		/// Index of the sorted column; PaintOrderMark sums the column widths up to and including
		/// it.
		/// </summary>
		private int _orderColumn;
		private SortOrder _sortOrder;

		/// <summary>
		/// Read from the settings each time PreparedSetListView sets up a thumbnail view, and used
		/// as the size of every thumbnail drawn.
		/// </summary>
		private Size _thumbnailSize;
		/// <summary>
		/// The extended style captured in the constructor; SetNormalStyle restores it and
		/// SetBorderSelectStyles builds on it.
		/// </summary>
		private LVS_EX _normalStyle;
		private bool _isPaintCancel;
		
		private Thread _bindIconThread;
		/// <summary>
		/// While true, RefreshView returns without reloading.
		/// </summary>
		private bool _isRefresh;

		/// <summary>
		/// An empty string turns filtering off; otherwise each new item's name is matched against
		/// it.
		/// </summary>
		private string _filter;
		/// <summary>
		/// True keeps the items that match _filter, and false keeps only those that do not.
		/// </summary>
		private bool _filterType;
		private volatile bool _isSearching;
		private volatile bool _isBindIcons;

		private SetListViewWorker _worker;
		/// <summary>
		/// -1 means "recompute on next read" for both totals; EntryItemFromCache and
		/// RemoveItemFromCache also adjust _allFileLength one item at a time.
		/// </summary>
		private long _allFileLength;
		private long _selectFileLength;

		/// <summary>
		/// Taken for writing by ReflectItemCore around each rebuild of Items.
		/// </summary>
		private System.Threading.ReaderWriterLock _rwLock;

		/// <summary>
		/// Maps upper-cased paths to their items, so lookups ignore case; it is locked through
		/// SyncRoot when items are added or removed.
		/// </summary>
		private System.Collections.Hashtable _itemMap;

		/// <summary>
		/// Set to 1 on each reset and raised by one for every BindIconIndex call.
		/// </summary>
		private volatile int _thumbnailOverlayIndex;
		/// <summary>
		/// The thumbnail list that becomes LargeImageList in thumbnail view; it is recreated on
		/// each reset.
		/// </summary>
		private ImageList _thumbList;

		public FileSystemListView() {
			// The locks, the item list and map and the loading worker exist before any folder is
			// set; the worker loads what SetListViewItems hands it and reports the end through
			// OnLoadFinish.
			InitializeComponent();
			this._controller = FileController.GetInstance();
			this._itemList = new ArrayList();
			this._itemMap = new System.Collections.Hashtable();
			this._searchLock = new object();
			this._refrectLock = new object();
			this._rwLock = new System.Threading.ReaderWriterLock();
			this._filter = string.Empty;
			// Reading Handle creates the window here, on the UI thread, so the worker can Invoke
			// on the list from the start; the extended style it has now is the normal style that
			// SetNormalStyle goes back to.
			this._normalStyle = (LVS_EX)Win32.SendMessage(this.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
			this._worker = new SetListViewWorker(this);
			this._worker.OnLoadFinish += new EventHandler(this.OnSetListViewFinish);
		}

		/// <summary>
		/// ANSI SendMessage overloads that pass the structure by reference, so the list view reads
		/// the caller's LVBKIMAGE or LV_ITEM fields directly.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessageA", SetLastError = true)]
		public static extern int SendMessage( IntPtr hWnd, int wMsg, int wParam, ref LVBKIMAGE lParam );
		[DllImport("user32.dll", EntryPoint = "SendMessageA", SetLastError = true)]
		public static extern bool SendMessage( IntPtr hWnd, int msg, int wParam, ref LV_ITEM lParam );


		/// <summary>
		/// 選択中のフォルダパスを取得/設定する
		/// </summary>
		public string SelectDirPath{
			get{return _selectDirPath;}
			set{_selectDirPath = value;}
		}

		/// <summary>
		/// 選択されているフォルダ
		/// </summary>
		public CShItem SelectFolder{
			get{return _selectFolder;}
			set{
				// Keeps _selectDirPath in step with the folder; a null folder leaves an empty
				// string, which the sort test in ReflectItemCore treats as "do not sort".
				_selectFolder = value;
				if(value != null){
					_selectDirPath = _selectFolder.Path;
				}else{
					_selectDirPath = string.Empty;
				}
			}
		}


		/// <summary>
		/// 結合フォルダ配列
		/// </summary>
		public CShItem[] CombineFolders{
			get{return _combineFolders;}
			set{_combineFolders = value;}
		}

		/// <summary>
		/// 親フォルダ
		/// </summary>
		public CShItem ParentFolder{
			get{return _parentFolder;}
			set{_parentFolder = value;}
		}

		/// <summary>
		/// 現在のリストビューコンテンツの種類を取得・設定する
		/// </summary>
		public ListViewContentsTypeEnum ContentsType{
			get{return _contentsType;}
			set{_contentsType = value;}
		}

		/// <summary>
		/// サムネイル表示の場合はTrue
		/// </summary>
		private bool IsThumbnailView{
			get{
				try{
					// If the parent is missing or is not a ListViewForm, the cast fails and the
					// catch returns false, so the control uses plain system icons instead of
					// thumbnails.
					return ((ListViewForm)this.Parent).ViewType == ListViewType.Thumbnail;
				}catch{
					return false;
				}

			}
		}

		/// <summary>
		/// オブジェクトの破棄時のリソースのリリースを行う
		/// </summary>
		protected override void Dispose( bool disposing ){
			// Folder references are dropped and the icon thread is stopped before the worker is
			// disposed and the items are cleared, so that no background pass is still walking the
			// items as they are torn down.
			this._selectFolder = null;
			this._combineFolders = null;
			this._parentFolder = null;

			if(_bindIconThread != null){
				try{
					// Errors from Abort are ignored, and the finally block drops the thread
					// reference either way.
					_bindIconThread.Abort();
				}catch{
				}finally{
					_bindIconThread = null;
				}
			}
			this._worker.Dispose();
			this.Items.Clear();

			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// リストビュー中のアイテムを実行する
		/// </summary>
		public bool ListViewItemExecute(){
			// Returns false when nothing is selected or when the call navigated to a folder, and
			// true after the selected items have been queued to run.
			if(this.SelectedItems.Count == 0){return false;}
			#region テスト
			// Only the first selected item decides whether this call is a navigation.
			ExplorerListViewItem exItem = (ExplorerListViewItem)this.SelectedItems[0];
			CShItem selectItem = exItem.ShellFolderItem;
			ListViewForm p = (ListViewForm)this.Parent;

			bool useChangeDirectory = false;

			// A folder is navigated to when its path is a shell "::{" path or does not exist as a
			// file.
			if(selectItem.IsFolder){
				//ディレクトリは問答無用に開く
				if(selectItem.Path.StartsWith("::{") || !LanlalorDirectory.ExistsFile(selectItem.Path)){
					useChangeDirectory = true;
					string replacePath  = MainViewHelper.GetReplaceSpecialPath(selectItem.Path);
					#region 書き換え後なら再generate
					// When the replacement path differs from the item's path, or lies under
					// IsMyDocSubDir, the item is rebuilt from the replacement path and the old one
					// is disposed.
					if(!FormatUtility.IsSameString(selectItem.Path,replacePath) || FileUtility.IsMyDocSubDir(replacePath)){
						selectItem.Dispose();
						selectItem = new CShItem(replacePath);
					}else if(selectItem != CShItem.GetDeskTop() && LanlalorDirectory.ExistsDir(selectItem.Path)){
						CShItem temp = new CShItem(selectItem.Path);
						selectItem.Dispose();
						selectItem = temp;
					}
					#endregion
				}
			}
			// A ".lnk" shortcut whose target is an existing directory also counts as navigation,
			// and it moves to the target; a shortcut to a file falls through and is executed.
			if(!useChangeDirectory && selectItem.IsLink && Path.GetExtension(selectItem.Path).ToLower() == ".lnk"){
				using(ShellLink asmLink = new ShellLink(selectItem.Path)){
					if((asmLink != null) && LanlalorDirectory.ExistsDir(asmLink.TargetPath)){
						useChangeDirectory = true;
						selectItem.Dispose();
						selectItem = new CShItem(asmLink.TargetPath);
					}
				}
			}

				// On navigation, directory views raise OnItemLoad, while a search-result view
				// opens the folder in a new Details ListViewForm of the MDI parent; both paths
				// return false.
				if(useChangeDirectory){
					this.Cursor = Cursors.WaitCursor;

					if(this._contentsType != ListViewContentsTypeEnum.SearchResult){
						if(OnItemLoad != null){
							OnItemLoad.Invoke(this,selectItem);							
						}
						//フォーカス取る為。
						if(this.Parent.Focused){
							this.Focus();
							if(this.Items.Count > 0){
								this.Items[0].Focused = true;	
							}
								
						}
					}else{
						MainForm form = (MainForm)p.MdiParent;
						form.AddListViewForm(ListViewType.Details,selectItem.Path);
					}
					this.Cursor = Cursors.Default;
					return false;
				}
			#endregion
			// Non-folder case: when the image viewer is turned on, image files open in the viewer
			// and every other selected item is queued.
			try{
				Setting setting = FileController.GetInstance().Setting;
				ArrayList itemList = new ArrayList();
				foreach(ExplorerListViewItem item in this.SelectedItems){
					if(setting.EnabledImageViewer && FolderItemUtil.IsImageFile(item.ShellFolderItem)){
						ViewerHelper.OpenViewer(item.ShellFolderItem.Path);
					}else{
						itemList.Add(item);
					}
				}
				//TempItemのExecuteで参照:LinkResolve.BindLinkPathでカレントディレクトリ上の処理が有る
				if(itemList.Count > 0){
					// BeginInvoke runs the items after this handler returns; the working directory
					// passed is the parent of the first selected item, so every queued item runs
					// from there.
					ListViewItemExecutor executor = new ListViewItemExecutor(this.ExecuteItems);
					this.BeginInvoke(executor,new object[]{FileUtility.GetParentDir(selectItem.Path),itemList});
				}
			}catch(Exception){
			}
			return true;
		}

		/// <summary>
		/// Runs the default verb of each item in order, with short pauses before the first one and
		/// between them.
		/// </summary>
		private void ExecuteItems(string currentDir,IList itemList){
			try{
				this.Cursor = Cursors.WaitCursor;
				if(LanlalorDirectory.ExistsDir(currentDir)){
					// The process-wide current directory is only changed when the directory
					// exists; otherwise the verbs run with whatever directory is current.
					Environment.CurrentDirectory = currentDir;
				}
				DateTimeUtility.WaitTime(10);

				foreach(ExplorerListViewItem item in itemList){
					item.ShellFolderItem.InvokeVerb();
					DateTimeUtility.WaitTime(30);
				}
			}catch(Exception){
			}finally{
				// Always put back to the application folder, even when a verb throws, because the
				// current directory is shared by the whole process.
				Environment.CurrentDirectory = Application.StartupPath;
				this.Cursor = Cursors.Default;
			}

		}

		private void FileSystemListView_DoubleClick(object sender, System.EventArgs e) {
			this.ListViewItemExecute();
		}

		/// <summary>
		/// Keysを処理する
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData){
			// The equality test matches Ctrl alone or Shift alone; Ctrl+Shift together fails both
			// tests and goes to the base class.
			if((int)Control.ModifierKeys == (int)Keys.Control || (int)Control.ModifierKeys == (int)Keys.Shift){
				KeyEventArgs e = new KeyEventArgs(keyData);
				if(this.PreKeyDownWithControl != null){
					this.PreKeyDownWithControl(this,e);
					return e.Handled;
				}else{
					// With no handler attached, every Ctrl or Shift key combination is swallowed
					// here.
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// 特定のキーを処理し、フォーカスを次のコントロールへ逃がさない
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			// Tab and Escape are always consumed, so focus never leaves the list through them; the
			// handler is only told about the key.
			if((keyData == Keys.Tab)||(keyData == Keys.Escape)){
				if(PreKeyDownWithControl != null){
					PreKeyDownWithControl(this,	new KeyEventArgs(keyData));
				}
				return true;				
			}
			return base.ProcessDialogKey (keyData);
		}

		private void FileSystemListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e){
			// Enter with no modifiers runs the selection; Enter with Ctrl or Shift has already
			// gone to ProcessCmdKey.
			if((e.KeyCode == Keys.Enter)&&(e.Modifiers == Keys.None)){
				this.ListViewItemExecute();
			}
		}

		#region public メソッド
		/// <summary>
		/// ファイルシステム上のディレクトリのファイル一覧を取得します。
		/// </summary>
		/// <param name="folder">表示対象のディレクトリの CShItem オブジェクトのパス。
		/// ファイルシステム上のパスのみ可能です。</param>
		public void SetListViewItems( CShItem folder ){
			// A null folder is ignored; otherwise the worker gets a one-element array and the
			// content type is set to Directory.
			if(folder == null){return;}

			CShItem[] folders = new CShItem[1]{folder};
			this._contentsType = ListViewContentsTypeEnum.Directory;
			this._worker.Start(folders);
		}

		/// <summary>引数に指定した FSListViewInfo オブジェクトの内容に従い
		/// ディレクトリの内容または検索結果の内容をリストビューへ設定する。</summary>
		/// <param name="info">表示対象のディレクトリの情報が含まれる FSListViewInfo オブジェクト</param>
		public void SetListViewItems(FSListViewInfo info){
			// Needs info.Folders to hold at least one folder in directory modes, because element 0
			// is used for the reset.
			this._contentsType = info.ContentsType;
			
			if(info.ContentsType != ListViewContentsTypeEnum.SearchResult){
				#region Directory , DirectoryCombine
				if(info.ContentsType == ListViewContentsTypeEnum.DirectoryCombine){
					// Adds the location column that holds the parent-folder subitem AddItem adds
					// in DirectoryCombine mode.
					this.Columns.Add("場所",220,HorizontalAlignment.Left);
					this._combineFolders = info.Folders;
					// Clearing SelectFolder here means PreparedSetListView has no previous folder
					// to dispose; because the type is not Directory, it also leaves SelectFolder
					// and ParentFolder null.
					this.SelectFolder = null;
				}
				this.PreparedSetListView( info.Folders[0] );
				this._worker.Start( info.Folders );
				#endregion
			}else{
				#region SearchResult
				if(info.ContentsType == ListViewContentsTypeEnum.SearchResult){
					this.Columns.Add("場所",220,HorizontalAlignment.Left);

					// Search mode: each hit arrives through FindItem and is shown as soon as it is
					// found, and OnComplete ends the search.
					SearchExecutor executor = new SearchExecutor(info.SearchInfo);
					this._searchExec = executor;
					executor.FindItem += new SearchEventHandler(this.searchExecutor_FindItem);
					executor.OnComplete += new EventHandler(this.searchExecutor_OnComplete);

					SystemImageListManager.SetListViewImageList( this, true, false );
					SystemImageListManager.SetListViewImageList( this, false, false );
					
					// Stays true until searchExecutor_OnComplete or SearchAbort clears it.
					this._isSearching = true;
					executor.Execute();
				}
				#endregion
			}
		}

		/// <summary>
		/// リストビューに表示するアイテムを設定する
		/// </summary>
		public void PreparedSetListView(CShItem folder){
			// Runs on the UI thread; a call from another thread blocks until the UI thread has
			// finished the reset.
			if(this.InvokeRequired){
				CShItemInvoker invoker = new CShItemInvoker(this.PreparedSetListView);
				this.Invoke(invoker,new object[]{folder});
				return;
			}
			#region CShItemの正しいdispose

			if(this.SelectFolder != null){
				// The previous folder item is disposed unless its path is a "::{" shell path,
				// satisfies IsMyDoc, or is "EntireNetwork"; those items are only dropped.
				if((this.SelectFolder.Path.IndexOf("::{") < 0) && !FileUtility.IsMyDoc(this.SelectFolder.Path) && this.SelectFolder.Path != "EntireNetwork"){
					this.SelectFolder.Dispose();
				}
				this.SelectFolder = null;
			}
			#endregion
			// Only Directory mode records the folder and its parent; for the desktop, or in other
			// modes, ParentFolder is null and AddParentItem adds nothing.
			if(this._contentsType == ListViewContentsTypeEnum.Directory){
				this.SelectFolder = folder;
				if(this.SelectFolder != CShItem.GetDeskTop()){
					this.ParentFolder = this.SelectFolder.Parent;
				}else{
					this.ParentFolder = null;
				}
			}else{
				this.ParentFolder = null;
			}

			if(this.SelectFolder != null){
				this.SelectDirPath = this.SelectFolder.Path;
			}

			// The icon thread is stopped before Items, _itemList and _itemMap are cleared under
			// it.
			this.AbortBindIconsThread();

			#region リストビューのリセット
			this.Items.Clear();
			this._itemList.Clear();
			this._itemMap.Clear();

			// Both totals are marked unknown, so the next read of either property recounts.
			this._allFileLength = -1; 
			this._selectFileLength = -1;
			this._thumbnailOverlayIndex = 1;

			// An existing thumbnail list is emptied, disposed and dropped; a new one is only
			// created here when none existed, and thumbnail view replaces it just below.
			if(this._thumbList != null){
				this._thumbList.Images.Clear();
				this._thumbList.Dispose();
				this._thumbList = null;
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}else{
				this._thumbList = new ImageList(components);
			}
			#endregion

			//先にサムネイル情報のセットが必要
			if(this.IsThumbnailView){
				#region サムネイル表示
				// The placeholder order matters: the folder icon becomes index 0 and the
				// unknown-file icon index 1, which are the indexes AddItem gives new folders and
				// files in thumbnail view.
				this._thumbList = new ImageList(components);
				this._thumbnailSize = FileController.GetInstance().Setting.ThumbnailSize;
				this._thumbList.ImageSize = this._thumbnailSize;
				this._thumbList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
				this._thumbList.TransparentColor = Color.Transparent;
				this.LargeImageList = this._thumbList;
				this.BindFolderLargeIcon();
				this.BindUnknownLargeIcon();

				#endregion
			}else{
				// Outside thumbnail view, the system image lists are attached instead of a private
				// thumbnail list.
				this.RefreshSystemImageList();
			}


		}

		/// <summary>
		/// Errors from aborting the search are ignored; the executor and _isSearching are cleared
		/// either way.
		/// </summary>
		public void SearchAbort(){
			if(this._searchExec != null){
				try{
					this._searchExec.Abort();
				}catch{
				}finally{
					this._searchExec = null;
					this._isSearching = false;
				}
			}
		}

		public void RefreshSystemImageList(){
			SystemImageListManager.SetListViewImageList(this, true, false );
			SystemImageListManager.SetListViewImageList(this, false, false );
		}


		/// <summary>
		/// スレッドに作成したアイテムを反映させる
		/// </summary>
		public void ReflectAddItem(){
			// Uses Invoke directly, so it can be called from the worker thread; BeginUpdate and
			// EndUpdate hold off repaints while Items is cleared, filled and sorted.
			this.Invoke(new MethodInvoker(this.BeginUpdate));
			#region リストビューが再描画されないから矩形再描画
			if(this.IsThumbnailView){
				this.SetBorderSelectStyles();
			}else{
				this.SetNormalStyle();
			}
			#endregion
			this.ReflectItemCore(true);
			this.Invoke(new MethodInvoker(this.EndUpdate));

			// Icons are bound on a separate STA background thread at below-normal priority, so the
			// list can be used while they arrive and the thread does not keep the process alive.
			this._bindIconThread = new Thread(new ThreadStart(this.BindIcons));
			this._bindIconThread.ApartmentState = ApartmentState.STA;
			this._bindIconThread.IsBackground = true;
			this._bindIconThread.Name = "BindIcons";
			this._bindIconThread.Priority = ThreadPriority.BelowNormal;
			this._bindIconThread.Start();

			if(this.OnItemAddFinish != null){
				this.OnItemAddFinish(this,EventArgs.Empty);
			}
		}

		/// <summary>
		/// アイテム挿入出来るの？って感じの速さで
		/// </summary>
		public void ReflectAddItemAbsolute(){
			// Returns at once while ReflectItemCore is rebuilding; otherwise it adds _itemList
			// unsorted, binds the icons on the calling thread, then empties _itemList so that the
			// next call adds only newer items.
			lock(this._refrectLock){
				if(this.AbortBindIcons){
					return;
				}
				this.ReflectItemCore(false);
				//ソートしないから、ここでとるアイコンは現在の位置と一致するっぽい
				this.BindIcons();
				////ReflectItemCoreですでに開始しているのでクリアする
				this._itemList.Clear();
				if(IsThumbnailView){
					this.Invalidate();
				}

			}
		}

		/// <summary>
		/// アイテム挿入出来るの？って感じの速さで
		/// </summary>
		public void ReflectAddItemAbsolute(ExplorerListViewItem item){
			// Single-item form: _itemList is replaced by just this item, so only it is added and
			// given an icon.
			lock(this._refrectLock){
				if(this.AbortBindIcons){
					return;
				}
				////ReflectItemCoreですでに開始しているのでクリアする
				this._itemList.Clear();
				this._itemList.Add(item);
				
				this.ReflectItemCore(false);
				//ソートしないから、ここでとるアイコンは現在の位置と一致するっぽい
				this.BindIcons();
				if(IsThumbnailView){
					this.Invalidate();
				}

			}
		}

		/// <summary>
		/// Rebuilds Items from _itemList on the UI thread. With isSort it clears Items first and
		/// sorts afterwards, and _itemList keeps the full set for the later BindIcons pass.
		/// </summary>
		private void ReflectItemCore(bool isSort){
			if(this.InvokeRequired){
				RefrectItemInvoker invoker = new RefrectItemInvoker(this.ReflectItemCore);
				this.Invoke(invoker,new object[]{isSort});
				return;
			}

			// Waits up to 10000 ms for the writer lock; on timeout AcquireWriterLock throws, and
			// the exception reaches the caller before anything has changed.
			this._rwLock.AcquireWriterLock(10000);//10秒間
			try{
				// Raised for the whole rebuild, so a running BindIcons pass and
				// ReflectAddItemAbsolute calls back off until it is cleared at the end.
				this.AbortBindIcons = true;

				if(isSort){
					if(this.Items.Count > 0){
						this.Items.Clear();
					}
				}
				////リレーションがOKなのなら次のようなやり方だと絶対速いはず
				#region ここから追加のみ。サイズ、色等々はあとからだにゃ
				this.Items.AddRange((ExplorerListViewItem[])_itemList.ToArray(typeof(ExplorerListViewItem)));
				#endregion
				#region ソート
				if(isSort){
					#region sort
					ListViewForm parentForm = (ListViewForm)this.Parent;
					// Sorting is only asked of the parent form for that one shell path or for a
					// non-empty ordinary path other than the desktop; other shell views keep the
					// order in which items were loaded.
					if(this.SelectDirPath == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}" || (this.SelectDirPath != string.Empty && (this.SelectDirPath.IndexOf("::{") < 0) && (this.SelectDirPath != FileUtility.DESKTOP))){
						parentForm.SortListViewReflesh();
					}
					#endregion
				}
				if(isSort){
					if(this.Items.Count>0){
						// Scrolls back to the first item after the sort.
						this.Items[0].EnsureVisible();
					}
				}
				#endregion
				this.AbortBindIcons = false;
				// The selection total is dropped, because the items behind it have just been
				// replaced.
				this._selectFileLength = -1;
			}finally{
				this._rwLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// ImageIndexが-1のアイテムのインデックスを取得する
		/// </summary>
		public void BindIcons(){

			//もしバインド時にitemが削除されたらバグるかもしれない!
			this.IsBindIcons = true;
			// Works on a copy so that items added during the pass do not break the loop; clearing
			// _itemList, a null item or AbortBindIcons ends the pass early.
			ArrayList list = (ArrayList)this._itemList.Clone();
			ArrayList slowList = new ArrayList();

			try{
				#region ディレクトリ以外のインデックスJOBを発行

				foreach(ExplorerListViewItem item in list){
					if(this.AbortBindIcons || this._itemList.Count <= 0 || item == null){
						return;
					}

					#region サムネイルならサムネイル情報を付加。
					// The first pass handles the cheap items at once and puts folders, and in icon
					// view any non-file or shell-path item, into slowList for a second pass.
					if(this.IsThumbnailView){
						////ここで
						////1、親ディレクトリアレはインデックス=0に
						////２、ファイルはサムネイル化
						////３、ディレクトリは位置を保存してあとでJOBに投げる
						DateTimeUtility.WaitTime(20);
						if(item.ShellItemType == ShellItemType.FileSystemFolder && !item.IsParent){
							slowList.Add(item);
						}else if(item.IsParent){
							this.AddThumbnailItemFolder(item);
						}else{
							this.AddThumbnailItemFile(item);
						}
					}else{
						#region リモートファイル対策。。
						try{
							if(item.IsParent){
								this.BindIconIndex(item,true);
							}else if(item.ShellItemType == ShellItemType.File && !this.SelectDirPath.StartsWith("::{")){
								this.BindIconIndex(item,true);
							}else{
								slowList.Add(item);
							}
						}catch{

						}
						#endregion
					}
					#endregion
					// Throttles the loop: indexes 0, 5 and 10 wait 10 ms, other even indexes such
					// as 2 or 4 pump messages, and odd ones like 1 or 3 go straight on.
					if(item.Index % 5 == 0){
						DateTimeUtility.WaitTime(10);
					}else if(item.Index % 2 == 0){
						Application.DoEvents();
					}
				}
				#endregion

				#region ディレクトリのJOBを発行
				// The second pass handles the deferred items with longer pauses, 60 ms after each
				// folder thumbnail and 10 ms after each icon.
				slowList.TrimToSize();
				foreach(ExplorerListViewItem item in slowList){
					if(this.AbortBindIcons || this._itemList.Count <= 0){
						return;
					}
					if(this.IsThumbnailView){
						this.AddThumbnailItemFolder(item);
						DateTimeUtility.WaitTime(60);
					}else{
						this.BindIconIndex(item,false);
						DateTimeUtility.WaitTime(10);
					}
				}
				#endregion
			}catch(NullReferenceException){
			}catch(ThreadAbortException){
			}catch(Exception ex){
				LanlalorLogger.GetInstance().FileWrite("FileSystemListView::BindIcon",ex);
			}finally{
				// Always clears the busy flag; on XP or later the list is repainted without
				// erasing, so the new icons show.
				this.IsBindIcons = false;
				if(VersionUtility.IsXpOrAbove()){
					this.Invalidate(false);
				}
			}
		}
		/// <summary>
		/// OverlayIndex、Icon設定
		/// </summary>
		public void BindIconIndex(ExplorerListViewItem item,bool isFile){
			if(this.InvokeRequired){
				BindIconInvoker2 invoker = new BindIconInvoker2(this.BindIconIndex);
				this.Invoke(invoker,new object[]{item,isFile});
				return;
			}
			int iconIndex = 0,overlayIndex = 0;
			SystemIconIndex index;
			// For a Directory view of a non-file-system folder, a "::{" path, a link folder, or a
			// desktop item, the icon comes from the shell PIDL; otherwise it comes from the path.
			if(this._contentsType == ListViewContentsTypeEnum.Directory && 
				(!this._selectFolder.IsFileSystem || 
					this._selectFolder.Path.StartsWith("::{") ||//外部シェル対策
					this._selectFolder.IsLink ||
					FileUtility.IsDesktop(item.Path)
				)
			){
				CShItem folder = item.ShellFolderItem;
				index = SystemImageListManager.GetFileIconIndex(folder.PIDL,false);
			}else{
				index = SystemImageListManager.GetFileIconIndex(item.Path,false);
			}
			iconIndex = index.IconIndex;
			overlayIndex = index.OverlayIndex;
			// ImageIndex is only written when the index is valid and different, which avoids a
			// redraw for icons that are already correct.
			if(iconIndex >= 0 && iconIndex != item.ImageIndex){
				item.ImageIndex = iconIndex;
			}
			this.SetListViewItemState(item,overlayIndex);
			this._thumbnailOverlayIndex++;
		}

		/// <summary>
		/// リストビューのステータスをアイテムに反映する
		/// </summary>
		private void SetListViewItemState(ExplorerListViewItem item,int overlayIndex){
			if(this.InvokeRequired){
				BindIconInvoker3 invoker = new BindIconInvoker3(this.SetListViewItemState);
				this.Invoke(invoker,new object[]{item,overlayIndex});
				return;
			}
			// Hidden items are drawn dimmed, and an overlay is applied when there is one or when
			// an earlier one has to be cleared.
			if(((FileAttributes)item.Attributes & FileAttributes.Hidden) != 0){
				this.SetHiddenImage(item);
			}
			if(overlayIndex != 0 || item.HasOverlayImage){
				this.SetOverlayImage(item,overlayIndex);
			}
		}

		/// <summary>
		/// 隠しファイル表示イメージをセット
		/// </summary>
		private void SetHiddenImage(ExplorerListViewItem item){
			if(this.InvokeRequired){
				BindIconInvoker invoker = new BindIconInvoker(this.SetHiddenImage);
				this.Invoke(invoker,new object[]{item});
				return;
			}

			// LVM_SETITEM sends the item's current text and image back unchanged, together with
			// the cut state bit that makes the list draw it dimmed.
			LV_ITEM lvItem = new LV_ITEM();
			lvItem.iItem = item.Index;
			lvItem.iSubItem = 0;
			lvItem.pszText = item.Text;
			lvItem.mask = (uint)(LVIF.LVIF_IMAGE | LVIF.LVIF_TEXT | LVIF.LVIF_STATE);
			lvItem.iImage = item.ImageIndex;
			#region Win32
			lvItem.state |= (uint)LVIS.LVIS_CUT;
			lvItem.stateMask |= (uint)LVIS.LVIS_CUT;
			SendMessage(this.Handle,LVM_SETITEM,0,ref lvItem);
			#endregion
		}

		/// <summary>
		/// リストビューのオーバーレイインデックスをセット
		/// </summary>
		private void SetOverlayImage(ExplorerListViewItem item,int overlayIndex){
			if(this.InvokeRequired){
				BindIconInvoker3 invoker = new BindIconInvoker3(this.SetOverlayImage);
				this.Invoke(invoker,new object[]{item,overlayIndex});
				return;
			}
			LV_ITEM lvItem = new LV_ITEM();
			lvItem.iItem = item.Index;
			lvItem.iSubItem = 0;
			lvItem.pszText = item.Text;
			lvItem.mask = (uint)(LVIF.LVIF_IMAGE | LVIF.LVIF_TEXT | LVIF.LVIF_STATE);
			lvItem.iImage = item.ImageIndex;
			#region Win32
			// The overlay number goes in bits 8 to 11 of the state field under LVIS_OVERLAYMASK;
			// overlay 2 gives 0x200, and 0 clears whatever overlay was there before.
			lvItem.state |= ((uint)overlayIndex) << 8;
			lvItem.stateMask |= (uint)LVIS.LVIS_OVERLAYMASK;
			// Records whether an overlay is now set, so that a later call with index 0 still goes
			// through SetListViewItemState and clears it.
			item.HasOverlayImage = !(overlayIndex == 0);
			SendMessage(this.Handle,LVM_SETITEM,0,ref lvItem);
			#endregion
		}

		/// <summary>
		/// バインドスレッドを終了させる
		/// </summary>
		public void AbortBindIconsThread(){
			if(this._bindIconThread != null){
				// Only a thread whose state is exactly Running is aborted; in any other state the
				// reference is left as it is.
				if(this._bindIconThread.ThreadState == ThreadState.Running){
					try{
						this._bindIconThread.Abort();
					}catch{
					}finally{
						this._bindIconThread = null;
					}
				}
			}
		}

		/// <summary>
		/// 指定したアイテムのImageIndexを更新する
		/// </summary>
		public void UpdateListViewItemImage(ExplorerListViewItem item){
			// Refreshes one item's image the same way the BindIcons passes would: a thumbnail in
			// thumbnail view, or otherwise a system icon and overlay.
			if(this.IsThumbnailView){
				if(item.ShellItemType == ShellItemType.FileSystemFolder && !item.IsParent){
					this.AddThumbnailItemFolder(item);
				}else{
					this.AddThumbnailItemFile(item);
				}
			}else{
				bool isFile = LanlalorDirectory.ExistsFile(item.Path);
				this.BindIconIndex(item,isFile);
			}
		}

		/// <summary>
		/// 親ディレクトリを追加する
		/// </summary>
		public void AddParentItem(){
			if(this.InvokeRequired){
				this.Invoke(new MethodInvoker(this.AddParentItem));
				return;
			}
			CShItem parent = this.ParentFolder;
			// Adds nothing unless parent selection is allowed, the view is a plain Directory and a
			// parent folder exists.
			if(!this.AllowParentFolderSelection || this._contentsType != ListViewContentsTypeEnum.Directory || parent == null ){return;}
			// Going in as a parent item skips the name filter, so ".." is listed even when the
			// filter would exclude it.
			ExplorerListViewItem lvItem = this.AddItem(parent,true,false);
			string parentName = parent.DisplayName;
			lvItem.SubItemName = ".. (" + parentName + ")";
			lvItem.SubItemTypeName = "親ディレクトリ";
			lvItem.SubItemModifiedDate = "";
			lvItem.SubItemSize = "";
			lvItem.SubItemAttributes = "";
			lvItem.IsParent = true;
			lvItem.ForeColor = Color.Red;
		}

		public ExplorerListViewItem GetItemFromCache(string path){
			// Keys are upper-cased, so "c:\a.txt" and "C:\A.TXT" find the same entry; an unknown
			// path gives null.
			string key = FormatUtility.ToUpper(path);
			if(this._itemMap.Contains(key)){
				return (ExplorerListViewItem)this._itemMap[key];
			}else{
				return null;
			}
		}

		public void RemoveItemFromCache(string path){
			lock(this._itemMap.SyncRoot){
				string key = FormatUtility.ToUpper(path);
				if(this._itemMap.Contains(key)){
					ExplorerListViewItem item = (ExplorerListViewItem)this._itemMap[key];
					// Removing an item also subtracts its length from the running total of all
					// files.
					this._allFileLength -= item.Length;
					this._itemMap.Remove(key);
				}
			}
		}

		public void EntryItemFromCache(ExplorerListViewItem item){
			lock(this._itemMap.SyncRoot){
				string key = FormatUtility.ToUpper(item.Path);
				// A path already present is replaced by the new item.
				this._itemMap[key] = item;
				this._allFileLength += item.Length;
			}
		}

		#endregion
		/// <summary>
		/// リストビューにアイテムを追加する。
		/// </summary>
		/// <param name="folderItem">追加するフォルダのCShItemインスタンス</param>
		public ExplorerListViewItem AddItem( CShItem folderItem){
			return AddItem(folderItem,false,false);
		}
		/// <summary>
		/// リストビューにアイテムを追加する。
		/// </summary>
		/// <param name="folderItem">追加するフォルダのCShItemインスタンス</param>
		/// <param name="isAbsoluteAdd">無条件でffが合った場合追加する</param>
		public ExplorerListViewItem AddItem( CShItem folderItem, bool isAbsoluteAdd ){
			return AddItem(folderItem,false,isAbsoluteAdd);
		}

		/// <summary>
		/// リストビューにアイテムを追加する。
		/// </summary>
		/// <param name="folderItem">追加するフォルダのCShItemインスタンス</param>
		/// <param name="isParent">親フォルダオブジェクト化を指定</param>
		/// <param name="isAbsoluteAdd">無条件で追加する</param>
		private ExplorerListViewItem AddItem( CShItem folderItem,bool isParent, bool isAbsoluteAdd ){
			// Applies the name filter unless the item is a parent or is added unconditionally; for
			// example, with FilterType false an item whose name matches the filter is left out.
			try{
				bool isAdd = true;
				ExplorerListViewItem item = null;
				if(this._filter != string.Empty){
					isAdd = FilterUtil.IsMatchFilterExp(folderItem.DisplayName,this._filter);
					if(!this._filterType){
						isAdd = !isAdd;
					}
				}
				if(isParent || isAdd || isAbsoluteAdd){
					bool isFolder = folderItem.IsFolder;
					item = new ExplorerListViewItem(folderItem);
					// Shell "::{" items go into _itemList only: they get no location subitem, no
					// placeholder image and no cache entry.
					if(folderItem.Path.IndexOf("::{") < 0){
						if(isFolder && folderItem.IsFileSystem){
							//自分全体ディレクトリじゃなければ
							if(this._contentsType == ListViewContentsTypeEnum.DirectoryCombine){
								item.SubItems.Add(FileUtility.GetParentDir(folderItem.Path));
							}
							// In thumbnail view, file-system folders other than disks start on
							// placeholder 0 and everything else on placeholder 1, until BindIcons
							// replaces the image.
							if(this.IsThumbnailView && !folderItem.IsDisk){
								item.ImageIndex = 0;
							}
							this.EntryItemFromCache(item);
						}else{
							if(this._contentsType == ListViewContentsTypeEnum.DirectoryCombine){
								item.SubItems.Add(FileUtility.GetParentDir(folderItem.Path));
							}
							//専用のやつのみヒヒヒヒヒ
							if(this.IsThumbnailView){
								item.ImageIndex = 1;
							}
							this.EntryItemFromCache(item);
						}						

					}
					this._itemList.Add(item);
				}
				// Returns null when the item is filtered out or building it throws.
				return item;
			}catch(Exception){
			}
			return null;
		}

		/// <summary>
		/// Search-hit form: the same filter and placeholder rules, built from file info; every item
		/// that passes is cached.
		/// </summary>
		public ExplorerListViewItem AddItem(LanlalorFileInfo fileInfo){
			try{
				bool isAdd = true;
				ExplorerListViewItem item = null;
				if(this._filter != string.Empty){
					isAdd = FilterUtil.IsMatchFilterExp(fileInfo.Name,this._filter);
					if(!this._filterType){
						isAdd = !isAdd;
					}
				}
				if(isAdd){
					item = new ExplorerListViewItem(fileInfo);
					if(fileInfo.IsDirectory){
						if(this._contentsType == ListViewContentsTypeEnum.DirectoryCombine){
							item.SubItems.Add(fileInfo.ParentPath);
						}
						if(this.IsThumbnailView){
							item.ImageIndex = 0;
						}
					}else{
						if(this._contentsType == ListViewContentsTypeEnum.DirectoryCombine){
							item.SubItems.Add(fileInfo.ParentPath);
						}

						//専用のやつのみヒヒヒヒヒ
						if(this.IsThumbnailView){
							item.ImageIndex = 1;
						}
					}
					this._itemList.Add(item);
					this.EntryItemFromCache(item);
				}
				return item;
			}catch(Exception ){
			}
			return null;

		}

		/// <summary>
		/// A thumbnail is appended to the image list, and the item takes the last index; the first
		/// thumbnail after the two placeholders gets index 2.
		/// </summary>
		private void AddThumbnailItemFolder(ExplorerListViewItem item){
			if(this.InvokeRequired){
				BindIconInvoker invoker = new BindIconInvoker(this.AddThumbnailItemFolder);
				this.Invoke(invoker,new object[]{item});
				return;
			}
			try{
				//サムネイルがディスクだったら、サムネイルしない。
				if(!FileController.GetInstance().Setting.NoCreateFolderThumbnail
					&& !item.ShellFolderItem.IsDisk
				){
					Image img = item.ShellFolderItem.GetThumbnail(this._thumbnailSize.Width,this._thumbnailSize.Height);
					if(img == null){
						this.BindSystemLargeIcon(item);
					}else{
						this.LargeImageList.Images.Add(img);
						item.ImageIndex = this.LargeImageList.Images.Count - 1;
					}
				}else{
					// The system icon is used when folder thumbnails are turned off in settings,
					// when the item is a disk, when no thumbnail comes back, or when making one
					// throws.
					this.BindSystemLargeIcon(item);
				}
			}catch{
				this.BindSystemLargeIcon(item);
			}
			if(((FileAttributes)item.Attributes & FileAttributes.Hidden) != 0){
				this.SetHiddenImage(item);
			}

		}

		/// <summary>
		/// Chooses between a shell thumbnail for extensions listed in EXT_CAN_THUMBNAIL, a plugin
		/// image when plugins are enabled and loaded, and the system icon otherwise.
		/// </summary>
		private void AddThumbnailItemFile(ExplorerListViewItem item ){
			if(this.InvokeRequired){
				BindIconInvoker invoker = new BindIconInvoker(this.AddThumbnailItemFile);
				this.Invoke(invoker,new object[]{item});
				return;
			}
			Setting setting = FileController.GetInstance().Setting;
			SusiePluginManager manager = SusiePluginManager.GetInstance();

			string extention = Path.GetExtension(item.Path).ToUpper();

			#region 画像
			if(Array.IndexOf(ViewConst.EXT_CAN_THUMBNAIL ,extention) >= 0 ){
				try{
					#region 余計な場所作らないでインデックスとる
					Image img = item.ShellFolderItem.GetThumbnail(this._thumbnailSize.Width,this._thumbnailSize.Height);
					if(img == null){
						this.BindSystemLargeIcon(item);
					}else{
						this.LargeImageList.Images.Add(img);
						item.ImageIndex = this.LargeImageList.Images.Count - 1;
					}
					#endregion
				}catch{
					this.BindSystemLargeIcon(item);
				}
			#endregion
			}else if(setting.SusiePluginUseThumbnail && manager.HasPlugin){
				DateTimeUtility.WaitTime(5);
				Size imageSize;
				Image sourceImage = manager.GetImage(item.Path,this._thumbnailSize,out imageSize);
				if(sourceImage == null){
					this.BindSystemLargeIcon(item);
				}else{
					// The plugin image is drawn at its own size on a white canvas of the thumbnail
					// size, at the offset from GetAdjustImagePoint; it is not scaled here.
					Bitmap destImage = new Bitmap(this._thumbnailSize.Width,this._thumbnailSize.Height);
					Graphics g = Graphics.FromImage(destImage);
					g.FillRectangle(Brushes.White,g.VisibleClipBounds);
					Point pt = MainViewHelper.GetAdjustImagePoint(sourceImage.Size,this._thumbnailSize);
					g.DrawImage(sourceImage,pt.X,pt.Y,sourceImage.Width,sourceImage.Height);
					g.Dispose();
					sourceImage.Dispose();
					this.LargeImageList.Images.Add(destImage);
					item.ImageIndex = this.LargeImageList.Images.Count - 1;
				}
			}else{
				this.BindSystemLargeIcon(item);
			}
			//隠し属性
		
			if(((FileAttributes)item.Attributes & FileAttributes.Hidden) != 0){
				this.SetHiddenImage(item);
			}
		}

		private void BindSystemLargeIcon(ExplorerListViewItem item){
			if(this.InvokeRequired){
				BindIconInvoker invoker = new BindIconInvoker(this.BindSystemLargeIcon);
				this.Invoke(invoker,new object[]{item});
				return;
			}
			
			CShItem shItem = item.ShellFolderItem;
			Icon icon;
			try{
				// Disks and existing paths take their icon by path, other shell items by PIDL, and
				// any failure falls back to the path.
				if(shItem.IsDisk || LanlalorDirectory.ExistsFileOrDir(item.Path)){
					icon = LANLALOR.Utility.ExtractIcons.GetIconForSize(item.Path,false);
				}else{
					icon = LANLALOR.Utility.ExtractIcons.GetIconForSize(shItem.PIDL,false);
				}
			}catch{
				icon = LANLALOR.Utility.ExtractIcons.GetIconForSize(item.Path,false);
			}
			this.LargeImageList.Images.Add(icon);
			item.ImageIndex = this.LargeImageList.Images.Count - 1;
			// Passing overlay 0 still applies the hidden style and clears any overlay the item had
			// before.
			this.SetListViewItemState(item,0);
		}

		private void BindFolderLargeIcon(){
			if(this.InvokeRequired){
				this.Invoke(new MethodInvoker(this.BindFolderLargeIcon));
				return;
			}
			Icon icon = SystemImageListManager.GetIcon(ExplorerListViewItem.INDEX_NORMAL_FOLDER);
			this.LargeImageList.Images.Add(icon);
		}

		private void BindUnknownLargeIcon(){
			// Gets the unknown-file placeholder, one of two system icon indexes chosen by OS
			// version; unlike its neighbour it does not marshal to the UI thread.
			int index = VersionUtility.IsXpOrAbove() ? 3 : 5;
			Icon icon = SystemImageListManager.GetIcon(index);
			this.LargeImageList.Images.Add(icon);
		}


		

		private void OnSetListViewFinish(object sender,EventArgs e){
			if(this.OnLoadFinish != null){
				this.OnLoadFinish(this,e);
			}
		}

		#region 検索用
		private void searchExecutor_FindItem(object sender, LanlalorFileInfo fileInfo){
			if(this.InvokeRequired){
				LanlalorFileInfoEventHandler invoker = new LanlalorFileInfoEventHandler(this.searchExecutor_FindItem);
				this.Invoke(invoker,new object[]{sender,fileInfo});
				return;
			}
			// Each hit is added and shown at once, so the list fills while the search is still
			// running.
			lock(this._searchLock){
				ExplorerListViewItem item = this.AddItem(fileInfo);
				if(item != null){
					// The location column is filled here, because AddItem only adds it in
					// DirectoryCombine mode.
					item.SubItems.Add(FileUtility.GetParentDir(fileInfo.Path));
				}

				this.ReflectAddItemAbsolute();

			}
		}

		private void searchExecutor_OnComplete(object sender, EventArgs e){
			// Cleared before the event is raised, so handlers already see the search as finished.
			this._isSearching = false;
			if(this.OnSearchComplete != null){
				this.OnSearchComplete(this,e);
			}
		}
		#endregion

		#region Designer で生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent(){
			components = new System.ComponentModel.Container();
			this.DoubleClick += new System.EventHandler(this.FileSystemListView_DoubleClick);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileSystemListView_KeyDown);
		}

		public ExplorerListViewItem ParentItem{
			get{return this._parentListViewItem;}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		new public System.Windows.Forms.ImageList SmallImageList{
			get{return base.SmallImageList;}
			set{base.SmallImageList = value;}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		new public System.Windows.Forms.ImageList LargeImageList{
			get{return base.LargeImageList;}
			set{base.LargeImageList = value;}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		new public System.Windows.Forms.ImageList StateImageList{
			get{return base.StateImageList;}
			set{base.StateImageList = value;}
		}

		/// <summary>
		/// 選択されているファイルの個数を取得
		/// </summary>
		[Browsable(false)]
		public int SelectedFileCount{
			get{
				return this.SelectedFileItems.Length;
			}
		}


		/// <summary>
		/// 選択されているファイルの配列を取得
		/// </summary>
		[Browsable(false)]
		public ExplorerListViewItem[] SelectedFileItems{
			get{
				ArrayList list = new ArrayList();
				// Only items of type File are counted; folders and shell items are skipped.
				if(this.Items.Count==0){return new ExplorerListViewItem[0];}
				foreach(ExplorerListViewItem item in this.SelectedItems){
					if(item.ShellItemType == ShellItemType.File){
						list.Add(item);
					}
				}
				return (ExplorerListViewItem[])list.ToArray(typeof(ExplorerListViewItem));
			}
		}


		/// <summary>
		/// 選択されているファイルの総ファイル長を取得
		/// </summary>
		[Browsable(false)]
		public long SelectedFilesLength{
			get{
				// The total is cached until the selection changes or Items is rebuilt.
				if(this._selectFileLength >= 0){
					return this._selectFileLength;
				}
				long length = 0;
				#region 総ファイル長さゲット
				try{
					if(this.Items.Count>0){
						foreach(ExplorerListViewItem item in this.SelectedItems){
							if(item.ShellItemType == ShellItemType.File){
								length += item.Length;
							}
							// Pumps messages at every index that is a multiple of 10 while
							// summing; an error returns 0 and leaves nothing cached.
							if(item.Index % 10 == 0){
								Application.DoEvents();
							}
						}
					}
					this._selectFileLength = length;
					return length;
				}catch{
					return 0;
				}
				#endregion
			}
		}


		/// <summary>
		/// 全てのファイルの総ファイル長を取得
		/// </summary>
		[Browsable(false)]
		public long AllFilesLength{
			// Returns the running total when it is known; otherwise it sums file lengths over all
			// items, with the same message pumping, and caches the result.
			get{
				if(this._allFileLength >= 0){
					return this._allFileLength;
				}
				long length = 0;
				#region 総ファイル長さゲット
				try{
					if(this.Items.Count>0){
						foreach(ExplorerListViewItem item in this.Items){
							if(this.Items.Count == 0 && item == null){
								break;
							}
							if(item.ShellItemType == ShellItemType.File){
								length += item.Length;
							}
							if(item.Index % 10 == 0){
								Application.DoEvents();
							}
						}
					}
					this._allFileLength = length;
					// Raising the selection event clears the cached selection total and lets
					// listeners read the new totals.
					this.OnSelectedIndexChanged(EventArgs.Empty);
					return length;
				}catch{
					return 0;
				}
				#endregion
			}
		}

		/// <summary>
		/// 親ディレクトリの選択を可能か否かのフラグを設定します。
		/// </summary>
		[System.ComponentModel.Category("Behavior")]
		public bool AllowParentFolderSelection{
			get{return this._enableParentFolderSelection;}
			set{this._enableParentFolderSelection = value;}
		}

		/// <summary>
		/// カラムヘッダクリックでソートした場合のカラム位置を取得設定します
		/// </summary>
		public int OrderColumn{
			get{return this._orderColumn;}
			set{this._orderColumn = value;}
		}


		/// <summary>
		/// カラムヘッダクリックでソートした場合のソート順を取得設定します
		/// </summary>
		public SortOrder SortOrder{
			get{return this._sortOrder;}
			set{this._sortOrder = value;}
		}


		/// <summary>
		/// サムネイルサイズ
		/// </summary>
		public Size ThumbnailSize{
			get{return this._thumbnailSize;}
			set{this._thumbnailSize = value;}
		}

		/// <summary>
		/// 描画をキャンセルするかどうか
		/// </summary>
		public bool IsPaintCancel{
			get{return this._isPaintCancel;}
			set{this._isPaintCancel = value;}
		}

		public string Filter{
			get{return this._filter;}
			set{this._filter = value;}
		}
		public bool FilterType{
			get{return this._filterType;}
			set{this._filterType = value;}
		}


		/// <summary>
		/// ディレクトリ検索中は、リストビューのフォーカスは取らないようにする。
		/// </summary>
		public bool IsSearching{
			get{return this._isSearching;}
			set{this._isSearching = value;}
		}

		/// <summary>
		/// SetListView中は、リストビューのフォーカスは取らないようにする。
		/// </summary>
		public bool AbortBindIcons{
			// True while ReflectItemCore is rebuilding Items; the BindIcons loops and
			// ReflectAddItemAbsolute test it and stop.
			get{return this._abortBindIcons;}
			set{this._abortBindIcons = value;}
		}

		public bool IsBindIcons{
			get{return this._isBindIcons;}
			set{this._isBindIcons = value;}
		}


		/// <summary>
		/// リフレッシュ中かどうか
		/// </summary>
		public bool IsRefresh{
			get{return this._isRefresh;}
			set{this._isRefresh = value;}
		}

		/// <summary>
		/// 現在はオーバーライド無効で、コントロールのみが独立して使っている状態。
		/// </summary>
		public void Initialize(){
			// Loads the desktop through the single-folder SetListViewItems form.
			CShItem desktopItem = CShItem.GetDeskTop();
			this.SetListViewItems(desktopItem);
		}

		protected override void OnMouseWheel(MouseEventArgs e){
			// A shared lock that ignores wheel input while a tab change or history move started by
			// the wheel is still running.
			if(ListViewWheelObserver.Lock){return;}
			// Converts wheel clicks to lines: a delta of 120 with 3 lines per notch gives 3, -120
			// gives -3, and a delta of 30 gives 0 by integer division.
			int scrollLines = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
			MouseButtons enableChangeTabButtonType = FileController.GetInstance().Setting.WheelGesTabChangeButtonType;
			// The history button is whichever of left and right is not the tab-change button:
			// right when tabs use left, otherwise left.
			MouseButtons enableHistoryMoveButtonType = (enableChangeTabButtonType == MouseButtons.Left) ? MouseButtons.Right : MouseButtons.Left;

			
			if(Math.Abs(scrollLines) > 0){
				if(Control.MouseButtons == enableChangeTabButtonType){
					ListViewWheelObserver.Lock = true;
					// With the tab button held, the wheel changes tabs in the opposite direction
					// to the scroll sign.
					MainViewHelper.ChangeSelectedTabRaiseMouseWheel(-scrollLines);
					Thread.Sleep(10);
					ListViewWheelObserver.Lock = false;
				}else if(Control.MouseButtons == enableHistoryMoveButtonType){
					ListViewWheelObserver.Lock = true;
					ListViewForm form = (ListViewForm)this.Parent;
					// With the history button held, scrolling up goes back in history and
					// scrolling down goes forward.
					if(scrollLines > 0){
						MainViewHelper.SetPrevHistory(form);
					}else{
						MainViewHelper.SetNextHistory(form);
					}
					Thread.Sleep(100);
					ListViewWheelObserver.Lock = false;
				}else{
					this.SendAnotherFormWheelEvent(e);
				}

			}else{
				// Small deltas that round to zero lines are only passed on when no button is held.
				if(Control.MouseButtons == MouseButtons.None){
					this.SendAnotherFormWheelEvent(e);
				}
			}
			
		}
		private void SendAnotherFormWheelEvent(MouseEventArgs e){

			// With more than one MDI child, the wheel activates and focuses the child form under
			// the pointer instead of scrolling this list.
			if(this._controller.MainForm.MdiChildren.Length > 1){
				Point p = Control.MousePosition;

				// When the pointer is over this control the method returns at once, without
				// calling the base wheel handler.
				if(WindowDivider.GetInstance().DivideState == WindowDivideStateEnum.Windows){
					if(this.ContainsThisControl(p)){
						return;
					}
					foreach(System.Windows.Forms.Form f in this._controller.MainForm.MdiChildren){
						ListViewForm form = (ListViewForm)f;
						Win32.POINTAPI api = new Win32.POINTAPI();
						Win32.ClientToScreen(form.Handle,ref api);
						Point pt = new Point(api.x,api.y);
						Rectangle rect = new Rectangle(pt,form.Size);
						if(rect.Contains(p)){
							form.Activate();
							form.listView.Focus();
							return;
						}
					}
				}else if(WindowDivider.GetInstance().IsTwoDivide){
					if(this.ContainsThisControl(p)){
						return;
					}
					foreach(System.Windows.Forms.Form f in this._controller.MainForm.MdiChildren){
						ListViewForm form = (ListViewForm)f;
						// In two-way divide, only the active child and forms that IsDeactiveForm
						// reports on are tested against the pointer.
						if(form == this._controller.MainForm.ActiveMdiChild ||
						   WindowDivider.GetInstance().IsDeactiveForm(form)){
							Win32.POINTAPI api = new Win32.POINTAPI();
							Win32.ClientToScreen(form.Handle,ref api);
							Point pt = new Point(api.x,api.y);
							Rectangle rect = new Rectangle(pt,form.Size);
							if(rect.Contains(p)){
								form.Activate();
								form.listView.Focus();
								return;
							}
						}
					}
				}
				
			}
			// The list itself only scrolls when no mouse button is held.
			if(Control.MouseButtons == MouseButtons.None){
				base.OnMouseWheel(e);
			}

		}

		/// <summary>
		/// スクリーン座標が自分のコントロール範囲内に含まれるかの判定
		/// </summary>
		private bool ContainsThisControl(Point p){
			// The screen rectangle is built from the client origin and the control's outer Size.
			Win32.POINTAPI api = new Win32.POINTAPI();
			Win32.ClientToScreen(this.Handle,ref api);
			Point pt = new Point(api.x,api.y);
			Rectangle rect = new Rectangle(pt,this.Size);
			return rect.Contains(p);
		}

		/// <summary>
		/// ビューをリフレッシュする
		/// </summary>
		public void RefreshView(){
			// Directory mode reloads SelectFolder, and a null folder reloads nothing; combined
			// mode goes straight to the worker with no PreparedSetListView reset; search results
			// are not refreshed.
			if(this.IsRefresh){return;}
			this.IsRefresh = true;
			if(this._contentsType == ListViewContentsTypeEnum.Directory){
				this.SetListViewItems(this.SelectFolder);
			}else if(this._contentsType == ListViewContentsTypeEnum.DirectoryCombine){
				this._worker.Start(this.CombineFolders);
			}
		}

		#region リストビュースタイル変更系
		/// <summary>
		/// リストビューのスタイルをダブルバッファリングに設定する
		/// </summary>
		public LVS_EX SetDoubleBufferStyle(){
			// Starts from the current style, adds header drag-and-drop and, on XP or later, double
			// buffering, then applies it and returns the result.
			LVS_EX style = (LVS_EX)Win32.SendMessage(this.Handle,LVM_GETEXTENDEDLISTVIEWSTYLE,0,0);
			//ドラグアンドドロップのみ
			style |= LVS_EX.LVS_EX_HEADERDRAGDROP;

			if(VersionUtility.IsXpOrAbove()){
				style |= LVS_EX.LVS_EX_DOUBLEBUFFER;
			}
			
			Win32.SendMessage(this.Handle,LVM_SETEXTENDEDLISTVIEWSTYLE,0,(int)style);
			return style;
		}
		

		/// <summary>
		/// リストビューのスタイルをサムネイル表示用のダブルバッファに設定する
		/// </summary>
		public void SetBorderSelectStyles(){
			if(this.InvokeRequired){
				this.Invoke(new MethodInvoker(this.SetBorderSelectStyles));
				return;
			}
			// Built from the captured normal style rather than the current one, so switching
			// between thumbnail and normal view does not pile styles up.
			LVS_EX style = this._normalStyle;
			style |= LVS_EX.LVS_EX_BORDERSELECT;
			if(VersionUtility.IsXpOrAbove()){
				style |= LVS_EX.LVS_EX_DOUBLEBUFFER;
			}
			Win32.SendMessage(this.Handle,LVM_SETEXTENDEDLISTVIEWSTYLE,0,(int)style);
		}

		public void SetNormalStyle(){
			if(this.InvokeRequired){
				this.Invoke(new MethodInvoker(this.SetNormalStyle));
				return;
			}
			Win32.SendMessage(this.Handle,LVM_SETEXTENDEDLISTVIEWSTYLE,0,(int)this._normalStyle);
		}

		#endregion

		//ドキュメントその場で変えなくても出来た。
		public void SetBackgroundImage(string imagePath){
			LVBKIMAGE lVBKIMAGE = new LVBKIMAGE();
			// The string is null-terminated and its length counts the terminator; a 10-character
			// path gives cchImageMax 11.
			lVBKIMAGE.pszImage = imagePath + "\0";
			lVBKIMAGE.cchImageMax = Convert.ToUInt32(imagePath.Length + 1);
			lVBKIMAGE.ulFlags = Convert.ToUInt32(LVBKIF_STYLE_TILE | LVBKIF_SOURCE_URL );
			lVBKIMAGE.xOffsetPercent = 0; // X 方向のオフセット
			lVBKIMAGE.yOffsetPercent = 0; // Y 方向のオフセット
			SendMessage(this.Handle, LVM_SETBKIMAGE, 0, ref lVBKIMAGE);
			//背景画像の下に文字がでるように。
			Win32.SendMessage(this.Handle,LVM_SETTEXTBKCOLOR,0,CLR_NONE);
		}

		public void OnMouseUpWnd(MouseEventArgs e){
			// Exposes the base MouseUp handling so that WndProc can raise a mouse-up event it has
			// built itself.
			base.OnMouseUp(e);
		}
		

		protected override void WndProc(ref Message m){
			if(m.Msg == (int)WinMessage.WM_RBUTTONUP){
				// Right-button-up becomes a MouseUp at the current cursor position in client
				// coordinates, and the message is marked handled without going to the base class.
				Point pt = this.PointToClient(new Point(Control.MousePosition.X,Control.MousePosition.Y));
				this.OnMouseUpWnd(	new MouseEventArgs(MouseButtons.Right,1,pt.X,pt.Y,0));
				m.Result = new IntPtr(1);
			}else if(m.Msg == (int)WinMessage.WM_INITMENUPOPUP || m.Msg == (int)WinMessage.WM_MEASUREITEM || m.Msg == (int)WinMessage.WM_DRAWITEM){
				// Menu setup, measure and draw messages go to the controller's ContextMenu2 only
				// when this list has focus, has a selection and the menu exists; errors from it
				// are ignored.
				if(this.Focused && this.SelectedItems.Count > 0 && this._controller.ContextMenu2 != null){
					//自前コンテキストメニュー乗っ取り
					try{
						this._controller.ContextMenu2.HandleMenuMsg((uint)m.Msg,m.WParam,m.LParam);
					}catch{
					}
					m.Result = IntPtr.Zero;
				}else{
					base.WndProc(ref m);
				}
			}else{
				base.WndProc (ref m);
			}
		}

		#region リストビュー描画系
		/// <summary>
		/// カラムの＜＞マーカーを描画する
		/// </summary>
		public void PaintOrderMark(Graphics g){
			Font f = new Font("MS UI Gothic", 7);
			int width = 0;
			// Sums the widths of columns 0 through _orderColumn to find the right edge of the
			// sorted column; widths 200 and 80 with _orderColumn 1 give 280, minus the mark's
			// width.
			for(int i = 0; i <= _orderColumn; i++){
				width += Columns[i].Width;
			}
			string str;
			if(_sortOrder == SortOrder.Ascending){
				str = "▲";
			}else{
				str = "▼";
			}
			width -= (int)g.MeasureString(str,f).Width;
			g.DrawString(str,f,Brushes.Blue,width,6);
			// Disposes the Graphics it was given, so the caller must not draw with it after this
			// call.
			g.Dispose();
		}
		#endregion

		protected override void OnSelectedIndexChanged(EventArgs e){
			base.OnSelectedIndexChanged(e);
			// Any selection change drops the cached selected-files total, so the next read
			// recounts.
			this._selectFileLength = -1;

		}


		#endregion

	}
}
