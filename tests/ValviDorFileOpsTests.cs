using System;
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
			Select(form, src, "b.txt");
			Click(form, "mnEditCopyAdd");
			string clip = OnUI(form, () => string.Join("|", ClipBoardUtil.GetFilePathArray().Select(Path.GetFileName)));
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
			return clip + " " + cut;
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
		public void ClipboardCopyCutPasteAndMoveHere()
		{
			string src = NewFolder("a.txt", "b.txt"), dst = NewFolder();
			using (ValviDorSession vd = new ValviDorSession(src))
			{
				Assert.Equal("a.txt|b.txt True", vd.Run("ValviDorFileOpsTests.ClipboardSteps", src, dst));
			}
		}
	}
}
