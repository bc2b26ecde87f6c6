using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace LANLALOR.Tests
{
	/// <summary>
	/// Helpers shared by the tests: a fresh folder, the build's output folder and a program run under Mono.
	/// </summary>
	public static class TestUtil
	{
		public static readonly string OutDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourcePath())), "out");

		private static string SourcePath([CallerFilePath] string path = "")
		{
			return path;
		}

		public static string NewDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "lanlalor-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Runs a managed program under Mono with MONO_IOMAP=all, as the README starts it; returns its output.
		/// </summary>
		public static string RunMono(string exe, string args, string workDir, int timeoutMs = 120000)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args);
			psi.WorkingDirectory = workDir;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardInput = true;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(psi))
			{
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit(timeoutMs);
				return output;
			}
		}
	}
}
