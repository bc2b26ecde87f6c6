/*
 * Static helpers that act on a ListViewForm's list view and on the main form. They switch the view
 * type, find, add, update and remove items while keeping the list view's path cache in step,
 * bulk-select, and format sizes. A second group builds the New-file menu by scanning
 * HKEY_CLASSES_ROOT and stores the built items in _shellNewMenuItems, so later menus are copied
 * from that cache instead of rescanned. Clicking one of those items runs its ShellNewCommand and
 * puts the created item into label editing. Other methods gather the focused tree node or the
 * selected list items and pass them to the copy dialog, to the file task queue for permanent
 * deletion, or to the recycle bin.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// リストビュー関連の機能を行うヘルパークラスです。
	/// </summary>
	public class ListViewHelper
	{
		//============================================================================================================
		//BEGIN Constructor Methods
		private ListViewHelper()
		{
		}
		//END Constructor Methods
		//============================================================================================================


		//============================================================================================================
		//BEGIN Public Methods

		//============================================================================================================
		//BEGIN Function

		/// <summary>
		/// リストビューの表示形式を変更します。
		/// </summary>
		public static void ChangeViewType(ListViewForm form, ListViewType viewType)
		{
			// Thumbnail maps to View.LargeIcon, the same View value as LargeIcon.
			switch (viewType)
			{
				case ListViewType.LargeIcon:
				{
					form.listView.View = View.LargeIcon;
					break;
				}
				case ListViewType.List:
				{
					form.listView.View = View.List;
					break;
				}
				case ListViewType.Details:
				{
					form.listView.View = View.Details;
					break;
				}
				case ListViewType.Thumbnail:
				{
					form.listView.View = View.LargeIcon;
					break;
				}
			}

			// Message 0x101E is sent after every view change, with 230 for List and 250 for every
			// other type, and 0 as the other parameter.
			if (viewType == ListViewType.List)
			{
				Win32.SendMessage(form.listView.Handle, 0x101E, 0, 230);
			}
			else
			{
				Win32.SendMessage(form.listView.Handle, 0x101E, 0, 250);
			}
		}
		/// <summary>
		/// Listのラベルに該当する項目を取得します。
		/// </summary>
		/// <param name="path">パス。</param>
		/// <returns>アイテム。</returns>
		public static ListViewItem GetListViewItemFromIndex(ListViewForm form, String path)
		{
			// The item is looked up in the list view's cache keyed by path, not by index.
			return form.listView.GetItemFromCache(path);
		}
		/// <summary>
		/// Listのラベルに該当する項目を取得します。
		/// </summary>
		/// <param name="path">パス。</param>
		/// <returns>アイテム。</returns>
		public static ListViewItem GetListViewItemFromFileName(ListViewForm form, String path)
		{
			// Only the name without folder and extension is compared, so "C:\a\report.txt" can
			// match an item whose path is "D:\b\report.doc" when IsSameString accepts the two
			// names. The first match in list order is returned.
			String fileName = Path.GetFileNameWithoutExtension(path);
			
			// Locking the list view object only serializes with other code that locks the same
			// object.
			lock (form.listView)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					// Paths containing "::{" are shell namespace entries rather than file paths,
					// and they are skipped.
					if (item.Path.IndexOf("::{") < 0)
					{
						String targetName = Path.GetFileNameWithoutExtension(item.Path);
						if (FormatUtility.IsSameString(fileName, targetName))
						{
							return item;
						}
					}
				}
			}
			
			return null;
		}
		/// <summary>
		/// ファイルリストにアイテムを追加します。
		/// </summary>
		/// <param name="form">リストビューフォーム。</param>
		/// <param name="path">ファイルの絶対パス。</param>
		/// <returns>リストビューアイテム。</returns>
		public static ExplorerListViewItem AddListViewItem(ListViewForm form, String path)
		{
			//ファイルやディレクトリが存在しなかったら追加を行わない
			if (!LanlalorDirectory.ExistsFileOrDir(path))
			{
				return null;
			}
			
			// Returns null without touching the list when the path no longer exists, so callers
			// must check the result.
			LanlalorFileInfo fileInfo = new LanlalorFileInfo(path);
			fileInfo.SetDisplayName();

			ExplorerListViewItem item = form.listView.AddItem(fileInfo);
			
			form.listView.ReflectAddItemAbsolute(item);

			return item;
		}
		/// <summary>
		/// 指定アイテムを更新します。
		/// </summary>
		/// <param name="form">リストビューフォーム。</param>
		/// <param name="item">更新するアイテム。</param>
		/// <param name="fileInfo">ファイル情報。</param>
		public static void UpdateListViewItem(ListViewForm form, ExplorerListViewItem item, LanlalorFileInfo fileInfo)
		{
			//ファイルやディレクトリが存在しなかったら追加を行わない
			if (!LanlalorDirectory.ExistsFileOrDir(fileInfo.Path))
			{
				return;
			}
			
			// Selection, index and old path are read before Initialize replaces the item's data.
			// The old path is needed to drop the stale cache entry, and the item is then entered
			// in the cache again under its new data.
			bool selected = item.Selected;
			int  oldIndex = item.Index;
			String oldPath = item.Path;
			item.Initialize(fileInfo);
			
			form.listView.UpdateListViewItemImage(item);
			// The saved selection is put back through the item at the old index.
			form.listView.Items[oldIndex].Selected = selected;
			form.listView.RemoveItemFromCache(oldPath);
			form.listView.EntryItemFromCache(item);
		}
		/// <summary>
		/// リストビューアイテムを削除します。
		/// </summary>
		/// <param name="form">リストビューフォーム。</param>
		/// <param name="item">削除するアイテム。</param>
		public static void DeleteListViewItem(ListViewForm form, ExplorerListViewItem item)
		{
			// The path is read before Remove because the cache entry to drop is keyed by it.
			String path = item.Path;
			if (item.Selected)
			{
				item.Selected = false;
			}

			item.Remove();

			form.listView.RemoveItemFromCache(path);
		}
		/// <summary>
		/// pathList must hold upper-cased paths, since each item path goes through
		/// FormatUtility.ToUpper before Contains. Matching items are selected and scrolled into
		/// view, and other items keep their current selection.
		/// </summary>
		public static void SelectItems(ListViewForm form, IList pathList)
		{
			foreach (ExplorerListViewItem item in form.listView.Items)
			{
				if (item.Path.IndexOf("::{") < 0)
				{
					if (pathList.Contains(FormatUtility.ToUpper(item.Path)))
					{
						item.Selected = true;
						item.EnsureVisible();
					}
				}
			}
		}
		/// <summary>
		/// Zero gives an empty string. The thresholds are strictly greater-than, so exactly 1024
		/// prints "1024B" and 1536 prints "1.5KB". Larger values are rounded to two decimals, so
		/// 1,572,864 gives "1.5MB".
		/// </summary>
		public static String GetTotalSizeString(long length)
		{
			if (length == 0)
			{
				return String.Empty;
			}
			long size = length;
			if (size == 0)
			{
				return String.Empty;
			}
			else if (size > 1024 * 1024 * 1024)
			{
				return (Math.Round((size / (1024.00 * 1024.00 * 1024.00)), 2).ToString() + "GB");
			}
			else if (size > 1024 * 1024)
			{
				return (Math.Round((size / (1024.00 * 1024.00)), 2).ToString() + "MB");
			}
			else if (size > 1024)
			{
				return (Math.Round((size / (1024.00)), 2).ToString() + "KB");
			}
			else
			{
				return (size.ToString() + "B");
			}
		}

		/// <summary>
		/// すべてのフォルダーを選択します。
		/// </summary>
		public static void SelectAllFolder(ListViewForm form)
		{
			// Acts only while a folder is shown. The parent entry and non-file-system items are
			// never selected, and existing selections are kept.
			if (form.listView.SelectFolder != null)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					if (!item.IsParent && item.ShellFolderItem.IsFolder && item.ShellFolderItem.IsFileSystem)
					{
						item.Selected = true;
					}
				}
			}
		}
		/// <summary>
		/// すべてのファイルを選択します。
		/// </summary>
		public static void SelectAllFile(ListViewForm form)
		{
			if (form.listView.SelectFolder != null)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					if (!item.IsParent && !item.ShellFolderItem.IsFolder && item.ShellFolderItem.IsFileSystem)
					{
						item.Selected = true;
					}
				}
			}
		}
		/// <summary>
		/// ファイルリストビューの選択状態を反転します。
		/// </summary>
		public static void SelectSwitch(ListViewForm form)
		{
			if (form.listView.SelectFolder != null)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					// Every item except the parent entry is inverted, non-file-system items
					// included.
					if (!item.IsParent)
					{
						item.Selected = !item.Selected;
					}
				}
			}
		}
		/// <summary>
		/// ファイルリストビューのアイテムをすべて選択します。
		/// </summary>
		public static void SelectAll()
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			// The active MDI child is cast to ListViewForm, and when there is no active child
			// nothing happens.
			ListViewForm form = (ListViewForm)mainForm.ActiveMdiChild;
			if (form != null)
			{
				SelectAll(form);
			}
		}
		/// <summary>
		/// ファイルリストビューのアイテムをすべて選択します。
		/// </summary>
		public static void SelectAll(ListViewForm form)
		{
			form.listView.Focus();
			// The wait cursor, BeginUpdate and IsSelectAll stay in effect for the whole loop and
			// are reset in reverse afterwards. SelectClear uses the same IsSelectAll flag.
			form.Cursor = Cursors.WaitCursor;
			form.listView.BeginUpdate();
			form.IsSelectAll = true;
			if (form != null)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					if (!item.IsParent)
					{
						item.Selected = true;
					}
				}
			}
			form.IsSelectAll = false;
			form.listView.EndUpdate();
			form.Cursor = Cursors.Default;
		}
		/// <summary>
		/// ファイルリストビューのアイテムをすべて未選択にします。
		/// </summary>
		public static void SelectClear(ListViewForm form)
		{
			form.listView.Focus();
			form.Cursor = Cursors.WaitCursor;
			form.listView.BeginUpdate();
			form.IsSelectAll = true;
			if (form != null)
			{
				foreach (ExplorerListViewItem item in form.listView.Items)
				{
					// Unlike SelectAll, this also clears the parent entry.
					item.Selected = false;
				}
			}
			form.IsSelectAll = false;
			form.listView.EndUpdate();
			form.Cursor = Cursors.Default;
		}

		#region アイコン関連

		/// <summary>
		/// 選択しているShellItem配列を取得します。
		/// </summary>
		/// <returns>選択しているShellItem配列。</returns>
		public static CShItem[] GetSelectedCShItems(ListViewForm form)
		{
			// The array follows the order of SelectedItems.
			ArrayList arr = new ArrayList();
			foreach (ExplorerListViewItem item in form.listView.SelectedItems)
			{
				arr.Add(item.ShellFolderItem);
			}
			return (CShItem[])arr.ToArray(typeof(CShItem));
		}

		#endregion
		//END Function
		//============================================================================================================

		
		//============================================================================================================
		//BEGIN ShellNew関連

		/// <summary>
		/// ShellNewメニューを作成します。
		/// </summary>
		/// <param name="menu">追加先のメニュー。</param>
		public static void CreateShellNewItem(ListViewForm form, Menu menu)
		{
			try
			{
				lock (menu)
				{
					// When the cache has items, new menu items are built from each cached item's
					// text, tag and icon, because a WinForms MenuItem belongs to one parent menu
					// at a time. The cached objects themselves are never added again.
					if (ListViewHelper._shellNewMenuItems != null && ListViewHelper._shellNewMenuItems.Length > 0)
					{
						foreach (LanlalorImageMenuItem item in ListViewHelper._shellNewMenuItems)
						{
							LanlalorImageMenuItem addItem = new LanlalorImageMenuItem();
							addItem.Text = item.Text;
							addItem.Tag = item.Tag;
							addItem.Icon = item.Icon;
							addItem.Click += new EventHandler(ListViewHelper.ShellNewMenuItem_Click);
							menu.MenuItems.Add(addItem);
						}
						return;
					}
					else
					{
						//メニューアイテムのキャッシュがなければ取得する
						ListViewHelper.CreateShellNewItemCache(menu);
					}
				}
			}
			catch (Exception)
			{
				//エラーが起こったら標準のテキストタイプのみ表示します
				LanlalorImageMenuItem menuitem = new LanlalorImageMenuItem("テキストファイル");
				// On any exception a single text-file entry is added with the same click handler.
				// Its empty sub entry leads ShellNewCommand to the ShellNew key under ".txt".
				menuitem.Icon = GetShellNewIcon(".txt");
				menuitem.Tag = new ShellNewCommand("テキストファイル", ".txt", String.Empty);
				menuitem.Click += new EventHandler(ListViewHelper.ShellNewMenuItem_Click);
				menu.MenuItems.Add(menuitem);
			}
		}
		/// <summary>
		/// ShellNewメニューのアイテムを設定します。
		/// </summary>
		/// <param name="menu">追加先のメニュー。</param>
		public static void CreateShellNewItemCache(Menu menu)
		{
			// Each qualifying extension adds its item both to menu and to retMenuItems. The list
			// becomes the cache only if it is non-empty, so a scan that finds nothing is repeated
			// on the next call.
			ArrayList retMenuItems = new ArrayList();
			// The names are sorted as Windows returns them (Mono's registry does not). The scan
			// stops at the first name not starting with ".", so the extension keys must come first.
			String[] keyNames = Registry.ClassesRoot.GetSubKeyNames();
			Array.Sort(keyNames, StringComparer.OrdinalIgnoreCase);
			foreach (String keyName in keyNames)
			{
				// "*" sorts before the "." names under this comparison, so it is skipped instead
				// of ending the scan. ".lnk" is kept out of the menu.
				if (keyName == "*")
				{
					continue;
				}
				else if (keyName == ".lnk")
				{
					continue;
				}
				else if (!keyName.StartsWith(@"."))
				{
					break;
				}
				else
				{
					// Any failure while reading one extension skips only that extension, and the
					// scan continues.
					try
					{
						//レジストリの拡張子のサブキーを取得開始
						RegistryKey shellNewKey = Registry.ClassesRoot.OpenSubKey(keyName, false);
					
						//サブキー名の配列を取得
						String[] shellSubKeyNames = shellNewKey.GetSubKeyNames();
					
						//サブキー一覧があれば処理を行う
						if (shellSubKeyNames.Length > 0)
						{
							//シェルに登録されている拡張子の表示名を取得
							String extTypeName = null;

							// The default value of the extension key is its type name, and
							// extensions without one are skipped.
							object temp = shellNewKey.GetValue(String.Empty);
							if (temp != null)
							{
								extTypeName = temp.ToString();
							}
							else
							{
								continue;
							}

							//サブキーのShellNewが設定されているかをチェック
							bool exists = false;
							String ext = keyName;
							// The type name is also used as the sub entry handed to
							// ShellNewCommand, which looks for the same layout again when the item
							// is clicked.
							String subKey = extTypeName;
							// Two layouts count: ShellNew under a subkey named after the type name
							// (for example ".txt\txtfile\ShellNew"), or ShellNew directly under
							// the extension. Either one counts only if the key has at least one
							// value and the first value name is not empty.
							if (Array.IndexOf(shellSubKeyNames, extTypeName) >= 0)
							{
								RegistryKey subKey1 = Registry.ClassesRoot.OpenSubKey(ext + "\\" + extTypeName);
								String[] subKeyName1 = subKey1.GetSubKeyNames();
								if (subKeyName1.Length > 0 && Array.FindIndex(subKeyName1, n => String.Compare(n, "ShellNew", true) == 0) >= 0)
								{
									RegistryKey key = subKey1.OpenSubKey(@"ShellNew");
									String[] values = key.GetValueNames();
									if (values.Length > 0 && values[0] != String.Empty)
									{
										exists = true;
									}
								}
							}
							//ShellNewが直接設定されているかをチェック
							// Key names compare without case, as in Windows' registry (Mono's lists them in lower case).
							else if (Array.FindIndex(shellSubKeyNames, n => String.Compare(n, @"ShellNew", true) == 0) >= 0)
							{
								RegistryKey key = shellNewKey.OpenSubKey(@"ShellNew");
								String[] values = key.GetValueNames();
								if (values.Length > 0 && values[0] != String.Empty)
								{
									exists = true;
								}
							}

							//ShellNewが設定されている拡張子のタイプ名に対応する表示名を取得
							if (exists)
							{
								// The menu text is the default value of the type's own key, such
								// as HKCR\txtfile, and a missing value skips the extension.
								RegistryKey typeNameKey = Registry.ClassesRoot.OpenSubKey(extTypeName, false);
								object temp2 = typeNameKey.GetValue(String.Empty);
								if (temp2 == null)
								{
									continue;
								}
								String disp = temp2.ToString();
							
								//アイコンを取得
								Icon icon = GetShellNewIcon(ext);

								//各新規作成メニューアイテムを設定
								LanlalorImageMenuItem menuItem = new LanlalorImageMenuItem(disp);
								menuItem.Icon = icon;
								menuItem.Tag  = new ShellNewCommand(disp, ext, subKey);
								menuItem.Click += new EventHandler(ListViewHelper.ShellNewMenuItem_Click);
								menu.MenuItems.Add(menuItem);

								retMenuItems.Add(menuItem);
							}
						
							// DoEvents lets the UI handle pending messages during the long
							// registry scan, so other event handlers can run in the middle of it.
							Application.DoEvents();
						}
					}
					catch
					{
					}
				}
			}
			
			if (retMenuItems.Count > 0)
			{
				ListViewHelper._shellNewMenuItems = (MenuItem[])retMenuItems.ToArray(typeof(MenuItem));
			}
		}

		/// <summary>
		/// ShellNewテンプレートのアイコンを取得します。
		/// </summary>
		/// <param name="ext">拡張子。</param>
		/// <returns>アイコン。</returns>
		private static Icon GetShellNewIcon(String ext)
		{
			try
			{
				// Follows the extension to its type name and then to the DefaultIcon default
				// value, expected in the form "file,index". A value such as
				// "%SystemRoot%\x.dll,-5" gives the expanded file and index -5. An empty value, a
				// missing comma or any other failure returns the unknown icon.
				RegistryKey shellNewKey = Registry.ClassesRoot.OpenSubKey(ext, false);
				String extTypeName = (String)shellNewKey.GetValue(String.Empty);
				RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(extTypeName, false);
				String iconPath = (String)extKey.OpenSubKey("DefaultIcon").GetValue(String.Empty);
				if (iconPath == String.Empty)
				{
					return ExtractIcons.GetSmallUnknownIcon();
				}
				String[] tempParams = iconPath.Split(',');
				String fileName = tempParams[0];
				String iconPath2 = Environment.ExpandEnvironmentVariables(fileName.Trim('"'));
			
				return ExtractIcons.GetSmallIcon(iconPath2, Int32.Parse(tempParams[1]));

			}
			catch
			{
				return ExtractIcons.GetSmallUnknownIcon();
			}
		}

		/// <summary>
		/// 新規作成メニューのクリックイベント。
		/// </summary>
		/// <param name="sender">送信元。</param>
		/// <param name="e">イベント引数。</param>
		private static void ShellNewMenuItem_Click(object sender, EventArgs e)
		{
			// Tag holds the ShellNewCommand set when the menu item was built.
			LanlalorImageMenuItem menu = (LanlalorImageMenuItem)sender;
			ShellNewCommand shellNewCommand = (ShellNewCommand)menu.Tag;

			//アクティブなリストビューフォームを取得
			ListViewForm form = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
			
			//ShellNewコマンドを実行
			FileInfo f = shellNewCommand.Execute();

			//ファイルの作成が成功したら
			if (f != null && form != null)
			{
				//ファイルシステムが変更された場合の処理
				form.FileSystemModifyProcess();

				//新規作成した名前をリネームモードにする
				for (int i = 0; i <= 7; i++)
				{
					DateTimeUtility.WaitTime(300);
					ListViewItem newFileItem = ListViewHelper.GetListViewItemFromFileName(form, f.FullName);
					if (newFileItem != null)
					{
						newFileItem.BeginEdit();
						break;
					}
				}
			}
		}

		//END ShellNew関連
		//============================================================================================================


		//============================================================================================================
		//BEGIN アイテム差分比較

		/// <summary>指定アイテム同士を比較し等しいか検索を行います。</summary>
		/// <param name="item1">リストビューアイテム1</param>
		/// <param name="item2">リストビューアイテム2</param>
		/// <returns>等しくなければfalse、等しい場合はtrue。</returns>
		public static bool IsSameViewItem(ExplorerListViewItem item1, ExplorerListViewItem item2)
		{
			// Equal only when the name, size, modified date and attributes sub-items all match
			// under ==. Paths are not compared.
			bool ret = true;
			ret &= item1.SubItemName == item2.SubItemName;
			ret &= item1.SubItemSize == item2.SubItemSize;
			ret &= item1.SubItemModifiedDate == item2.SubItemModifiedDate;
			ret &= item1.SubItemAttributes == item2.SubItemAttributes;
			return ret;
		}

		//END アイテム差分比較
		//============================================================================================================


		//============================================================================================================
		//BEGIN 貼り付けフォーム表示

		/// <summary>
		/// 貼り付けフォームを表示します。
		/// </summary>
		public static void ShowPasteForm(bool isMove)
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			ArrayList itemList = new ArrayList();

			//ツリービューにフォーカスがある場合
			if (mainForm.TreeView.InnerTreeView.Focused)
			{
				String path = mainForm.TreeView.SelectedItem.Path;
				if (LanlalorDirectory.ExistsDir(path))
				{
					itemList.Add(mainForm.TreeView.SelectedItem);
				}
			}
			//リストビューにフォーカスがある場合
			else
			{
				ListViewForm form = (ListViewForm)mainForm.ActiveMdiChild;
				foreach (ExplorerListViewItem item in form.listView.SelectedItems)
				{
					if (item.ShellFolderItem.IsFileSystem)
					{
						itemList.Add(item.ShellFolderItem);
					}
				}
			}
			
			if (itemList.Count == 0)
			{
				return;
			}
			
			itemList.TrimToSize();
			// The ArrayList is copied into a typed CShItem array for OpenCopyDialog, and isMove is
			// passed through unchanged.
			CShItem[] items = new CShItem[itemList.Count];
			for (int i = 0; i < itemList.Count; i++)
			{
				items[i] = (CShItem)itemList[i];
			}
			ShellMenuHelper.OpenCopyDialog(items, isMove);
		}

		//END 貼り付けフォーム表示
		//============================================================================================================


		//============================================================================================================
		//BEGIN 完全削除

		/// <summary>
		/// 完全削除を行います。
		/// </summary>
		/// <returns>true = 削除を行った。false = 削除を行わなかった。</returns>
		public static bool ExecuteKill(String selectNodePath)
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			mainForm.Cursor = Cursors.WaitCursor;
			ListViewForm listForm = (ListViewForm)mainForm.ActiveMdiChild;
			String target = String.Empty;
			bool selectTraget = false;
			bool retVal = false;

			// An empty selectNodePath takes the target from focus: either the tree's selected
			// existing directory, or the list's selected existing file-system items joined with
			// '|'. A non-empty path is used as the target itself.
			if (selectNodePath == String.Empty)
			{
				//ツリービューにフォーカスがある場合
				if (mainForm.TreeView.InnerTreeView.Focused)
				{
					if (selectNodePath == String.Empty)
					{
						String path = mainForm.TreeView.SelectedItem.Path;
						if (LanlalorDirectory.ExistsDir(path))
						{
							target = path;
							selectTraget = true;
						}
					}
					else
					{
						target = selectNodePath;
					}
				}
				//リストビューの場合
				else if (listForm != null)
				{
					StringBuilder copyBuilder = new StringBuilder();
					foreach (ExplorerListViewItem item in listForm.listView.SelectedItems)
					{
						//ファイルシステムでパスが存在するのみ処理を行う
						if (item.ShellFolderItem.IsFileSystem && LanlalorDirectory.ExistsFileOrDir(item.Path))
						{
							// The parent entry is deselected instead of being deleted.
							if (item.IsParent)
							{
								item.Selected = false;
							}
							else
							{
								copyBuilder.Append(item.ShellFolderItem.Path);
								copyBuilder.Append("|");
							}
						}
					}
					target = copyBuilder.ToString();
				}
			}
			//対象が指定されている場合
			else
			{
				//ツリービューの削除に使用
				target = selectNodePath;
				if (mainForm.TreeView.InnerTreeView.Focused)
				{
					// selectTraget marks that the node being deleted is the tree's current
					// selection.
					if (FormatUtility.IsSameString(mainForm.TreeView.SelectedItem.Path, selectNodePath))
					{
						selectTraget = true;
					}
				}
			}

			if (target != String.Empty)
			{
				//最後のパイプを削除
				target = target.TrimEnd('|');

				//アイテム名の連結
				String dispItemName = target.Replace("|", "\n");
				String[] items = target.Split('|');
				
				//指定が20アイテム以上ならメッセージ表示を制限
				if (items.Length > 20)
				{
					dispItemName = String.Empty;
					for (int i = 0; i < 20; i++)
					{
						dispItemName = dispItemName + items[i] + "\n";
					}
					dispItemName = dispItemName + "...　全" + items.Length + "アイテム";
				}

				DialogResult dlgRet = MsgBoxManager.ShowQuestion(Application.ProductName, dispItemName + "\n\nを完全削除します。よろしいですか？");

				if(dlgRet == DialogResult.Yes)
				{
					if (selectTraget)
					{
						// Before deletion the tree selection moves to the parent of the node being
						// deleted. A node without a parent keeps its selection.
						TreeNode selectNode = mainForm.TreeView.InnerTreeView.SelectedNode;
						TreeNode parent = selectNode.Parent;
						if (parent != null)
						{
							mainForm.TreeView.InnerTreeView.SelectedNode = parent;
						}
					}
					
					// A lone selected list item is deselected and SelectItemsChange is called
					// before the task is queued.
					if (items.Length == 1 && !mainForm.TreeView.InnerTreeView.Focused && listForm.listView.SelectedItems.Count == 1)
					{
						listForm.listView.SelectedItems[0].Selected = false;
						listForm.SelectItemsChange();
					}

					// The deletion is queued as a Kill task with the '|'-joined paths and an empty
					// destination. A true result only means it was confirmed and queued.
					FileController.GetInstance().AddFileTask(target, String.Empty, LANLALOR.FileMasterService.LanlalorFileCommandTypeEnum.Kill);
					retVal = true;
				}
			}
			
			mainForm.Cursor = Cursors.Default;

			return retVal;
		}
		
		//END 完全削除
		//============================================================================================================


		//============================================================================================================
		//BEGIN ごみ箱に移動

		/// <summary>
		/// ごみ箱に移動を行います。
		/// </summary>
		public static void ExecuteMoveRecycleBox()
		{
			// Uses the same source rules as ExecuteKill, but asks no question in this method and
			// passes the list paths as an array.
			MainForm mainForm = FileController.GetInstance().MainForm;

			//ツリービューにフォーカスがある場合
			if (mainForm.TreeView.InnerTreeView.Focused)
			{
				String path = mainForm.TreeView.SelectedItem.Path;
				if (LanlalorDirectory.ExistsDir(path))
				{
					LANLALOR.FileMasterService.LanlalorFile.MoveRecycleBox(path);
				}
			}
			//リストビューの場合
			else
			{
				ListViewForm listForm = (ListViewForm)mainForm.ActiveMdiChild;
				if (listForm == null)
				{
					return;
				}
				ArrayList pathBuilder = new ArrayList();
				foreach (ExplorerListViewItem item in listForm.listView.SelectedItems)
				{
					//ファイルシステムでパスが存在するのみ処理を行う
					if (item.ShellFolderItem.IsFileSystem)
					{
						// The parent entry is deselected and never sent to the recycle bin.
						if (item.IsParent)
						{
							item.Selected = false;
						}
						else if(LanlalorDirectory.ExistsFileOrDir(item.Path))
						{
							pathBuilder.Add(item.Path);
						}
					}
				}
				if (pathBuilder.Count > 0)
				{
					LANLALOR.FileMasterService.LanlalorFile.MoveRecycleBox((String[])pathBuilder.ToArray(typeof(String)));
				}
			}
		}

		//END ごみ箱に移動
		//============================================================================================================


		//============================================================================================================
		//BEGIN リストビュー用の右クリックメニューを鬼のようにエミュレート

		/// <summary>
		/// リストビューフォームで右クリックメニュー押下時のエミュレーションコードです。
		/// </summary>
		public static void EmulateMouseButtonClick(ListViewForm form, KeyEventArgs ke)
		{
			// With no selection the menu point is client (0,0). Otherwise it is the top-left
			// corner of the first selected item's rectangle.
			int clientXpos = 0;
			int clientYpos = 0;
			if (form.listView.SelectedItems.Count > 0)
			{
				ListViewItem item = form.listView.SelectedItems[0];
				Rectangle rect = form.listView.GetItemRect(item.Index);
				clientXpos = rect.X;
				clientYpos = rect.Y;
			}

			// A synthetic single right-button event with zero wheel delta is passed to the list
			// view's OnMouseUpWnd.
			MouseEventArgs me = new MouseEventArgs(MouseButtons.Right, 1, clientXpos, clientYpos, 0);
			
			form.listView.OnMouseUpWnd(me);
		}

		//END リストビュー用の右クリックメニューを鬼のようにエミュレート
		//============================================================================================================

		//END Public Methods
		//============================================================================================================



		//============================================================================================================
		//BEGIN Private Method

		#region ShellNew関連

		/// <summary>シェルニュー用のメニューアイテムのキャッシュです。</summary>
		private static MenuItem[] _shellNewMenuItems = null;

		#endregion

		//END Private Method
		//============================================================================================================
	}
}
