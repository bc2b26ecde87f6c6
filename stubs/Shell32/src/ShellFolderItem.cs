// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Shell32
{
	/// <summary>
	/// フォルダの中のアイテム (ファイル、フォルダ、ドライブ、特殊フォルダ) です。
	/// </summary>
	internal class ShellFolderItem : FolderItem
	{
		private const int E_FAIL = unchecked((int)0x80004005);

		private string _path;
		private string _name;

		internal ShellFolderItem(string path)
			: this(path, null)
		{
		}

		internal ShellFolderItem(string path, string name)
		{
			_path = path;
			_name = name;
		}

		/// <summary>表示名。特殊フォルダはその名前、ドライブは「ローカル ディスク (マウント先)」です。</summary>
		public string Name
		{
			get
			{
				if (_name != null)
				{
					return _name;
				}
				switch (_path)
				{
					case ShellFolder.DESKTOP:
						return "デスクトップ";
					case ShellFolder.MYCOMPUTER:
						return "マイ コンピュータ";
					case ShellFolder.NETWORK:
						return "マイ ネットワーク";
					case ShellFolder.RECYCLE:
						return "ごみ箱";
					case ShellFolder.CONTROLS:
						return "コントロール パネル";
				}
				return IsDrive(_path) ? "ローカル ディスク (" + _path + ")" : System.IO.Path.GetFileName(_path);
			}
		}

		public string Path
		{
			get { return _path; }
		}

		/// <summary>
		/// シンボリックリンク、またはショートカットファイル（LANLALOR.Utility の ShellLink の TargetPath 行）の
		/// リンク先を持つ IShellLinkDual です。リンクでないアイテムでは失敗します。
		/// </summary>
		public object GetLink
		{
			get
			{
				byte[] buffer = new byte[4096];
				int length = readlink(_path, buffer, buffer.Length);
				if (length < 0 && System.IO.File.Exists(_path))
				{
					string linked = new LANLALOR.Utility.ShellLink(_path).TargetPath;
					if (linked != string.Empty)
					{
						return new ShellLinkObject(linked);
					}
				}
				if (length < 0)
				{
					throw new COMException("ショートカットではありません。", E_FAIL);
				}
				string target = Encoding.UTF8.GetString(buffer, 0, length);
				return new ShellLinkObject(GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_path), target)));
			}
		}

		[DllImport("libc")]
		private static extern int readlink(string path, byte[] buffer, int size);

		/// <summary>マウントされたドライブのルートか</summary>
		internal static bool IsDrive(string path)
		{
			return Array.IndexOf(Environment.GetLogicalDrives(), path) >= 0;
		}

		/// <summary>絶対パスにし、ルート以外の末尾の区切りを除きます。</summary>
		internal static string GetFullPath(string path)
		{
			string fullPath = System.IO.Path.GetFullPath(path);
			return (fullPath.Length > 1) ? fullPath.TrimEnd('/') : fullPath;
		}
	}
}
