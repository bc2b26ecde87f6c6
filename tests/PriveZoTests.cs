/*
 * Runs PriveZo.exe under Mono three times in a fresh folder whose setting.config lists a library
 * and PriveZo.exe itself: the first run writes a .so beside each listed assembly plus
 * installed.dat, the second run removes all three files, and a run after setting.config is deleted
 * prints the configuration-file error.
 */
using System.IO;
using Xunit;

namespace LANLALOR.Tests
{
	public class PriveZoTests
	{
		[Fact]
		public void FirstRunPrecompilesListedAssembliesAndSecondRunUndoesIt()
		{
			string dir = TestUtil.NewDir();
			File.Copy(Path.Combine(TestUtil.OutDir, "PriveZo.exe"), Path.Combine(dir, "PriveZo.exe"));
			Directory.CreateDirectory(Path.Combine(dir, "lib"));
			File.Copy(Path.Combine(TestUtil.OutDir, "LANLALOR.ValviDor.ShellExt.dll"), Path.Combine(dir, "lib", "LANLALOR.ValviDor.ShellExt.dll"));
			// Entries are relative to the folder PriveZo.exe runs in and use forward slashes; the
			// empty line between them does not stop the second entry from being processed, as the
			// checks on both .so files show.
			File.WriteAllText(Path.Combine(dir, "setting.config"), "lib/LANLALOR.ValviDor.ShellExt.dll\n\nPriveZo.exe\n");

			string first = TestUtil.RunMono(Path.Combine(dir, "PriveZo.exe"), "", dir);
			Assert.Contains("起動高速化を開始します。", first);
			Assert.True(File.Exists(Path.Combine(dir, "lib", "LANLALOR.ValviDor.ShellExt.dll.so")), first);
			Assert.True(File.Exists(Path.Combine(dir, "PriveZo.exe.so")), first);
			Assert.True(File.Exists(Path.Combine(dir, "installed.dat")));

			string second = TestUtil.RunMono(Path.Combine(dir, "PriveZo.exe"), "", dir);
			Assert.Contains("起動高速化の解除を開始します。", second);
			Assert.False(File.Exists(Path.Combine(dir, "lib", "LANLALOR.ValviDor.ShellExt.dll.so")));
			Assert.False(File.Exists(Path.Combine(dir, "PriveZo.exe.so")));
			Assert.False(File.Exists(Path.Combine(dir, "installed.dat")));

			File.Delete(Path.Combine(dir, "setting.config"));
			Assert.Contains("エラー:構成ファイルが見つかりません。", TestUtil.RunMono(Path.Combine(dir, "PriveZo.exe"), "", dir));
		}
	}
}
