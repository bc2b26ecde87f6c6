/*
 * Runs the Explorer extension in child Mono processes, in two ways. One test goes through
 * ShellExtHost.exe on a file and a folder, checking the menu item the extension adds and the
 * arguments a freshly compiled ValviDor.exe receives. The other compiles a program that registers
 * and unregisters the extension. CopyShellExt lays out the app folder, Compile builds the helper
 * programs, and Run gives each child a registry and home under the test folder.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.CSharp;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// The Explorer extension: Explorer's sequence through the example host, and the settings dialog's
	/// registration through gacutil and regasm. Every run is a child process with MONO_IOMAP=all and its own registry.
	/// </summary>
	public class ShellExtTests
	{
		/// <summary>
		/// File name of the extension assembly; every app folder gets it and its .config, and
		/// Settings.exe compiles against that copy.
		/// </summary>
		private const string SHELLEXT = "LANLALOR.ValviDor.ShellExt.dll";

		[Fact]
		public void ExplorerMenuItemStartsValviDorWithTheSelectedPaths()
		{
			string dir = TestUtil.NewDir();
			string app = CopyShellExt(dir, "ShellExtHost.exe", "ShellExtHost.exe.config", "libwinstub.so");
			// Stand-in ValviDor.exe: writes the arguments it was started with beside itself.
			Compile(Path.Combine(app, "ValviDor.exe"), "class P { static void Main(string[] a) { string d = System.AppDomain.CurrentDomain.BaseDirectory;"
				+ " System.IO.File.WriteAllLines(d + \"args.tmp\", a); System.IO.File.Move(d + \"args.tmp\", d + \"args.txt\"); } }");
			// A space in the file name and a Japanese folder name check that quoting and encoding
			// survive from the host's command line to ValviDor.exe.
			string file = Path.Combine(dir, "a file.txt");
			File.WriteAllText(file, "");
			string folder = Path.Combine(dir, "フォルダ");
			Directory.CreateDirectory(folder);

			string output = Run(dir, Path.Combine(app, "ShellExtHost.exe"), "\"" + file + "\" \"" + folder + "\"");
			Assert.Contains("QueryContextMenu: 4", output);
			Assert.Contains("menu item: ValviDorで開く(&H)", output);
			string started = Path.Combine(app, "args.txt");
			// args.txt appears only once the menu click has started the compiled program, so the
			// test polls up to 300 times at 100 ms, about 30 seconds; that program writes args.tmp
			// and then moves it, so args.txt is complete once it exists.
			for (int i = 0; i < 300 && !File.Exists(started); i++)
			{
				Thread.Sleep(100);
			}
			Assert.True(File.Exists(started), output);
			Assert.Equal(new[] { file, folder }, File.ReadAllLines(started));
		}

		[Fact]
		public void SettingsOptionRegistersAndUnregistersTheExtension()
		{
			string regasm = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "regasm.exe");
			// Without regasm.exe in the runtime directory the test fails here with a setup hint,
			// rather than somewhere inside the child process.
			Assert.True(File.Exists(regasm), "stubs/regasm is not installed as " + regasm + " (README setup)");
			string dir = TestUtil.NewDir();
			string app = CopyShellExt(dir);
			// The calls of SettingForm.IsCreateShellOpen; Mono keeps registry keys it has read, so each state is read anew.
			Compile(Path.Combine(app, "Settings.exe"), "using System; using System.Windows.Forms; using LANLALOR.ValviDor.ShellExt;"
				+ " class P { static void Main(string[] a) { if (a[0] == \"on\") { ShellExt.Registration();"
				+ " Console.WriteLine(ShellExt.IsRegistation() + \" \" + ShellExt.ValidRegistration(Application.StartupPath)); }"
				+ " else { ShellExt.Unregistration(); Console.WriteLine(ShellExt.IsRegistation()); } } }",
				"System.Windows.Forms.dll", Path.Combine(app, SHELLEXT));

			string on = Run(dir, Path.Combine(app, "Settings.exe"), "on");
			Assert.EndsWith("True True", on.Trim());
			string off = Run(dir, Path.Combine(app, "Settings.exe"), "off");
			Assert.EndsWith("False", off.Trim());
		}

		private static string CopyShellExt(string dir, params string[] more)
		{
			string app = Path.Combine(dir, "app");
			Directory.CreateDirectory(app);
			// The extra names come first and the extension with its .config is always added;
			// File.Copy throws if a file is absent from the build output or already present in
			// app.
			foreach (string name in more.Concat(new[] { SHELLEXT, SHELLEXT + ".config" }))
			{
				File.Copy(Path.Combine(TestUtil.OutDir, name), Path.Combine(app, name));
			}
			return app;
		}

		private static void Compile(string exe, string source, params string[] references)
		{
			CompilerParameters options = new CompilerParameters(references, exe);
			options.GenerateExecutable = true;
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
			// A failed build fails the test, with the compiler's output as the message.
			Assert.False(results.Errors.HasErrors, string.Join("\n", results.Output.Cast<string>()));
		}

		/// <summary>
		/// Runs the program under Mono with MONO_IOMAP=all, a private registry and home in dir; returns its output.
		/// </summary>
		private static string Run(string dir, string exe, string args)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args);
			psi.WorkingDirectory = dir;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.StandardOutputEncoding = Encoding.UTF8;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
			psi.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
			using (Process p = Process.Start(psi))
			{
				// Standard output is read to the end before WaitForExit, so a child that fills the
				// pipe cannot block while the test waits; standard error is not redirected.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}
	}
}
