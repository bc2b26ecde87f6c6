using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Xunit;
using static LANLALOR.Tests.ValviDorSession;

namespace LANLALOR.Tests
{
	/// <summary>
	/// Jobs 27 to 29 and 31 to 35 of ValviDor, each started in the running program as its user starts it.
	/// </summary>
	public class ValviDorSettingsTests
	{
		#region The settings dialog

		[WindowFact]
		public void SettingsDialogSavesEachTabAndRegistersTheShellExtension()
		{
			string folder = NewFolder(), data;
			string registry = Path.Combine(TestUtil.NewDir(), "registry");
			// Keys that Windows always has and a fresh Mono registry lacks (the association writes under them).
			Directory.CreateDirectory(Path.Combine(registry, "ClassesRoot", "folder", "shell"));
			Directory.CreateDirectory(Path.Combine(registry, "ClassesRoot", "directory", "shell"));
			string saved = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			try
			{
				using (ValviDorSession vd = new ValviDorSession(folder))
				{
					Assert.Equal("False|ppm.spi|Aquamarine", vd.Run("ValviDorSettingsTests.ChangeSettings", TestUtil.OutDir + "/plugins"));
					Assert.True(File.Exists(Path.Combine(vd.Home, "Desktop", "ValviDor.lnk")));
					// The dialog reads the options again (the extension registered by gacutil and regasm), then unregisters it.
					Assert.Equal("True|True|ListRefreshCommand|echo", vd.Run("ValviDorSettingsTests.ReadSettings", "unregister"));
					data = vd.DataDir;
				}
				Assert.Contains("<Name>echo</Name>", File.ReadAllText(Path.Combine(data, "CustomContext.xml")));
				Assert.Contains("<Gesture>→↓</Gesture>", File.ReadAllText(Path.Combine(data, "MouseGesture.xml")));
				Assert.Contains("<ListViewMiddleClickAction>ListRefreshCommand<", File.ReadAllText(Path.Combine(data, "ValviDor.config")));
				// Mono keeps registry keys it has read, so the next start reads the registry anew.
				using (ValviDorSession vd = new ValviDorSession(false, folder))
				{
					Assert.Equal("False|True|ListRefreshCommand|echo", vd.Run("ValviDorSettingsTests.ReadSettings"));
				}
				// Each save first keeps the previous gestures as the backup.
				Assert.Contains("<Gesture>→↓</Gesture>", File.ReadAllText(Path.Combine(data, "bakMouseGesture.xml")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", saved);
			}
		}

		public static string ChangeSettings(MainForm form, string[] args)
		{
			SettingForm dialog = OpenSettings(form);
			OnUI(form, delegate()
			{
				foreach (string option in new[] { "chkShortcutDesktop", "chkContextMenuOpen", "chkAssociateFolder" })
				{
					Find<CheckBox>(dialog, option).Checked = true;
				}
				Find<ComboBox>(dialog, "cbHoleBackColor").SelectedIndex = 3;
				Find<ComboBox>(dialog, "cbListViewWheelClickAction").SelectedValue = "ListRefreshCommand";
				// Buttons act only on the tab page in front, as for the user.
				Page(dialog, "tpCustomContext");
				Find<TextBox>(dialog, "txtContextName").Text = "echo";
				Find<TextBox>(dialog, "txtContextCommand").Text = "echo <!File!>";
				Find<Button>(dialog, "btnContextRegist").PerformClick();
				Page(dialog, "tpGesture");
				Find<TextBox>(dialog, "txtGesture").Text = "→↓";
				Find<ComboBox>(dialog, "cbGestureCommand").SelectedIndex = 4;
				Find<Button>(dialog, "btnGestureRegist").PerformClick();
				Page(dialog, "tpSusie");
				Find<ComboBox>(dialog, "cbSusiePluginDir").SelectedIndex = (int)SusieRecognizeType.Custom;
				Find<Control>(dialog, "txtSusiePluginDir").Text = args[0];
				Find<Button>(dialog, "btnReloadSusiePlugin").PerformClick();
				ListView plugins = Find<ListView>(dialog, "lvSusiePlugin");
				plugins.Items[0].Selected = true;
				Raise(plugins, "OnDoubleClick", EventArgs.Empty);
			});
			Press(form, dialog, "btnOk");
			return OnUI(form, () => dialog.Visible + "|" + Find<ListView>(dialog, "lvSusiePlugin").Items[0].Text + "|" + form.BackColor.Name);
		}

		public static string ReadSettings(MainForm form, string[] args)
		{
			SettingForm dialog = OpenSettings(form);
			string state = OnUI(form, delegate()
			{
				CheckBox shellExt = Find<CheckBox>(dialog, "chkContextMenuOpen");
				string text = shellExt.Checked + "|" + Find<CheckBox>(dialog, "chkAssociateFolder").Checked + "|"
					+ Find<ComboBox>(dialog, "cbListViewWheelClickAction").SelectedValue + "|" + Find<ListView>(dialog, "lvContext").Items[0].Text;
				shellExt.Checked &= args.Length == 0;
				return text;
			});
			Press(form, dialog, "btnOk");
			return state;
		}

		#endregion

		#region Mouse gestures

		[WindowFact]
		public void RightDragInTheListRunsTheGesturesCommand()
		{
			string folder = NewFolder(), data;
			using (ValviDorSession vd = new ValviDorSession(Path.Combine(folder, "sub")))
			{
				// ↓↑ is the default gesture of 上の階層へ.
				Assert.Equal(folder, vd.Run("ValviDorSettingsTests.Gesture", Path.Combine(folder, "sub"), "0,60", "0,-60"));
				data = vd.DataDir;
			}
			Assert.Contains("<Gesture>↓↑</Gesture>", File.ReadAllText(Path.Combine(data, "MouseGesture.xml")));
		}

		public static string Gesture(MainForm form, string[] args)
		{
			ListViewForm list = LoadedList(form);
			Point point = OnUI(form, () => list.listView.PointToScreen(new Point(100, 100)));
			MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0);
			OnUI(form, delegate()
			{
				Cursor.Position = point;
				Raise(list.listView, "OnMouseDown", right);
			});
			foreach (string stroke in args.Skip(1))
			{
				Thread.Sleep(300);
				point.Offset(int.Parse(stroke.Split(',')[0]), int.Parse(stroke.Split(',')[1]));
				OnUI(form, delegate() { Cursor.Position = point; });
			}
			Thread.Sleep(300);
			OnUI(form, delegate() { Raise(list.listView, "OnMouseUp", right); });
			WaitFor(() => OnUI(form, () => list.listView.SelectDirPath) != args[0]);
			return OnUI(form, () => list.listView.SelectDirPath);
		}

		#endregion

		#region Mouse-button actions

		[WindowFact]
		public void MiddleClicksRunTheCommandsTheSettingsAssign()
		{
			string folder = NewFolder();
			using (ValviDorSession vd = new ValviDorSession(Path.Combine(folder, "sub")))
			{
				Assert.Equal(folder + "|2|1", vd.Run("ValviDorSettingsTests.MouseActions", folder));
			}
		}

		public static string MouseActions(MainForm form, string[] args)
		{
			SettingForm dialog = OpenSettings(form);
			OnUI(form, delegate()
			{
				Find<ComboBox>(dialog, "cbListViewWheelClickAction").SelectedValue = "ListMoveParentCommand";
				Find<ComboBox>(dialog, "cbTreeViewWheelClickAction").SelectedValue = "TreeNewWinBackGroundCommand";
				Find<ComboBox>(dialog, "cbTabWheelClickAction").SelectedValue = "TabCloseCommand";
			});
			Press(form, dialog, "btnOk");
			ListViewForm list = LoadedList(form);
			OnUI(form, delegate() { Raise(list.listView, "OnMouseUp", new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0)); });
			WaitFor(() => OnUI(form, () => list.listView.SelectDirPath) == args[0]);
			// The tree follows the list; a middle click on the node of sub opens it in a tab behind.
			TreeView tree = form.TreeView.InnerTreeView;
			WaitFor(() => OnUI(form, () => tree.SelectedNode != null && tree.SelectedNode.Text == Path.GetFileName(args[0])));
			OnUI(form, delegate()
			{
				tree.SelectedNode.Expand();
				Rectangle node = tree.SelectedNode.Nodes[0].Bounds;
				Raise(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Middle, 1, node.X + 2, node.Y + 2, 0));
			});
			Func<int> tabs = () => OnUI(form, () => form.tabCtrlWindows.TabPages.Count);
			WaitFor(() => tabs() == 2);
			OnUI(form, delegate()
			{
				Rectangle tab = form.tabCtrlWindows.GetTabRect(1);
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Middle, 1, tab.X + 4, tab.Y + 4, 0);
				Raise(form.tabCtrlWindows, "OnMouseDown", e);
				Raise(form.tabCtrlWindows, "OnMouseUp", e);
			});
			WaitFor(() => tabs() == 1);
			return OnUI(form, () => list.listView.SelectDirPath) + "|2|" + tabs();
		}

		#endregion

		#region Web download

		[WindowFact]
		public void DroppedUrlIsDownloadedIntoTheFolderAndCanBeAborted()
		{
			string folder = NewFolder();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			using (HttpListener server = new HttpListener())
			{
				server.Prefixes.Add(url);
				server.Start();
				new Thread(() => Serve(server)) { IsBackground = true }.Start();
				// A longer file of the downloaded name is replaced.
				File.WriteAllText(Path.Combine(folder, "dl.txt"), new string('x', 300));
				using (ValviDorSession vd = new ValviDorSession(folder))
				{
					// A link dragged from another program (this one) onto the list with the X server's mouse.
					int[] list = vd.Run("ValviDorSettingsTests.ListPoint").Split(',').Select(int.Parse).ToArray();
					DragText(url + "get?id=1", new Point(list[0], list[1]));
					Assert.Equal("big.binのダウンロードを中止しました。", vd.Run("ValviDorSettingsTests.Download", url + "big.bin", url + "missing"));
				}
			}
			// The name comes from Content-Disposition; the aborted file stays as far as it came.
			Assert.Equal("downloaded text", File.ReadAllText(Path.Combine(folder, "dl.txt")));
			Assert.InRange(new FileInfo(Path.Combine(folder, "big.bin")).Length, 1, (1 << 22) - 1);
		}

		private static void Serve(HttpListener server)
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = server.GetContext();
					if (context.Request.Url.AbsolutePath == "/missing")
					{
						context.Response.StatusCode = 404;
						context.Response.Close();
						continue;
					}
					bool big = context.Request.Url.AbsolutePath == "/big.bin";
					byte[] data = big ? new byte[1 << 22] : Encoding.ASCII.GetBytes("downloaded text");
					if (!big)
					{
						context.Response.AddHeader("Content-Disposition", "attachment; filename=\"dl.txt\"");
					}
					context.Response.ContentLength64 = data.Length;
					// Slowly enough to be aborted; the abort ends the response and this server.
					for (int i = 0; i < data.Length; i += 1 << 16)
					{
						context.Response.OutputStream.Write(data, i, Math.Min(1 << 16, data.Length - i));
						Thread.Sleep(big ? 50 : 0);
					}
					context.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Drags text from a window of the test program to the point with the X server's mouse.
		/// </summary>
		private static void DragText(string text, Point to)
		{
			Form source = null;
			Thread thread = new Thread(() =>
			{
				Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(900, 600, 200, 100) };
				form.MouseDown += (sender, e) => form.DoDragDrop(new DataObject(DataFormats.Text, text), DragDropEffects.Copy);
				form.Shown += (sender, e) => source = form;
				Application.Run(form);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			WaitFor(() => source != null);
			X.Drag(new Point(1000, 650), () => to, 1);
			source.Invoke((MethodInvoker)source.Close);
			thread.Join();
		}

		public static string ListPoint(MainForm form, string[] args)
		{
			ListViewForm list = LoadedList(form);
			Point point = OnUI(form, () => list.listView.PointToScreen(new Point(150, 150)));
			return point.X + "," + point.Y;
		}

		public static string Download(MainForm form, string[] args)
		{
			ListViewForm list = LoadedList(form);
			string file = Path.Combine(OnUI(form, () => list.listView.SelectDirPath), "dl.txt");
			WaitFor(() => File.Exists(file) && new FileInfo(file).Length == 15);
			// A link the server does not have is logged, and the program goes on.
			Drop(form, list, args[1], "/missing");
			Drop(form, list, args[0], "/big.bin");
			// Progress shows in the status bar, whose first panel offers the abort menu.
			Func<string> status = () => OnUI(form, () => form.statusBar.Panels[0].Text);
			WaitFor(() => status().StartsWith("big.binをダウンロード中"));
			OnUI(form, () => WebDownloadManager.GetInstance().CreateAbortContextMenu().MenuItems[0].PerformClick());
			WaitFor(() => status().Contains("中止"));
			return status();
		}

		/// <summary>
		/// Drags a link over the list and drops it as Mono's X11 drop hands over a browser's link: its text, and the
		/// file list Mono makes of its text/uri-list.
		/// </summary>
		private static void Drop(MainForm form, ListViewForm list, string url, string path)
		{
			DataObject data = new DataObject(DataFormats.Text, url);
			data.SetData(DataFormats.FileDrop, new string[] { path });
			DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
			OnUI(form, () => { list.listView_DragOver(list.listView, e); list.listView_DragDrop(list.listView, e); });
		}

		#endregion

		#region The character window and the command bar

		[WindowFact]
		public void CharacterActsOnATaskAndTheCommandBarRunsTheEditMenu()
		{
			string folder = NewFolder();
			using (ValviDorSession vd = new ValviDorSession(folder))
			{
				Assert.Equal("TaskComplete|False|True|" + Path.Combine(folder, "a.txt"), vd.Run("ValviDorSettingsTests.CharaAndCommandBar", folder));
			}
			Assert.True(File.Exists(Path.Combine(folder, "sub", "a.txt")));
		}

		public static string CharaAndCommandBar(MainForm form, string[] args)
		{
			ListViewForm list = LoadedList(form);
			FileController controller = FileController.GetInstance();
			FieldInfo action = typeof(CharaForm).GetField("_action", BindingFlags.NonPublic | BindingFlags.Instance);
			// A copy queued as the paste queues it: the character copies, then rejoices.
			OnUI(form, () => controller.AddFileTask(Path.Combine(args[0], "a.txt"), Path.Combine(args[0], "sub"), LANLALOR.FileMasterService.LanlalorFileCommandTypeEnum.Copy));
			WaitFor(() => OnUI(form, () => action.GetValue(controller.CharaForm).ToString()) == "TaskComplete");
			// View>コマンドバー hides the bar and shows it again; it opens its buttons while the mouse is over it.
			ClickMenu(form, "表示", "コマンドバー");
			string result = "TaskComplete|" + OnUI(form, () => controller.CommandForm.Visible);
			ClickMenu(form, "表示", "コマンドバー");
			OnUI(form, delegate()
			{
				list.listView.Items.Cast<ListViewItem>().First(i => i.Text == "a.txt").Selected = true;
				list.listView.Focus();
				Cursor.Position = Point.Add(controller.CommandForm.Location, new Size(10, 10));
			});
			Button copyPath = Find<Button>(controller.CommandForm, "btnCopyPath");
			WaitFor(() => OnUI(form, () => copyPath.Visible));
			OnUI(form, () => copyPath.PerformClick());
			return result + "|" + OnUI(form, () => controller.CommandForm.Visible + "|" + Clipboard.GetText());
		}

		#endregion

		#region Tray, status bar, tools menu

		[WindowFact]
		public void StatusBarShowsMemoryAndClockAndTheWindowGoesToTheTray()
		{
			using (ValviDorSession vd = new ValviDorSession(NewFolder()))
			{
				string[] r = vd.Run("ValviDorSettingsTests.TrayAndStatusBar").Split('|');
				double available = double.Parse(File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemAvailable:")).Split(' ').Where(w => w != "").ElementAt(1)) / 1024;
				Assert.InRange(double.Parse(r[0].Substring("空きメモリ：".Length).TrimEnd('M', 'B')), available * 0.8, available * 1.2);
				Assert.StartsWith(DateTime.Now.ToString("yyyy/M/d"), r[1]);
				Assert.EndsWith("(20%)掃除する", r[2]);
				// The system menu's item hides the window into the tray, whose menu brings it back; with the option
				// set the close button does the same (the session then closes it from the tray).
				Assert.Equal("False|True|False", string.Join("|", r.Skip(3)));
			}
		}

		public static string TrayAndStatusBar(MainForm form, string[] args)
		{
			Func<int, string> panel = i => OnUI(form, () => form.statusBar.Panels[i].Text);
			WaitFor(() => panel(3).StartsWith("空きメモリ："));
			// Panel 3 opens the memory-cleaning menu.
			string result = panel(3) + "|" + panel(2) + "|" + OnUI(form, () => MainViewHelper.CreateMemoryCleaningMenu().MenuItems[0].Text);
			// The system menu's item sends WM_SYSCOMMAND 0x100, as Windows would (X has no system menu).
			ContextMenu tray = (ContextMenu)typeof(MainForm).GetField("contextNotify", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			OnUI(form, () => WndProc(form, 0x112, (IntPtr)0x100, IntPtr.Zero));
			result += "|" + OnUI(form, () => form.Visible);
			OnUI(form, () => tray.MenuItems[0].PerformClick());
			result += "|" + OnUI(form, () => form.Visible);
			// Windows' own tools answer as when there is nothing to act on; taskmgr (panel 4) fails and the code warns.
			foreach (string tool in new[] { "ネットワークドライブの割り当て", "ファイル名を指定して実行", "デスクトップの表示" })
			{
				ClickMenu(form, "ツール", tool);
			}
			OnUIAsync(form, () => Raise(form.statusBar, "OnPanelClick", new StatusBarPanelClickEventArgs(form.statusBar.Panels[4], MouseButtons.Left, 1, 0, 0)));
			AnswerDialog("OK");
			SettingForm dialog = OpenSettings(form);
			OnUI(form, () => Find<CheckBox>(dialog, "chkOnCloseTaskTray").Checked = true);
			Press(form, dialog, "btnOk");
			OnUIAsync(form, () => form.Close());
			WaitFor(() => !OnUI(form, () => form.Visible));
			return result + "|" + OnUI(form, () => form.Visible);
		}

		#endregion

		#region Help and version

		[WindowFact]
		public void HelpItemsKeepQuietAndVersionFormShowsTheVersion()
		{
			using (ValviDorSession vd = new ValviDorSession(NewFolder()))
			{
				Assert.Equal("True|0|ValviDor のバージョン情報|Version 1.0.0", vd.Run("ValviDorSettingsTests.Help"));
			}
		}

		public static string Help(MainForm form, string[] args)
		{
			Func<int> windows = () => OnUI(form, () => Application.OpenForms.Count);
			int before = windows();
			// F1 is the shortcut of ヘルプ...; the .chm and a browser are not here, and the code's own catch keeps quiet.
			string result = OnUI(form, () => typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { Message.Create(form.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero), Keys.F1 }).ToString());
			ClickMenu(form, "ヘルプ", "HINA");
			ClickMenu(form, "ヘルプ", "最新バージョン");
			result += "|" + (windows() - before);
			ClickMenu(form, "ヘルプ", "バージョン情報", true);
			VersionForm version = null;
			WaitFor(() => (version = OnUI(form, () => Application.OpenForms.OfType<VersionForm>().FirstOrDefault())) != null);
			result += "|" + OnUI(form, () => version.Text + "|" + Find<Label>(version, "lblVersion").Text);
			Press(form, version, "btnOk");
			return result;
		}

		#endregion

		#region Open requests

		[WindowFact]
		public void CommandLineOpensFoldersAndSelectsFilesAndCopyDataOpensMore()
		{
			string folder = NewFolder();
			string other = Path.Combine(TestUtil.NewDir(), "other");
			Directory.CreateDirectory(other);
			using (ValviDorSession vd = new ValviDorSession(folder, Path.Combine(folder, "sub", "b.txt")))
			{
				Assert.Equal("folder,sub|b.txt|True|1|other,folder,sub", vd.Run("ValviDorSettingsTests.OpenRequests", other));
			}
		}

		public static string OpenRequests(MainForm form, string[] args)
		{
			Func<string> tabs = () => OnUI(form, () => string.Join(",", form.tabCtrlWindows.TabPages.Cast<TabPage>().Select(p => p.Text.Trim())));
			WaitFor(() => tabs().Split(',').Length == 2);
			string result = tabs() + "|" + OnUI(form, () => ((ListViewForm)form.tabCtrlWindows.TabPages[1].Tag).listView.SelectedItems[0].Text);
			// A second start (here in this process: Mono's named mutex is not seen by other processes) finds the
			// mutex taken, looks for the first window with EnumWindows (the stand-in has none) and ends.
			Thread second = new Thread(() => typeof(Driver).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
			second.SetApartmentState(ApartmentState.STA);
			second.Start();
			result += "|" + second.Join(20000) + "|" + OnUI(form, () => Application.OpenForms.OfType<MainForm>().Count());
			// What the found window would receive: WM_COPYDATA with the paths, opened on the clock's next tick.
			LANLALOR.Utility.Win32.COPYDATASTRUCT data = new LANLALOR.Utility.Win32.COPYDATASTRUCT();
			data.cbData = args[0].Length * 2;
			data.lpData = Marshal.StringToHGlobalUni(args[0]);
			IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
			Marshal.StructureToPtr(data, lParam, false);
			OnUI(form, () => WndProc(form, 0x4A, IntPtr.Zero, lParam));
			// The new tab is titled "Loading..." until its folder is read.
			WaitFor(() => tabs().Split(',').Length == 3 && !tabs().Contains("Loading..."));
			return result + "|" + tabs();
		}

		#endregion

		#region Helpers

		private static string NewFolder()
		{
			string folder = Path.Combine(TestUtil.NewDir(), "folder");
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
			File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
			return folder;
		}

		// A main menu item by the start of its menu's and its own text; async for items that open a modal window.
		private static void ClickMenu(MainForm form, string top, string item, bool async = false)
		{
			MethodInvoker click = () => form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith(top))
				.MenuItems.Cast<MenuItem>().First(m => m.Text.StartsWith(item)).PerformClick();
			(async ? (Action<Control, MethodInvoker>)OnUIAsync : OnUI)(form, click);
		}

		private static SettingForm OpenSettings(MainForm form)
		{
			ClickMenu(form, "ツール", "設定", true);
			SettingForm dialog = null;
			WaitFor(() => (dialog = OnUI(form, () => Application.OpenForms.OfType<SettingForm>().FirstOrDefault(f => f.Visible))) != null);
			return dialog;
		}

		// Clicks a dialog's button and waits for the dialog's own message loop to end (the session closes the main
		// window after the last step; closed from within that loop, it would not end the program).
		private static void Press(MainForm form, Form dialog, string button)
		{
			OnUI(form, () => Find<Button>(dialog, button).PerformClick());
			WaitFor(() => !OnUI(form, () => dialog.Modal));
		}

		private static void Page(SettingForm dialog, string name)
		{
			TabPage page = Find<TabPage>(dialog, name);
			((TabControl)page.Parent).SelectedTab = page;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		// A control's input event, as Windows Forms raises it when the mouse acts on it.
		private static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		// A message to the main window as Windows would send it.
		private static void WndProc(MainForm form, int msg, IntPtr wParam, IntPtr lParam)
		{
			typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Message.Create(form.Handle, msg, wParam, lParam) });
		}

		private static ListViewForm LoadedList(MainForm form)
		{
			ListViewForm list = null;
			WaitFor(() => (list = ActiveList(form)) != null && OnUI(form, () => list.listView.Items.Count) > 0);
			return list;
		}

		#endregion
	}
}
