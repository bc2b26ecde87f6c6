using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Xunit;
using CShItem = LANLALOR.ExplorerControls.CShItem;

namespace LANLALOR.Tests
{
	/// <summary>
	/// ValviDor's file operations started in its window as its user starts them (menu items,
	/// keys, dialogs, drags) on files the test makes; results read on disk and in the window.
	/// </summary>
	public class ValviDorFileOpsTests
	{
		#region Steps (inside ValviDor)

		/// <summary>Edit>コピー, 追加, 貼り付け; Ctrl+X, the edit toolbar's paste; ListMoveHere; tree Ctrl+C into its own subfolder.</summary>
		public static string ClipboardSteps(MainForm form, string[] a)
		{
			F = form;
			string dst = a[1];
			Sel(a[0], "a.txt");
			// The Edit menu opened by its keys on the fresh start (nothing owns the clipboard yet), then its item's.
			Do(() => { F.Activate(); List.listView.Focus(); });
			X.Press(0xffe9, 'e');
			X.Press('c');
			Wait(() => Clip() == "a.txt");
			Sel(a[0], "b.txt");
			Menu("mnEditCopyAdd");
			string r = Clip();
			Go(dst);
			Menu("mnEditPaste");
			Wait(() => File.Exists(Path.Combine(dst, "a.txt")) && Shown("b.txt") && Tasks() == "完了");
			Directory.CreateDirectory(Path.Combine(dst, "s"));
			Sel(dst, "a.txt");
			Key(Keys.Control | Keys.X);
			r += " " + UI(() => ClipBoardUtil.IsMove);
			Go(Path.Combine(dst, "s"));
			// The command bar opens while the pointer is over it.
			CommandForm bar = FileController.GetInstance().CommandForm;
			Do(() => Cursor.Position = new Point(bar.Left + 5, bar.Top + 5));
			Button paste = (Button)Get(Get(bar, "editToolBar"), "btnPaste");
			Wait(() => UI(() => paste.Visible && paste.Enabled));
			Do(() => paste.PerformClick());
			Wait(() => !File.Exists(Path.Combine(dst, "a.txt")) && Shown("a.txt"));
			Sel(dst, "b.txt");
			Key(Keys.Control | Keys.C);
			ListViewForm list = Go(Path.Combine(dst, "s"));
			Do(() => new ListMoveHereCommand().Execute(list));
			Wait(() => File.Exists(Path.Combine(dst, "s", "b.txt")) && Shown("b.txt"));
			Go(Path.Combine(a[0], "d"));
			Wait(() => UI(() => F.TreeView.SelectedItem.Path) == Path.Combine(a[0], "d"));
			TreeKey(Keys.Control | Keys.C);
			Wait(() => Clip() == "d");
			Go(Path.Combine(a[0], "d", "e"));
			Later(() => Key(Keys.Control | Keys.V));
			return Settle(r + " " + Answer("OK"));
		}

		/// <summary>Edit>フォルダを指定してコピー (rename on overwrite, a filter); Edit>ここにフォルダ構造をコピー.</summary>
		public static string PasteFormSteps(MainForm form, string[] a)
		{
			F = form;
			Sel(a[0], "d");
			Later(() => ((MenuItem)Get(F, "mnEditCopyDialog")).PerformClick());
			PasteForm paste = Dlg<PasteForm>();
			Do(() =>
			{
				((TextBox)Get(paste, "txtDest")).Text = a[1];
				((TextBox)Get(paste, "txtFilter")).Text = @"\.txt$";
				((RadioButton)Get(paste, "rbOverwriteRename")).Checked = true;
			});
			Later(() => ((Button)Get(paste, "btnOk")).PerformClick());
			Settle(null);
			Wait(() => Tasks() == "完了");
			string r = Files(a[1]) + " " + File.ReadAllText(Path.Combine(a[1], "x.txt"));
			Sel(a[0], "d");
			Key(Keys.Control | Keys.C);
			Go(a[1]);
			Menu("mnEditCopyFolderTree");
			Wait(() => Directory.Exists(Path.Combine(a[1], "d", "e")) && Shown("d"));
			return Settle(r + "|" + Directory.GetFiles(Path.Combine(a[1], "d"), "*", SearchOption.AllDirectories).Length);
		}

		/// <summary>Del (Trash), Shift+Del, このフォルダの中身を完全削除, Tools>ごみ箱の中身を完全削除; the questions asked.</summary>
		public static string DeleteSteps(MainForm form, string[] a)
		{
			F = form;
			string trash = Path.Combine(a[1], ".local", "share", "Trash", "files");
			Sel(a[0], "a.txt");
			Key(Keys.Delete);
			Wait(() => File.Exists(Path.Combine(trash, "a.txt")) && !Shown("a.txt"));
			Sel(a[0], "b.txt");
			Later(() => Key(Keys.Shift | Keys.Delete));
			string r = Settle(Answer("Yes"));
			Wait(() => !File.Exists(Path.Combine(a[0], "b.txt")) && !Shown("b.txt"));
			Sel(a[0], "d");
			Later(() => ItemMenu("このフォルダの中身"));
			r += "|" + Settle(Answer("Yes"));
			Wait(() => Files(Path.Combine(a[0], "d")) == "");
			Later(() => ((MenuItem)Get(F, "mnToolEraceRecycleBox")).PerformClick());
			r += "|" + Answer("Yes");
			Wait(() => Files(trash) == "");
			return Settle(r);
		}

		/// <summary>task keys Enter, Ctrl+R, Ctrl+Z, Ctrl+D, Ctrl+Del; closing asks while a copy runs; Ctrl+A aborts it.</summary>
		public static string TaskPanelSteps(MainForm form, string[] a)
		{
			F = form;
			FileTaskListView tasks = PanelManager.GetInstance().FileTaskPanel.fileTaskListView;
			Action<Keys> key = k => Do(() => { tasks.Items[0].Selected = true; Call(tasks, typeof(Control), "OnKeyDown", new KeyEventArgs(k)); });
			Sel(a[0], "a.txt");
			Key(Keys.Control | Keys.C);
			Go(a[1]);
			Key(Keys.Control | Keys.V);
			Wait(() => Tasks() == "完了");
			Go(a[0]);
			key(Keys.Return);
			Wait(() => UI(() => List.listView.SelectDirPath) == a[1]);
			// The task panel shown and the copy repeated until its list scrolls (a task's thread changing the rows hung there).
			Func<int, string> done = n => string.Join(",", Enumerable.Repeat("完了", n));
			Do(() => PanelManager.GetInstance().FileTaskPanel.ActivateTabPage());
			for (int i = 0; i < 14; i++)
			{
				key(Keys.Control | Keys.R);
			}
			Wait(() => Tasks() == done(15));
			Later(() => key(Keys.Control | Keys.Z));
			string r = Settle(Answer("Yes"));
			Wait(() => Tasks() == done(16) && !File.Exists(Path.Combine(a[1], "a.txt")));
			Later(() => key(Keys.Control | Keys.D));
			// The dialog has shown the task's kind (copy) and its files.
			Wait(() => UI(() => Application.OpenForms.OfType<FavoriteForm>().Any(f => ((Panel)Get(f, "pnCopyMove")).Visible)));
			ValviDorSession.AnswerDialog("&OK");
			Settle(null);
			r += "|" + UI(() => PanelManager.GetInstance().FavTreePanel.FavoriteTreeView.Nodes[0].LastNode.Text);
			key(Keys.Control | Keys.Delete);
			r += "|" + UI(() => tasks.Items.Count);
			Sel(a[0], "big");
			Key(Keys.Control | Keys.C);
			Go(a[1]);
			Key(Keys.Control | Keys.V);
			Wait(() => Tasks() == "実行中");
			// The window's close button: WM_CLOSE to the main window.
			Later(() => Call(F, typeof(MainForm), "WndProc", System.Windows.Forms.Message.Create(F.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero)));
			r += "|" + Settle(Answer("No"));
			Later(() => key(Keys.Control | Keys.A));
			r += "|" + Answer("OK");
			Wait(() => Tasks() == "エラー" && !LANLALOR.FileMasterService.ServiceManager.GetInstance().FileTaskService.IsRemain);
			return Settle(r);
		}

		/// <summary>F2 in the list and the tree, RenameForm from the item menu, TreeRenameCommand, the rename history's undo.</summary>
		public static string RenameSteps(MainForm form, string[] a)
		{
			F = form;
			string dir = a[0];
			Sel(dir, "a.txt");
			Edit(List.listView, () => Key(Keys.F2), "b.txt");
			Wait(() => File.Exists(Path.Combine(dir, "b.txt")) && Shown("b.txt"));
			Go(Path.Combine(dir, "t"));
			Wait(() => UI(() => F.TreeView.SelectedItem.Path) == Path.Combine(dir, "t"));
			Edit(F.TreeView.InnerTreeView, () => TreeKey(Keys.F2), "u");
			Wait(() => Directory.Exists(Path.Combine(dir, "u")) && UI(() => F.TreeView.InnerTreeView.SelectedNode.Text) == "u");
			Sel(dir, "コピー ～ x (1).txt");
			Later(() => ItemMenu("名前の変更"));
			RenameForm rename = Dlg<RenameForm>();
			Do(() =>
			{
				// Trim of the copy prefix, brackets to full width, the file's date inserted, extension upper case.
				((ComboBox)Get(rename, "cbTrim")).SelectedIndex = 0;
				((ComboBox)Get(rename, "cbInsert")).SelectedIndex = 3;
				foreach (string b in new string[] { "btnTrim", "btnReplace", "btnInsert", "btnExtUpper", "btnExecute" })
				{
					((Button)Get(rename, b)).PerformClick();
				}
			});
			string r = Settle(Directory.GetFiles(dir, "2*").Select(Path.GetFileName).Single());
			Later(() => new TreeRenameCommand().Execute(new CShItem(Path.Combine(dir, "u"))));
			rename = Dlg<RenameForm>();
			Do(() =>
			{
				((TextBox)Get(rename, "txtNewName")).Text = "v";
				((Button)Get(rename, "btnExecute")).PerformClick();
			});
			Settle(null);
			Later(() => ((MenuItem)Get(F, "mnFileRenameHistory")).PerformClick());
			ListView history = (ListView)Get(Dlg<RenameHistoryForm>(), "lvHistory");
			r += "|" + UI(() => string.Join(",", history.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t)));
			Do(() => history.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("コピー")).Selected = true);
			Later(() => ((Button)Get(history.Parent, "btnUndo")).PerformClick());
			r += "|" + Answer("Yes");
			Wait(() => File.Exists(Path.Combine(dir, "コピー ～ x (1).txt")));
			ValviDorSession.AnswerDialog("閉じる");
			Wait(() => Shown("コピー ～ x (1).txt"));
			return Settle(r + "|" + Files(dir));
		}

		/// <summary>Ctrl+B; each mode's preview (changed rows), then the full-width run and its report.</summary>
		public static string BatchRenameSteps(MainForm form, string[] a)
		{
			F = form;
			Go(a[0]);
			Later(() => Key(Keys.Control | Keys.B));
			BatchRenameForm batch = Dlg<BatchRenameForm>();
			ListView preview = (ListView)Get(batch, "renameListView");
			string r = "";
			foreach (string mode in new string[] { "rbWildCard *1* w$0", "rbRegex ^a(\\d) r$1", "rbString Bb Cc", "rbUpper", "rbLower", "rbNarrow", "rbWide" })
			{
				string[] m = (mode + "  ").Split(' ');
				r += UI(() =>
				{
					((RadioButton)Get(batch, m[0])).Checked = true;
					((ComboBox)Get(batch, "cbSearch")).Text = m[1];
					((ComboBox)Get(batch, "cbReplace")).Text = m[2];
					((Button)Get(batch, "btnPreview")).PerformClick();
					return m[0].Substring(2) + ":" + string.Join(",", preview.Items.Cast<ListViewItem>().Where(i => i.Text != i.SubItems[1].Text).Select(i => i.Text + ">" + i.SubItems[1].Text)) + " ";
				});
			}
			Later(() => ((Button)Get(batch, "btnOk")).PerformClick());
			r += Answer("OK");
			Do(() => ((Button)Get(batch, "btnCancel")).PerformClick());
			Wait(() => Shown("カナ.txt"));
			return Settle(r + "|" + Files(a[0]));
		}

		/// <summary>Ctrl+D named in place, Ctrl+L (numbered), Tools>絶対パスからフォルダ作成 (empty, then a path), File>新規作成.</summary>
		public static string CreateSteps(MainForm form, string[] a)
		{
			F = form;
			string dir = a[0];
			ListViewForm list = Go(dir);
			Edit(list.listView, () => Key(Keys.Control | Keys.D), "made");
			Wait(() => Shown("made"));
			Later(() => Key(Keys.Control | Keys.L));
			NewFolderExForm ex = Dlg<NewFolderExForm>();
			Do(() =>
			{
				((TextBox)Get(ex, "txtName")).Text = "n";
				((NumericUpDown)Get(ex, "nudCount")).Value = 3;
				((NumericUpDown)Get(ex, "nudDigits")).Value = 2;
			});
			ValviDorSession.AnswerDialog("作成");
			Settle(null);
			Wait(() => Shown("n03"));
			Later(() => ((MenuItem)Get(F, "mnToolCreateFolder")).PerformClick());
			CreateFolderWithPathForm withPath = Dlg<CreateFolderWithPathForm>();
			TextBox path = (TextBox)Get(withPath, "txtPath");
			Do(() => path.Text = "");
			Later(() => ((Button)Get(withPath, "btnOk")).PerformClick());
			string r = Answer("OK");
			Do(() => path.Text = Path.Combine(dir, "p", "q"));
			ValviDorSession.AnswerDialog("作成");
			Settle(null);
			Wait(() => Shown("p"));
			// File>新規作成 lists the types with a ShellNew key in the registry, as Windows has for .txt.
			Microsoft.Win32.RegistryKey txt = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(".txt");
			txt.SetValue("", "txtfile");
			txt.CreateSubKey("ShellNew").SetValue("FileName", "t.txt");
			Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("txtfile").SetValue("", "テキスト ドキュメント");
			string templates = Environment.GetFolderPath(Environment.SpecialFolder.Templates);
			Directory.CreateDirectory(templates);
			File.WriteAllText(Path.Combine(templates, "t.txt"), "template");
			MenuItem create = (MenuItem)Get(F, "mnFileCreateNew");
			Do(() => Call(create, typeof(MenuItem), "OnSelect", EventArgs.Empty));
			Edit(list.listView, () => create.MenuItems[3].PerformClick(), "note.txt");
			Wait(() => Shown("note.txt"));
			return Settle(r + "|" + create.MenuItems[3].Text + " " + File.ReadAllText(Path.Combine(dir, "note.txt")) + "|" + Files(dir));
		}

		/// <summary>Edit>ショートカットを作成 for a folder and a script; Enter on each shortcut.</summary>
		public static string ShortcutSteps(MainForm form, string[] a)
		{
			F = form;
			string e = Path.Combine(a[0], "e");
			Sel(a[0], "d", "run.sh");
			Key(Keys.Control | Keys.C);
			Go(e);
			Menu("mnEditCreateShortCut");
			Wait(() => Shown("run.sh へのショートカット.lnk"));
			Sel(e, "run.sh へのショートカット.lnk");
			Key(Keys.Return);
			Wait(() => File.Exists(Path.Combine(a[0], "ran")));
			Sel(e, "d へのショートカット.lnk");
			Key(Keys.Return);
			Wait(() => UI(() => List.listView.SelectDirPath) == Path.Combine(a[0], "d") && Shown("x.txt"));
			return File.ReadAllText(Path.Combine(e, "d へのショートカット.lnk")).Replace("\r\n", " ");
		}

		/// <summary>double-click runs a program; the item menu's パスコピー, ファイル名コピー, エディタで開く, 新しいウィンドウで開く; Enter opens a document.</summary>
		public static string OpenSteps(MainForm form, string[] a)
		{
			F = form;
			string dir = a[0];
			ListViewForm list = Sel(dir, "run.sh");
			Do(() => Call(list.listView, typeof(Control), "OnDoubleClick", EventArgs.Empty));
			Wait(() => File.Exists(Path.Combine(dir, "ran")));
			FileController.GetInstance().Setting.EditorPath = Path.Combine(dir, "run.sh");
			string r = "";
			foreach (string item in new string[] { "x.txt パスコピー", "x.txt ファイル名コピー", "x.txt エディタで開く", "x.txt 新しいウィンドウで開く", "s.lnk 新しいウィンドウで開く" })
			{
				string[] m = item.Split(' ');
				Sel(dir, m[0]);
				r += UI(() => { ItemMenu(m[1]); return System.Windows.Forms.Clipboard.GetText() + ":" + F.MdiChildren.Length + " "; });
			}
			Wait(() => UI(() => F.MdiChildren.Length == 2 && F.MdiChildren[1].Text == Path.Combine(dir, "d")));
			Wait(() => File.ReadAllText(Path.Combine(dir, "ran")).Contains("x.txt"));
			// Enter on a document hands it to the desktop's opener, xdg-open, whose default for text is run.sh here.
			Directory.CreateDirectory(Path.Combine(a[1], ".local", "share", "applications"));
			File.WriteAllText(Path.Combine(a[1], ".local", "share", "applications", "o.desktop"), "[Desktop Entry]\nType=Application\nName=o\nExec=" + Path.Combine(dir, "run.sh") + " %f\n");
			File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(a[1], ".config")).FullName, "mimeapps.list"), "[Default Applications]\ntext/plain=o.desktop\n");
			Sel(dir, "x.txt");
			Do(() => { F.Activate(); List.listView.Focus(); });
			X.Press(0xff0d);
			Wait(() => File.ReadAllLines(Path.Combine(dir, "ran")).Length == 3);
			// The program ran in its folder; the editor and the opener got the file.
			string[] ran = File.ReadAllLines(Path.Combine(dir, "ran"));
			return (r + "|" + ran[0] + "|" + ran[1].Split(' ').Last() + "|" + ran[2].Split(' ').Last()).Replace(dir, "D");
		}

		/// <summary>Edit>フォルダをすべて選択, 選択の切替, a click, ファイルをすべて選択, すべて選択, a click, ListSelectAllFolder.</summary>
		public static string SelectSteps(MainForm form, string[] a)
		{
			F = form;
			ListViewForm list = Sel(a[0]);
			string r = "";
			foreach (string step in new string[] { "mnEditSelectDirAll", "mnEditSelectSwitch", "a.txt", "mnEditSelectFileAll", "mnEditSelectAll", "a.txt", "" })
			{
				if (step.StartsWith("mn"))
				{
					Menu(step);
				}
				else if (step == "")
				{
					Do(() => new ListSelectAllFolderCommand().Execute(list));
				}
				else
				{
					Sel(a[0], step);
				}
				r += UI(() => string.Join(",", list.listView.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t))) + " ";
			}
			return r;
		}

		/// <summary>
		/// With the X server's mouse: a list item onto a tree folder, a tree folder onto another, a right drag
		/// (the drop menu's フォルダ構造をコピー), an item onto the other tab, an item onto the clip porch.
		/// </summary>
		public static string DragSteps(MainForm form, string[] a)
		{
			F = form;
			string dir = a[0], t = Path.Combine(dir, "t");
			ListViewForm list = Sel(dir, "a.txt");
			TreeView tree = F.TreeView.InnerTreeView;
			// The folder's node opened, as its plus sign does, and scrolled to the top.
			Wait(() => UI(() => Node(dir) != null));
			Do(() => Node(dir).Expand());
			Wait(() => UI(() => Node(Path.Combine(dir, "v")) != null));
			Do(() => tree.TopNode = Node(dir));
			Func<Point> onT = () => At(tree, Node(t).Bounds);
			// The status bar's 1-second timer reads the folder's size with Application.DoEvents, which under Mono hands
			// the tree the mouse moves of a drag in progress, and the tree starts a second drag from the node under the
			// pointer (u dragged onto t became t onto itself about one time in three); the timer waits out the drags.
			Do(() => F.dateTimer.Enabled = false);
			Drag(ItemAt("a.txt"), onT, 1);
			Wait(() => File.Exists(Path.Combine(t, "a.txt")) && !Shown("a.txt"));
			Drag(UI(() => At(tree, Node(Path.Combine(dir, "u")).Bounds)), onT, 1);
			Wait(() => Directory.Exists(Path.Combine(t, "u")) && !Shown("u"));
			Do(() => tree.TopNode = Node(dir));
			// A right drag from the list onto its folder t (gestures off, as they take a right drag in the list) drops with the drop menu.
			Do(() => FileController.GetInstance().Setting.EnabledGesture = false);
			Drag(ItemAt("v"), () => ItemAt("t"), 3);
			X.Press('t');
			Wait(() => Directory.Exists(Path.Combine(t, "v")));
			// シェルのドロップメニューに切替: the shell has no drop menu here; its click runs to the end (a handler after the program's own) and nothing moves.
			bool shell = false;
			Do(() => ((MenuItem)Get(F, "mnDragDropChangeShell")).Click += (s, e) => shell = true);
			Drag(UI(() => At(tree, Node(Path.Combine(dir, "v")).Bounds)), onT, 3);
			X.Press('e');
			Wait(() => shell);
			Settle(null);
			// a.txt of a second tab dropped on the first tab's header.
			ListViewForm second = UI(() => F.AddListViewForm(ListViewType.Details, t));
			Func<ListViewForm, TabPage> tab = f => F.tabCtrlWindows.TabPages.Cast<TabPage>().First(p => p.Tag == f);
			Do(() => F.tabCtrlWindows.SelectedTab = tab(second));
			Wait(() => UI(() => List == second));
			Sel(t, "a.txt");
			Drag(ItemAt("a.txt"), () => F.tabCtrlWindows.PointToScreen(Mid(F.tabCtrlWindows.GetTabRect(F.tabCtrlWindows.TabPages.IndexOf(tab(list))))), 1);
			Wait(() => File.Exists(Path.Combine(dir, "a.txt")));
			ClipPorchPanel porch = PanelManager.GetInstance().ClipPorchPanel;
			Do(() => porch.ActivateTabPage());
			Drag(ItemAt("v"), () => At(porch.porchListView, porch.porchListView.ClientRectangle), 1);
			Wait(() => UI(() => porch.porchListView.Items.Count == 1));
			return UI(() => porch.porchListView.Items[0].Text) + " " + Files(dir);
		}

		#endregion

		#region Helpers (inside ValviDor)

		private static MainForm F;

		private static ListViewForm List
		{
			get { return ValviDorSession.ActiveList(F); }
		}

		private static T UI<T>(Func<T> func)
		{
			return ValviDorSession.OnUI(F, func);
		}

		private static void Do(MethodInvoker action)
		{
			ValviDorSession.OnUI(F, action);
		}

		private static void Later(MethodInvoker action)
		{
			ValviDorSession.OnUIAsync(F, action);
		}

		private static void Wait(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
		{
			try
			{
				ValviDorSession.WaitFor(condition);
			}
			catch (Exception)
			{
				throw new TimeoutException("timed out at line " + line);
			}
		}

		private static object Get(object o, string field)
		{
			return o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Call(object o, Type type, string method, params object[] args)
		{
			type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		private static string Files(string dir)
		{
			return string.Join(",", Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f));
		}

		/// <summary>
		/// Shows dir in the active tab (unless it shows it already) and waits until the form has read it.
		/// </summary>
		private static ListViewForm Go(string dir)
		{
			ListViewForm list = List;
			Do(() =>
			{
				if (list.listView.SelectDirPath != dir)
				{
					list.SetSelectPath(dir);
				}
			});
			Wait(() => UI(() => list.listView.SelectDirPath == dir && !list.listView.IsRefresh && !(bool)Get(list, "_isSetSelectPath")));
			return list;
		}

		private static bool Shown(string name)
		{
			return UI(() => List.listView.Items.Cast<ListViewItem>().Any(i => i.Text == name));
		}

		/// <summary>
		/// Shows dir and selects the named items, as clicks do.
		/// </summary>
		private static ListViewForm Sel(string dir, params string[] names)
		{
			ListViewForm list = Go(dir);
			Wait(() => names.All(Shown));
			Do(() =>
			{
				list.listView.Focus();
				foreach (ListViewItem item in list.listView.Items)
				{
					item.Selected = names.Contains(item.Text);
				}
			});
			return list;
		}

		private static void Menu(string field)
		{
			Do(() => ((MenuItem)Get(F, field)).PerformClick());
		}

		/// <summary>
		/// Clicks the item of the selection's own menu (ShellMenuHelper's part of the context menu) whose text starts so.
		/// </summary>
		private static void ItemMenu(string text)
		{
			ContextMenu menu = new ContextMenu();
			ShellMenuHelper.CreateOwnerContextMenu(menu, ListViewHelper.GetSelectedCShItems(List));
			menu.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith(text)).PerformClick();
		}

		/// <summary>
		/// A key in the active list as the list hands it on: with Ctrl or Shift to PreKeyDownWithControl, else KeyDown.
		/// </summary>
		private static void Key(Keys key)
		{
			FileSystemListView view = List.listView;
			Do(() =>
			{
				if ((key & Keys.Modifiers) != 0)
				{
					((KeyEventHandler)Get(view, "PreKeyDownWithControl"))(view, new KeyEventArgs(key));
				}
				else
				{
					Call(view, typeof(Control), "OnKeyDown", new KeyEventArgs(key));
				}
			});
		}

		private static void TreeKey(Keys key)
		{
			TreeView tree = F.TreeView.InnerTreeView;
			Do(() =>
			{
				tree.Focus();
				Call(tree, typeof(Control), "OnKeyDown", new KeyEventArgs(key));
			});
		}

		/// <summary>
		/// Starts a label edit, types the name in the control's edit box after a moment (as a user does) and presses Enter there.
		/// </summary>
		private static void Edit(Control control, MethodInvoker start, string name)
		{
			// The pointer away from the command bar, which opens under it and takes the focus.
			Do(() => Cursor.Position = new Point(700, 850));
			Do(start);
			object owner = control is ListView ? typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control) : control;
			TextBox box = (TextBox)(control is ListView ? owner.GetType() : typeof(TreeView)).GetField("edit_text_box", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
			Wait(() => UI(() => box.Visible));
			System.Threading.Thread.Sleep(1500);
			Do(() =>
			{
				box.Text = name;
				Call(box, box.GetType(), "OnKeyDown", new KeyEventArgs(Keys.Return));
			});
		}

		private static T Dlg<T>() where T : Form
		{
			T dialog = null;
			Wait(() => (dialog = Application.OpenForms.OfType<T>().FirstOrDefault()) != null && UI(() => dialog.Visible));
			return dialog;
		}

		/// <summary>
		/// The newest message box's text, after clicking its button.
		/// </summary>
		private static string Answer(string button)
		{
			Form box = null;
			Wait(() => (box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
			string text = ((string)Get(box, "msgbox_text")).Replace("\r", "").Replace("\n", " ");
			ValviDorSession.AnswerDialog(button);
			return text;
		}

		/// <summary>
		/// Waits until no dialog is open and the code after it has run; gives back result.
		/// </summary>
		private static string Settle(string result)
		{
			Wait(() => UI(() => !Application.OpenForms.Cast<Form>().Any(f => f.Modal || f.GetType().Name == "MessageBoxForm")));
			return result;
		}

		private static string Clip()
		{
			return UI(() => string.Join("|", (ClipBoardUtil.GetFilePathArray() ?? new string[0]).Select(Path.GetFileName)));
		}

		private static string Tasks()
		{
			return UI(() => string.Join(",", PanelManager.GetInstance().FileTaskPanel.fileTaskListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text)));
		}

		private static TreeNode Node(string path)
		{
			Func<TreeNodeCollection, TreeNode> find = null;
			find = nodes => nodes.Cast<TreeNode>().Select(n => n.Tag is CShItem && ((CShItem)n.Tag).Path == path ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
			return find(F.TreeView.InnerTreeView.Nodes);
		}

		private static void Drag(Point from, Func<Point> to, uint button)
		{
			X.Drag(from, () => UI(to), button);
		}

		private static Point ItemAt(string name)
		{
			return UI(() => At(List.listView, List.listView.Items.Cast<ListViewItem>().First(i => i.Text == name).Bounds));
		}

		private static Point At(Control control, Rectangle r)
		{
			return control.PointToScreen(Mid(r));
		}

		private static Point Mid(Rectangle r)
		{
			return new Point(r.X + Math.Min(r.Width / 2, 20), r.Y + r.Height / 2);
		}

		#endregion

		#region Tests

		/// <summary>
		/// A folder with these files ("x/" a folder), each holding its own name; "*.sh" runs and writes its folder and argument.
		/// </summary>
		private static string Make(params string[] files)
		{
			string dir = TestUtil.NewDir();
			foreach (string f in files)
			{
				string path = Path.Combine(dir, f);
				if (f.EndsWith("/"))
				{
					Directory.CreateDirectory(path);
				}
				else
				{
					File.WriteAllText(path, f.EndsWith(".sh") ? "#!/bin/sh\necho \"$(pwd) $1\" >> \"$(dirname \"$0\")/ran\"\n" : f);
				}
				if (f.EndsWith(".sh"))
				{
					Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
				}
			}
			return dir;
		}

		private static string Run(string step, params string[] args)
		{
			using (ValviDorSession vd = new ValviDorSession(args[0]))
			{
				return vd.Run("ValviDorFileOpsTests." + step, args.Select(a => a == "HOME" ? vd.Home : a).ToArray());
			}
		}

		[WindowFact]
		public void ClipboardCopyCutPasteAndMoveHere()
		{
			Assert.Equal("a.txt|b.txt True ここにコピーすることはできません。", Run("ClipboardSteps", Make("a.txt", "b.txt", "d/", "d/e/"), Make()));
		}

		[WindowFact]
		public void CopyToAChosenFolderAndCopyTheFolderStructure()
		{
			// The filter keeps .txt files below the folder; the old x.txt is kept as bak_x.txt; the structure has no files.
			Assert.Equal("bak_x.txt,e,e/y.txt,x.txt d/x.txt|0", Run("PasteFormSteps", Make("d/", "d/e/", "d/x.txt", "d/e/y.txt", "d/z.log"), Make("x.txt")));
		}

		[WindowFact]
		public void DeleteToTrashPermanentlyContentsAndEmptyTrash()
		{
			string dir = Make("a.txt", "b.txt", "d/", "d/e/", "d/e/x.txt", "d/y.txt");
			Assert.Equal(dir + "/b.txt  を完全削除します。よろしいですか？|" + dir + "/d\\*.*  を完全削除します。よろしいですか？|ごみ箱内の完全削除を実行します。 よろしいですか？",
				Run("DeleteSteps", dir, "HOME"));
		}

		[WindowFact]
		public void FileTaskPanel()
		{
			string src = Make("a.txt"), dst = Make();
			using (FileStream big = File.Create(Path.Combine(src, "big")))
			{
				big.SetLength(300L << 20);
			}
			Assert.Equal(dst + "/a.txt を完全削除します。  ※ファイルが上書きされていた場合は、予期せぬ結果を引き起こす可能性があります。 本当に実行してよろしいですか？|コピー|0|"
				+ "まだファイルタスクが実行中です。 このまま終了するとファイルが破損したり、予期せぬ結果を引き起こす可能性があります。  本当に終了してもよろしいですか？|ファイルタスクを中止しました。",
				Run("TaskPanelSteps", src, dst));
			Directory.Delete(src, true);
			Directory.Delete(dst, true);
		}

		[WindowFact]
		public void Rename()
		{
			string dir = Make("a.txt", "t/", "コピー ～ x (1).txt");
			File.SetLastWriteTime(Path.Combine(dir, "コピー ～ x (1).txt"), new DateTime(2020, 1, 2));
			Assert.Equal("20200102x （1）.TXT|a.txt,t,u,コピー ～ x (1).txt|全1アイテムのリネームを元に戻します。 よろしいですか？|b.txt,v,コピー ～ x (1).txt", Run("RenameSteps", dir));
		}

		[WindowFact]
		public void BatchRename()
		{
			string dir = Make("a1.txt", "Bb.log", "ｶﾅ.txt");
			Assert.Equal(("WildCard:a1.txt>wa1.txt Regex:a1.txt>r1.txt String:Bb.log>Cc.log Upper:a1.txt>A1.txt,Bb.log>BB.log Lower:Bb.log>bb.log Narrow: "
				+ "Wide:a1.txt>ａ１.txt,Bb.log>Ｂｂ.log,ｶﾅ.txt>カナ.txt 下記の通りリネームを行いました。  D/a1.txt→D/ａ１.txt D/Bb.log→D/Ｂｂ.log D/ｶﾅ.txt→D/カナ.txt|ａ１.txt,Ｂｂ.log,カナ.txt").Replace("D/", dir + "/"),
				Run("BatchRenameSteps", dir));
		}

		[WindowFact]
		public void CreateFoldersAndFiles()
		{
			// ValviDor's own registry (Windows' HKCR), apart from the machine's.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", TestUtil.NewDir());
			try
			{
				Assert.Equal("フォルダ名が入力されていません。|テキスト ドキュメント template|made,n01,n02,n03,note.txt,p,p/q", Run("CreateSteps", Make()));
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			}
		}

		[WindowFact]
		public void CreateAndOpenShortcuts()
		{
			string dir = Make("d/", "d/x.txt", "e/", "run.sh");
			Assert.Equal("[ShellLink] TargetPath=" + dir + "/d WorkingDirectory=" + dir + " ", Run("ShortcutSteps", dir));
			// The script's shortcut ran it in the shortcut's working folder.
			Assert.Equal(dir + " \n", File.ReadAllText(Path.Combine(dir, "ran")));
		}

		[WindowFact]
		public void DragAndDrop()
		{
			string dir = Make("a.txt", "t/", "u/", "v/", "v/x.txt");
			// a.txt went into t and back through the tab, u into t, v's structure into t; v is on the porch.
			Assert.Equal(dir + "/v a.txt,t,t/u,t/v,v,v/x.txt", Run("DragSteps", dir));
		}

		[WindowFact]
		public void OpenRunAndCopyNames()
		{
			string dir = Make("d/", "d/y.txt", "x.txt", "run.sh");
			using (LANLALOR.Utility.ShellLink link = new LANLALOR.Utility.ShellLink())
			{
				link.TargetPath = Path.Combine(dir, "d");
				link.Save(Path.Combine(dir, "s.lnk"));
			}
			// The tabs after each: a file's folder is the open tab; the shortcut's folder opens in a new tab.
			Assert.Equal("D/x.txt:1 x.txt:1 x.txt:1 x.txt:1 x.txt:2 |D |D/x.txt|D/x.txt", Run("OpenSteps", dir, "HOME"));
		}

		[WindowFact]
		public void SelectionCommands()
		{
			Assert.Equal("d1,d2 a.txt,b.txt a.txt a.txt,b.txt a.txt,b.txt,d1,d2 a.txt a.txt,d1,d2 ", Run("SelectSteps", Make("d1/", "d2/", "a.txt", "b.txt")));
		}

		#endregion
	}
}
