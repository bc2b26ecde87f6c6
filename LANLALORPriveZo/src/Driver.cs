/*
 * Toggles native-image precompilation for a list of assemblies. Main prints a banner and runs
 * Start, which stops if the settings file is missing and otherwise reads assembly paths from it.
 * The marker file decides the direction: if it is absent, each path is installed with ngen; if it
 * is present, each is deleted. Afterwards the marker is created or removed, so the next run does
 * the opposite. NgenUtil finds ngen.exe in the current runtime's directory and runs it hidden.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LANLALOR.PriveZo
{
	public class NgenUtil
	{
		public const string EXE_NAME = "ngen.exe";

		private NgenUtil()
		{}

		/// <summary>
		/// .Net Frameworkのngen.exeのあるディレクトリのパスを取得します
		/// </summary>
		public static string DotNetDirectory
		{
			get
			{
				// The separator is appended so that EXE_NAME can be concatenated directly to form
				// the full ngen path.
				return System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory() + Path.DirectorySeparatorChar;
			}
		}
		#region Install

		/// <summary>
		/// 指定したアセンブリをNgenでインストールし、起動を高速化を行います
		/// </summary>
		/// <param name="dllPath">起動を高速化するアセンブリのパス</param>
		public static void Install(string dllPath)
		{
			string dotNetDirectory = DotNetDirectory;

			string ngenPath = dotNetDirectory + EXE_NAME;
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			process.StartInfo.FileName = ngenPath;
			// Quoting keeps a path with spaces as a single argument.
			process.StartInfo.Arguments = "\"" + dllPath + "\"";

			process.Start();
			// Waits at most five seconds; if ngen is still running, the method returns anyway and
			// the caller moves on.
			process.WaitForExit(5000);
		}
		#endregion

		#region Delete

		/// <summary>
		/// 指定したアセンブリをNgenでアンインストールし、起動高速化を解除を行います
		/// </summary>
		/// <param name="dllPath">起動高速化を解除するアセンブリのパス</param>
		public static void Uninstall(string dllPath)
		{
			string dotNetDirectory = DotNetDirectory;

			string ngenPath = dotNetDirectory + EXE_NAME;

			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			process.StartInfo.FileName = ngenPath;
			// Only the file name is passed to /delete, so "C:\App\Foo.dll" becomes "Foo.dll".
			process.StartInfo.Arguments = "/delete \"" + Path.GetFileName(dllPath) + "\"";
			process.Start();
			process.WaitForExit(5000);

		}

		#endregion
	}

	#region 設定
	/// <summary>
	/// 設定クラス
	/// このクラスはsetting.configファイルを読み込みます
	/// </summary>
	public class AppSettings
	{
		/// <summary>
		/// Both paths are fixed when the type is first used, relative to the executable's folder.
		/// </summary>
		public static string FILE_SETTING = Application.StartupPath + "\\setting.config";
		public static string FILE_INSTALLED = Application.StartupPath + "\\installed.dat";

		private AppSettings()
		{}

		/// <summary>
		/// 設定ファイルが存在するかどうか
		/// </summary>
		public static bool IsSettingExists{
			get{return File.Exists(FILE_SETTING);}
		}

		/// <summary>
		/// インストール済みかどうか
		/// </summary>
		public static bool IsInstalled{
			get{return File.Exists(FILE_INSTALLED);}
		}

		/// <summary>
		/// 構成ファイルを読み込みます 
		/// </summary>
		public static string[] Read() 
		{
			System.Collections.Specialized.StringCollection list = 
				new System.Collections.Specialized.StringCollection();

			// Encoding.Default reads the file in the system's ANSI code page.
			using(StreamReader reader = new StreamReader(FILE_SETTING, System.Text.Encoding.Default))
			{
				//最後まで読み込む
				while(reader.Peek() >= 0) 
				{
					string line = reader.ReadLine();
					// Blank lines are skipped. Every other line is taken as relative to the
					// startup folder, so "lib\A.dll" becomes StartupPath + "\lib\A.dll".
					if (line != string.Empty) 
					{
						line = Application.StartupPath + "\\" + line;
						list.Add(line);
					}
				}
			}
			
			string[] strs = new string[list.Count];
			list.CopyTo(strs, 0);
			return strs;
		}

		/// <summary>
		/// installedファイルを書き込みます
		/// </summary>
		public static void WriteState(bool isInstall)
		{
			if (isInstall) 
			{
				// An existing marker is left untouched, which keeps its original timestamp.
				if (!File.Exists(FILE_INSTALLED)) 
				{
					using(FileStream fs = File.Create(FILE_INSTALLED)) 
					{
						StreamWriter sw = new StreamWriter(fs);
						sw.Write(DateTime.Now.ToString("yyyy/MM/dd H:mm:ss") + " Installed");
						sw.Close();
					}
					File.SetAttributes(FILE_INSTALLED, FileAttributes.Hidden);
				}
			}
			else
			{
				// File.Delete does not throw when the marker is already gone.
				File.Delete(FILE_INSTALLED);
			}

		}

	}

#endregion

	/// <summary>
	/// AssemblyFastLaunchのエントリーポイント
	/// </summary>
	public class Driver
	{
		[STAThread]
		private static void Main()
		{
			string logo = "*******************************************\n起動高速化ソフト PriveZo\n\nProduced by HINAプロジェクト\nhttp://www.launchpro.example/\n*******************************************\n\n";
			Console.WriteLine(logo);

			Driver driver = new Driver();
			driver.Start();

			Console.WriteLine("\n\n処理が完了しました。何かキーを押すと終了します。");
			// Blocks until Enter is pressed, so the console window stays open.
			Console.ReadLine();
		}

		private void Start()
		{
			if (!AppSettings.IsSettingExists) 
			{
				Console.WriteLine("エラー:構成ファイルが見つかりません。");
				return;
			}

			string[] fileList = AppSettings.Read();

			bool isInstall = AppSettings.IsInstalled;

			string startMessage = (isInstall) ? 
				"起動高速化の解除を開始します。\n": 
				"起動高速化を開始します。\n";
			Console.WriteLine(startMessage);

			foreach(string p in fileList) 
			{
				if (isInstall) 
				{
					NgenUtil.Uninstall(p);
					Console.WriteLine(Path.GetFileName(p) + "の起動高速化を解除をしました。");
				}
				else
				{
					NgenUtil.Install(p);
					Console.WriteLine(Path.GetFileName(p) + "の起動高速化を実行しました。");

				}
			}

			// The state is recorded only after every assembly has been processed, and it is stored
			// as the opposite of what was read at the start.
			AppSettings.WriteState(!isInstall);
		}
	}
}
