/*
 * Builds the application's own right-click menu for a selection of shell items and carries out the
 * entry the user picks. CreateOwnerContextMenu fills a ContextMenu with ShellMenuItem entries that
 * carry the selected items and a ShellMenuType, choosing entries by whether the selection is
 * file-system and whether it is folders. ExecuteVerb later dispatches on that type, either to the
 * public helpers below or to inline code. Most actions first narrow the selection to paths that
 * exist on disk, and several gather errors from every item into one message box.
 * ListViewWheelObserver holds a single static flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;
using System.Diagnostics;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// コンテキストメニュー作成ヘルパクラスです。
	/// </summary>
	public class ShellMenuHelper
	{
		#region 定数

		/// <summary>
		/// コマンドプロンプトのパス
		/// </summary>
		public const string STR_CMD_EXE = "cmd.exe";

		/// <summary>
		/// コマンドプロンプトの引数
		/// </summary>
		public const string STR_CMD_ARGS = "/K color 4f && cd /d \"{0}\"";

		/// <summary>
		/// 文書の関連付けを実行する際に利用する引数
		/// </summary>
		public const string STR_CMD_EXECUTE = "/k \"{0}\"";

		#endregion

		#region 構築

		/// <summary>
		/// The private constructor keeps the class static-only.
		/// </summary>
		private ShellMenuHelper()
		{
		}
		#endregion

		#region 公開メソッド

		/// <summary>
		/// ListView上でのコンテキストメニューを作成します。
		/// </summary>
		/// <param name="cm">ContextMenu</param>
		/// <param name="folderItems">右クリックされたファイルのFolderItemオブジェクト</param>
		public static void CreateOwnerContextMenu(ContextMenu cm,CShItem[] folderItems)
		{
			#region コンテキストメニューの作成

			// 開く
			cm.MenuItems.Add(new ShellMenuItem("新しいウィンドウで開く(&N)",
				folderItems,ShellMenuType.OpenNewWindow));

			// ファイルシステムの場合
			if (FolderItemUtil.IsFileSystem(folderItems))
			{
				// 区切り
				cm.MenuItems.Add("-");

				// コピー
				cm.MenuItems.Add(new ShellMenuItem("フォルダを指定してコピー(&C)...",
					folderItems,ShellMenuType.FastCopy));

				// 移動
				cm.MenuItems.Add(new ShellMenuItem("フォルダを指定して移動(&M)...",
					folderItems,ShellMenuType.FastMove));

				// ごみ箱へ
				cm.MenuItems.Add(new ShellMenuItem("ごみ箱へ捨てる(&R)",
					folderItems,ShellMenuType.MoveRecycle));

				// キル
				cm.MenuItems.Add(new ShellMenuItem("完全削除(&L)",
					folderItems,ShellMenuType.Kill));

				// 区切り
				cm.MenuItems.Add("-");

				// パスのコピー
				cm.MenuItems.Add(new ShellMenuItem("パスコピー(&P)",
					folderItems,ShellMenuType.PathCopy));

				// ファイル名のコピー
				cm.MenuItems.Add(new ShellMenuItem("ファイル名コピー(&F)",
					folderItems,ShellMenuType.FileNameCopy));

				// ファイル名の変更
				cm.MenuItems.Add(new ShellMenuItem("名前の変更(&R)",
					folderItems,ShellMenuType.Rename));

				// 区切り
				cm.MenuItems.Add("-");
				
			}

			// The choice here rests on whether the selection counts as folders; otherwise launcher
			// and image-viewer entries appear in place of the folder tools.
			if (FolderItemUtil.IsFolder(folderItems))
			{
				// クリップボード上のファイルリストを取得
				string[] srcFileList = ClipBoardUtil.GetFilePathArray();

				// ペーストするデータがある場合
				if (srcFileList != null && folderItems.Length > 0)
				{
					// フォルダにペースト
					cm.MenuItems.Add(new ShellMenuItem("このフォルダに貼り付け(&V)",
						folderItems,ShellMenuType.Paste));

					// The paste entry and its separator appear only when the clipboard holds a
					// file list and the selection is non-empty.
					cm.MenuItems.Add("-");
				}

				// フォルダ中身を完全削除
				cm.MenuItems.Add(new ShellMenuItem("このフォルダの中身を完全削除(&K)",
					folderItems,ShellMenuType.KillContents));

				// 区切り
				cm.MenuItems.Add("-");

				// コマンドプロンプトで開く
				cm.MenuItems.Add(new ShellMenuItem("コマンドプロンプトで開く(&O)",
					folderItems,ShellMenuType.OpenCommandPrompt));

				// お気に入りに追加
				cm.MenuItems.Add(new ShellMenuItem("お気に入りに追加(&D)",
					folderItems,ShellMenuType.AddFavorite));

				// 検索
				cm.MenuItems.Add(new ShellMenuItem("検索(&F)",
					folderItems,ShellMenuType.Search));
			}
			else
			{
				// The launcher entry shares ShellMenuType.AddFavorite, so ExecuteVerb sends it
				// through the same AddFavorite path as folder favourites.
				cm.MenuItems.Add(new ShellMenuItem("ランチャーとして追加(&D)",
					folderItems,ShellMenuType.AddFavorite));

				cm.MenuItems.Add(new ShellMenuItem("画像ビューアで開く(&I)",
					folderItems,ShellMenuType.OpenImageViewr));
			}

			// エディタで開く
			if (folderItems.Length > 0 && 
				!folderItems[0].Path.StartsWith(":") &&
				LanlalorDirectory.ExistsFile(folderItems[0].Path))
			{
				// Only the first item is tested, requiring a path that does not begin with a colon
				// and names an existing file, but the whole selection is passed on.
				cm.MenuItems.Add(new ShellMenuItem("エディタで開く(&E)",
					folderItems,ShellMenuType.OpenEditor));
			}

			// 区切り
			cm.MenuItems.Add("-");

			// カスタムコンテキスト
			CustomContext[] customContext = FileController.GetInstance().CustomContextSvc.GetCustomContexts();
			// A null result means no custom entries, and then no separator is added for them.
			if (customContext != null)
			{
				ShellMenuItem smenu;
				foreach(CustomContext ccontext in customContext)
				{
					smenu = new ShellMenuItem(ccontext.Name,folderItems,ShellMenuType.Custom);
					// The attached CustomContext is what the final branch of ExecuteVerb reads its
					// Command from.
					smenu.CustomContext = ccontext;
					cm.MenuItems.Add(smenu);
				}

				// 区切り
				cm.MenuItems.Add("-");
			}

			// システムコンテキスト
			{
				// システムのコンテキスト表示の為の区切り
				MenuItem sep = new MenuItem("-");
				// BarBreak makes this separator begin a new menu column, splitting off whatever is
				// added after it.
				sep.BarBreak = true;
				cm.MenuItems.Add(sep);
			}


			#endregion
		}

		/// <summary>
		/// メニューの操作を実行します。
		/// </summary>
		/// <param name="menuItem">操作するメニュー</param>
		public static void ExecuteVerb(ShellMenuItem menuItem)
		{
			// The chain below compares ShellMenuType in turn; any type not matched, Custom
			// included, falls to the last branch, which needs menuItem.CustomContext to be set.
			FileController con = FileController.GetInstance();

			// 開く
			if (menuItem.ShellMenuType == ShellMenuType.OpenNewWindow)
			{	
				#region 開く
				// false opens the windows in the foreground.
				OpenNewWindows(menuItem.FolderItems,false);

				#endregion
			}
				// コピーダイアログ
			else if (menuItem.ShellMenuType == ShellMenuType.FastCopy)
			{
				#region コピーダイアログ

				OpenCopyDialog(menuItem.FolderItems,false);

				#endregion
			}
				// 移動ダイアログ
			else if (menuItem.ShellMenuType == ShellMenuType.FastMove)
			{
				#region 移動ダイアログ

				// FastMove opens the dialog in move mode.
				OpenCopyDialog(menuItem.FolderItems,true);

				#endregion
			}
				// ゴミ箱に送る
			else if (menuItem.ShellMenuType == ShellMenuType.MoveRecycle)
			{
				#region ゴミ箱に送る

				// Recycling skips items that no longer exist and does nothing, silently, when none
				// remain.
				ArrayList srcPathList = new ArrayList();
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFileOrDir(item.Path))
						srcPathList.Add(item.Path);
				}

				if (srcPathList.Count > 0)
				{
					LanlalorFile.MoveRecycleBox(
						(string[])srcPathList.ToArray(typeof(string)));
				}

				#endregion
			}
				// キル
			else if (menuItem.ShellMenuType == ShellMenuType.Kill)
			{
				#region ファイル削除

				// Targets are joined with a trailing pipe, e.g. "C:\a.txt|C:\b|", the form
				// ExecuteKill receives.
				string killFiles = string.Empty;
				// キル
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFileOrDir(item.Path))
					{
						killFiles += item.Path + "|";
					}
				}

				if (killFiles != string.Empty)
				{
					ListViewHelper.ExecuteKill(killFiles);
					// Returning here skips the warning, which is shown only when no selected item
					// exists.
					return;
				}


				MsgBoxManager.ShowWarning(Application.ProductName,"選択した項目を削除することはできません。");

				#endregion
			}
				// パスのコピー
			else if (menuItem.ShellMenuType == ShellMenuType.PathCopy)
			{
				#region パスのコピー

				CopyPath(menuItem.FolderItems);

				#endregion
			}
				// ファイル名のコピー
			else if (menuItem.ShellMenuType == ShellMenuType.FileNameCopy)
			{
				#region ファイル名のコピー

				CopyFileName(menuItem.FolderItems);

				#endregion
			}
				// ファイル名の変更
			else if (menuItem.ShellMenuType == ShellMenuType.Rename)
			{
				#region ファイル名の変更

				ArrayList srcPathList = new ArrayList();
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFileOrDir(item.Path))
						srcPathList.Add(item.Path);
				}

				if ( srcPathList.Count > 0)
				{
					// The dialog is modal, so the active list window is refreshed only after
					// renaming ends.
					RenameForm frm = new RenameForm(srcPathList);
					frm.ShowDialog();

					if (con.MainForm.ActiveMdiChild != null)
					{
						ListViewForm lvForm = (ListViewForm)
							con.MainForm.ActiveMdiChild;

						lvForm.FileSystemModifyProcess();
						// A short pause via DateTimeUtility.WaitTime follows the refresh.
						DateTimeUtility.WaitTime(50);
					}
				}

				#endregion
			}
				// 貼り付け
			else if (menuItem.ShellMenuType == ShellMenuType.Paste)
			{
				#region 貼り付け
				
				PasteFolder(menuItem.FolderItems);

				#endregion
			}
				// フォルダの中身を完全削除
			else if (menuItem.ShellMenuType == ShellMenuType.KillContents)
			{
				#region フォルダの中身を完全削除

				// キル
				string killFiles = string.Empty;
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsDir(item.Path))
					{
						// Appending \*.* aims the kill at each folder's contents instead of the
						// folder, e.g. "C:\tmp\*.*|".
						killFiles += item.Path + "\\*.*|";
					}
				}

				if (killFiles != string.Empty)
				{
					ListViewHelper.ExecuteKill(killFiles);
					return;
				}

				MsgBoxManager.ShowWarning(Application.ProductName,"選択した項目を削除することはできません。");

				#endregion
			}
				// 検索
			else if (menuItem.ShellMenuType == ShellMenuType.Search)
			{
				#region 検索
				
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsDir(item.Path))
					{
						// フォルダならば検索パスに指定する
						PanelManager pm = PanelManager.GetInstance();
						pm.SearchPanel.ActivateTabPage();
						pm.SearchPanel.SetSearchPath(item.Path);
						// Only the first existing directory becomes the search path; the rest are
						// ignored.
						break;
					}
				}

				#endregion
			}
				// お気に入り
			else if (menuItem.ShellMenuType == ShellMenuType.AddFavorite)
			{
				#region お気に入り

				AddFavorite(menuItem.FolderItems);

				#endregion
			}
				// コマンドプロンプトで開く
			else if (menuItem.ShellMenuType == ShellMenuType.OpenCommandPrompt)
			{
				#region コマンドプロンプトで開く
				
				// One console opens per existing directory: /K keeps it open after it sets a
				// colour and runs cd /d to switch drive and directory to the quoted path.
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsDir(item.Path))
					{
						Process ps = new Process();
						ps.StartInfo = new ProcessStartInfo(STR_CMD_EXE,string.Format(
							STR_CMD_ARGS,item.Path));
						ps.Start();
					}
				}

				#endregion
			}
				// エディタで開く
			else if (menuItem.ShellMenuType == ShellMenuType.OpenEditor)
			{
				#region エディタで開く

				string editorPath = con.Setting.EditorPath;
				// With no editor configured the action ends without any message.
				if (editorPath == string.Empty) return;

				string msg = string.Empty;
				// 関連付けで実行
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFile(item.Path))
					{
						try
						{
							Process ps = new Process();
							// The path is quoted so names with spaces reach the editor as one
							// argument.
							ps.StartInfo = new ProcessStartInfo(editorPath,"\"" + item.Path + "\"");
							ps.Start();
						}
						catch(Exception err)
						{
							// A failed launch does not stop the loop; all messages are shown
							// together afterwards.
							msg += err.Message + "\n";
						}
					}
				}

				if (msg != string.Empty)
				{
					MsgBoxManager.ShowError(Application.ProductName,msg);
				}

				#endregion
			}
				// 画像ビューアで開く
			else if (menuItem.ShellMenuType == ShellMenuType.OpenImageViewr)
			{
				#region 画像ビューアで開く

				// 関連付けで実行
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFile(item.Path))
					{
						// Each existing file goes to OpenViewer, so with the singleton viewer
						// setting on, later files replace earlier ones in the same window.
						ViewerHelper.OpenViewer(item.Path);
					}
				}

				#endregion
			}
				// カスタムコンテキスト
			else
			{
				#region カスタムコンテキスト

				// コマンドラインを置換してから実行
				string command = menuItem.CustomContext.Command;
				string msg = string.Empty;
				foreach(CShItem item in menuItem.FolderItems)
				{
					if (LanlalorDirectory.ExistsFileOrDir(item.Path))
					{
						string newCommand;
						if (item.IsFolder)
						{
							// Placeholders are filled by item kind: with command "tool.exe
							// <!File!>", a file C:\x.txt gives "tool.exe C:\x.txt", while a folder
							// gives "tool.exe " because <!File!> becomes empty.
							newCommand = command.Replace("<!Dir!>",item.Path);
							newCommand = newCommand.Replace("<!File!>",string.Empty);
						}
						else
						{
							newCommand = command.Replace("<!Dir!>",string.Empty);
							newCommand = newCommand.Replace("<!File!>",item.Path);
						}
						
						// 実行
						try
							{Microsoft.VisualBasic.Interaction.Shell(newCommand,Microsoft.VisualBasic.AppWinStyle.NormalFocus,false,100);}
						catch (Exception err)
							{msg += err.Message + "\n";}
					}
				}
				
				// エラー発生時
				if (msg != string.Empty)
				{
					MsgBoxManager.ShowError(Application.ProductName,msg);
				}

				#endregion
			}
		}

		#region 処理本体

		/// <summary>
		/// 新規ウィンドウを開きます。
		/// </summary>
		/// <param name="items"></param>
		/// <param name="isBackground">バックグラウンドで開く場合はtrue</param>
		public static void OpenNewWindows(CShItem[] items,bool isBackground)
		{
			// Each item opens its own list window: a file opens its parent with the file selected,
			// a directory or a path starting with "::" opens itself, and anything else opens a
			// blank window told to select the item.
			FileController con = FileController.GetInstance();
			foreach(CShItem item in items)
			{
				string path = item.Path;

				// ファイルの場合
				if (LanlalorDirectory.ExistsFile(path))
				{
					// リンクファイルの場合
					if (item.IsLink)
					{
						string linkPath = FolderItemUtil.GetLinkPath(path);
						if (LanlalorDirectory.ExistsDir(linkPath))
						{
							// 新ウィンドウの場合
							con.MainForm.AddListViewForm(con.Setting.DefaultListViewType,linkPath,isBackground);
							// break leaves the whole loop, so items after a shortcut to a
							// directory are not opened.
							break;
						}
						// A shortcut whose target is not a directory continues as if its target
						// had been selected.
						path = linkPath;
					}

					// 普通にファイル実行
					string filePath = path;
					string parentDir = FileUtility.GetParentDir(filePath);
						
					// 特殊フォルダを実際のパスに置き換える
					parentDir = MainViewHelper.GetReplaceSpecialPath(parentDir);

					// 新ウィンドウを開く
					ListViewForm frm = con.MainForm.AddListViewForm(con.Setting.DefaultListViewType,parentDir,isBackground);

					// 選択状態にしておく
					ListViewItem selItem = ListViewHelper.GetListViewItemFromIndex(frm,filePath);
					// The file is selected and the list focused so the user lands on it in the new
					// window.
					selItem.Selected = true;
					frm.listView.Focus();
						
				}
					// ディレクトリの場合
				else if (LanlalorDirectory.ExistsDir(path) || path.StartsWith("::"))
				{
					// 特殊フォルダを実際のパスに置き換える
					path = MainViewHelper.GetReplaceSpecialPath(path);

					// 新ウィンドウ
					con.MainForm.AddListViewForm(con.Setting.DefaultListViewType,path,isBackground);
				}
				else
				{
					// 新ウィンドウ
					ListViewForm frm = con.MainForm.AddListViewForm();
					frm.ViewType = con.Setting.DefaultListViewType;
					// The blank window is pointed at the shell item itself instead of a path.
					frm.SetSelectPath(item);
					frm.SetDetailViewColumnWidth();
				}

				// DoEvents lets each window draw before the next one is created.
				Application.DoEvents();
			}
		}
		
		/// <summary>
		/// お気に入りを追加します。
		/// </summary>
		/// <param name="items"></param>
		public static void AddFavorite(CShItem[] items)
		{
			FileController con = FileController.GetInstance();
			// お気に入りへ
			System.Collections.ArrayList dirList = new ArrayList();
			string phy;
			foreach(CShItem item in items)
			{
				// 仮想フォルダでないこと
				phy = FileUtility.GetPhisicalPath(item.Path);
				// The physical path serves only for the existence test; the original item path is
				// what gets stored.
				if (LanlalorDirectory.ExistsFileOrDir(phy))
				{
					dirList.Add(item.Path);
				}
			}
				
			// リストが存在しない場合
			if (dirList.Count == 0) return;

			// お気に入りのツリーから挿入するフォルダ
			FavoriteTreeView favTree = PanelManager.GetInstance().FavTreePanel.FavoriteTreeView;
			// The favourite dialog starts at the folder selected in the favourites tree.
			FavoriteTreeNode selFavFolder = favTree.GetSelectedFolder();
				
			// お気に入り
			FavoriteForm favForm = new FavoriteForm(selFavFolder);
			// The dialog receives only the entries that passed the existence test.
			favForm.SetFolderFavorite((string[])dirList.ToArray(typeof(string)));
			favForm.ShowDialog();
			con.MainForm.Refresh();
		}

		/// <summary>
		/// 貼り付けます。
		/// </summary>
		/// <param name="items"></param>
		public static void PasteFolder(CShItem[] items)
		{
			foreach(CShItem item in items)
			{
				string path = item.Path;

				if (LanlalorDirectory.ExistsDir(path))
				{
					// デスクトップの場合、環境変数を設定する.640/480問題の為
					if (path == "::{00021400-0000-0000-c000-000000000046}")
					{
						// This one shell path is replaced by FileUtility.DESKTOP before it is used
						// as the paste target.
						path = FileUtility.DESKTOP;
					}

					// The clipboard is read again for every folder in the selection.
					FileController controller = FileController.GetInstance();
					// クリップボード上のファイルリストを取得
					string[] srcFileList = ClipBoardUtil.GetFilePathArray();

					// ペーストするデータがある場合
					if (srcFileList != null)
					{
						// クリップボード上のコマンド取得
						bool isMoveCommand = ClipBoardUtil.IsMove;
							
						// 登録
						controller.AddFileTask(string.Join("|",srcFileList),
							path,isMoveCommand ?
							LanlalorFileCommandTypeEnum.Move :
							LanlalorFileCommandTypeEnum.Copy);

						// 移動処理の際はクリップボードのクリアを行う
						if (isMoveCommand)
						{
							// A move clears the clipboard and returns, so it lands only in the
							// first folder, whereas a copy is queued for every folder.
							ClipBoardUtil.Clear();
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// コピーダイアログを開きます。
		/// </summary>
		/// <param name="folderItems"></param>
		/// <param name="isMove">移動処理の場合はtrue</param>
		public static void OpenCopyDialog(CShItem[] folderItems,bool isMove)
		{
			FileController con = FileController.GetInstance();
			// パスを取得
			string srcPath = string.Empty;
			foreach(CShItem item in folderItems)
			{
				if (LanlalorDirectory.ExistsFileOrDir(item.Path))
				{
					// Paths are joined with CRLF so the dialog shows one per line; the trailing
					// break is trimmed below.
					srcPath += item.Path + "\r\n";
				}
			}

			// パスが取れた場合
			if (srcPath != string.Empty)
			{
				// 末尾の改行除去
				srcPath = srcPath.TrimEnd('\r','\n');

				// 待機カーソル
				con.MainForm.Cursor = Cursors.WaitCursor;
				// DoEvents lets the wait cursor show before the dialog is built.
				Application.DoEvents();

				// ポップアップ
				PasteForm ppFrm = new PasteForm();
				// Making the dialog an owned form keeps it above the main window.
				con.MainForm.AddOwnedForm(ppFrm);
				ppFrm.SourceText = srcPath;
				ppFrm.IsMove = isMove;
				// The cursor is restored only after the modal dialog closes.
				ppFrm.ShowDialog();

				con.MainForm.Cursor = Cursors.Default;
				con.MainForm.Refresh();
			}
			else
			{
				// Reached when no selected item exists on disk.
				MsgBoxManager.ShowWarning(Application.ProductName,"選択した項目をコピー・移動することはできません。");
			}
		}

		/// <summary>
		/// パスをコピーします。
		/// </summary>
		/// <param name="folderItems"></param>
		public static void CopyPath(CShItem[] folderItems)
		{
			// パスを取得
			string srcPath = string.Empty;
			foreach(CShItem item in folderItems)
			{
				if (LanlalorDirectory.ExistsFileOrDir(item.Path))
				{
					// Environment.NewLine separates entries; the trailing break is trimmed before
					// copying.
					srcPath += item.Path + Environment.NewLine;
				}
			}

			// 末尾の改行除去
			srcPath = srcPath.TrimEnd('\r','\n');
			try
			{
				// true keeps the text on the clipboard after the application exits, and any
				// clipboard exception is swallowed.
				Clipboard.SetDataObject(srcPath,true);
			}
			catch{}
		}

		/// <summary>
		/// ファイル名をコピーします。
		/// </summary>
		/// <param name="folderItems"></param>
		public static void CopyFileName(CShItem[] folderItems)
		{
			// パスを取得
			string srcPath = string.Empty;
			foreach(CShItem item in folderItems)
			{
				if (LanlalorDirectory.ExistsFileOrDir(item.Path))
				{
					// Only the name part is kept, e.g. "C:\a\b.txt" gives "b.txt".
					srcPath += System.IO.Path.GetFileName(item.Path) + Environment.NewLine;
				}
			}

			// 末尾の改行除去
			srcPath = srcPath.TrimEnd('\r','\n');

			try
			{
				Clipboard.SetDataObject(srcPath,true);
			}
			catch{}
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// ListViewのホイールを監視することによるイベント発生の抑止。
	/// </summary>
	public class ListViewWheelObserver
	{
		/// <summary>
		/// A process-wide static flag with no reader or writer in this class.
		/// </summary>
		public static bool Lock = false;
	}
}
