using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Microsoft.CSharp;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// ValviDor started as its own process from the build's folder (Driver.Main, MainForm), as the README starts it.
	/// Under the test runner Application.StartupPath is the runner's folder, so ValviDor can't run in the test
	/// process. A small driver program in the build's folder loads this assembly, serves the test's steps inside
	/// ValviDor and then runs Driver.Main; a step is a public static string Step(MainForm form, string[] args).
	/// </summary>
	public sealed class ValviDorSession : IDisposable
	{
		private const string USER = "valvidortest";
		private const string MARK = "@@valvidor ";
		private static readonly object _buildLock = new object();
		private readonly Process _process;
		private readonly System.Text.StringBuilder _errors = new System.Text.StringBuilder();

		public readonly string Home = TestUtil.NewDir();
		public readonly string DataDir = Path.Combine(TestUtil.OutDir, USER);

		public ValviDorSession(params string[] args) : this(true, args)
		{
		}

		/// <summary>
		/// Starts ValviDor with args on its command line; fresh makes its per-user folder empty first.
		/// </summary>
		public ValviDorSession(bool fresh, params string[] args)
		{
			if (fresh && Directory.Exists(DataDir))
			{
				Directory.Delete(DataDir, true);
			}
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + BuildDriver() + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
			psi.UseShellExecute = false;
			psi.WorkingDirectory = TestUtil.OutDir;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			psi.EnvironmentVariables["HOME"] = Home;
			psi.EnvironmentVariables["USER"] = USER;
			psi.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Home, ".local", "share");
			Directory.CreateDirectory(Path.Combine(Home, "Desktop"));
			_process = Process.Start(psi);
			_process.ErrorDataReceived += (sender, e) => { lock (_errors) _errors.AppendLine(e.Data); };
			_process.BeginErrorReadLine();
			Assert.Equal("ready", Read());
		}

		/// <summary>
		/// Runs the step "Class.Method" of this assembly inside ValviDor and returns what it returned.
		/// </summary>
		public string Run(string step, params string[] args)
		{
			_process.StandardInput.WriteLine(step + "\t" + string.Join("\t", args));
			_process.StandardInput.Flush();
			System.Threading.Tasks.Task<string> read = System.Threading.Tasks.Task.Run(() => Read());
			// A step that hangs (a dialog nobody answers) fails instead of holding up the run.
			if (!read.Wait(180000))
			{
				_process.Kill();
			}
			string answer = read.Result;
			Assert.True(answer.StartsWith("ok\t"), step + ": " + answer.Replace("\\n", "\n"));
			return answer.Substring(3);
		}

		/// <summary>
		/// Closes the main window as a user does and waits for ValviDor to end.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (!_process.HasExited)
				{
					_process.StandardInput.Close();
					if (!_process.WaitForExit(60000))
					{
						_process.Kill();
					}
				}
			}
			finally
			{
				_process.Dispose();
			}
		}

		private string Read()
		{
			string line;
			while ((line = _process.StandardOutput.ReadLine()) != null)
			{
				if (line.StartsWith(MARK))
				{
					return line.Substring(MARK.Length);
				}
			}
			string code = _process.WaitForExit(10000) ? _process.ExitCode.ToString() : "?";
			lock (_errors)
			{
				return "ValviDor ended (exit code " + code + ")\n" + _errors;
			}
		}

		/// <summary>
		/// The driver program: product ValviDor, as Driver.Main names its mutex and caption after it, and ValviDor's version.
		/// </summary>
		private static string BuildDriver()
		{
			string exe = Path.Combine(TestUtil.OutDir, "ValviDorTestDriver.exe");
			lock (_buildLock)
			{
				if (!File.Exists(exe) || File.GetLastWriteTimeUtc(exe) < File.GetLastWriteTimeUtc(typeof(ValviDorSession).Assembly.Location))
				{
					string source = "using System.Reflection;\n"
						+ "[assembly: AssemblyProduct(\"ValviDor\")]\n"
						+ "[assembly: AssemblyVersion(\"" + typeof(MainForm).Assembly.GetName().Version + "\")]\n"
						+ "[assembly: AssemblyInformationalVersion(\"" + typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion + "\")]\n"
						+ "public static class ValviDorTestDriver\n"
						+ "{\n"
						+ "	[System.STAThread]\n"
						+ "	public static void Main()\n"
						+ "	{\n"
						+ "		string dir = System.AppDomain.CurrentDomain.BaseDirectory;\n"
						+ "		Assembly.LoadFrom(dir + \"LANLALOR.Tests.dll\").GetType(\"LANLALOR.Tests.ValviDorSession\").GetMethod(\"Serve\").Invoke(null, null);\n"
						+ "		Assembly.LoadFrom(dir + \"ValviDor.exe\").GetType(\"LANLALOR.ValviDor.Driver\").GetMethod(\"Main\", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);\n"
						+ "	}\n"
						+ "}\n";
					CompilerParameters options = new CompilerParameters(new string[] { "System.dll" }, exe);
					options.GenerateExecutable = true;
					CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
					Assert.False(results.Errors.HasErrors, string.Join("\n", results.Output.Cast<string>()));
				}
			}
			return exe;
		}

		#region Inside ValviDor

		/// <summary>
		/// Called by the driver before Driver.Main: once the main window has started, reads steps from standard
		/// input and answers each; at the end of input it closes the main window.
		/// </summary>
		public static void Serve()
		{
			Thread thread = new Thread(delegate()
			{
				MainForm form = null;
				WaitFor(delegate()
				{
					form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
					return form != null && form.IsHandleCreated && form.Visible;
				}, 120000);
				// Application_Idle opens the folders of the command line (or restores the last ones) on the
				// first idle moment and starts the clock last; a step runs after it.
				WaitFor(delegate() { return OnUI(form, delegate() { return form.dateTimer.Enabled; }); }, 120000);
				// With no window manager the X server hands the keys to the window under the pointer, which an earlier test
				// may have left anywhere: it rests on the main window's corner, where a user's keys go to ValviDor.
				X.Move(OnUI(form, delegate() { return form.PointToScreen(new System.Drawing.Point(form.ClientSize.Width - 5, form.ClientSize.Height - 5)); }));
				Answer("ready");
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					string[] parts = line.Split('\t');
					try
					{
						int dot = parts[0].LastIndexOf('.');
						MethodInfo step = typeof(ValviDorSession).Assembly.GetType("LANLALOR.Tests." + parts[0].Substring(0, dot)).GetMethod(parts[0].Substring(dot + 1));
						Answer("ok\t" + step.Invoke(null, new object[] { form, parts.Skip(1).ToArray() }));
					}
					catch (Exception ex)
					{
						Exception inner = (ex is TargetInvocationException && ex.InnerException != null) ? ex.InnerException : ex;
						// A key that the failed step held (Shift for a click) would hold for the next steps too.
						X.LetGo();
						Answer("fail\t" + inner.ToString().Replace("\n", "\\n"));
					}
				}
				OnUIAsync(form, delegate() { form.Close(); });
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Answer(string text)
		{
			Console.Out.WriteLine(MARK + text);
			Console.Out.Flush();
		}

		/// <summary>
		/// Runs action on the UI thread and waits for it.
		/// </summary>
		public static void OnUI(Control control, MethodInvoker action)
		{
			control.Invoke(action);
		}

		public static T OnUI<T>(Control control, Func<T> func)
		{
			return (T)control.Invoke(func);
		}

		/// <summary>
		/// Starts action on the UI thread without waiting (for actions that open a modal dialog).
		/// </summary>
		public static void OnUIAsync(Control control, MethodInvoker action)
		{
			control.BeginInvoke(action);
		}

		/// <summary>
		/// Waits until condition holds; fails after timeout milliseconds.
		/// </summary>
		public static void WaitFor(Func<bool> condition, int timeout = 20000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out waiting");
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Clicks the button whose text starts with buttonText on the newest open dialog or message box.
		/// </summary>
		public static void AnswerDialog(string buttonText)
		{
			Button button = null;
			WaitFor(delegate()
			{
				Form[] forms = Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToArray();
				button = forms.Reverse().Select(f => FindButton(f, buttonText)).FirstOrDefault(b => b != null);
				return button != null;
			});
			OnUI(button, delegate() { button.PerformClick(); });
		}

		private static Button FindButton(Control parent, string text)
		{
			foreach (Control child in parent.Controls)
			{
				Button button = child as Button;
				if (button != null && button.Visible && button.Text.StartsWith(text))
				{
					return button;
				}
				button = FindButton(child, text);
				if (button != null)
				{
					return button;
				}
			}
			return null;
		}

		/// <summary>
		/// The active tab's window.
		/// </summary>
		public static ListViewForm ActiveList(MainForm form)
		{
			return OnUI(form, delegate() { return (ListViewForm)form.ActiveMdiChild; });
		}

		#endregion
	}
}
