using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// ValviDor's browse and navigate jobs, each started in the running program as its user starts
	/// it: menu items, toolbar buttons, the mouse on tabs and tree, keys, command classes. Steps return what shows.
	/// </summary>
	public class ValviDorBrowseTests
	{
		[WindowFact]
		public void NewTabFromKeyToolbarCommandAndAddressBar()
		{
			using (ValviDorSession vd = new ValviDorSession(Folder("a", "a.txt")))
			{
				Assert.Equal(";a;a.txt;マイ コンピュータ*,マイ コンピュータ,マイ コンピュータ,a;b.txt", vd.Run("ValviDorBrowseTests.NewTab", Folder("b", "b.txt")));
			}
		}

		public static string NewTab(MainForm f, string[] args)
		{
			string r = Do(f, () => { }, Tabs) + Do(f, () => { }, Items);
			Do(f, () => Key(f, Keys.Control | Keys.N), Tabs);
			Do(f, () => ToolBar(f, "OnButtonClick", 0), Tabs);
			r += Do(f, () => Command("TabCreateNewCommand", null), Tabs);
			return r + Do(f, () => { f.cbAddress.Text = args[0]; f.btnAddressMove.PerformClick(); }, Items);
		}

		[WindowFact]
		public void SwitchCloseAndReopenTabs()
		{
			using (ValviDorSession vd = new ValviDorSession(Enumerable.Range(0, 5).Select(i => Folder("d" + i, "f")).ToArray()))
			{
				Assert.Equal(";d0,d1*,d2,d3,d4;d0,d1,d2,d3*,d4;d1,d2,d3*,d4;d1,d3*,d4;d2*,d1,d3,d4;d2*,d1;d1;d0*,d2,d1;d0;;d0",
					vd.Run("ValviDorBrowseTests.SwitchCloseReopen"));
			}
		}

		public static string SwitchCloseReopen(MainForm f, string[] args)
		{
			string r = Do(f, () => Key(f, Keys.Control | Keys.Tab), Tabs) + Do(f, () => TabMouse(f, MouseButtons.Left, 3, 5, "OnMouseDown"), Tabs);
			// The tab's close button, then the tab menu on the tab under the right button, and 最近閉じたフォルダ.
			r += Do(f, () => TabMouse(f, MouseButtons.Left, 0, f.tabCtrlWindows.GetTabRect(0).Width - 8, "OnMouseDown", "OnMouseUp"), Tabs);
			r += Do(f, () => TabMenu(f, 1, f.mnTabWindowsClose), Tabs) + Do(f, () => Recent(f, 0), Tabs);
			r += Do(f, () => TabMenu(f, 1, f.mnTabWindowsRight), Tabs) + Do(f, () => TabMenu(f, 1, f.mnTabWindowsLeft), Tabs);
			r += Do(f, () => { Recent(f, 0); Recent(f, 3); }, Tabs) + Do(f, () => TabMenu(f, 0, f.mnTabWindowsCloseAllButThis), Tabs);
			return r + Do(f, () => f.mnTabWindowsCloseAll.PerformClick(), Tabs) + Do(f, () => Recent(f, 0), Tabs);
		}

		[WindowFact]
		public void TabLocksSortMouseActionsPositionAndRestore()
		{
			string root = TestUtil.NewDir();
			string[] d = new string[] { "z", "a", "m" }.Select(n => Directory.CreateDirectory(Path.Combine(root, n, "in")).Parent.FullName).ToArray();
			using (ValviDorSession vd = new ValviDorSession(d))
			{
				Assert.Equal(";in,z[8]*,a,m;in,z[8],a[9],m[8]*;a[9],m[8]*,z[8],in;a[9],m[8],z[8],in[8]*;menu;Bottom", vd.Run("ValviDorBrowseTests.TabOptions"));
			}
			// The next start restores the tabs with their locks (a tab not shown yet reads its folder when shown).
			using (ValviDorSession vd = new ValviDorSession(false))
			{
				Assert.Equal(";a[9],Loading...[8],Loading...[8],Loading...[8]:m,z,in;in;Bottom", vd.Run("ValviDorBrowseTests.Restored"));
			}
		}

		public static string TabOptions(MainForm f, string[] args)
		{
			// A navigate-locked tab opens a folder in a new tab; then a folder lock, and the lock switch on the middle button.
			Do(f, () => TabMenu(f, 0, f.mnTabWindowsNaviLock), Tabs);
			string r = Do(f, () => ListKey(f, "in", Keys.Enter), Tabs);
			Do(f, () => TabMenu(f, 2, f.mnTabWindowsFolderLock), Tabs);
			FileController.GetInstance().Setting.TabMiddleClickAction = "TabSwitchLockCommand";
			r += Do(f, () => TabMouse(f, MouseButtons.Middle, 3, 5, "OnMouseDown", "OnMouseUp"), Tabs) + Do(f, () => f.mnTabWindowsSort.PerformClick(), Tabs);
			// A double-click on a tab runs its command from the settings.
			FileController.GetInstance().Setting.TabDblClickAction = "TabSwitchLockCommand";
			X.DoubleClick(ValviDorSession.OnUI(f, () => f.tabCtrlWindows.PointToScreen(f.tabCtrlWindows.GetTabRect(3).Location + new Size(5, 5))));
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(f, () => f.tabCtrlWindows.TabPages[3].ImageIndex == 8));
			r += Do(f, () => { }, Tabs);
			// The right button shows the tab menu; Escape closes it.
			ValviDorSession.OnUIAsync(f, () => TabMouse(f, MouseButtons.Right, 1, 5, "OnMouseDown", "OnMouseUp"));
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(f, () => f.tabCtrlWindows.ContextMenu == f.contextTabWindows));
			X.Press(0xff1b);
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(f, () => f.tabCtrlWindows.ContextMenu == null));
			// The tab strip goes to the bottom from the settings dialog.
			ValviDorSession.OnUIAsync(f, () => Click(f, "mnToolSetting"));
			ValviDorSession.WaitFor(() => Application.OpenForms.OfType<SettingForm>().Any(s => s.Visible));
			SettingForm settings = Application.OpenForms.OfType<SettingForm>().First();
			ValviDorSession.OnUIAsync(settings, () => { Field<ComboBox>(settings, "cbTabAlignment").SelectedIndex = 1; Field<Button>(settings, "btnOk").PerformClick(); });
			// The dialog closes; an error it shows instead fails the step with its text.
			Form box = null;
			ValviDorSession.WaitFor(() => !Application.OpenForms.OfType<SettingForm>().Any() || (box = Application.OpenForms.Cast<Form>().FirstOrDefault(b => b.GetType().Name == "MessageBoxForm")) != null);
			Assert.True(box == null, box == null ? "" : (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
			return r + ";menu;" + ValviDorSession.OnUI(f, () => f.tabCtrlWindows.Alignment);
		}

		public static string Restored(MainForm f, string[] args)
		{
			string r = Do(f, () => { }, l => Tabs(l).Replace("*", "") + ":" + string.Join(",", l.MdiChildren.Cast<ListViewForm>().Where(c => c.IsRestore).Select(c => Path.GetFileName(c.RestorePath))));
			return r + Do(f, () => f.tabCtrlWindows.SelectedIndex = 1, Items) + ";" + ValviDorSession.OnUI(f, () => f.tabCtrlWindows.Alignment);
		}

		[WindowFact]
		public void NavigateIntoBackForwardAndUp()
		{
			string top = Path.Combine(TestUtil.NewDir(), "top");
			Directory.CreateDirectory(Path.Combine(top, "one", "two", "three"));
			using (ValviDorSession vd = new ValviDorSession(top))
			{
				Assert.Equal(";one;two;one;two;one;two;one;[top]top;[one,two]two;one;top;up;top;up;tmp",
					vd.Run("ValviDorBrowseTests.Navigate").Replace(Path.GetFileName(Path.GetDirectoryName(top)), "up"));
			}
		}

		public static string Navigate(MainForm f, string[] args)
		{
			Func<MainForm, string> at = Folder;
			Do(f, () => { }, at);
			ListViewForm list = ValviDorSession.ActiveList(f);
			string r = Do(f, () => ListKey(f, "one", Keys.Enter), at);
			r += Do(f, () => { Select(list, "two"); Invoke(list.listView, typeof(Control), "OnDoubleClick", EventArgs.Empty); }, at);
			r += Do(f, () => ListKey(f, null, Keys.Back), at) + AltKey(f, at, 0xff53);
			r += Do(f, () => ToolBar(f, "OnButtonClick", 2), at) + Do(f, () => ToolBar(f, "OnButtonClick", 3), at) + AltKey(f, at, 0xff51);
			// The back and forward buttons' history menus.
			r += History(f, 2, "contextPrevList", "top") + History(f, 3, "contextNextList", "two");
			r += AltKey(f, at, 0xff52) + Do(f, () => ToolBar(f, "OnButtonClick", 4), at) + Do(f, () => Click(f, "mnViewMoveParent"), at);
			r += Do(f, () => Command("ListMovePrevCommand", list), at) + Do(f, () => Command("ListMoveNextCommand", list), at);
			return r + Do(f, () => Command("TabMoveParentCommand", new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0)), at);
		}

		private static string History(MainForm f, int button, string menu, string name)
		{
			ContextMenu history = Field<ContextMenu>(f, menu);
			return ValviDorSession.OnUI(f, delegate()
			{
				Invoke(f, typeof(MainForm), "toolBar_ButtonDropDown", null, new ToolBarButtonClickEventArgs(Field<ToolBar>(f, "toolBar").Buttons[button]));
				return ";[" + string.Join(",", history.MenuItems.Cast<MenuItem>().Select(m => m.Text)) + "]";
			}) + Do(f, () => history.MenuItems.Cast<MenuItem>().First(m => m.Text == name).PerformClick(), Folder).Substring(1);
		}

		[WindowFact]
		public void AddressBarAndDriveBox()
		{
			using (ValviDorSession vd = new ValviDorSession(Folder("here", "h.txt")))
			{
				Assert.Equal(";t.txt;t.txt;デスクトップ,マイ ドキュメント,マイ コンピュータ,ローカル ディスク (/),マイ ネットワーク,ごみ箱;.mono,Desktop;/",
					vd.Run("ValviDorBrowseTests.Address", Folder("there", "t.txt")));
			}
		}

		public static string Address(MainForm f, string[] args)
		{
			// A typed folder and Enter; a folder that is not there leaves the tab as it was.
			string r = Do(f, () => { f.cbAddress.Text = args[0]; Invoke(f.cbAddress, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter)); }, Items);
			r += Do(f, () => { f.cbAddress.Text = args[0] + "/none"; f.btnAddressMove.PerformClick(); }, Items);
			// Running a command (cmd.exe) or opening a folder in Explorer (Shift+Enter) fails here: the code's warning shows.
			ValviDorSession.OnUIAsync(f, () => { f.cbAddress.Text = "dir"; f.btnAddressExecute.PerformClick(); });
			ValviDorSession.AnswerDialog("OK");
			ValviDorSession.OnUIAsync(f, () => { f.cbAddress.Text = args[0]; Invoke(f.cbAddress, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter | Keys.Shift)); });
			ValviDorSession.AnswerDialog("OK");
			r += ";" + ValviDorSession.OnUI(f, delegate()
			{
				Invoke(f.cbAddress, typeof(ComboBox), "OnDropDown", EventArgs.Empty);
				return string.Join(",", f.cbAddress.Items.Cast<object>().Select(o => f.cbAddress.GetItemText(o)));
			});
			return r + Do(f, () => f.cbAddress.SelectedIndex = 1, Items) + Do(f, () => f.cbAddress.SelectedIndex = 3, l => List(l).listView.SelectDirPath);
		}

		[WindowFact]
		public void ViewModesThumbnailsSortFilterAndRefresh()
		{
			string dir = Folder("view", "c.txt");
			Directory.CreateDirectory(Path.Combine(dir, "dir1"));
			File.WriteAllText(Path.Combine(dir, "a.log"), new string('a', 5000));
			File.WriteAllText(Path.Combine(dir, "b.txt"), new string('b', 3000));
			File.WriteAllText(Path.Combine(dir, "c.txt"), new string('c', 2000));
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				Assert.Equal(";LargeIcon;List;LargeIcon {Width=100, Height=90};LargeIcon {Width=120, Height=100};Details" +
					";dir1,c.txt,b.txt,a.log;a.log,b.txt,c.txt,dir1;b.txt,c.txt;a.log,dir1;.;a.log,b.txt,c.txt,dir1,new.txt",
					vd.Run("ValviDorBrowseTests.View", dir));
			}
		}

		public static string View(MainForm f, string[] args)
		{
			Func<MainForm, string> view = l => List(l).listView.View + (List(l).ViewType == ListViewType.Thumbnail ? " " + List(l).listView.LargeImageList.ImageSize : "");
			string r = Do(f, () => Click(f, "mnViewIcon"), view) + Do(f, () => Click(f, "mnViewList"), view);
			// Thumbnails, and the toolbar's thumbnail size button.
			r += Do(f, () => Click(f, "mnViewThumnail"), view) + Do(f, () => ToolBar(f, "OnButtonClick", 14), view) + Do(f, () => Click(f, "mnViewDetails"), view);
			// The size column's header sorts by size, and again the other way round.
			ListView list = ValviDorSession.ActiveList(f).listView;
			r += Do(f, () => Invoke(list, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(1)), Items) + Do(f, () => Invoke(list, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(1)), Items);
			// The filter is a regular expression that includes (正) or excludes (負); its label's menu writes patterns.
			Func<MainForm, string> sorted = l => string.Join(",", Items(l).Split(',').OrderBy(n => n, StringComparer.Ordinal));
			r += Do(f, () => { f.cbFilter.Text = "txt$"; Invoke(f.cbFilter, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter)); }, sorted) + Do(f, () => f.cbFilterType.SelectedIndex = 1, sorted);
			r += Do(f, () => { f.cbFilter.Text = ""; Field<ContextMenu>(f, "contextFilterRegex").MenuItems[0].PerformClick(); }, l => l.cbFilter.Text);
			Do(f, () => { f.cbFilterType.SelectedIndex = 0; f.cbFilter.Text = ""; Invoke(f.cbFilter, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter)); }, Items);
			File.WriteAllText(Path.Combine(args[0], "new.txt"), "");
			return r + Do(f, () => Key(f, Keys.Control | Keys.F5), sorted);
		}

		[WindowFact]
		public void WindowLayoutSplitAndPanes()
		{
			using (ValviDorSession vd = new ValviDorSession(Folder("one", "1"), Folder("two", "2")))
			{
				Assert.Equal(";Windows 2;UpDown 2;LeftRight 2;two|one;Tab 1;False,True,True,True;False,False,False,False;True,False,False,False;1,1;False,False,False,False",
					vd.Run("ValviDorBrowseTests.Layout"));
			}
		}

		public static string Layout(MainForm f, string[] args)
		{
			// The layout and the number of places the windows take.
			Func<MainForm, string> layout = l => WindowDivider.GetInstance().DivideState + " " + l.MdiChildren.Select(c => c.Location).Distinct().Count();
			string r = Do(f, () => Click(f, "mnWinCascade"), layout);
			r += Do(f, () => Click(f, "mnWindowDivideV"), layout) + Do(f, () => Click(f, "mnWindowDivH"), layout);
			// In the split a tab switch brings the chosen tab to the left; a maximized pane goes back to tabs.
			r += Do(f, () => f.tabCtrlWindows.SelectedIndex = 1, l => string.Join("|", l.MdiChildren.OrderBy(c => c.Left).Select(c => Path.GetFileName(c.Text))));
			r += Do(f, () => f.ActiveMdiChild.WindowState = FormWindowState.Maximized, layout);
			// F9 to F12 toggle the panes; F7 and F8 step the left panes' tabs; a pane's close button hides it.
			Func<MainForm, string> panes = l => string.Join(",", new Control[] { l.pnLeftTop, l.pnLeftBottom, Field<Panel>(l, "pnBottomLeft"), Field<Panel>(l, "pnBottomRight") }.Select(p => p.Visible));
			r += Do(f, () => Key(f, Keys.F9), panes) + Do(f, () => { Key(f, Keys.F10); Key(f, Keys.F11); Key(f, Keys.F12); }, panes) + Do(f, () => Key(f, Keys.F9), panes);
			r += Do(f, () => { Invoke(f, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.F7)); Invoke(f, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.F8)); },
				l => l.tcLeftTop.tabCtrl.SelectedIndex + "," + l.tcLeftBottom.tabCtrl.SelectedIndex);
			return r + Do(f, () => Invoke(f.tcLeftTop, typeof(LANLALOR.WCL.TabContainer), "btnClose_Click", null, EventArgs.Empty), panes);
		}

		[WindowFact]
		public void FolderTreeClicksKeysAndFoldersMadeOutside()
		{
			using (ValviDorSession vd = new ValviDorSession())
			{
				Directory.CreateDirectory(Path.Combine(vd.Home, "treeA", "inA"));
				Directory.CreateDirectory(Path.Combine(vd.Home, "treeB"));
				Assert.Equal(";マイ ドキュメント;treeB;treeA,treeA*;Loading...,treeA,treeA*;inA;inA,made;inA,renamed;inA;True",
					vd.Run("ValviDorBrowseTests.Tree", Path.Combine(vd.Home, "treeA")));
			}
		}

		public static string Tree(MainForm f, string[] args)
		{
			TreeView tree = f.TreeView.InnerTreeView;
			// With no tab a click opens one, then a click shows the folder in it; Shift+click also opens a new tab.
			string r = Do(f, () => ClickNode(tree, tree.Nodes[0].Nodes[0], MouseButtons.Left), Tabs) + Do(f, () => ClickNode(tree, ChildNode(tree.SelectedNode, "treeB"), MouseButtons.Left), Tabs);
			X.Hold(0xffe1, true);
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(f, () => Control.ModifierKeys == Keys.Shift));
			r += Do(f, () => ClickNode(tree, ChildNode(tree.SelectedNode.Parent, "treeA"), MouseButtons.Left), Tabs);
			X.Hold(0xffe1, false);
			// The middle button's command from the settings: a tab in the background, read when shown.
			FileController.GetInstance().Setting.TreeViewMiddleClickAction = "TreeNewWinBackGroundCommand";
			r += Do(f, () => ClickNode(tree, ChildNode(tree.Nodes[0].Nodes[0], "treeB"), MouseButtons.Middle), Tabs);
			// The tree follows the list into a folder, and shows folders made, renamed and removed outside.
			Do(f, () => ListKey(f, "inA", Keys.Enter), Tabs);
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(f, () => tree.SelectedNode.Text == "inA"));
			Func<MainForm, string> siblings = l => string.Join(",", tree.SelectedNode.Parent.Nodes.Cast<TreeNode>().Select(n => n.Text));
			r += Do(f, () => { }, siblings) + Do(f, () => Directory.CreateDirectory(Path.Combine(args[0], "made")), siblings);
			r += Do(f, () => Directory.Move(Path.Combine(args[0], "made"), Path.Combine(args[0], "renamed")), siblings) + Do(f, () => Directory.Delete(Path.Combine(args[0], "renamed")), siblings);
			// Tab goes from the tree to the list.
			ValviDorSession.OnUI(f, () => { f.Activate(); tree.Focus(); });
			return r + Press(f, l => List(l).listView.Focused.ToString(), 0xff09);
		}

		[WindowFact]
		public void KeyboardCommandsOfTheWindowAndTheList()
		{
			using (ValviDorSession vd = new ValviDorSession())
			{
				string dir = Directory.CreateDirectory(Path.Combine(vd.Home, "keys", "sub")).Parent.FullName;
				File.WriteAllText(Path.Combine(dir, "f.txt"), "f");
				Assert.Equal(";sub,新しいフォルダ True;False;3;f.txt;True;マイ コンピュータ*,keys;マイ コンピュータ,keys*;keys;sub;keys;RenameHistoryForm",
					vd.Run("ValviDorBrowseTests.KeyCommands", dir, Path.Combine(vd.Home, ".local/share/Trash/files")));
			}
		}

		public static string KeyCommands(MainForm f, string[] args)
		{
			// The keys come from the X server's keyboard to the focused list, as a user's do.
			Do(f, () => { f.cbAddress.Text = args[0]; f.btnAddressMove.PerformClick(); f.Activate(); List(f).listView.Focus(); }, Items);
			Func<MainForm, string> editing = l => List(l).IsLabelEditing.ToString();
			// Ctrl+D makes a folder and starts its rename, Escape ends it; Ctrl+A selects all; Delete recycles; F2 renames.
			string r = Press(f, l => string.Join(",", Directory.GetDirectories(args[0]).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal)) + " " + editing(l), 0xffe3, 'd');
			r += Press(f, editing, 0xff1b) + Press(f, l => List(l).listView.SelectedItems.Count.ToString(), 0xffe3, 'a');
			Do(f, () => Select(List(f), "f.txt"), Items);
			X.Press(0xffff);
			ValviDorSession.WaitFor(() => Directory.Exists(args[1]) && Directory.GetFiles(args[1]).Length > 0);
			r += ";" + string.Join(",", Directory.GetFiles(args[1]).Select(Path.GetFileName));
			Do(f, () => Select(List(f), "sub"), Items);
			r += Press(f, editing, 0xffbf);
			X.Press(0xff1b);
			// Ctrl+N opens a tab, Ctrl+Tab goes to the next, Ctrl+W closes one; Enter opens a folder, Backspace goes back.
			r += Press(f, Tabs, 0xffe3, 'n') + Press(f, Tabs, 0xffe3, 0xff09);
			Do(f, () => { f.tabCtrlWindows.SelectedIndex = 0; List(f).listView.Focus(); }, Tabs);
			r += Press(f, Tabs, 0xffe3, 'w');
			Do(f, () => Select(List(f), "sub"), Items);
			r += Press(f, Tabs, 0xff0d) + Press(f, Tabs, 0xff08);
			// F3 opens the rename history.
			X.Press(0xffc0);
			ValviDorSession.WaitFor(() => Application.OpenForms.OfType<RenameHistoryForm>().Any(h => h.Visible));
			RenameHistoryForm history = Application.OpenForms.OfType<RenameHistoryForm>().First();
			ValviDorSession.OnUI(history, () => history.Close());
			return r + ";" + history.GetType().Name;
		}

		private static string Press(MainForm f, Func<MainForm, string> show, params int[] keysyms)
		{
			X.Press(keysyms);
			return Do(f, () => { }, show);
		}

		// Alt and an arrow from the X server's keyboard to the focused list.
		private static string AltKey(MainForm f, Func<MainForm, string> show, int arrow)
		{
			ValviDorSession.OnUI(f, () => { f.Activate(); List(f).listView.Focus(); });
			return Press(f, show, 0xffe9, arrow);
		}

		[WindowFact]
		public void FilesMadeChangedAndRemovedShowWithoutRefresh()
		{
			string dir = Folder("live", "old.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				Assert.Equal(";old.txt 1 KB;new.txt 1 KB,old.txt 1 KB;new.txt 5 KB,old.txt 1 KB;new.txt 5 KB,renamed.txt 1 KB;renamed.txt 1 KB", vd.Run("ValviDorBrowseTests.Live", dir));
			}
		}

		public static string Live(MainForm f, string[] args)
		{
			// Each change shows within a few seconds: the tab is read until it shows the change.
			Func<string> list = () => ValviDorSession.OnUI(f, () => string.Join(",", List(f).listView.Items.Cast<ListViewItem>()
				.OrderBy(i => i.Text, StringComparer.Ordinal).Select(i => i.Text + " " + i.SubItems[1].Text)));
			Func<string, bool, string> shows = (text, present) => { string s = null; ValviDorSession.WaitFor(() => (s = list()).Contains(text) == present); return ";" + s; };
			string r = Do(f, () => { }, l => list());
			File.WriteAllText(Path.Combine(args[0], "new.txt"), "1");
			r += shows("new.txt", true);
			File.WriteAllText(Path.Combine(args[0], "new.txt"), new string('x', 5000));
			r += shows("new.txt 5 KB", true);
			File.Move(Path.Combine(args[0], "old.txt"), Path.Combine(args[0], "renamed.txt"));
			// The new name may show a moment before the old one goes (as a new file, then a removed one).
			shows("renamed.txt", true);
			r += shows("old.txt", false);
			File.Delete(Path.Combine(args[0], "new.txt"));
			return r + shows("new.txt", false);
		}

		#region Helpers

		private static string Folder(string name, string file)
		{
			string dir = Directory.CreateDirectory(Path.Combine(TestUtil.NewDir(), name)).FullName;
			File.WriteAllText(Path.Combine(dir, file), file);
			return dir;
		}

		/// <summary>
		/// Runs action on the UI thread, waits until the tabs and the active list stay the same for half a second
		/// (folders are read on a worker thread), and returns ";" and what show reads from the window.
		/// </summary>
		private static string Do(MainForm f, MethodInvoker action, Func<MainForm, string> show)
		{
			ValviDorSession.OnUI(f, action);
			string last = null;
			ValviDorSession.WaitFor(delegate()
			{
				Thread.Sleep(500);
				string now = ValviDorSession.OnUI(f, () => Tabs(f) + Items(f) + (f.ActiveMdiChild != null && List(f).IsSetSelectPath));
				bool same = now == last;
				last = now;
				return same;
			});
			return ";" + ValviDorSession.OnUI(f, () => show(f));
		}

		/// <summary>
		/// The tabs' titles, with the lock icon's index and * on the selected one.
		/// </summary>
		private static string Tabs(MainForm f)
		{
			return string.Join(",", f.tabCtrlWindows.TabPages.Cast<TabPage>().Select(t => t.Text + (t.ImageIndex >= 0 ? "[" + t.ImageIndex + "]" : "") + (t == f.tabCtrlWindows.SelectedTab && f.tabCtrlWindows.TabCount > 1 ? "*" : "")));
		}

		private static ListViewForm List(MainForm f)
		{
			return (ListViewForm)f.ActiveMdiChild;
		}

		private static string Items(MainForm f)
		{
			return f.ActiveMdiChild == null ? "" : string.Join(",", List(f).listView.Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		private static string Folder(MainForm f)
		{
			return Path.GetFileName(List(f).listView.SelectDirPath);
		}

		private static void Select(ListViewForm list, string name)
		{
			list.listView.SelectedItems.Clear();
			list.listView.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
		}

		private static void ListKey(MainForm f, string name, Keys keys)
		{
			if (name != null)
			{
				Select(List(f), name);
			}
			Invoke(List(f).listView, typeof(Control), "OnKeyDown", new KeyEventArgs(keys));
		}

		// A key as the form gets it before its controls (menu shortcuts, ProcessCmdKey), or as the list's KeyDown.
		private static void Key(Control control, Keys keys)
		{
			Invoke(control, typeof(Control), "ProcessCmdKey", Message.Create(control.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero), keys);
		}

		private static void Click(MainForm f, string menuItem)
		{
			Field<MenuItem>(f, menuItem).PerformClick();
		}

		private static void Command(string name, object args)
		{
			CommandManager.GetInstance().GetCommand(name).Execute(args);
		}

		private static void ToolBar(MainForm f, string handler, int button)
		{
			ToolBar toolBar = Field<ToolBar>(f, "toolBar");
			Invoke(toolBar, typeof(ToolBar), handler, new ToolBarButtonClickEventArgs(toolBar.Buttons[button]));
		}

		// The mouse on the tab strip, x pixels into the tab at index; the tab menu's item on the tab pressed.
		private static void TabMouse(MainForm f, MouseButtons button, int index, int x, params string[] handlers)
		{
			Rectangle tab = f.tabCtrlWindows.GetTabRect(index);
			foreach (string handler in handlers)
			{
				Invoke(f.tabCtrlWindows, typeof(Control), handler, new MouseEventArgs(button, 1, tab.X + x, tab.Y + tab.Height / 2, 0));
			}
		}

		private static void TabMenu(MainForm f, int index, MenuItem item)
		{
			TabMouse(f, MouseButtons.Right, index, 5, "OnMouseDown");
			item.PerformClick();
		}

		private static void Recent(MainForm f, int index)
		{
			f.mnFileCloseRecent.PerformSelect();
			f.mnFileCloseRecent.MenuItems[index].PerformClick();
		}

		private static void ClickNode(TreeView tree, TreeNode node, MouseButtons button)
		{
			node.EnsureVisible();
			foreach (string handler in new string[] { "OnMouseDown", "OnMouseUp" })
			{
				Invoke(tree, typeof(Control), handler, new MouseEventArgs(button, 1, node.Bounds.X + 5, node.Bounds.Y + 5, 0));
			}
		}

		private static TreeNode ChildNode(TreeNode node, string text)
		{
			node.Expand();
			return node.Nodes.Cast<TreeNode>().First(n => n.Text == text);
		}

		private static void Invoke(object target, Type type, string method, params object[] args)
		{
			type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
		}

		#endregion
	}
}
