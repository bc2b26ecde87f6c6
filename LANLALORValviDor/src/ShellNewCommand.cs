/*
 * Holds one New-menu entry (display name, extension and registry sub entry) and, on Execute,
 * creates that kind of file in the folder shown by the active ListViewForm. Execute opens
 * "extension\subEntry\ShellNew" when that subkey exists, and otherwise "extension\ShellNew". A
 * FileName value selects a template, a Command value starts a process, and any other case creates
 * a file without a template. The result is the created FileInfo, or null when no list form is
 * active, a command was started, or an error was reported.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// シェルの新規作成タブに記述のある種類のファイルを作成するコマンドを保持するクラスです。
	/// </summary>
	public class ShellNewCommand
	{
		/// <summary>ShellNewCommandインスタンを初期化を行います。</summary>
		/// <param name="name">新規コマンド名。</param>
		/// <param name="extention">拡張子。</param>
		/// <param name="subEntry">サブキー</param>
		public ShellNewCommand(String name, String extention, String subEntry)
		{
			this._name		= name;
			this._extention	= extention;
			this._subEntry	= subEntry;
		}
		/// <summary>処理を実行します。</summary>
		public FileInfo Execute()
		{
			FileInfo retFile = null;

			FileController controller = FileController.GetInstance();
			// The active form is stored in _listViewForm, replacing any value set through the
			// ListViewForm property.
			this._listViewForm = (ListViewForm)controller.MainForm.ActiveMdiChild;
			if (this._listViewForm == null)
			{
				return null;
			}

			try
			{
				// 指定拡張子のレジストリキーを開く
				RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(this._extention, false);

				// サブキーのチェック
				RegistryKey shellNewKey = null;
				if (Array.IndexOf(extKey.GetSubKeyNames(), this._subEntry) >= 0)
				{
					shellNewKey = extKey.OpenSubKey(this._subEntry + @"\ShellNew");
				}
				else
				{
					shellNewKey = extKey.OpenSubKey(@"ShellNew");
				}
				
				// ShellNewの値リストを取得
				String[] values = shellNewKey.GetValueNames();

				// テンプレートファイルが指定されているかをチェック
				if (Array.IndexOf(values, "FileName") >= 0)
				{
					// The template is looked for first at the value as written, then in the user's
					// Templates folder, then in "%windir%\SHELLNEW". If none of them exists,
					// CreateNewFile is called without a template.
					String fileName = (String)shellNewKey.GetValue("FileName");
					String tempPath = fileName;
					
					if (!LanlalorDirectory.ExistsFile(tempPath))
					{
						tempPath = Environment.GetFolderPath(Environment.SpecialFolder.Templates) + @"\" + fileName;
					}
					
					if (!LanlalorDirectory.ExistsFile(tempPath))
					{
						tempPath = Environment.GetEnvironmentVariable("windir") + @"\SHELLNEW\" + fileName;
					}
					
					if (!LanlalorDirectory.ExistsFile(tempPath))
					{
						retFile = controller.CreateNewFile(this._listViewForm.listView.SelectDirPath, this._name, this._extention);
					}
					else
					{
						retFile = controller.CreateNewFile(this._listViewForm.listView.SelectDirPath, this._name, this._extention, tempPath);
					}
				}
				// Commandが指定されているかをチェック
				else if (Array.IndexOf(values, "Command") >= 0)
				{
					String command = (String)shellNewKey.GetValue("Command");
					// The executable is taken as the quoted text, or else the text before the first
					// space, and the rest, including its leading space, becomes the argument string.
					int quoteEnd   = command.StartsWith("\"") ? command.IndexOf('"', 1) : -1;
					// For example, "app.exe /x %2" gives "app.exe" and " /x %2", while "\"a
					// b.exe\" %2" gives "a b.exe" and " %2".
					String exeName = quoteEnd > 0 ? command.Substring(1, quoteEnd - 1) : command.Split(' ')[0];
					String arg     = command.Substring(quoteEnd > 0 ? quoteEnd + 1 : exeName.Length);
					
					// "%2" becomes the list's selected directory path. The process is not waited
					// for, and retFile stays null.
					Process.Start(exeName, arg.Replace(@"%1",",").Replace(@"%2", this._listViewForm.listView.SelectDirPath));
				}
				else
				{
					retFile = controller.CreateNewFile(this._listViewForm.listView.SelectDirPath, this._name, this._extention);
				}
			}
			catch (Exception ex)
			{
				// Any exception is shown as a warning with its message, and whatever retFile
				// holds, normally null, is returned.
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
			
			return retFile;
		}

		/// <summary>ファイル新規作成の名前を取得します。</summary>
		private String _name = String.Empty;
		private String _extention = String.Empty;
		private String _subEntry = String.Empty;
		private ListViewForm _listViewForm = null;
		public ListViewForm ListViewForm
		{
			get{return this._listViewForm;}
			set{this._listViewForm = value;}
		}
	}
}
