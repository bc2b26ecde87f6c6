/*
 * Drives a running ValviDor from inside its own process. Each WindowFact test builds a folder of
 * files and starts a ValviDorSession on it, after Start has written a data file such as favourites
 * or settings. It passes the name of a public static method taking a MainForm and arguments to
 * Run, compares the string that method returns, then checks the disk. Those methods reach controls
 * only through On, which hands the call to OnUI, and wait with WaitFor or Until. Private fields
 * and protected On handlers are reached by reflection through Field and Raise.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Xunit;
using static LANLALOR.Tests.ValviDorSession;

namespace LANLALOR.Tests
{
	/// <summary>
	/// ValviDor's context menu, favorites, search, property panel, contents preview, clipboard preview and clip porch,
	/// and image viewer, each run inside ValviDor started on a folder of files the test makes.
	/// </summary>
	public class ValviDorPanelsTests
	{
		#region jobs

		[WindowFact]
		public void ContextMenuItemsAndCustomCommandWorkOnTheSelection()
		{
			// "sub/" makes an empty folder, and every file holds abc, which the copy command and
			// the paste into sub carry along.
			string dir = Folder("a.txt", "b.txt", "c.txt", "sub/");
			string outFile = Path.Combine(TestUtil.NewDir(), "custom.txt");
			// The user's custom command (kept by the settings dialog): <!File!> is the selected file.
			using (ValviDorSession vd = Start(dir, "CustomContext.xml", "<ValviDor><CustomContext><Name>写す</Name><Command>cp &lt;!File!&gt; " + outFile + "</Command></CustomContext></ValviDor>"))
			{
				// The returned text is the clipboard after パスコピー on a.txt, its full path.
				Assert.Equal(dir + "/a.txt", vd.Run("ValviDorPanelsTests.ContextMenu", dir, outFile));
				Assert.Equal("abc", File.ReadAllText(outFile));
				// b.txt was renamed to b2.txt, c.txt has left the folder and a.txt stays, because
				// its pasted copy went into sub.
				Assert.Equal(new[] { "a.txt", "b2.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
				// ごみ箱 moved c.txt into the trash under the session's Home folder, not the user's.
				Assert.True(File.Exists(Path.Combine(vd.Home, ".local/share/Trash/files/c.txt")));
				// sub received a pasted a.txt and then had its contents removed, so it ends up
				// empty but still exists.
				Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(dir, "sub")));
			}
		}

		public static string ContextMenu(MainForm form, string[] args)
		{
			string dir = args[0];
			Menu(form, "写す", "a.txt");
			// The custom command's cp runs in its own time, so the next menu waits until the
			// copied file exists.
			WaitFor(() => File.Exists(args[1]));
			Menu(form, "パスコピー", "a.txt");
			// Read right away, before Edit > Copy below puts files on the clipboard.
			string path = On(form, () => Clipboard.GetText());
			Menu(form, "名前の変更", "b.txt");
			// The rename dialog comes from the queued click, so its new-name box is filled only
			// once Open finds the form, and AnswerDialog then presses リネーム.
			WaitFor(() => Open<RenameForm>(form) != null);
			On(form, () => Field<TextBox>(Open<RenameForm>(form), "txtNewName").Text = "b2");
			AnswerDialog("リネーム");
			// No wait follows: the last WaitFor also checks that c.txt has gone.
			Menu(form, "ごみ箱", "c.txt");
			// Copied here (Edit > Copy), pasted into sub through the folder's menu, then sub's contents killed.
			Pick(form, "a.txt");
			On(form, () => form.mnEditCopy.PerformClick());
			Menu(form, "このフォルダに貼り付け", "sub");
			WaitFor(() => File.Exists(Path.Combine(dir, "sub/a.txt")));
			// The full-delete item asks for confirmation, answered Yes, and the final wait covers
			// both this delete and the earlier move to the trash.
			Menu(form, "このフォルダの中身を完全削除", "sub");
			AnswerDialog("Yes");
			WaitFor(() => Directory.GetFileSystemEntries(Path.Combine(dir, "sub")).Length == 0 && !File.Exists(Path.Combine(dir, "c.txt")));
			return path;
		}

		[WindowFact]
		public void FavoritesRunEachKindAndAreKeptInTheFavFile()
		{
			// a and b are for the folder favourites, cs is copied into cd, ms/m.txt is moved into
			// md, del.txt is deleted, k is cleaned, and sub is added later from the list's menu.
			string dir = Folder("a/a1.txt", "b/b1.txt", "cs/c.txt", "cd/", "ms/m.txt", "md/", "del.txt", "k/k.tmp", "k/keep.txt", "sub/");
			// &gt; is the escaped > between source and destination in copy and move, and kill's
			// option \.tmp$ matches k.tmp but not keep.txt.
			string fav = string.Concat(new[] {
				Fav("folder", dir + "/a", "", "FavoriteFolder"), Fav("combine", dir + "/a|" + dir + "/b", "", "FolderCombine"),
				Fav("launch", "/bin/cp", dir + "/a/a1.txt " + dir + "/launched.txt", "Launcher"), Fav("copy", dir + "/cs&gt;" + dir + "/cd", "1|", "Copy"),
				Fav("move", dir + "/ms/m.txt&gt;" + dir + "/md", "1|", "Move"), Fav("delete", dir + "/del.txt", "", "Delete"), Fav("kill", dir + "/k", "\\.tmp$", "Kill") });
			string data;
			// The seven favourites sit under one folder node, whose children Favorites counts
			// first.
			using (ValviDorSession vd = Start(dir, "ValviDor.fav", "<Favorite><Name>お気に入り</Name><IsFolder>true</IsFolder><Children>" + fav + "</Children></Favorite>"))
			{
				vd.Run("ValviDorPanelsTests.Favorites", dir);
				Assert.True(File.Exists(dir + "/cd/cs/c.txt") && File.Exists(dir + "/md/m.txt") && File.Exists(dir + "/launched.txt") && File.Exists(dir + "/k/keep.txt"));
				Assert.False(File.Exists(dir + "/ms/m.txt") || File.Exists(dir + "/del.txt") || File.Exists(dir + "/k/k.tmp"));
				data = vd.DataDir;
			}
			// Written at exit: added from the list's menu, renamed, deleted, moved below kill; the file read at start is the backup.
			Assert.Equal("folder,combine,copy,move,kill,launch2,sub", string.Join(",", System.Xml.Linq.XDocument.Load(Path.Combine(data, "ValviDor.fav")).Root.Element("Children").Elements().Select(e => e.Element("Name").Value)));
			// The backup still holds delete, so it is the file as read at start, not as written at
			// exit.
			Assert.Contains("<Name>delete</Name>", File.ReadAllText(Path.Combine(data, "bakValviDor.fav")));
		}

		public static string Favorites(MainForm form, string[] args)
		{
			string dir = args[0];
			FavoriteTreePanel panel = PanelManager.GetInstance().FavTreePanel;
			FavoriteTreeView tree = panel.FavoriteTreeView;
			// Counted before anything is added: the seven favourites the test wrote.
			Assert.Equal(7, On(form, () => tree.RootNode.Nodes.Count));
			Menu(form, "お気に入りに追加", "sub");
			// Adding opens a dialog whose OK keeps the default name, which the written file shows
			// as sub.
			AnswerDialog("&OK");
			Func<string, FavoriteTreeNode> node = name => tree.RootNode.Nodes.Cast<FavoriteTreeNode>().First(n => n.Text == name);
			// A click raises the tree's protected mouse-down and mouse-up handlers at a point
			// inside the node's bounds. It is queued with OnUIAsync because running the favourites
			// raises a question answered further on.
			Action<string> click = name => OnUIAsync(form, () =>
			{
				panel.ActivateTabPage();
				Rectangle b = node(name).Bounds;
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, b.X + 3, b.Y + b.Height / 2, 0);
				Raise(tree, "OnMouseDown", e);
				Raise(tree, "OnMouseUp", e);
			});
			// For each list window whose caption ends with text, gives the caption and its sorted
			// item names; the result stays empty until such a window has listed its items.
			Func<string, string> tab = text => On(form, () => string.Join(",", form.MdiChildren.OfType<ListViewForm>().Where(f => f.Text.EndsWith(text)).Select(f => f.Text + ":" + string.Join(",", f.listView.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t)))));
			click("folder");
			click("combine");
			// folder opens a tab on dir/a, and combine opens one tab showing the files of a and b
			// together.
			WaitFor(() => tab("/a") == dir + "/a:a1.txt" && tab("combine") == "combine:a1.txt,b1.txt");
			foreach (string name in new[] { "launch", "copy", "move", "delete", "kill" })
			{
				click(name);
			}
			// A single confirmation comes from these five clicks and is answered Yes; the wait
			// then checks every file result.
			AnswerDialog("Yes");
			WaitFor(() => !File.Exists(dir + "/k/k.tmp") && File.Exists(dir + "/md/m.txt") && File.Exists(dir + "/cd/cs/c.txt") && File.Exists(dir + "/launched.txt"));
			// Rename (label edit), delete (Del), and drag "launch2" onto "kill" (placed after it).
			On(form, () =>
			{
				Raise(tree, "OnAfterLabelEdit", new NodeLabelEditEventArgs(node("launch"), "launch2"));
				tree.SelectedNode = node("delete");
				Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
				Rectangle b = node("kill").Bounds;
				Point pt = tree.PointToScreen(new Point(b.X + 3, b.Y + b.Height / 2));
				// The drop point is converted to screen coordinates from the node's bounds, since
				// DragEventArgs carries screen positions.
				Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(node("launch2")), 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move));
			});
			// The tasks have ended, so closing asks nothing.
			WaitFor(() => !LANLALOR.FileMasterService.ServiceManager.GetInstance().FileTaskService.IsRemain);
			return "";
		}

		[WindowFact]
		public void SearchPanelFindsBySizeAndDateAndTheBarMarksItsResults()
		{
			string dir = Folder("big.log", "small.log", "deep/big2.log", "deep/old.log");
			// big.log and big2.log are made large enough for the size filter of 2, while small.log
			// and old.log keep their three bytes.
			File.WriteAllBytes(dir + "/big.log", new byte[3000]);
			File.WriteAllBytes(dir + "/deep/big2.log", new byte[5000]);
			// old.log gets an old write time, so the recent-change search leaves it out while the
			// files just written pass.
			File.SetLastWriteTime(dir + "/deep/old.log", new DateTime(2020, 1, 1));
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// In order: the active tab's caption, then the size search and the date search
				// without and with subfolders. Next come the processor check, the item selected
				// after two Next presses, and the selection after SelectMarkItems. Folders pass
				// the date search too, so deep appears in it.
				Assert.Equal("検索結果|big.log,big2.log|big.log,deep,small.log|big.log,big2.log,deep,small.log|True|big2.log|big.log,big2.log", vd.Run("ValviDorPanelsTests.Search", dir));
			}
		}

		public static string Search(MainForm form, string[] args)
		{
			SearchPanel p = PanelManager.GetInstance().SearchPanel;
			// Fills the criteria, clicks the search button, waits until that button is enabled
			// again, and returns the sorted names in the active tab.
			Func<string, bool, bool, string> search = (regex, sub, bySize) =>
			{
				On(form, () =>
				{
					p.ActivateTabPage();
					p.txtSearchLocation.Text = args[0];
					p.txtSearchString.Text = regex;
					Field<CheckBox>(p, "chkContainsSubDir").Checked = sub;
					Field<CheckBox>(p, "chkEnabledSize").Checked = bySize;
					// The size and date filters are set as opposites here: bySize turns the size
					// filter on and the date filter off, and the reverse.
					Field<NumericUpDown>(p, "nudSearchSize").Value = 2;
					p.cbSizeType.SelectedIndex = 0;
					Field<CheckBox>(p, "chkEnabledDate").Checked = !bySize;
					Field<Button>(p, "btnSearch").PerformClick();
				});
				Until(form, () => Field<Button>(p, "btnSearch").Enabled);
				return "|" + Texts(form, false);
			};
			// 2 KB or more with subfolders; changed in the last week without, then with subfolders.
			string r = search("\\.log$", true, true) + search(".", false, false) + search(".", true, false);
			// Each search ends with a beep; nothing keeps running afterwards: ValviDor waits using next to no processor time.
			TimeSpan cpu = Process.GetCurrentProcess().TotalProcessorTime;
			Thread.Sleep(2000);
			r += "|" + (Process.GetCurrentProcess().TotalProcessorTime - cpu < TimeSpan.FromSeconds(1));
			// The incremental search bar over the last results: next twice, then select the marked items.
			IncrementalSearchBar bar = form.searchBar;
			// With marking on, two Next presses over the last results for "big" leave big2.log as
			// the selected item.
			On(form, () => { bar.chkMark.Checked = true; bar.cbSearch.Text = "big"; bar.btnNext.PerformClick(); bar.btnNext.PerformClick(); });
			r += "|" + Texts(form, true);
			// SelectMarkItems is private and is called by reflection; it selects every marked
			// item, here big.log and big2.log.
			On(form, () => typeof(IncrementalSearchBar).GetMethod("SelectMarkItems", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, null));
			return On(form, () => form.tabCtrlWindows.SelectedTab.Text) + r + "|" + Texts(form, true);
		}

		[WindowFact]
		public void PropertyPanelShowsAndChangesTheSelectionAndShowsDriveFacts()
		{
			string dir = Folder("p.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// The panel showed p.txt's folder and name, and the drive preview contained
				// ファイルシステム.
				Assert.Equal(dir + "|p.txt|True", vd.Run("ValviDorPanelsTests.Property", dir));
			}
			// After the session ends, p.txt has become q.txt, read-only, with the write time set
			// in the panel.
			FileInfo q = new FileInfo(dir + "/q.txt");
			Assert.True(q.Exists && q.IsReadOnly);
			Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), q.LastWriteTime);
		}

		public static string Property(MainForm form, string[] args)
		{
			PropertyPanel p = PanelManager.GetInstance().PropertyPanel;
			On(form, () => p.ActivateTabPage());
			Pick(form, "p.txt");
			// The panel fills its fields after the selection changes, so reading them waits for
			// the name to appear.
			Until(form, () => Field<TextBox>(p, "txtFileName").Text == "p.txt");
			string shown = On(form, () => Field<TextBox>(p, "txtLoaction").Text + "|" + Field<TextBox>(p, "txtFileName").Text);
			On(form, () =>
			{
				Field<TextBox>(p, "txtFileName").Text = "q.txt";
				Field<CheckBox>(p, "chkAttReadOnly").Checked = true;
				Field<DateTimePicker>(p, "dtpWriteTime").Value = new DateTime(2020, 1, 2, 3, 4, 5);
				// The new name, the read-only flag and the write time are applied together by one
				// click.
				Field<Button>(p, "btnFilePropertyModify").PerformClick();
			});
			// A drive of マイ コンピュータ shows its facts in the contents preview.
			ListViewForm drives = On(form, () => form.AddListViewForm(ListViewType.Details, "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"));
			On(form, () => drives.Activate());
			Until(form, () => drives.listView.Items.Count > 0);
			Pick(form, On(form, () => drives.listView.Items[0].Text));
			TextBox preview = PanelManager.GetInstance().ContentsPreviewPanel.txtPreview;
			Until(form, () => preview.Text.Contains("ドライブ情報"));
			return shown + "|" + On(form, () => preview.Text.Contains("ファイルシステム"));
		}

		[WindowFact]
		public void ContentsPreviewShowsTextInItsEncodingAndImagesThroughGdiAndSusie()
		{
			string dir = Images(Folder());
			// The bytes are code page 932 with no marker, so the preview has to recognise the
			// encoding to show this text.
			File.WriteAllBytes(dir + "/sj.txt", Encoding.GetEncoding(932).GetBytes("日本語のテキスト"));
			// SusieSetting lets the contents preview use the plug-ins, so c.ppm, which only the
			// plug-in reads, still shows at 40×30.
			using (ValviDorSession vd = Start(dir, "ValviDor.config", SusieSetting))
			{
				Assert.Equal("日本語のテキスト|64×48|40×30", vd.Run("ValviDorPanelsTests.Preview", dir));
			}
		}

		public static string Preview(MainForm form, string[] args)
		{
			ContentsPreviewPanel p = PanelManager.GetInstance().ContentsPreviewPanel;
			Pick(form, "sj.txt");
			// The text box must be both visible and non-empty, so the wait passes only once the
			// text view holds the file.
			Until(form, () => p.txtPreview.Visible && p.txtPreview.Text != "");
			string r = On(form, () => p.txtPreview.Text);
			foreach (string image in new[] { "b.png", "c.ppm" })
			{
				Pick(form, image);
				// The label is cleared after each picture, so the wait for the next picture cannot
				// pass on the previous size.
				Until(form, () => p.picPreview.Visible && p.picPreview.Image != null && p.lblPreviewImage.Text != "");
				r += "|" + On(form, () => p.lblPreviewImage.Text);
				On(form, () => p.lblPreviewImage.Text = "");
			}
			return r;
		}

		[WindowFact]
		public void ClipboardPreviewAndClipPorchHandOnFiles()
		{
			string dir = Folder("a.txt", "b.txt");
			string porch = Folder("p1.txt", "p2.txt", "p3.txt");
			using (ValviDorSession vd = new ValviDorSession(dir))
			{
				// The clipboard preview showed both files, Del on the first left only b.txt's
				// path, and the porch kept p1 and p2 after copying them.
				Assert.Equal("a.txt,b.txt|" + dir + "/b.txt|p1.txt,p2.txt", vd.Run("ValviDorPanelsTests.Clip", dir, porch));
			}
			// p1 and p2 were copied, so the porch folder still holds them, while p3 was moved out.
			Assert.Equal(new[] { "a.txt", "b.txt", "p1.txt", "p2.txt", "p3.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
			Assert.Equal(new[] { "p1.txt", "p2.txt" }, Directory.GetFiles(porch).Select(Path.GetFileName).OrderBy(n => n));
		}

		public static string Clip(MainForm form, string[] args)
		{
			// Copied files (Edit > Copy) show in the clipboard preview; Del there takes one off the clipboard.
			Pick(form, "a.txt", "b.txt");
			On(form, () => form.mnEditCopy.PerformClick());
			// The panel is read from PanelManager's private field.
			ClipBoardListView clip = Field<ClipBoardPreviewPanel>(PanelManager.GetInstance(), "_clipBoardPreviewPanel").clipBoardListView;
			Until(form, () => clip.Items.Count == 2);
			string shown = On(form, () => string.Join(",", clip.Items.Cast<ListViewItem>().Select(i => i.Text)));
			// The first item, a.txt, is selected and Del is raised on the list.
			On(form, () => { clip.Items[0].Selected = true; Raise(clip, "OnKeyDown", new KeyEventArgs(Keys.Delete)); });
			string left = On(form, () => string.Join(",", ClipBoardUtil.GetFilePathArray()));
			// Files dropped on the clip porch are copied, or moved, to the active tab.
			ClipPorchPanel panel = PanelManager.GetInstance().ClipPorchPanel;
			Action<string, string[]> drop = (menu, files) => On(form, () =>
			{
				panel.ActivateTabPage();
				// The dropped paths are full paths under the porch folder, and each drop is
				// followed by the menu item that picks copy or move.
				Raise(panel.porchListView, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files.Select(f => args[1] + "/" + f).ToArray()), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Field<MenuItem>(panel, menu).PerformClick();
			});
			drop("mnClipPorchCopy", new[] { "p1.txt", "p2.txt" });
			WaitFor(() => File.Exists(args[0] + "/p2.txt"));
			string kept = On(form, () => string.Join(",", panel.porchListView.Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text))));
			// The porch list is emptied between the two drops, so the move handles p3 alone.
			On(form, () => Field<MenuItem>(panel, "mnClipPorchDeleteAll").PerformClick());
			drop("mnClipPorchMove", new[] { "p3.txt" });
			WaitFor(() => File.Exists(args[0] + "/p3.txt") && !File.Exists(args[1] + "/p3.txt"));
			return shown + "|" + left + "|" + kept;
		}

		[WindowFact]
		public void ImageViewerZoomsTurnsPagesAndClosesOnSusieAndGdiImages()
		{
			string dir = Images(Folder());
			using (ValviDorSession vd = Start(dir, "ValviDor.config", SusieSetting))
			{
				// In order: the opened file, the size after the zoom item (40x30 doubled), and the
				// size after the rotate item (width and height swapped). Then come the files after
				// Page Down and Backspace, and whether Esc disposed the viewer.
				Assert.Equal("c.ppm|{Width=80, Height=60}|{Width=60, Height=80}|b.png|c.ppm|True", vd.Run("ValviDorPanelsTests.Viewer", dir));
			}
		}

		public static string Viewer(MainForm form, string[] args)
		{
			Menu(form, "画像ビューアで開く", "c.ppm");
			// v is assigned inside the wait, and the later lambdas use the viewer found there.
			ViewerForm v = null;
			// The plug-in read the picture's size (the viewer may read it again as its window settles).
			WaitFor(() => (v = Open<ViewerForm>(form)) != null && On(form, () => Field<Label>(v, "lblStatus").Text.StartsWith("画像サイズ：40×30")));
			Func<string, string> image = size =>
			{
				// A picture that is being read again is away for a moment.
				WaitFor(() => On(form, () => Field<PictureBox>(v, "picImage").Image != null && Field<PictureBox>(v, "picImage").Image.Size.ToString() == size));
				return "|" + size;
			};
			string r = On(form, () => Path.GetFileName(v.FilePath));
			On(form, () => Field<ContextMenu>(v, "contextZoom").MenuItems[1].PerformClick());
			r += image("{Width=80, Height=60}");
			// The rotation item turns the picture a quarter turn, so 80x60 becomes 60x80.
			On(form, () => Field<ContextMenu>(v, "contextRoling").MenuItems[1].PerformClick());
			r += image("{Width=60, Height=80}");
			// Page Down and Backspace turn the pages (the folder's images, the plug-in's among them); Esc closes.
			foreach (Keys key in new[] { Keys.PageDown, Keys.Back })
			{
				// Page Down goes from c.ppm to b.png and Backspace goes back, covering both the
				// GDI+ picture and the plug-in's.
				On(form, () => Raise(v, "OnKeyDown", new KeyEventArgs(key)));
				r += "|" + On(form, () => Path.GetFileName(v.FilePath));
			}
			On(form, () => Raise(v, "OnKeyDown", new KeyEventArgs(Keys.Escape)));
			return r + "|" + On(form, () => v.IsDisposed);
		}

		#endregion

		#region helpers

		/// <summary>
		/// A fresh folder holding the named files ("x/" is a folder), each file's text "abc".
		/// </summary>
		private static string Folder(params string[] names)
		{
			// With no names, as Images uses it, this gives an empty folder.
			string dir = TestUtil.NewDir();
			foreach (string name in names)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
				if (!name.EndsWith("/"))
				{
					File.WriteAllText(Path.Combine(dir, name), "abc");
				}
			}
			return dir;
		}

		/// <summary>
		/// b.png (64x48, through GDI+) and c.ppm (40x30 binary PPM, only the Susie plug-in reads it).
		/// </summary>
		private static string Images(string dir)
		{
			// Only the size, 64x48, matters here, not the pixels.
			using (Bitmap b = new Bitmap(64, 48))
			{
				b.Save(dir + "/b.png", System.Drawing.Imaging.ImageFormat.Png);
			}
			byte[] header = Encoding.ASCII.GetBytes("P6\n40 30\n255\n");
			// The header plus 40*30*3 = 3600 bytes of 200 gives an even grey picture.
			File.WriteAllBytes(dir + "/c.ppm", header.Concat(Enumerable.Repeat((byte)200, 40 * 30 * 3)).ToArray());
			return dir;
		}

		private static string Fav(string name, string path, string option, string type)
		{
			// Values go into the XML unescaped, so callers write &gt; themselves where a path
			// needs >.
			return "<Favorite><Name>" + name + "</Name><IsFolder>false</IsFolder><Path>" + path + "</Path><Option>" + option + "</Option><CommandType>" + type + "</CommandType></Favorite>";
		}

		/// <summary>
		/// ValviDor on dir, with a data file of the per-user folder as an earlier run or the settings dialog left it.
		/// </summary>
		private static ValviDorSession Start(string dir, string file, string xml)
		{
			// The per-user data folder is emptied and refilled for each session, and the assertion
			// after the constructor checks that the session reads from it.
			string data = Path.Combine(TestUtil.OutDir, "valvidortest");
			if (Directory.Exists(data))
			{
				Directory.Delete(data, true);
			}
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, file), "<?xml version=\"1.0\"?>" + xml);
			ValviDorSession vd = new ValviDorSession(false, dir);
			Assert.Equal(data, vd.DataDir);
			return vd;
		}

		/// <summary>
		/// Settings with the Susie plug-ins taken from the build's plugins folder, also for the contents preview.
		/// </summary>
		private static readonly string SusieSetting = "<Setting><SusieRecognizeType>Custom</SusieRecognizeType><SusiePluginDir>"
			+ Path.Combine(TestUtil.OutDir, "plugins") + "</SusiePluginDir><SusiePluginUseContentsPreview>true</SusiePluginUseContentsPreview></Setting>";

		private static T On<T>(MainForm form, Func<T> func)
		{
			return OnUI(form, func);
		}

		private static void On(MainForm form, MethodInvoker action)
		{
			OnUI(form, action);
		}

		private static T Field<T>(object owner, string name)
		{
			// Private fields are found only when declared on the object's own runtime type, and an
			// unknown name throws.
			return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// The handler is matched by name and by the exact runtime type of e, so only an
			// overload declared with that type is found.
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		private static void Until(MainForm form, Func<bool> condition)
		{
			// Each poll evaluates the condition through On, so controls are read through OnUI
			// rather than directly.
			WaitFor(() => On(form, condition));
		}

		private static T Open<T>(MainForm form) where T : Form
		{
			// Takes the last such form in Application.OpenForms, or null while none is open.
			return On(form, () => Application.OpenForms.OfType<T>().LastOrDefault());
		}

		/// <summary>
		/// Selects the named items of the active tab once it lists them.
		/// </summary>
		private static void Pick(MainForm form, params string[] names)
		{
			// Items are matched by their shown text, every other item is deselected, and the list
			// view gets focus.
			ListViewForm list = ActiveList(form);
			Until(form, () => names.All(n => list.listView.Items.Cast<ListViewItem>().Any(i => i.Text == n)));
			On(form, () =>
			{
				foreach (ListViewItem item in list.listView.Items)
				{
					item.Selected = names.Contains(item.Text);
				}
				list.listView.Focus();
			});
		}

		/// <summary>
		/// Right-click menu of the selected items, as FileController.GetExplorerContextMenu builds it: clicks the item.
		/// </summary>
		private static void Menu(MainForm form, string text, params string[] names)
		{
			Pick(form, names);
			MenuItem item = On(form, () =>
			{
				ContextMenu cm = new ContextMenu();
				// Built from the selected items of the active MDI child, which Pick has just set.
				ShellMenuHelper.CreateOwnerContextMenu(cm, ListViewHelper.GetSelectedCShItems((ListViewForm)form.ActiveMdiChild));
				// StartsWith lets the caller leave out the access key or trailing text of an item.
				return cm.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith(text));
			});
			// The click is queued with OnUIAsync so a dialog it opens does not hold the test, and
			// the empty On after it goes through OnUI once more before Menu returns.
			OnUIAsync(form, () => item.PerformClick());
			On(form, () => "");
		}

		/// <summary>
		/// The active tab's items (or only the selected ones), sorted.
		/// </summary>
		private static string Texts(MainForm form, bool selected)
		{
			ListViewForm list = ActiveList(form);
			// Sorted, so the list view's own order does not matter.
			return On(form, () => string.Join(",", (selected ? list.listView.SelectedItems.Cast<ListViewItem>() : list.listView.Items.Cast<ListViewItem>()).Select(i => i.Text).OrderBy(t => t)));
		}

		#endregion
	}
}
