/*
 * Runs FileMasterService's FileTask jobs against real folders under _dir and checks the files
 * afterward. Run validates a task and queues it on ServiceManager's FileTaskService only when
 * validation leaves work to do, then polls for the task's OnEnd or OnError event. Tests that
 * expect a dialog add a handler to Application.Idle that finds the open forms through OpenForms
 * and answers them, and remove it in finally because that event is static.
 * FileTask.IsOverWriteConfirm is static too, so the constructor sets it again before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.FileMasterService;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// FileMasterService's file tasks, validated and queued on ServiceManager's FileTaskService as FileController.AddFileTask does.
	/// </summary>
	public class FileMasterServiceTests
	{
		/// <summary>
		/// CloseMessageBox finds the task's box by matching this string against the form title.
		/// </summary>
		private const string APP = "FileMasterServiceTests";
		private readonly string _dir = TestUtil.NewDir();

		public FileMasterServiceTests()
		{
			ServiceManager.GetInstance().ApplicationName = APP;
			// ConfirmFormAnswersRenameAndSkipForExistingTargets sets this to true and never sets
			// it back; resetting it here keeps later tests free of confirm forms.
			FileTask.IsOverWriteConfirm = false;
		}

		/// <summary>
		/// Returns the validation result in every case, so tests can check IsTaskComplete or
		/// ValidSuccess; a task that is rejected, or already complete after validation, never
		/// reaches the queue.
		/// </summary>
		private static FileTaskValidResult Run(FileTask task)
		{
			// With this false, validating a move inside one drive asks no question;
			// CancelInTheSameDriveMoveQuestionStopsTheMove sets it to true and calls
			// ValidateFileTask itself.
			task.ConfirmSameDriveMove = false;
			FileTaskValidResult result = task.ValidateFileTask();
			if (!result.IsTaskComplete && result.ValidSuccess)
			{
				ManualResetEvent end = new ManualResetEvent(false);
				Exception error = null;
				// Both handlers are attached before Add, so a task that ends at once still sets
				// the event.
				task.OnEnd += delegate { end.Set(); };
				task.OnError += delegate(object s, LanlalorFileEventArgs e) { error = e.Exception; };
				ServiceManager.GetInstance().FileTaskService.Add(task);
				// ended is false only when 60 s pass with neither an end nor an error.
				bool ended = WaitFor(() => end.WaitOne(0) || error != null, 60000);
				if (error != null)
				{
					// the task's warning box would hold the queue
					CloseMessageBox();
				}
				Assert.Null(error);
				Assert.True(ended, "the task did not end");
			}
			return result;
		}

		private static FileTaskValidResult Run(string source, string dest, LanlalorFileCommandTypeEnum cmd, OverWriteTypeEnum mode = OverWriteTypeEnum.Diff)
		{
			return Run(new FileTask(source, dest, cmd, mode));
		}

		/// <summary>
		/// Checks every 20 ms for at most ms / 20 rounds, then once more, so a condition that turns
		/// true during the last sleep still counts; 60000 gives 3000 rounds, and a value under 20
		/// gives a single check.
		/// </summary>
		private static bool WaitFor(Func<bool> done, int ms)
		{
			for (int i = 0; i < ms / 20 && !done(); i++)
			{
				Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>Closes the MsgBoxManager box that a task shows on its own thread; true when one was open.</summary>
		private static bool CloseMessageBox()
		{
			Form box = null;
			// The lambda stores each lookup in box, so after WaitFor box holds the last form
			// found, or null after 10 s.
			WaitFor(() => (box = OpenForms().FirstOrDefault(f => f.Text == APP && f.Visible)) != null, 10000);
			if (box != null)
			{
				// The box belongs to the task's thread, so Close has to run there through Invoke.
				box.Invoke(new MethodInvoker(box.Close));
			}
			return box != null;
		}

		/// <summary>
		/// Copies the forms into an array; if another thread changes Application.OpenForms during
		/// the copy, the InvalidOperationException gives an empty array and the polling caller
		/// tries again.
		/// </summary>
		private static Form[] OpenForms()
		{
			try
			{
				return Application.OpenForms.Cast<Form>().ToArray();
			}
			catch (InvalidOperationException)
			{
				return new Form[0];
			}
		}

		private string Make(string relative, string text)
		{
			// relative uses '/' and creates any missing parent folders; the full path is returned.
			string path = Path.Combine(_dir, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		private static byte[] Bytes(int size, int seed)
		{
			byte[] bytes = new byte[size];
			// A fixed seed gives the same bytes on every run.
			new Random(seed).NextBytes(bytes);
			return bytes;
		}

		[Fact]
		public void CopiesFolderWithSubfoldersByteForByteAndFolderTreeWithoutFiles()
		{
			string src = Path.Combine(_dir, "src");
			Make("src/a.txt", "a");
			Make("src/sub/deeper/c.txt", "c");
			Directory.CreateDirectory(Path.Combine(src, "empty"));
			// larger than one IO_SIZE chunk, with a tail off the sector size
			byte[] big = Bytes(2 * 1048576 + 300003, 1);
			File.WriteAllBytes(Path.Combine(src, "sub", "b.bin"), big);
			File.SetLastWriteTime(Path.Combine(src, "a.txt"), new DateTime(2005, 1, 1, 10, 0, 0));
			string dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;

			// Copying a folder puts the folder itself in the target, so its files land under
			// dst/src.
			Run(src, dst, LanlalorFileCommandTypeEnum.Copy);
			Assert.Equal(big, File.ReadAllBytes(Path.Combine(dst, "src", "sub", "b.bin")));
			Assert.Equal("c", File.ReadAllText(Path.Combine(dst, "src", "sub", "deeper", "c.txt")));
			Assert.Equal(new DateTime(2005, 1, 1, 10, 0, 0), File.GetLastWriteTime(Path.Combine(dst, "src", "a.txt")));
			Assert.True(Directory.Exists(Path.Combine(dst, "src", "empty")));

			string tree = Directory.CreateDirectory(Path.Combine(_dir, "tree")).FullName;
			// CopyFolderTree rebuilds the folders, including sub/deeper, but writes no files.
			Run(src, tree, LanlalorFileCommandTypeEnum.CopyFolderTree);
			Assert.True(Directory.Exists(Path.Combine(tree, "src", "sub", "deeper")));
			Assert.Empty(Directory.GetFiles(tree, "*", SearchOption.AllDirectories));
		}

		[Theory]
		[InlineData(OverWriteTypeEnum.Diff, "SAME", "new text")]
		[InlineData(OverWriteTypeEnum.Force, "same", "new text")]
		[InlineData(OverWriteTypeEnum.NoOverwrite, "SAME", "old")]
		[InlineData(OverWriteTypeEnum.Rename, "same", "new text")]
		public void AppliesOverwriteModeToExistingTargets(OverWriteTypeEnum mode, string expectA, string expectB)
		{
			// a: same size, target newer; b: size differs; c: no target
			string a = Make("src/a.txt", "same");
			string b = Make("src/b.txt", "new text");
			string c = Make("src/c.txt", "c");
			// In Diff mode a (same size, target newer) keeps "SAME" and b (size differs) is
			// replaced; Force replaces both; NoOverwrite keeps both; Rename moves each existing
			// target aside as bak_<name> and then copies.
			File.SetLastWriteTime(Make("dst/a.txt", "SAME"), DateTime.Now.AddHours(1));
			Make("dst/b.txt", "old");
			string dst = Path.Combine(_dir, "dst");
			List<string> renamed = new List<string>();
			// Several sources are passed as one string joined by '|'.
			FileTask task = new FileTask(a + "|" + b + "|" + c, dst, LanlalorFileCommandTypeEnum.Copy, mode);
			task.OnRename += delegate(object s, string from, string to) { renamed.Add(to); };

			Run(task);
			Assert.Equal(expectA, File.ReadAllText(Path.Combine(dst, "a.txt")));
			Assert.Equal(expectB, File.ReadAllText(Path.Combine(dst, "b.txt")));
			Assert.Equal("c", File.ReadAllText(Path.Combine(dst, "c.txt")));
			if (mode == OverWriteTypeEnum.Rename)
			{
				// Only a and b have targets to rename; c has none.
				Assert.Equal(2, renamed.Count);
				Assert.Contains(renamed, r => r.EndsWith("bak_b.txt"));
				Assert.Equal("SAME", File.ReadAllText(Path.Combine(dst, "bak_a.txt")));
			}
		}

		[Fact]
		public void MovesAcrossRootsAndUndoesTheMove()
		{
			// /dev/shm and the temp folder are different mounts
			string other = Path.Combine("/dev/shm", "lanlalor-test-" + Guid.NewGuid().ToString("N"));
			string src = Path.Combine(other, "moved");
			Directory.CreateDirectory(Path.Combine(src, "sub"));
			File.WriteAllText(Path.Combine(src, "sub", "m.txt"), "moved text");
			string dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;
			FileTask task = new FileTask(src, dst, LanlalorFileCommandTypeEnum.Move);

			// IsTaskComplete false shows that the move went through the queue rather than
			// finishing during validation.
			Assert.False(Run(task).IsTaskComplete);
			Assert.False(task.IsShellOpration);
			Assert.False(Directory.Exists(src));
			Assert.Equal("moved text", File.ReadAllText(Path.Combine(dst, "moved", "sub", "m.txt")));

			// Each undo task is run in turn, and each waits for its own end.
			foreach (FileTask undo in task.CreateUndoFileTask())
			{
				Run(undo);
			}
			Assert.Equal("moved text", File.ReadAllText(Path.Combine(src, "sub", "m.txt")));
			Assert.False(Directory.Exists(Path.Combine(dst, "moved")));

			// Only the folder's contents, as a filtered paste sends them: the undo takes them back into it.
			FileTask contents = new FileTask(src + "\\*.*", dst, LanlalorFileCommandTypeEnum.Move);
			Run(contents);
			Assert.Equal("moved text", File.ReadAllText(Path.Combine(dst, "sub", "m.txt")));
			foreach (FileTask undo in contents.CreateUndoFileTask())
			{
				Run(undo);
			}
			Assert.Equal("moved text", File.ReadAllText(Path.Combine(src, "sub", "m.txt")));
			// Undoing the contents move brings the files back but leaves the destination folder in
			// place.
			Assert.True(Directory.Exists(dst));
			Directory.Delete(other, true);
		}

		[Fact]
		public void CancelInTheSameDriveMoveQuestionStopsTheMove()
		{
			string file = Make("src/a.txt", "a");
			string dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;
			FileTask task = new FileTask(file, dst, LanlalorFileCommandTypeEnum.Move);
			task.ConfirmSameDriveMove = true;
			EventHandler answer = delegate
			{
				// Setting DialogResult closes the modal box, which is running its loop on the test
				// thread, where Idle fires.
				foreach (Form f in OpenForms().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm"))
				{
					f.DialogResult = DialogResult.Cancel;
				}
			};
			Application.Idle += answer;
			try
			{
				// FileController.AddFileTask queues only a valid task that is not complete.
				Assert.False(task.ValidateFileTask().ValidSuccess);
			}
			finally
			{
				Application.Idle -= answer;
			}
		}

		[Fact]
		public void MoveWithoutOverwriteKeepsTheSourcesItSkipped()
		{
			// /dev/shm keeps the source on another mount, as in MovesAcrossRootsAndUndoesTheMove.
			string other = Path.Combine("/dev/shm", "lanlalor-test-" + Guid.NewGuid().ToString("N"));
			string src = Path.Combine(other, "moved");
			Directory.CreateDirectory(src);
			File.WriteAllText(Path.Combine(src, "a.txt"), "new a");
			File.WriteAllText(Path.Combine(src, "b.txt"), "b");
			Make("dst/moved/a.txt", "old a");
			string dst = Path.Combine(_dir, "dst");

			Run(src, dst, LanlalorFileCommandTypeEnum.Move, OverWriteTypeEnum.NoOverwrite);
			Assert.Equal("old a", File.ReadAllText(Path.Combine(dst, "moved", "a.txt")));
			Assert.Equal("b", File.ReadAllText(Path.Combine(dst, "moved", "b.txt")));
			// The skipped a.txt stays in the source, and the moved b.txt is gone from it.
			Assert.Equal("new a", File.ReadAllText(Path.Combine(src, "a.txt")));
			Assert.False(File.Exists(Path.Combine(src, "b.txt")));
			Directory.Delete(other, true);
		}

		[Fact]
		public void KillsFolderWithReadOnlyFileAndCannotBeUndone()
		{
			string victim = Path.Combine(_dir, "victim");
			string locked = Make("victim/sub/locked.txt", "x");
			// The read-only file inside the folder does not stop Kill.
			File.SetAttributes(locked, FileAttributes.ReadOnly);
			FileTask task = new FileTask(victim, string.Empty, LanlalorFileCommandTypeEnum.Kill);

			Run(task);
			Assert.False(Directory.Exists(victim));
			// Kill leaves no undo, and CreateUndoFileTask throws instead.
			Assert.Throws<ApplicationException>(() => task.CreateUndoFileTask());
			// The root's contents, as フォルダの中身を完全削除 sends them, are refused before anything runs.
			FileTask root = new FileTask("/\\*.*", string.Empty, LanlalorFileCommandTypeEnum.Kill);
			Assert.Equal("/ドライブを削除することはできません。", Assert.Throws<ApplicationException>(() => root.ValidateFileTask()).Message);
		}

		[Fact]
		public void CopyQueuedAfterDeleteStillRuns()
		{
			string gone = Make("gone/g.txt", "g");
			string keep = Make("keep.txt", "k");
			string dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;
			FileTask delete = new FileTask(Path.GetDirectoryName(gone), string.Empty, LanlalorFileCommandTypeEnum.Delete);
			Assert.True(delete.ValidateFileTask().ValidSuccess);
			// The delete is queued without waiting; the checks after the copy's Run expect it to
			// have finished by the time the copy has ended.
			ServiceManager.GetInstance().FileTaskService.Add(delete);

			Run(keep, dst, LanlalorFileCommandTypeEnum.Copy);
			Assert.False(Directory.Exists(Path.GetDirectoryName(gone)));
			Assert.Equal("k", File.ReadAllText(Path.Combine(dst, "keep.txt")));
		}

		[Fact]
		public void RenamesAndRefusesAnExistingName()
		{
			string path = Make("old.txt", "r");
			Make("taken.txt", "t");

			Assert.Equal(Path.Combine(_dir, "new.txt"), LanlalorFile.Rename(path, Path.Combine(_dir, "new.txt")));
			Assert.Equal("r", File.ReadAllText(Path.Combine(_dir, "new.txt")));
			Assert.False(File.Exists(path));
			// Renaming onto an existing name throws IOException, and the file keeps the name
			// new.txt.
			Assert.Throws<IOException>(() => LanlalorFile.Rename(Path.Combine(_dir, "new.txt"), Path.Combine(_dir, "taken.txt")));
		}

		[Fact]
		public void MovesFileAndFolderToTheTrash()
		{
			string file = Make("trash me.txt", "t");
			string folder = Path.GetDirectoryName(Make("folder/f.txt", "f"));
			string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			// Pointing XDG_DATA_HOME at _dir/data puts the trash under the test folder; finally
			// restores the old value even when the move throws.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "data"));
			try
			{
				Assert.True(LanlalorFile.MoveRecycleBox(new string[] { file, folder }));
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", old);
			}
			string trash = Path.Combine(_dir, "data", "Trash");
			Assert.False(File.Exists(file));
			Assert.Equal("t", File.ReadAllText(Path.Combine(trash, "files", "trash me.txt")));
			Assert.Equal("f", File.ReadAllText(Path.Combine(trash, "files", "folder", "f.txt")));
			// The trashinfo Path line writes the space in the name as %20.
			Assert.Contains("Path=" + file.Replace(" ", "%20") + "\n", File.ReadAllText(Path.Combine(trash, "info", "trash me.txt.trashinfo")));
		}

		[Fact]
		public void AbortsRunningTaskAndReportsIt()
		{
			// 300 files keep the copy running after the first file is written.
			for (int i = 0; i < 300; i++)
			{
				Make("many/" + i + ".txt", i.ToString());
			}
			string dst = Directory.CreateDirectory(Path.Combine(_dir, "dst")).FullName;
			FileTask task = new FileTask(Path.Combine(_dir, "many"), dst, LanlalorFileCommandTypeEnum.Copy);
			ManualResetEvent written = new ManualResetEvent(false), aborted = new ManualResetEvent(false), end = new ManualResetEvent(false);
			task.StatusChange += delegate(object s, LanlalorFileEventArgs e) { if (e.StatusString.Contains("書込完了")) written.Set(); };
			task.OnAbort += delegate { aborted.Set(); };
			task.OnEnd += delegate { end.Set(); };
			Assert.True(task.ValidateFileTask().ValidSuccess);
			ServiceManager.GetInstance().FileTaskService.Add(task);

			// The status text "書込完了" marks a finished write, so Abort is called mid-copy.
			Assert.True(written.WaitOne(30000));
			Assert.True(task.Abort());
			// WaitOne(0) shows that OnAbort has already fired by the time Abort returns.
			Assert.True(aborted.WaitOne(0));
			// "ファイルタスクを中止しました。" is shown before the task ends
			Assert.True(CloseMessageBox());
			Assert.True(end.WaitOne(10000));
			// At least one file was copied, and not all 300.
			Assert.InRange(Directory.GetFiles(Path.Combine(dst, "many")).Length, 1, 299);
			// Once the task has ended, Abort returns false.
			Assert.False(task.Abort());
		}

		[Fact]
		public void ReadsFirstKilobyteOfShiftJisAndUtf8Text()
		{
			FileContentsService service = ServiceManager.GetInstance().FileContentsService;
			Encoding sjis = Encoding.GetEncoding(932);
			// Each line is 11 double-byte characters plus CR LF, 24 bytes, so 100 lines give 2400
			// bytes; 1024 = 42 × 24 + 16 ends between whole characters.
			byte[] bytes = sjis.GetBytes(string.Concat(Enumerable.Repeat("日本語のテキストです。\r\n", 100)));
			File.WriteAllBytes(Path.Combine(_dir, "sjis.txt"), bytes);
			Make("utf8.txt", "ユーティーエフ８の文章です。");

			Assert.Equal(sjis.GetString(bytes, 0, 1024), service.GetFileText1Kb(Path.Combine(_dir, "sjis.txt")));
			Assert.Equal("ユーティーエフ８の文章です。", service.GetFileText1Kb(Path.Combine(_dir, "utf8.txt")));
		}

		[Fact]
		public void ConfirmFormAnswersRenameAndSkipForExistingTargets()
		{
			string a = Make("src/a.txt", "new a");
			string b = Make("src/b.txt", "new b");
			Make("dst/a.txt", "old a");
			Make("dst/b.txt", "old b");
			string dst = Path.Combine(_dir, "dst");
			// Idle fires many times while a form is open, so seen keeps each form from being
			// answered twice.
			List<Form> seen = new List<Form>();
			bool iconLoaded = false;
			EventHandler answer = delegate
			{
				foreach (Form f in OpenForms().Where(f => (f is ConfirmForm || f is InputRenameForm) && f.Visible && !seen.Contains(f)))
				{
					seen.Add(f);
					if (f is InputRenameForm)
					{
						f.Controls["txtNewName"].Text = "a2";
						((Button)f.Controls["btnOk"]).PerformClick();
					}
					else if (seen.Count == 1)
					{
						// The first confirm form, for a.txt, is answered with Rename, which opens
						// InputRenameForm; the second, for b.txt, is answered with No.
						iconLoaded = ((PictureBox)f.Controls["picIcon"]).Image != null;
						((Button)f.Controls["btnRename"]).PerformClick();
					}
					else
					{
						((Button)f.Controls["btnNo"]).PerformClick();
					}
				}
			};
			FileTask.IsOverWriteConfirm = true;
			Application.Idle += answer;
			try
			{
				Run(a + "|" + b, dst, LanlalorFileCommandTypeEnum.Copy);
			}
			finally
			{
				Application.Idle -= answer;
			}
			// The three forms are two ConfirmForms and one InputRenameForm.
			Assert.Equal(3, seen.Count);
			Assert.True(iconLoaded);
			// The new name "a2" keeps the .txt extension, and the old target stays as it was.
			Assert.Equal("new a", File.ReadAllText(Path.Combine(dst, "a2.txt")));
			Assert.Equal("old a", File.ReadAllText(Path.Combine(dst, "a.txt")));
			Assert.Equal("old b", File.ReadAllText(Path.Combine(dst, "b.txt")));
		}
	}
}
