// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;
using System.Collections;
using System.IO;

namespace Shell32
{
	/// <summary>
	/// フォルダ。特殊フォルダは Linux の場所に当たります: デスクトップ (~/Desktop の中身と特殊フォルダ)、
	/// マイ コンピュータ (マウントされたドライブ)、空のネットワークとコントロール パネル、ごみ箱 (Trash) です。
	/// </summary>
	internal class ShellFolder : Folder
	{
		internal const string DESKTOP = "::{00021400-0000-0000-c000-000000000046}";
		internal const string MYCOMPUTER = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
		internal const string NETWORK = "::{208D2C60-3AEA-1069-A2D7-08002B30309D}";
		internal const string RECYCLE = "::{645FF040-5081-101B-9F08-00AA002F954E}";
		internal const string CONTROLS = MYCOMPUTER + "\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}";

		private static readonly string DESKTOP_DIR = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		private static readonly string TRASH_DIR = System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash/files");

		private string _path;

		private ShellFolder(string path)
		{
			_path = path;
		}

		internal static ShellFolder Create(object vDir)
		{
			if (vDir is string)
			{
				string path = (string)vDir;
				return Directory.Exists(path) ? new ShellFolder(ShellFolderItem.GetFullPath(path)) : null;
			}
			switch ((ShellSpecialFolderConstants)Convert.ToInt32(vDir))
			{
				case ShellSpecialFolderConstants.ssfDESKTOP:
					return new ShellFolder(DESKTOP);
				case ShellSpecialFolderConstants.ssfCONTROLS:
					return new ShellFolder(CONTROLS);
				case ShellSpecialFolderConstants.ssfDESKTOPDIRECTORY:
					return Create(DESKTOP_DIR);
				case ShellSpecialFolderConstants.ssfDRIVES:
					return new ShellFolder(MYCOMPUTER);
			}
			// Special folder numbers other than these four give null in this stub, whereas the
			// Windows shell returns folders for many more of them.
			return null;
		}

		public string Title
		{
			get { return new ShellFolderItem(_path).Name; }
		}

		public Folder ParentFolder
		{
			get
			{
				switch (_path)
				{
					case DESKTOP:
						return null;
					case MYCOMPUTER:
					case NETWORK:
					case RECYCLE:
						return new ShellFolder(DESKTOP);
					case CONTROLS:
						return new ShellFolder(MYCOMPUTER);
				}
				if (ShellFolderItem.IsDrive(_path))
				{
					return new ShellFolder(MYCOMPUTER);
				}
				return new ShellFolder(System.IO.Path.GetDirectoryName(_path));
			}
		}

		/// <summary>
		/// アイテム: フォルダが先、それぞれ名前順です。
		/// </summary>
		public FolderItems Items()
		{
			ArrayList items = new ArrayList();
			string dir = _path;
			// The Control Panel path matches no case and names no real directory, so it lists no
			// items here, unlike on Windows.
			switch (_path)
			{
				case DESKTOP:
					items.Add(new ShellFolderItem(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "マイ ドキュメント"));
					items.Add(new ShellFolderItem(MYCOMPUTER));
					items.Add(new ShellFolderItem(NETWORK));
					items.Add(new ShellFolderItem(RECYCLE));
					dir = DESKTOP_DIR;
					break;
				case MYCOMPUTER:
					foreach (string drive in Environment.GetLogicalDrives())
					{
						items.Add(new ShellFolderItem(drive));
					}
					break;
				case RECYCLE:
					dir = TRASH_DIR;
					break;
			}
			if (Directory.Exists(dir))
			{
				AddItems(items, Directory.GetDirectories(dir));
				AddItems(items, Directory.GetFiles(dir));
			}
			return new ShellFolderItemList(items);
		}

		private static void AddItems(ArrayList items, string[] paths)
		{
			Array.Sort(paths, StringComparer.OrdinalIgnoreCase);
			foreach (string path in paths)
			{
				items.Add(new ShellFolderItem(path));
			}
		}

		/// <summary>
		/// 詳細の列: 0 は名前、1 はサイズ (ファイルだけ、切り上げた KB) です。ほかの列は空です。
		/// </summary>
		public string GetDetailsOf(object vItem, int iColumn)
		{
			FolderItem item = (FolderItem)vItem;
			switch (iColumn)
			{
				case 0:
					return item.Name;
				case 1:
					return File.Exists(item.Path) ? ((new FileInfo(item.Path).Length + 1023) / 1024).ToString("#,0") + " KB" : string.Empty;
			}
			// Other columns give an empty string in this stub, while the Windows shell also fills
			// ones such as type and date modified.
			return string.Empty;
		}
	}
}
