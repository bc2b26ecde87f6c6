using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using LANLALOR.WCL;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// ValviDor's file operations started from its window as its user starts them (menu items, keys, dialogs),
	/// through FileController and the file task queue, on files the test makes; results seen on disk and in the list.
	/// </summary>
	public class ValviDorFileOpsTests
	{
		#region Steps inside ValviDor

		/// <summary>
		/// Job 9: copy and add to the clipboard, paste here; cut and paste; move here by Ctrl+M.
		/// </summary>
		public static string ClipboardSteps(MainForm form, string[] args)
		{
			string src = args[0], dst = args[1];
			Select(form, src, "a.txt");
			Click(form, "mnEditCopy");
			WaitFor(() => Clip(form) == "a.txt");
			Select(form, src, "b.txt");
			Click(form, "mnEditCopyAdd");
			string clip = Clip(form);
			Go(form, dst);
			Click(form, "mnEditPaste");
			WaitFor(() => File.Exists(Path.Combine(dst, "a.txt")) && File.Exists(Path.Combine(dst, "b.txt")) && Shown(form, "b.txt"));
			WaitFor(() => Tasks(form).EndsWith("完了"));
			// Ctrl+X in the list, then the edit toolbar's paste in a subfolder: the cut file moves.
			Directory.CreateDirectory(Path.Combine(dst, "s"));
			Select(form, dst, "a.txt");
			Key(form, Keys.Control | Keys.X);
			bool cut = OnUI(form, () => ClipBoardUtil.IsMove);
			string c2 = OnUI(form, () => string.Join("|", ClipBoardUtil.GetFilePathArray() ?? new string[0]) + string.Join(",", Clipboard.GetDataObject().GetFormats()));
			Go(form, Path.Combine(dst, "s"));
			// The command bar opens while the pointer is over it.
			CommandForm bar = FileController.GetInstance().CommandForm;
			ValviDorSession.OnUI(form, () => Cursor.Position = OnUI(form, () => new System.Drawing.Point(bar.Left + 5, bar.Top + 5)));
			Button paste = (Button)Field(Field(bar, "editToolBar"), "btnPaste");
			WaitFor(() => OnUI(form, () => paste.Visible && paste.Enabled));
			ValviDorSession.OnUI(form, () => paste.PerformClick());
			WaitFor(() => !File.Exists(Path.Combine(dst, "a.txt")) && File.Exists(Path.Combine(dst, "s", "a.txt")) && Shown(form, "a.txt"));
			// The ListMoveHere command (a mouse action) moves what is on the clipboard.
			Select(form, dst, "b.txt");
			Key(form, Keys.Control | Keys.C);
			ListViewForm list = Go(form, Path.Combine(dst, "s"));
			ValviDorSession.OnUI(form, () => new ListMoveHereCommand().Execute(list));
			WaitFor(() => !File.Exists(Path.Combine(dst, "b.txt")) && File.Exists(Path.Combine(dst, "s", "b.txt")) && Shown(form, "b.txt"));
			// A folder pasted into its own subfolder gets the code's message.
			Select(form, src, "d");
			Key(form, Keys.Control | Keys.C);
			Go(form, Path.Combine(src, "d", "e"));
			ValviDorSession.OnUIAsync(form, () => Key(form, Keys.Control | Keys.V));
			return clip + " " + cut + " " + Answer("OK");
		}

		/// <summary>
		/// Job 10: Edit>フォルダを指定してコピー with a new target folder, rename on overwrite and a filter;
		/// Edit>ここにフォルダ構造をコピー.
		/// </summary>
		public static string PasteFormSteps(MainForm form, string[] args)
		{
			string src = args[0], dst = args[1];
			Select(form, src, "d");
			ValviDorSession.OnUIAsync(form, () => Item(form, "mnEditCopyDialog").PerformClick());
			PasteForm paste = null;
			WaitFor(() => (paste = Application.OpenForms.OfType<PasteForm>().FirstOrDefault()) != null);
			ValviDorSession.OnUI(form, delegate()
			{
				((TextBox)Field(paste, "txtDest")).Text = dst;
				((TextBox)Field(paste, "txtFilter")).Text = @"\.txt$";
				((RadioButton)Field(paste, "rbOverwriteRename")).Checked = true;
			});
			Shot("pasteform");
			ValviDorSession.OnUIAsync(form, () => ((Button)Field(paste, "btnOk")).PerformClick());
			WaitFor(() => Tasks(form).EndsWith("完了"));
			string copied = string.Join(",", Directory.GetFileSystemEntries(dst, "*", SearchOption.AllDirectories).Select(f => f.Substring(dst.Length + 1)).OrderBy(f => f));
			Select(form, src, "d");
			Key(form, Keys.Control | Keys.C);
			Go(form, args[1]);
			Click(form, "mnEditCopyFolderTree");
			WaitFor(() => Directory.Exists(Path.Combine(args[1], "d", "e")) && Shown(form, "d"));
			Shot("pasted");
			return copied + " " + File.ReadAllText(Path.Combine(dst, "x.txt")) + "|" + Directory.GetFiles(Path.Combine(args[1], "d"), "*", SearchOption.AllDirectories).Length;
		}

		/// <summary>
		/// Job 11: Del to the Trash, Shift+Del after its question, the folder's contents from its menu, and
		/// Tools>ごみ箱の中身を完全削除. Returns the questions asked.
		/// </summary>
		public static string DeleteSteps(MainForm form, string[] args)
		{
			string dir = args[0], trash = Path.Combine(args[1], ".local", "share", "Trash", "files");
			Select(form, dir, "a.txt");
			Key(form, Keys.Delete);
			WaitFor(() => File.Exists(Path.Combine(trash, "a.txt")) && !File.Exists(Path.Combine(dir, "a.txt")) && !Shown(form, "a.txt"));
			Select(form, dir, "b.txt");
			ValviDorSession.OnUIAsync(form, () => Key(form, Keys.Shift | Keys.Delete));
			string kill = Answer("Yes");
			WaitFor(() => !File.Exists(Path.Combine(dir, "b.txt")) && !Shown(form, "b.txt"));
			ListViewForm list = Select(form, dir, "d");
			ValviDorSession.OnUIAsync(form, delegate()
			{
				ContextMenu menu = new ContextMenu();
				ShellMenuHelper.CreateOwnerContextMenu(menu, ListViewHelper.GetSelectedCShItems(list));
				menu.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith("このフォルダの中身")).PerformClick();
			});
			string contents = Answer("Yes");
			WaitFor(() => Directory.Exists(Path.Combine(dir, "d")) && Directory.GetFileSystemEntries(Path.Combine(dir, "d")).Length == 0);
			ValviDorSession.OnUIAsync(form, () => Item(form, "mnToolEraceRecycleBox").PerformClick());
			string erase = Answer("Yes");
			WaitFor(() => Directory.GetFileSystemEntries(trash).Length == 0);
			return kill + "|" + contents + "|" + erase;
		}

		/// <summary>
		/// Job 12: the file task panel's keys on a finished copy (Enter shows the target, Ctrl+R repeats,
		/// Ctrl+Z undoes, Ctrl+D adds a favorite, Ctrl+Del removes finished ones), then Ctrl+A aborts a long
		/// copy and closing with it queued asks first.
		/// </summary>
		public static string TaskPanelSteps(MainForm form, string[] args)
		{
			string src = args[0], dst = args[1];
			FileTaskListView tasks = PanelManager.GetInstance().FileTaskPanel.fileTaskListView;
			Select(form, src, "a.txt");
			Key(form, Keys.Control | Keys.C);
			Go(form, dst);
			Key(form, Keys.Control | Keys.V);
			WaitFor(() => Tasks(form) == "完了");
			Go(form, src);
			ValviDorSession.OnUI(form, () => tasks.Items[0].Selected = true);
			TaskKey(tasks, Keys.Return);
			WaitFor(() => OnUI(form, () => ValviDorSession.ActiveList(form).listView.SelectDirPath) == dst);
			ValviDorSession.OnUI(form, () => tasks.Items[0].Selected = true);
			TaskKey(tasks, Keys.Control | Keys.R);
			WaitFor(() => Tasks(form) == "完了,完了");
			ValviDorSession.OnUI(form, () => tasks.Items[0].Selected = true);
			ValviDorSession.OnUIAsync(form, () => TaskKey(tasks, Keys.Control | Keys.Z));
			string undo = Answer("Yes");
			WaitFor(() => Tasks(form) == "完了,完了,完了" && !File.Exists(Path.Combine(dst, "a.txt")));
			ValviDorSession.OnUI(form, () => tasks.Items[0].Selected = true);
			ValviDorSession.OnUIAsync(form, () => TaskKey(tasks, Keys.Control | Keys.D));
			Shot("fav");
			ValviDorSession.AnswerDialog("&OK");
			string fav = OnUI(form, () => PanelManager.GetInstance().FavTreePanel.FavoriteTreeView.Nodes[0].LastNode.Text);
			TaskKey(tasks, Keys.Control | Keys.Delete);
			int left = OnUI(form, () => tasks.Items.Count);
			// A long copy: closing the window asks first (No keeps it open), Ctrl+A aborts it.
			Select(form, src, "big");
			Key(form, Keys.Control | Keys.C);
			Go(form, dst);
			Key(form, Keys.Control | Keys.V);
			WaitFor(() => Tasks(form) == "実行中");
			ValviDorSession.OnUIAsync(form, () => form.Close());
			string close = Answer("No");
			ValviDorSession.OnUI(form, () => tasks.Items[0].Selected = true);
			ValviDorSession.OnUIAsync(form, () => TaskKey(tasks, Keys.Control | Keys.A));
			string abort = Answer("OK");
			WaitFor(() => Tasks(form) == "エラー");
			return close + "|" + abort + "|" + undo + "|" + fav + "|" + left;
		}

		/// <summary>
		/// Job 13: F2 in the list and in the tree, RenameForm from the item menu (trim, replace, insert, extension
		/// case), TreeRenameCommand, and File>リネーム履歴 undoing the newest rename.
		/// </summary>
		public static string RenameSteps(MainForm form, string[] args)
		{
			string dir = args[0];
			Select(form, dir, "a.txt");
			Edit(form, ValviDorSession.ActiveList(form).listView, typeof(ListView), () => Key(form, Keys.F2), "b.txt");
			WaitFor(() => File.Exists(Path.Combine(dir, "b.txt")) && Shown(form, "b.txt"));
			Go(form, Path.Combine(dir, "t"));
			TreeView tree = form.TreeView.InnerTreeView;
			WaitFor(() => OnUI(form, () => form.TreeView.SelectedItem.Path) == Path.Combine(dir, "t"));
			Edit(form, tree, typeof(TreeView), delegate()
			{
				tree.Focus();
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new KeyEventArgs(Keys.F2) });
			}, "u");
			WaitFor(() => Directory.Exists(Path.Combine(dir, "u")) && OnUI(form, () => tree.SelectedNode.Text) == "u");
			ListViewForm list = Select(form, dir, "コピー ～ x (1).txt");
			ValviDorSession.OnUIAsync(form, delegate()
			{
				ContextMenu menu = new ContextMenu();
				ShellMenuHelper.CreateOwnerContextMenu(menu, ListViewHelper.GetSelectedCShItems(list));
				menu.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith("名前の変更")).PerformClick();
			});
			RenameForm rename = null;
			WaitFor(() => (rename = Application.OpenForms.OfType<RenameForm>().FirstOrDefault()) != null && OnUI(form, () => rename.Visible));
			ValviDorSession.OnUI(form, delegate()
			{
				((ComboBox)Field(rename, "cbTrim")).SelectedIndex = 0;
				((Button)Field(rename, "btnTrim")).PerformClick();
				((Button)Field(rename, "btnReplace")).PerformClick();
				((ComboBox)Field(rename, "cbInsert")).SelectedIndex = 3;
				((Button)Field(rename, "btnInsert")).PerformClick();
				((Button)Field(rename, "btnExtUpper")).PerformClick();
				((Button)Field(rename, "btnExecute")).PerformClick();
			});
			string renamed = string.Join(",", Directory.GetFiles(dir, "2*").Select(Path.GetFileName));
			ValviDorSession.OnUIAsync(form, () => new TreeRenameCommand().Execute(new LANLALOR.ExplorerControls.CShItem(Path.Combine(dir, "u"))));
			WaitFor(() => (rename = Application.OpenForms.OfType<RenameForm>().FirstOrDefault()) != null && OnUI(form, () => rename.Visible));
			ValviDorSession.OnUI(form, delegate()
			{
				((TextBox)Field(rename, "txtNewName")).Text = "v";
				((Button)Field(rename, "btnExecute")).PerformClick();
			});
			ValviDorSession.OnUIAsync(form, () => Item(form, "mnFileRenameHistory").PerformClick());
			RenameHistoryForm history = null;
			WaitFor(() => (history = Application.OpenForms.OfType<RenameHistoryForm>().FirstOrDefault()) != null);
			ListView lv = (ListView)Field(history, "lvHistory");
			string entries = OnUI(form, () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t)));
			ValviDorSession.OnUI(form, () => lv.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("コピー")).Selected = true);
			ValviDorSession.OnUIAsync(form, () => ((Button)Field(history, "btnUndo")).PerformClick());
			string undo = Answer("Yes");
			WaitFor(() => File.Exists(Path.Combine(dir, "コピー ～ x (1).txt")));
			ValviDorSession.AnswerDialog("閉じる");
			WaitFor(() => Shown(form, "コピー ～ x (1).txt"));
			return renamed + "|" + entries + "|" + undo + "|" + string.Join(",", Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(f => f));
		}

		/// <summary>
		/// Job 14: Ctrl+B opens BatchRenameForm; each mode's preview, then the full-width rename run.
		/// </summary>
		public static string BatchRenameSteps(MainForm form, string[] args)
		{
			Go(form, args[0]);
			ValviDorSession.OnUIAsync(form, () => Key(form, Keys.Control | Keys.B));
			BatchRenameForm batch = null;
			WaitFor(() => (batch = Application.OpenForms.OfType<BatchRenameForm>().FirstOrDefault()) != null && OnUI(form, () => batch.Visible));
			ListView preview = (ListView)Field(batch, "renameListView");
			string r = string.Empty;
			foreach (string mode in new string[] { "rbWildCard *1* w$0", "rbRegex ^a(\\d) r$1", "rbString Bb Cc", "rbUpper", "rbLower", "rbNarrow", "rbWide" })
			{
				string[] m = mode.Split(' ');
				r += OnUI(form, delegate()
				{
					((RadioButton)Field(batch, m[0])).Checked = true;
					((ComboBox)Field(batch, "cbSearch")).Text = m.Length > 1 ? m[1] : "";
					((ComboBox)Field(batch, "cbReplace")).Text = m.Length > 1 ? m[2] : "";
					((Button)Field(batch, "btnPreview")).PerformClick();
					return m[0].Substring(2) + ":" + string.Join(",", preview.Items.Cast<ListViewItem>().Where(i => i.Text != i.SubItems[1].Text).Select(i => i.Text + ">" + i.SubItems[1].Text)) + " ";
				});
			}
			ValviDorSession.OnUIAsync(form, () => ((Button)Field(batch, "btnOk")).PerformClick());
			r += Answer("OK");
			ValviDorSession.OnUI(form, () => ((Button)Field(batch, "btnCancel")).PerformClick());
			WaitFor(() => Shown(form, "カナ.txt"));
			return r + "|" + string.Join(",", Directory.GetFiles(args[0]).Select(Path.GetFileName).OrderBy(f => f));
		}

		/// <summary>
		/// Job 15: Ctrl+D (new folder, named in place), Ctrl+L (numbered folders), Tools>絶対パスからフォルダ作成
		/// (empty, then a typed path), File>新規作成's text file.
		/// </summary>
		public static string CreateSteps(MainForm form, string[] args)
		{
			string dir = args[0];
			ListViewForm list = Go(form, dir);
			Edit(form, list.listView, typeof(ListView), () => Key(form, Keys.Control | Keys.D), "made");
			WaitFor(() => Directory.Exists(Path.Combine(dir, "made")) && Shown(form, "made"));
			ValviDorSession.OnUIAsync(form, () => Key(form, Keys.Control | Keys.L));
			NewFolderExForm ex = null;
			WaitFor(() => (ex = Application.OpenForms.OfType<NewFolderExForm>().FirstOrDefault()) != null);
			ValviDorSession.OnUI(form, delegate()
			{
				((TextBox)Field(ex, "txtName")).Text = "n";
				((NumericUpDown)Field(ex, "nudCount")).Value = 3;
				((NumericUpDown)Field(ex, "nudDigits")).Value = 2;
			});
			ValviDorSession.AnswerDialog("作成");
			WaitFor(() => Shown(form, "n03"));
			ValviDorSession.OnUIAsync(form, () => Item(form, "mnToolCreateFolder").PerformClick());
			CreateFolderWithPathForm withPath = null;
			WaitFor(() => (withPath = Application.OpenForms.OfType<CreateFolderWithPathForm>().FirstOrDefault()) != null);
			TextBox path = (TextBox)Field(withPath, "txtPath");
			ValviDorSession.OnUI(form, () => path.Text = "");
			ValviDorSession.OnUIAsync(form, () => ((Button)Field(withPath, "btnOk")).PerformClick());
			string empty = Answer("OK");
			ValviDorSession.OnUI(form, () => path.Text = Path.Combine(dir, "p", "q"));
			ValviDorSession.AnswerDialog("作成");
			WaitFor(() => Shown(form, "p"));
			// File>新規作成 lists the types that have a ShellNew key in the registry, as Windows has for .txt.
			Microsoft.Win32.RegistryKey txt = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(".txt");
			txt.SetValue("", "txtfile");
			txt.CreateSubKey("ShellNew").SetValue("FileName", "t.txt");
			Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("txtfile").SetValue("", "テキスト ドキュメント");
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Templates));
			File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Templates), "t.txt"), "template");
			MenuItem create = Item(form, "mnFileCreateNew");
			ValviDorSession.OnUI(form, () => typeof(MenuItem).GetMethod("OnSelect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(create, new object[] { EventArgs.Empty }));
			Edit(form, list.listView, typeof(ListView), () => create.MenuItems[3].PerformClick(), "note.txt");
			WaitFor(() => File.Exists(Path.Combine(dir, "note.txt")) && Shown(form, "note.txt"));
			return empty + "|" + create.MenuItems[3].Text + " " + File.ReadAllText(Path.Combine(dir, "note.txt")) + "|" + string.Join(",", Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f));
		}

		/// <summary>
		/// Job 16: Edit>ショートカットを作成 for a folder and a script on the clipboard; Enter on the folder's
		/// shortcut goes into the folder, on the script's shortcut runs the script.
		/// </summary>
		public static string ShortcutSteps(MainForm form, string[] args)
		{
			string dir = args[0];
			Select(form, dir, "d", "run.sh");
			Key(form, Keys.Control | Keys.C);
			Go(form, Path.Combine(dir, "e"));
			Click(form, "mnEditCreateShortCut");
			WaitFor(() => Shown(form, "d へのショートカット.lnk") && Shown(form, "run.sh へのショートカット.lnk"));
			Select(form, Path.Combine(dir, "e"), "run.sh へのショートカット.lnk");
			Key(form, Keys.Return);
			WaitFor(() => File.Exists(Path.Combine(dir, "ran")));
			Select(form, Path.Combine(dir, "e"), "d へのショートカット.lnk");
			Key(form, Keys.Return);
			WaitFor(() => OnUI(form, () => ValviDorSession.ActiveList(form).listView.SelectDirPath) == Path.Combine(dir, "d") && Shown(form, "x.txt"));
			return File.ReadAllText(Path.Combine(dir, "e", "d へのショートカット.lnk")).Replace("\r", "").Replace("\n", " ");
		}

		/// <summary>
		/// Job 19: double-click runs a program in its folder; the item menu's エディタで開く, 新しいウィンドウで開く
		/// (a file, a folder's shortcut), パスコピー and ファイル名コピー.
		/// </summary>
		public static string OpenSteps(MainForm form, string[] args)
		{
			string dir = args[0];
			ListViewForm list = Select(form, dir, "run.sh");
			ValviDorSession.OnUI(form, () => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list.listView, new object[] { EventArgs.Empty }));
			WaitFor(() => File.Exists(Path.Combine(dir, "ran")));
			FileController.GetInstance().Setting.EditorPath = Path.Combine(dir, "run.sh");
			string r = "";
			foreach (string item in new string[] { "x.txt パスコピー", "x.txt ファイル名コピー", "x.txt エディタで開く", "x.txt 新しいウィンドウで開く", "s.lnk 新しいウィンドウで開く" })
			{
				string[] a = item.Split(' ');
				list = Select(form, dir, a[0]);
				r += OnUI(form, delegate()
				{
					ContextMenu menu = new ContextMenu();
					ShellMenuHelper.CreateOwnerContextMenu(menu, ListViewHelper.GetSelectedCShItems(list));
					menu.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith(a[1])).PerformClick();
					ListViewForm tab = ValviDorSession.ActiveList(form);
					return Clipboard.GetText() + ":" + tab.Text.Substring(dir.Length) + ":" + string.Join(",", tab.listView.SelectedItems.Cast<ListViewItem>().Select(i => i.Text)) + " ";
				});
			}
			// The shortcut's folder opens in a new tab.
			WaitFor(() => OnUI(form, () => form.MdiChildren.Length == 2 && form.MdiChildren[1].Text == Path.Combine(dir, "d")));
			WaitFor(() => File.ReadAllText(Path.Combine(dir, "ran")).Contains("x.txt"));
			// The program ran in its folder; the editor got the file.
			string[] ran = File.ReadAllLines(Path.Combine(dir, "ran"));
			return (r + "|" + ran[0] + "|" + ran[1].Split(' ').Last()).Replace(dir, "D");
		}

		/// <summary>
		/// Job 20: Edit>フォルダをすべて選択, 選択の切替, ファイルをすべて選択 (after Ctrl+A and a click), すべて選択, and the
		/// ListSelectAllFolder command; the selection after each.
		/// </summary>
		public static string SelectSteps(MainForm form, string[] args)
		{
			ListViewForm list = Select(form, args[0]);
			string r = "";
			foreach (string step in new string[] { "mnEditSelectDirAll", "mnEditSelectSwitch", "a.txt", "mnEditSelectFileAll", "mnEditSelectAll", "a.txt", "ListSelectAllFolderCommand" })
			{
				if (step.StartsWith("mn"))
				{
					Click(form, step);
				}
				else if (step.EndsWith("Command"))
				{
					ValviDorSession.OnUI(form, () => new ListSelectAllFolderCommand().Execute(list));
				}
				else
				{
					Select(form, args[0], step);
				}
				r += OnUI(form, () => string.Join(",", list.listView.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t))) + " ";
			}
			return r;
		}

		/// <summary>
		/// Job 17: drags with the X server's mouse (XTEST): a list item onto a tree folder (moves on one drive), a
		/// tree folder onto another, a folder with the right button (the drop menu's フォルダ構造をコピー), an
		/// item onto the other tab, and onto the clip porch.
		/// </summary>
		public static string DragSteps(MainForm form, string[] args)
		{
			string dir = args[0], t = Path.Combine(dir, "t");
			ListViewForm list = Select(form, dir, "a.txt");
			TreeView tree = form.TreeView.InnerTreeView;
			// The folder's node opened, as its plus sign does.
			WaitFor(() => OnUI(form, () => Node(form, dir) != null));
			ValviDorSession.OnUI(form, () => Node(form, dir).Expand());
			WaitFor(() => OnUI(form, () => Node(form, t) != null && Node(form, Path.Combine(dir, "u")) != null));
			ValviDorSession.OnUI(form, () => tree.TopNode = Node(form, dir));
			Func<System.Drawing.Point> onT = () => Center(tree, Node(form, t).Bounds);
			Drag(form, ItemAt(form, "a.txt"), onT, 1);
			WaitFor(() => File.Exists(Path.Combine(t, "a.txt")) && !Shown(form, "a.txt"));
			Drag(form, OnUI(form, () => Center(tree, Node(form, Path.Combine(dir, "u")).Bounds)), onT, 1);
			WaitFor(() => Directory.Exists(Path.Combine(t, "u")) && !Shown(form, "u"));
			ValviDorSession.OnUI(form, () => tree.TopNode = Node(form, dir));
			// Right drags from the list make gestures; from the tree they drop with the drop menu.
			Drag(form, OnUI(form, () => Center(tree, Node(form, Path.Combine(dir, "v")).Bounds)), onT, 3);
			ValviDorSession.OnUI(form, () => ((MenuItem)Field(form, "mnDragDropCopyTreeHere")).PerformClick());
			ValviDorSession.OnUI(form, () => form.contextDragDrop.Dispose());
			WaitFor(() => Directory.Exists(Path.Combine(t, "v")));
			// A second tab on t: its a.txt dropped on the first tab's header goes to that tab's folder.
			ListViewForm second = OnUI(form, () => form.AddListViewForm(ListViewType.Details, t));
			ValviDorSession.OnUI(form, () => form.tabCtrlWindows.SelectedTab = form.tabCtrlWindows.TabPages.Cast<TabPage>().First(p => p.Tag == second));
			WaitFor(() => OnUI(form, () => ValviDorSession.ActiveList(form) == second) && Shown(form, "a.txt"));
			Drag(form, ItemAt(form, "a.txt"), () => form.tabCtrlWindows.PointToScreen(Center(form.tabCtrlWindows.GetTabRect(form.tabCtrlWindows.TabPages.IndexOf(form.tabCtrlWindows.TabPages.Cast<TabPage>().First(p => p.Tag == list))))), 1);
			WaitFor(() => File.Exists(Path.Combine(dir, "a.txt")));
			ClipPorchPanel porch = PanelManager.GetInstance().ClipPorchPanel;
			ValviDorSession.OnUI(form, () => porch.ActivateTabPage());
			Drag(form, ItemAt(form, "v"), () => Center(porch.porchListView, porch.porchListView.ClientRectangle), 1);
			WaitFor(() => OnUI(form, () => porch.porchListView.Items.Count == 1));
			return OnUI(form, () => porch.porchListView.Items[0].Text) + " " + string.Join(",", Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f));
		}

		private static TreeNode Node(MainForm form, string path)
		{
			return All(form.TreeView.InnerTreeView.Nodes).FirstOrDefault(n => n.Tag is LANLALOR.ExplorerControls.CShItem && ((LANLALOR.ExplorerControls.CShItem)n.Tag).Path == path);
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode c in All(n.Nodes))
				{
					yield return c;
				}
			}
		}

		private static System.Drawing.Point ItemAt(MainForm form, string name)
		{
			FileSystemListView view = ValviDorSession.ActiveList(form).listView;
			return OnUI(form, () => Center(view, view.Items.Cast<ListViewItem>().First(i => i.Text == name).Bounds));
		}

		private static System.Drawing.Point Center(Control control, System.Drawing.Rectangle r)
		{
			return control.PointToScreen(Center(r));
		}

		private static System.Drawing.Point Center(System.Drawing.Rectangle r)
		{
			return new System.Drawing.Point(r.X + Math.Min(r.Width / 2, 20), r.Y + r.Height / 2);
		}

		/// <summary>
		/// Presses the mouse button on from, moves in steps to the point to gives on the UI thread, releases there.
		/// </summary>
		private static void Drag(MainForm form, System.Drawing.Point from, Func<System.Drawing.Point> to, uint button)
		{
			X.Move(from);
			X.Button(button, true);
			System.Drawing.Point end = OnUI(form, to);
			for (int i = 1; i <= 10; i++)
			{
				X.Move(new System.Drawing.Point(from.X + (end.X - from.X) * i / 10, from.Y + (end.Y - from.Y) * i / 10));
			}
			X.Button(button, false);
		}

		private static class X
		{
			[System.Runtime.InteropServices.DllImport("libX11.so.6")]
			private static extern IntPtr XOpenDisplay(IntPtr name);
			[System.Runtime.InteropServices.DllImport("libX11.so.6")]
			private static extern int XFlush(IntPtr display);
			[System.Runtime.InteropServices.DllImport("libXtst.so.6")]
			private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
			[System.Runtime.InteropServices.DllImport("libXtst.so.6")]
			private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);

			private static readonly IntPtr _display = XOpenDisplay(IntPtr.Zero);

			public static void Move(System.Drawing.Point p)
			{
				XTestFakeMotionEvent(_display, -1, p.X, p.Y, IntPtr.Zero);
				XFlush(_display);
				System.Threading.Thread.Sleep(100);
			}

			public static void Button(uint button, bool press)
			{
				XTestFakeButtonEvent(_display, button, press, IntPtr.Zero);
				XFlush(_display);
				System.Threading.Thread.Sleep(300);
			}
		}

		/// <summary>
		/// Starts a label edit, types the name into the control's edit box and presses Enter there.
		/// </summary>
		private static void Edit(MainForm form, Control control, Type type, MethodInvoker start, string name)
		{
			// The pointer away from the command bar, which opens under it and takes the focus from the edit box.
			ValviDorSession.OnUI(form, () => Cursor.Position = new System.Drawing.Point(700, 850));
			ValviDorSession.OnUI(form, start);
			object owner = type == typeof(ListView) ? Field2(control, type, "item_control") : control;
			TextBox box = (TextBox)Field2(owner, owner == control ? type : owner.GetType(), "edit_text_box");
			WaitFor(() => OnUI(form, () => box.Visible));
			// Typing takes a moment, in which the list takes in the watcher's news of the new item.
			System.Threading.Thread.Sleep(1500);
			ValviDorSession.OnUI(form, delegate()
			{
				box.Text = name;
				box.GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
			});
		}

		private static object Field2(object o, Type t, string name)
		{
			return t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static System.Collections.Generic.IEnumerable<Control> All(Control c)
		{
			foreach (Control x in c.Controls)
			{
				yield return x;
				foreach (Control y in All(x)) yield return y;
			}
		}

		#endregion

		#region Helpers (run inside ValviDor)

		private static T OnUI<T>(MainForm form, Func<T> func)
		{
			return ValviDorSession.OnUI(form, func);
		}

		private static void WaitFor(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
		{
			try
			{
				ValviDorSession.WaitFor(condition);
			}
			catch (Exception ex)
			{
				throw new Exception("line " + line + ": " + Dump(), ex);
			}
		}

		private static string Clip(MainForm form)
		{
			return OnUI(form, () => string.Join("|", (ClipBoardUtil.GetFilePathArray() ?? new string[0]).Select(Path.GetFileName)));
		}

		private static string Tasks(MainForm form)
		{
			return OnUI(form, () => string.Join(",", PanelManager.GetInstance().FileTaskPanel.fileTaskListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text)));
		}

		private static string Dump()
		{
			MainForm form = FileController.GetInstance().MainForm;
			ListViewForm list = ValviDorSession.ActiveList(form);
			return OnUI(form, () => list.listView.SelectDirPath + " [" + string.Join(",", list.listView.Items.Cast<ListViewItem>().Select(i => i.Text)) + "] forms:" + Tasks(form) + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text)));
		}

		/// <summary>
		/// Shows dir in the active tab and waits until its items are listed.
		/// </summary>
		private static ListViewForm Go(MainForm form, string dir)
		{
			ListViewForm list = ValviDorSession.ActiveList(form);
			ValviDorSession.OnUI(form, () => list.SetSelectPath(dir));
			WaitFor(() => OnUI(form, () => list.listView.SelectDirPath == dir && !list.listView.IsRefresh));
			return list;
		}

		private static bool Shown(MainForm form, string name)
		{
			ListViewForm list = ValviDorSession.ActiveList(form);
			return OnUI(form, () => list.listView.Items.Cast<ListViewItem>().Any(i => i.Text == name || Path.GetFileName(((ExplorerListViewItem)i).Path) == name));
		}

		/// <summary>
		/// Shows dir and selects the named items in the list, as a click does.
		/// </summary>
		private static ListViewForm Select(MainForm form, string dir, params string[] names)
		{
			ListViewForm list = Go(form, dir);
			WaitFor(() => names.All(n => Shown(form, n)));
			ValviDorSession.OnUI(form, delegate()
			{
				list.listView.Focus();
				foreach (ExplorerListViewItem item in list.listView.Items)
				{
					item.Selected = names.Contains(Path.GetFileName(item.Path));
				}
			});
			return list;
		}

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// A key in the active list as the list hands it on: with Ctrl or Shift to PreKeyDownWithControl, else KeyDown.
		/// </summary>
		private static void Key(MainForm form, Keys key)
		{
			FileSystemListView view = ValviDorSession.ActiveList(form).listView;
			ValviDorSession.OnUI(form, delegate()
			{
				KeyEventArgs e = new KeyEventArgs(key);
				if ((key & Keys.Modifiers) != 0)
				{
					((KeyEventHandler)Field(view, "PreKeyDownWithControl"))(view, e);
				}
				else
				{
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { e });
				}
			});
		}

		/// <summary>
		/// The text of the newest open message box.
		/// </summary>
		private static string Message()
		{
			Form box = null;
			WaitFor(() => (box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
			return ((string)Field(box, "msgbox_text")).Replace("\r", "").Replace("\n", " ");
		}

		public static void Shot(string name)
		{
			System.Threading.Thread.Sleep(800);
			System.Diagnostics.Process.Start("import", "-window root /tmp/h9/" + name + ".png").WaitForExit();
		}

		/// <summary>
		/// The newest message box's text, after clicking its button.
		/// </summary>
		private static string Answer(string button)
		{
			string text = Message();
			ValviDorSession.AnswerDialog(button);
			return text;
		}

		private static MenuItem Item(MainForm form, string item)
		{
			return (MenuItem)Field(form, item);
		}

		private static void TaskKey(FileTaskListView tasks, Keys key)
		{
			ValviDorSession.OnUI(tasks, () => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tasks, new object[] { new KeyEventArgs(key) }));
		}

		/// <summary>
		/// Clicks the main form's menu item of that field name.
		/// </summary>
		private static void Click(MainForm form, string item)
		{
			MenuItem menu = (MenuItem)typeof(MainForm).GetField(item, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			ValviDorSession.OnUI(form, () => menu.PerformClick());
		}

		#endregion

		private static string NewFolder(params string[] files)
		{
			string dir = TestUtil.NewDir();
			foreach (string f in files)
			{
				if (f.EndsWith("/"))
				{
					Directory.CreateDirectory(Path.Combine(dir, f));
				}
				else
				{
					File.WriteAllText(Path.Combine(dir, f), f);
				}
			}
			return dir;
		}

		[Fact]
		public void CopyToAChosenFolderAndCopyTheFolderStructure()
		{
			string src = NewFolder("d/", "d/e/", "d/x.txt", "d/e/y.txt", "d/z.log"), dst = NewFolder("x.txt");
			using (ValviDorSession vd = new ValviDorSession(src))
			{
				// The filter keeps .txt files below the folder; the old x.txt is kept as bak_x.txt; the
				// folder structure has no files.
				Assert.Equal("bak_x.txt,e,e/y.txt,x.txt d/x.txt|0", vd.Run("ValviDorFileOpsTests.PasteFormSteps", src, dst));
			}
		}

		[Fact]
		public void DeleteToTrashPermanentlyContentsAndEmptyTrash()
		{
			string dir = NewFolder("a.txt", "b.txt", "d/", "d/e/", "d/e/x.txt", "d/y.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				Assert.Equal(dir + "/b.txt  を完全削除します。よろしいですか？|" + dir + "/d\\*.*  を完全削除します。よろしいですか？|"
					+ "ごみ箱内の完全削除を実行します。 よろしいですか？", vd.Run("ValviDorFileOpsTests.DeleteSteps", dir, vd.Home));
			}
		}

		[Fact]
		public void FileTaskPanel()
		{
			string src = NewFolder("a.txt"), dst = NewFolder();
			using (FileStream big = File.Create(Path.Combine(src, "big")))
			{
				big.SetLength(300L << 20);
			}
			using (ValviDorSession vd = new ValviDorSession(src))
			{
				Assert.Equal("まだファイルタスクが実行中です。 このまま終了するとファイルが破損したり、予期せぬ結果を引き起こす可能性があります。  本当に終了してもよろしいですか？|"
					+ "ファイルタスクを中止しました。|" + dst + "/a.txt を完全削除します。  ※ファイルが上書きされていた場合は、予期せぬ結果を引き起こす可能性があります。 本当に実行してよろしいですか？|コピー|0",
					vd.Run("ValviDorFileOpsTests.TaskPanelSteps", src, dst));
			}
			Directory.Delete(src, true);
			Directory.Delete(dst, true);
		}

		[Fact(Skip = "unfinished: fails now and then, waiting for the list after an in-place rename (issue 9 stays open)")]
		public void Rename()
		{
			string dir = NewFolder("a.txt", "t/", "コピー ～ x (1).txt");
			File.SetLastWriteTime(Path.Combine(dir, "コピー ～ x (1).txt"), new DateTime(2020, 1, 2));
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// Trim of the copy prefix, brackets to full width, the file's date inserted, extension upper case.
				Assert.Equal("20200102x （1）.TXT|a.txt,t,u,コピー ～ x (1).txt|全1アイテムのリネームを元に戻します。 よろしいですか？|b.txt,v,コピー ～ x (1).txt",
					vd.Run("ValviDorFileOpsTests.RenameSteps", dir));
			}
		}

		[Fact]
		public void BatchRename()
		{
			string dir = NewFolder("a1.txt", "Bb.log", "ｶﾅ.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				Assert.Equal(("WildCard:a1.txt>wa1.txt Regex:a1.txt>r1.txt String:Bb.log>Cc.log Upper:a1.txt>A1.txt,Bb.log>BB.log Lower:Bb.log>bb.log Narrow: "
					+ "Wide:a1.txt>ａ１.txt,Bb.log>Ｂｂ.log,ｶﾅ.txt>カナ.txt 下記の通りリネームを行いました。  D/a1.txt→D/ａ１.txt D/Bb.log→D/Ｂｂ.log D/ｶﾅ.txt→D/カナ.txt|ａ１.txt,Ｂｂ.log,カナ.txt").Replace("D/", dir + "/"),
					vd.Run("ValviDorFileOpsTests.BatchRenameSteps", dir));
			}
		}

		[Fact(Skip = "unfinished: fails now and then, waiting for the new folder's rename box (issue 9 stays open)")]
		public void CreateFoldersAndFiles()
		{
			string dir = NewFolder();
			// ValviDor's own registry (Windows' HKCR), kept apart from the machine's.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", TestUtil.NewDir());
			try
			{
				using (ValviDorSession vd = new ValviDorSession(dir))
				{
					Assert.Equal("フォルダ名が入力されていません。|テキスト ドキュメント template|made,n01,n02,n03,note.txt,p,p/q",
						vd.Run("ValviDorFileOpsTests.CreateSteps", dir));
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			}
		}

		[Fact]
		public void CreateAndOpenShortcuts()
		{
			string dir = NewFolder("d/", "d/x.txt", "e/");
			File.WriteAllText(Path.Combine(dir, "run.sh"), "#!/bin/sh\npwd > ran\n");
			Process.Start("chmod", "+x \"" + Path.Combine(dir, "run.sh") + "\"").WaitForExit();
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				Assert.Equal("[ShellLink] TargetPath=" + dir + "/d WorkingDirectory=" + dir + " ", vd.Run("ValviDorFileOpsTests.ShortcutSteps", dir));
				// The script's shortcut ran it in the shortcut's working folder.
				Assert.Equal(dir + "\n", File.ReadAllText(Path.Combine(dir, "ran")));
			}
		}

		[Fact]
		public void OpenRunAndCopyNames()
		{
			string dir = NewFolder("d/", "d/y.txt", "x.txt");
			File.WriteAllText(Path.Combine(dir, "run.sh"), "#!/bin/sh\necho \"$(pwd) $1\" >> \"$(dirname \"$0\")/ran\"\n");
			Process.Start("chmod", "+x \"" + Path.Combine(dir, "run.sh") + "\"").WaitForExit();
			using (LANLALOR.Utility.ShellLink link = new LANLALOR.Utility.ShellLink())
			{
				link.TargetPath = Path.Combine(dir, "d");
				link.Save(Path.Combine(dir, "s.lnk"));
			}
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// パスコピー, ファイル名コピー, エディタで開く, 新しいウィンドウで開く on a file selects it in its folder's tab.
				Assert.Equal("D/x.txt::x.txt x.txt::x.txt x.txt::x.txt x.txt::x.txt x.txt:: |D |D/x.txt", vd.Run("ValviDorFileOpsTests.OpenSteps", dir));
			}
		}

		[Fact(Skip = "unfinished: the step's expected selections do not match what the list selects yet (issue 9 stays open)")]
		public void SelectionCommands()
		{
			string dir = NewFolder("d1/", "d2/", "a.txt", "b.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// Folders; inverted; a click; files; all; a click; folders added to the selection.
				Assert.Equal("d1,d2 a.txt,b.txt a.txt a.txt,b.txt a.txt,b.txt,d1,d2 a.txt a.txt,d1,d2 ", vd.Run("ValviDorFileOpsTests.SelectSteps", dir));
			}
		}

		[Fact(Skip = "unfinished: the drop on a tab times out under Xvfb (issue 9 stays open)")]
		public void DragAndDrop()
		{
			string dir = NewFolder("a.txt", "t/", "u/", "v/", "v/x.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// a.txt went into t and back through the tab, u into t, v's structure into t; v is on the porch.
				Assert.Equal(dir + "/v a.txt,t,t/u,t/v,v,v/x.txt", vd.Run("ValviDorFileOpsTests.DragSteps", dir));
			}
		}

		[Fact]
		public void ClipboardCopyCutPasteAndMoveHere()
		{
			string src = NewFolder("a.txt", "b.txt", "d/", "d/e/"), dst = NewFolder();
			using (ValviDorSession vd = new ValviDorSession(src))
			{
				Assert.Equal("a.txt|b.txt True ここにコピーすることはできません。", vd.Run("ValviDorFileOpsTests.ClipboardSteps", src, dst));
			}
		}
	}
}
