/*
 * Tests the explorer controls against folders the tests make under the temp directory and the
 * user's desktop. The first two tests read shell items: a folder's subfolders and files with size,
 * write time, type name and attributes, and the chain of parents from a path up through My
 * Computer to the desktop. The tree test shows a form, expands ExplorerTree down to a nested
 * folder, then calls AddNode, RenameNode and DeleteNode after each change on disk. The
 * notification test registers the form for desktop changes and pumps messages until the create
 * notice arrives.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// LANLALOR.ExplorerControls on folders that the tests make: shell items, the folder tree, change notices.
	/// </summary>
	public class ExplorerControlsTests
	{
		[Fact]
		public void ItemListsSubfoldersAndFilesWithSizesTimesAttributesAndParent()
		{
			string dir = TestUtil.NewDir();
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			string file = Path.Combine(dir, "data.bin");
			// 1500 bytes gives Length 1500 but ItemSize "2 KB", so the size text rounds up to
			// whole kilobytes instead of showing 1.
			File.WriteAllBytes(file, new byte[1500]);
			DateTime written = new DateTime(2010, 1, 2, 9, 5, 0);
			File.SetLastWriteTime(file, written);
			string hidden = Path.Combine(dir, ".hidden");
			File.WriteAllText(hidden, "x");
			// Only ReadOnly is set here; the "RH" asserted below shows that the leading dot alone
			// marks the item hidden.
			File.SetAttributes(hidden, FileAttributes.ReadOnly);

			CShItem folder = new CShItem(dir);
			Assert.True(folder.IsFolder && folder.IsFileSystem);
			CShItem[] subs = folder.GetDirectories();
			Assert.Single(subs);
			Assert.Equal("sub", subs[0].DisplayName);
			Assert.Equal("ファイル フォルダ", subs[0].TypeName);
			// Same, not Equal: the child keeps the very folder object it was read from.
			Assert.Same(folder, subs[0].Parent);

			ArrayList items = folder.GetItems();
			// Folders come before files, and .hidden before data.bin, which is why GetFiles()[1]
			// is data.bin.
			Assert.Equal(new[] { "sub", ".hidden", "data.bin" }, Array.ConvertAll(items.ToArray(), i => ((CShItem)i).DisplayName));
			CShItem data = (CShItem)folder.GetFiles()[1];
			Assert.Equal(file, data.Path);
			Assert.Equal(1500, data.Length);
			Assert.Equal("2 KB", data.ItemSize);
			Assert.Equal(written, data.LastWriteTime);
			Assert.Equal("BIN ファイル", data.TypeName);
			Assert.Equal("RH", ((CShItem)items[1]).ItemAttributes);

			Assert.Equal(dir, new CShItem(file).Parent.Path);
			// A path that is not there fails in the constructor instead of giving an empty item.
			Assert.Throws<FileNotFoundException>(() => new CShItem(Path.Combine(dir, "missing")));
		}

		[Fact]
		public void MyComputerListsTheRootDrive()
		{
			CShItem myComputer = new CShItem(ShellDll.CSIDL.MYCOMPUTER);
			Assert.Equal("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", myComputer.Path);
			Assert.False(myComputer.IsFileSystem);
			CShItem root = null;
			// Drives are found by Path rather than by position; the root drive's Path is "/".
			foreach (CShItem drive in myComputer.GetItems())
			{
				if (drive.Path == "/")
				{
					root = drive;
				}
			}
			Assert.NotNull(root);
			Assert.True(root.IsDisk && root.IsFileSystem);
			// GetDeskTop hands back one shared instance, so it is the same object as My Computer's
			// parent.
			Assert.Same(CShItem.GetDeskTop(), myComputer.Parent);
			// A folder's parents end at the drive, then My Computer, then the desktop.
			Assert.Equal("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", new CShItem("/tmp").Parent.Parent.Path);
		}

		[Fact]
		public void TreeExpandsToNestedFolderAndFollowsAddRenameDelete()
		{
			string dir = TestUtil.NewDir();
			string nested = Path.Combine(dir, "a", "b");
			Directory.CreateDirectory(nested);
			Directory.CreateDirectory(Path.Combine(dir, "a", "x10"));
			Directory.CreateDirectory(Path.Combine(dir, "a", "x9"));
			using (Form form = new Form())
			{
				ExplorerTree tree = new ExplorerTree();
				tree.Dock = DockStyle.Fill;
				form.Controls.Add(tree);
				form.Show();
				tree.Initialize();
				Assert.Same(CShItem.GetDeskTop(), tree.RootItem);
				Assert.Same(tree.Root, tree.InnerTreeView.SelectedNode);
				Assert.Equal("マイ ドキュメント", tree.Root.Nodes[0].Text);

				Assert.True(tree.ExpandANode(new CShItem(nested)));
				Assert.Equal(nested, tree.SelectedItem.Path);
				Assert.Same(tree.InnerTreeView.SelectedNode, tree.LastExpandSelectNode);
				TreeNode a = tree.GetNodeFromPath(Path.Combine(dir, "a"));
				// x9 comes before x10, so child names compare by their numbers and not character
				// by character.
				Assert.Equal(new[] { "b", "x9", "x10" }, new[] { a.Nodes[0].Text, a.Nodes[1].Text, a.Nodes[2].Text });

				// A folder made after its parent was read is not in the tree until AddNode puts it there.
				string c = Path.Combine(dir, "a", "c");
				Directory.CreateDirectory(c);
				// The last step is not in the tree, so ExpandANode fails and stops on the deepest
				// node it reached, a.
				Assert.False(tree.ExpandANode(new CShItem(c)));
				Assert.Same(a, tree.LastExpandSelectNode);
				tree.AddNode(c);
				// AddNode puts c in its sorted place, between b and x9.
				Assert.Equal("c", a.Nodes[1].Text);
				Assert.True(tree.ExpandANode(new CShItem(c)));

				string renamed = Path.Combine(dir, "a", "renamed");
				Directory.Move(nested, renamed);
				tree.RenameNode(nested, renamed);
				Assert.Null(tree.GetNodeFromPath(nested));
				Assert.Equal("renamed", tree.GetNodeFromPath(renamed).Text);

				Directory.Delete(c);
				tree.DeleteNode(c);
				Assert.Null(tree.GetNodeFromPath(c));
				// Left are renamed, x9 and x10.
				Assert.Equal(3, a.Nodes.Count);
			}
		}

		[Fact]
		public void ShellNotificationsReportsFileMadeUnderTheDesktop()
		{
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			bool madeDesktop = !Directory.Exists(desktop);
			string dir = Path.Combine(desktop, "lanlalor-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ShellNotifications notifications = new ShellNotifications();
			try
			{
				using (Form form = new Form())
				{
					form.Show();
					ArrayList notices = new ArrayList();
					notifications.ShellNotify += delegate(NotifyInfos infos)
					{
						notices.Add(infos.Notification + " " + infos.Item1);
					};
					// The handler only runs while messages are pumped, which the DoEvents loop
					// below does.
					Assert.True(notifications.RegisterChangeNotify(form.Handle, ShellNotifications.CSIDL.CSIDL_DESKTOP, true));
					string file = Path.Combine(dir, "made.txt");
					File.WriteAllText(file, "x");
					string created = 0x2 + " " + file;	// SHCNE_CREATE
					// At most 100 rounds of 50 ms, about five seconds, before the assertion fails.
					for (int i = 0; i < 100 && !notices.Contains(created); i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					Assert.Contains(created, notices.ToArray());
					Assert.True(notifications.UnregisterChangeNotify());
				}
			}
			finally
			{
				// If the desktop folder had to be made by the test, all of it goes; otherwise only
				// the test's own folder.
				Directory.Delete(madeDesktop ? desktop : dir, true);
			}
		}
	}
}
