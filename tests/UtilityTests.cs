/*
 * Calls the LANLALOR.Utility helpers directly in the test process. They cover path splitting with
 * either separator and Linux roots, shell-folder identifiers mapped to real folders, directory
 * listing, natural-order name comparison, XML serialization, shortcut files and the mouse gesture
 * recognizer. The listing and serializer tests write into a new folder from TestUtil.NewDir, and
 * the gesture test moves the real cursor.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.Utility;
using Xunit;

namespace LANLALOR.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void PathRulesTakeBothSeparatorsAndLinuxRoots()
		{
			Assert.Equal(@"C:\a", FileUtility.GetParentDir(@"C:\a\b.txt"));
			// The parent of a top-level entry on a drive keeps its trailing separator, while
			// deeper parents have none.
			Assert.Equal(@"C:\", FileUtility.GetParentDir(@"C:\a"));
			// A backslash after forward slashes still splits the path, and the parent keeps its
			// forward-slash form.
			Assert.Equal("/tmp/x/sub", FileUtility.GetParentDir(@"/tmp/x/sub\f.txt"));
			Assert.Equal("/", FileUtility.GetParentDir("/a/"));
			Assert.Equal("f.txt", FileUtility.GetFileName(@"/tmp\x/f.txt"));

			// A Kill or Delete task has no destination: its root is empty, not an exception.
			Assert.Equal(string.Empty, FileUtility.GetPathRoot(string.Empty));
			Assert.Equal(@"C:\", FileUtility.GetPathRoot(@"C:\a\b"));
			Assert.Equal(@"\\server\share", FileUtility.GetPathRoot(@"\\server\share\dir\f"));
			// On Linux the root is the mount point, so folders on other file systems count as other drives.
			Assert.Equal("/proc/", FileUtility.GetPathRoot(@"/proc\self\status"));
			Assert.Equal("/", FileUtility.GetPathRoot("/"));
		}

		[Fact]
		public void SpecialFolderPathsMapToTheirLinuxPlaces()
		{
			// Only the identifier prefix is replaced; the rest of the path, here \x, is kept with
			// its backslash.
			Assert.Equal(FileUtility.MYDOCUMENTS + @"\x", FileUtility.GetSpecialPath(@"::{450D8FBA-AD25-11D0-98A8-0800361B1103}\x"));
			Assert.Equal(FileUtility.DESKTOP, FileUtility.GetPhisicalPath("::{00021400-0000-0000-c000-000000000046}"));
			// Identifiers are matched without regard to case: the lower-case form above and the
			// upper-case form here both name the desktop.
			Assert.True(FileUtility.IsDesktop("::{00021400-0000-0000-C000-000000000046}"));
			// ChildDir accepts exactly one level below DESKTOP and SubDir any depth, while a path
			// that merely starts with the desktop text, such as DESKTOP + "x", is below neither.
			Assert.True(FileUtility.IsDesktopChildDir(FileUtility.DESKTOP + "/a"));
			Assert.False(FileUtility.IsDesktopChildDir(FileUtility.DESKTOP + "/a/b"));
			Assert.True(FileUtility.IsDesktopSubDir(FileUtility.DESKTOP + "/a/b"));
			Assert.False(FileUtility.IsDesktopSubDir(FileUtility.DESKTOP + "x/a"));
		}

		[Fact]
		public void DirectoryListingGivesInfoUnderTheFolderPathAndFailsAsFileFind()
		{
			string dir = TestUtil.NewDir();
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			string file = Path.Combine(dir, "f.txt");
			File.WriteAllText(file, "12345");
			DateTime time = new DateTime(2005, 4, 1, 12, 0, 0);
			File.SetLastWriteTime(file, time);

			// The listing is split into Directories and Files, each entry carrying its name, size,
			// write time and parent.
			LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileInfoEntries(dir);
			LanlalorFileInfo sub = (LanlalorFileInfo)Assert.Single(entry.Directories);
			LanlalorFileInfo info = (LanlalorFileInfo)Assert.Single(entry.Files);
			Assert.True(sub.IsDirectory);
			Assert.Equal("sub", sub.Name);
			Assert.False(info.IsDirectory);
			Assert.Equal(5, info.FileSize);
			Assert.Equal(time, info.LastWriteTime);
			// A copy rebuilds destination folders by cutting the source folder off each entry's parent.
			Assert.Equal(dir, FileUtility.GetParentDir(info.Path));
			Assert.Equal(dir, info.ParentPath);

			Assert.Equal(Path.Combine(dir, "sub"), Assert.Single(LanlalorDirectory.GetFileEntries(dir).Directories));
			Assert.Throws<FileFindException>(() => LanlalorDirectory.GetFileInfoEntries(Path.Combine(dir, "gone")));
		}

		[Fact]
		public void ShellXpCompareSortsNumbersByValueAndIgnoresCase()
		{
			string[] names = { "b", "a10", "A2", "a1b" };
			// Digit runs compare by value and letters without case: a1b comes before A2 because 1
			// < 2, and A2 before a10 because 2 < 10.
			Array.Sort(names, FormatUtility.CompareShellXpMode);
			Assert.Equal(new[] { "a1b", "A2", "a10", "b" }, names);
			Assert.True(FormatUtility.IsSameString(@"C:\Work", @"c:\work"));
		}

		public class Sample
		{
			public string Name;
			public int[] Values;
		}

		[Fact]
		public void SerializerRoundTripsAndRejectsABrokenFile()
		{
			string path = Path.Combine(TestUtil.NewDir(), "s.xml");
			LanlalorSerializer serializer = new LanlalorSerializer(typeof(Sample));
			serializer.Serialize(path, new Sample { Name = "設定", Values = new[] { 1, 2 } });
			Sample read = (Sample)serializer.Deserialize(path);
			Assert.Equal("設定", read.Name);
			Assert.Equal(new[] { 1, 2 }, read.Values);

			// The favourites and settings readers fall back to their backup on this exception.
			File.WriteAllText(path, "<Sample><Name>");
			Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(path));
		}

		[Fact]
		public void ShellLinkReadsBackWhatItSaved()
		{
			string path = Path.Combine(TestUtil.NewDir(), "a.lnk");
			// The writer is disposed before the second instance opens the same path to read it.
			using (ShellLink link = new ShellLink())
			{
				link.TargetPath = "/tmp/target dir";
				link.WorkingDirectory = "/tmp";
				link.Save(path);
			}
			using (ShellLink link = new ShellLink(path))
			{
				Assert.Equal("/tmp/target dir", link.TargetPath);
				Assert.Equal("/tmp", link.WorkingDirectory);
			}
		}

		[Fact]
		public void MouseGestureTurnsCursorMovesIntoStrokes()
		{
			using (MouseGesture gesture = new MouseGesture())
			{
				ArrayList changes = new ArrayList();
				// Each cursor move changes one axis by about 100 pixels and the other by a few,
				// and that small drift must not add a stroke of its own.
				gesture.ObserveSpan = 30;
				// The handler receives the whole stroke list so far, so the records read → and
				// then →↓; the list is locked because WaitForChanges reads its Count meanwhile.
				gesture.ChangeGesture += (s, list) => { lock (changes) changes.Add(MouseGestureUtility.ConvertGestureString(list)); };
				Cursor.Position = new System.Drawing.Point(300, 300);
				gesture.StartGesture();
				Cursor.Position = new System.Drawing.Point(400, 305);
				WaitForChanges(changes, 1);
				Cursor.Position = new System.Drawing.Point(402, 400);
				WaitForChanges(changes, 2);
				Assert.Equal("→↓", MouseGestureUtility.ConvertGestureString(gesture.FinishGesture()));
				lock (changes) Assert.Equal(new object[] { "→", "→↓" }, changes.ToArray());
			}
		}

		/// <summary>
		/// Polls up to 100 times at 50 ms, about five seconds, and returns without failing; a
		/// timeout shows up in the assertions that follow.
		/// </summary>
		private static void WaitForChanges(ArrayList changes, int count)
		{
			for (int i = 0; i < 100 && changes.Count < count; i++)
			{
				Thread.Sleep(50);
			}
		}
	}
}
