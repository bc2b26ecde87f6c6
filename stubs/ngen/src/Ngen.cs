// Stand-in for the Windows SDK's ngen.exe (Native Image Generator), which Mono does not have.
// PriveZo starts it from the runtime folder: `ngen <path>` pre-compiles the assembly with `mono --aot`
// (Mono then loads <path>.so by itself); `ngen /delete <name>` removes the images made for that file name.
// The images made are listed in an index (one full path a line) so that a name can be found again.
using System;
using System.Diagnostics;
using System.IO;

namespace LANLALOR.Stubs.Ngen
{
	public class Ngen
	{
		private static readonly string IndexPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ngen", "index.txt");

		private static int Main(string[] args)
		{
			if (args.Length == 2 && (args[0] == "/delete" || args[0] == "uninstall"))
			{
				return Delete(args[1]);
			}
			if (args.Length == 1 || (args.Length == 2 && args[0] == "install"))
			{
				return Install(Path.GetFullPath(args[args.Length - 1]));
			}
			Console.Error.WriteLine("usage: ngen <path> | ngen /delete <name>");
			return 1;
		}

		private static int Install(string path)
		{
			if (!File.Exists(path))
			{
				Console.Error.WriteLine("ngen: " + path + " not found");
				return 1;
			}
			ProcessStartInfo psi = new ProcessStartInfo("mono", "--aot \"" + path + "\"");
			psi.UseShellExecute = false;
			using (Process p = Process.Start(psi))
			{
				p.WaitForExit();
				if (p.ExitCode != 0)
				{
					return p.ExitCode;
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(IndexPath));
			File.AppendAllText(IndexPath, path + "\n");
			Console.WriteLine("ngen: installed " + path + ".so");
			return 0;
		}

		private static int Delete(string name)
		{
			string[] paths = File.Exists(IndexPath) ? File.ReadAllLines(IndexPath) : new string[0];
			StringWriter kept = new StringWriter();
			int removed = 0;
			foreach (string path in paths)
			{
				if (!string.Equals(Path.GetFileName(path), name, StringComparison.OrdinalIgnoreCase))
				{
					kept.WriteLine(path);
				}
				else if (File.Exists(path + ".so"))
				{
					File.Delete(path + ".so");
					removed++;
				}
			}
			if (paths.Length > 0)
			{
				File.WriteAllText(IndexPath, kept.ToString());
			}
			Console.WriteLine("ngen: removed " + removed + " image(s) of " + name);
			return 0;
		}
	}
}
