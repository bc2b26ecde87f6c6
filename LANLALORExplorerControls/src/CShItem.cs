/*
 * Models one entry of the shell namespace: either a file or folder on disk, or one of a fixed set
 * of virtual folders keyed by "::" paths, with the virtual ones mapped onto local folders. The
 * constructors normalize the path with GetNormalPath. They then either take a display name from
 * VIRTUAL_FOLDERS or record attributes, size and times from the file system. Children come from
 * AddItems, which sets each child's parent; otherwise Parent derives one from the path, so every
 * chain ends at the desktop singleton. CreatePidl builds an item ID list from the path on first
 * use; the item owns it, and Dispose or the finalizer frees it, while GetPathFromPidl turns a list
 * back into a path.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// シェルの名前空間のアイテム (ファイル、フォルダ、ドライブ、特殊フォルダ) です。
	/// </summary>
	/// <remarks>
	/// 特殊フォルダは Linux の場所に当たります。デスクトップは ~/Desktop、マイ ドキュメントはホームフォルダ、
	/// マイ コンピュータはマウントされたドライブ、ネットワークは空、ごみ箱は freedesktop の Trash です。
	/// </remarks>
	public class CShItem : IDisposable
	{
		#region "Constants"

		internal const string DESKTOP_PATH = "::{00021400-0000-0000-c000-000000000046}";
		internal const string MYDOCUMENTS_PATH = "::{450D8FBA-AD25-11D0-98A8-0800361B1103}";
		internal const string MYCOMPUTER_PATH = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
		internal const string NETWORK_PATH = "::{208D2C60-3AEA-1069-A2D7-08002B30309D}";
		internal const string RECYCLE_PATH = "::{645FF040-5081-101B-9F08-00AA002F954E}";
		internal const string CONTROLPANEL_PATH = MYCOMPUTER_PATH + "\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}";

		/// <summary>仮想フォルダのパスと表示名です。</summary>
		private static readonly string[,] VIRTUAL_FOLDERS = {
			{ DESKTOP_PATH, "デスクトップ" },
			{ MYDOCUMENTS_PATH, "マイ ドキュメント" },
			{ MYCOMPUTER_PATH, "マイ コンピュータ" },
			{ NETWORK_PATH, "マイ ネットワーク" },
			{ RECYCLE_PATH, "ごみ箱" },
			{ CONTROLPANEL_PATH, "コントロール パネル" },
		};

		/// <summary>
		/// These folders are read once, when the type loads; ContentsPath hands them out for the
		/// desktop, My Documents and recycle bin items.
		/// </summary>
		private static readonly string DESKTOP_DIR = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		private static readonly string MYDOCUMENTS_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		private static readonly string TRASH_DIR = System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash/files");

		#endregion

		#region "Member variables"

		private static CShItem _desktop = null;
		/// <summary>
		/// Mount points used as drive roots. GetNormalPath and SetFileSystemInfo compare paths
		/// against these entries without a trailing slash, except "/" itself, and listing My
		/// Computer reloads them.
		/// </summary>
		private static string[] _drives = Environment.GetLogicalDrives();

		private string _path;
		private string _displayName = null;
		private bool _isFileSystem = false;
		/// <summary>
		/// Starts true so that virtual folders, which never reach SetFileSystemInfo, count as
		/// folders.
		/// </summary>
		private bool _isFolder = true;
		private bool _isDisk = false;
		private int _attributes = 0;
		private long _length = 0;
		private DateTime _creationTime = DateTime.MinValue;
		private DateTime _lastAccessTime = DateTime.MinValue;
		private DateTime _lastWriteTime = DateTime.MinValue;
		private CShItem _parent = null;
		/// <summary>
		/// Stays zero until PIDL is first read; the memory comes from CreatePidl and is released
		/// only through FreePidl.
		/// </summary>
		private IntPtr _pidl = IntPtr.Zero;

		#endregion

		#region "Constructors"

		/// <summary>
		/// パス (ファイルシステムのパスか "::{GUID}" の仮想フォルダ) からアイテムを作ります。
		/// </summary>
		public CShItem(string path)
		{
			// Normalizing first lets a virtual path in any letter case match the table below, and
			// gives disk paths the form that the Path comparisons elsewhere expect.
			_path = GetNormalPath(path);
			for (int i = 0; i < VIRTUAL_FOLDERS.GetLength(0); i++)
			{
				// A known virtual folder keeps no file-system data: _isFileSystem stays false, and
				// attributes, size and times keep their empty values.
				if (_path == VIRTUAL_FOLDERS[i, 0])
				{
					_displayName = VIRTUAL_FOLDERS[i, 1];
					return;
				}
			}
			// A "::" path that is not in the table does not return early; it goes through these
			// disk checks like any other path.
			FileSystemInfo info;
			// Directories are tested first, so a path that names a folder always yields a
			// DirectoryInfo.
			if (Directory.Exists(_path))
			{
				info = new DirectoryInfo(_path);
			}
			else if (File.Exists(_path))
			{
				info = new FileInfo(_path);
			}
			else
			{
				// The exception reports the path as the caller passed it, not the normalized one.
				throw new FileNotFoundException("アイテムが見つかりません。", path);
			}
			SetFileSystemInfo(info);
		}

		/// <summary>
		/// 特殊フォルダのアイテムを作ります。
		/// </summary>
		public CShItem(ShellDll.CSIDL csidl)
			: this(GetSpecialFolderPath(csidl))
		{
		}

		/// <summary>
		/// 列挙で得たファイルやフォルダのアイテムを作ります。
		/// </summary>
		private CShItem(FileSystemInfo info)
		{
			// Items built from an enumeration skip the existence checks, because the
			// FileSystemInfo already came from a listing.
			_path = GetNormalPath(info.FullName);
			SetFileSystemInfo(info);
		}

		/// <summary>
		/// The ID list is the only unmanaged memory here, so finalization frees just that.
		/// </summary>
		~CShItem()
		{
			FreePidl();
		}

		private static string GetSpecialFolderPath(ShellDll.CSIDL csidl)
		{
			IntPtr pidl = IntPtr.Zero;
			// A failing HRESULT becomes an exception before the list is read.
			Marshal.ThrowExceptionForHR(ShellDll.SHGetSpecialFolderLocation(0, csidl, ref pidl));
			string path = GetPathFromPidl(pidl);
			// The list is decoded into a path and freed at once; the item built from that path
			// creates its own list when PIDL is read.
			Marshal.FreeCoTaskMem(pidl);
			return path;
		}

		/// <summary>
		/// 属性、サイズ、時刻は作った時点のものを持ちます (シェルのアイテムと同じく)。
		/// </summary>
		private void SetFileSystemInfo(FileSystemInfo info)
		{
			_isFileSystem = true;
			_isFolder = info is DirectoryInfo;
			// The path is compared without its trailing slash, except "/" itself: "/mnt/usb/" is
			// looked up as "/mnt/usb", and "/" as "/". Files never count as disks.
			_isDisk = _isFolder && Array.IndexOf(_drives, _path.Length > 1 ? _path.TrimEnd('/') : _path) >= 0;
			try
			{
				// Values are read in this order, so a failure partway keeps the earlier ones and
				// leaves the rest empty.
				_attributes = (int)info.Attributes;
				_creationTime = info.CreationTime;
				_lastAccessTime = info.LastAccessTime;
				_lastWriteTime = info.LastWriteTime;
				if (!_isFolder)
				{
					// Only files get a length; folders keep 0, and ItemSize shows them as empty
					// anyway.
					_length = ((FileInfo)info).Length;
				}
			}
			catch (IOException)
			{
				// A dangling link has no target to read; its item keeps the empty values.
			}
		}

		#endregion

		#region "Properties"

		/// <summary>パス。ドライブは "/" で終わり、仮想フォルダは "::{GUID}" です。</summary>
		public string Path
		{
			get { return _path; }
		}

		/// <summary>表示名</summary>
		public string DisplayName
		{
			get
			{
				// Virtual folders use their table name. Drives show their normalized path, so "/"
				// reads as "ローカル ディスク (/)". Anything else shows its last path segment.
				if (_displayName != null)
				{
					return _displayName;
				}
				if (_isDisk)
				{
					return "ローカル ディスク (" + _path + ")";
				}
				return System.IO.Path.GetFileName(_path);
			}
		}

		/// <summary>種類の名前</summary>
		public string TypeName
		{
			get
			{
				// The checks run in this order, so a linked folder reports as a folder, and only
				// files can reach the shortcut case.
				if (!_isFileSystem)
				{
					return "システム フォルダ";
				}
				if (_isDisk)
				{
					return "ローカル ディスク";
				}
				if (_isFolder)
				{
					return "ファイル フォルダ";
				}
				if (IsLink)
				{
					return "ショートカット";
				}
				// "photo.jpeg" gives "JPEG ファイル"; a name with no extension gives just "ファイル".
				string ext = System.IO.Path.GetExtension(_path).TrimStart('.').ToUpper();
				return (ext.Length == 0) ? "ファイル" : ext + " ファイル";
			}
		}

		public bool IsFolder
		{
			get { return _isFolder; }
		}

		public bool IsFileSystem
		{
			get { return _isFileSystem; }
		}

		/// <summary>マウントされたドライブのルートか</summary>
		public bool IsDisk
		{
			get { return _isDisk; }
		}

		/// <summary>シンボリックリンクかショートカット (.lnk) か</summary>
		public bool IsLink
		{
			get
			{
				// True for the reparse-point attribute, which is not limited to files, or for a
				// file whose extension is ".lnk" in any letter case.
				return ((_attributes & (int)FileAttributes.ReparsePoint) != 0)
					|| (_isFileSystem && !_isFolder && string.Compare(System.IO.Path.GetExtension(_path), ".lnk", true) == 0);
			}
		}

		/// <summary>マイ ドキュメントか</summary>
		public bool IsMyDoc
		{
			get { return _path == MYDOCUMENTS_PATH; }
		}

		/// <summary>ファイル属性 (FileAttributes の値)</summary>
		public int Attributes
		{
			get { return _attributes; }
		}

		/// <summary>属性の文字表記 ("RHSACE")</summary>
		public string ItemAttributes
		{
			get { return GetAttributesName(_attributes); }
		}

		public long Length
		{
			get { return _length; }
		}

		/// <summary>サイズの表記 (フォルダは空)</summary>
		public string ItemSize
		{
			get { return _isFolder ? string.Empty : GetItemSizeString(_length); }
		}

		public DateTime CreationTime
		{
			get { return _creationTime; }
		}

		public DateTime LastAccessTime
		{
			get { return _lastAccessTime; }
		}

		public DateTime LastWriteTime
		{
			get { return _lastWriteTime; }
		}

		/// <summary>
		/// 親のアイテム。設定されていなければパスから求めます: ドライブはマイ コンピュータ、
		/// 特殊フォルダはデスクトップの下にあります。
		/// </summary>
		public CShItem Parent
		{
			get
			{
				// The desktop is the top: its Parent stays null, which ends the walk that
				// ExpandANode makes. Any parent derived here is cached in _parent.
				if (_parent == null && _path != DESKTOP_PATH)
				{
					// Drives and Control Panel get a new My Computer item, while other virtual
					// folders share the desktop singleton. A file-system item gets its containing
					// folder, so "/home/u/a" leads to "/home/u".
					if (_isDisk || _path == CONTROLPANEL_PATH)
					{
						_parent = new CShItem(MYCOMPUTER_PATH);
					}
					else if (!_isFileSystem)
					{
						_parent = GetDeskTop();
					}
					else
					{
						_parent = new CShItem(System.IO.Path.GetDirectoryName(_path));
					}
				}
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		/// <summary>アイテム ID リスト</summary>
		public IntPtr PIDL
		{
			get
			{
				if (_pidl == IntPtr.Zero)
				{
					// Built once and cached. The item owns the memory, so callers must not free
					// the returned pointer.
					_pidl = CreatePidl(_path);
				}
				return _pidl;
			}
		}

		/// <summary>
		/// フォルダの IShellFolder。シェルのフォルダオブジェクトが得られなければ null です。
		/// </summary>
		public ShellDll.IShellFolder IShellFolder
		{
			get
			{
				ShellDll.IShellFolder desktop = null;
				// The desktop item returns the desktop object itself. Any other folder is bound
				// from it by ID list, and the desktop reference is released once the binding is
				// done.
				if (ShellDll.SHGetDesktopFolder(ref desktop) != 0 || _path == DESKTOP_PATH)
				{
					return desktop;
				}
				ShellDll.IShellFolder folder = null;
				Guid iid = typeof(ShellDll.IShellFolder).GUID;
				desktop.BindToObject(PIDL, IntPtr.Zero, ref iid, ref folder);
				Marshal.ReleaseComObject(desktop);
				return folder;
			}
		}

		/// <summary>システムイメージリストでのアイコンの位置</summary>
		public int IconIndexNormal
		{
			get { return SystemImageListManager.GetIconIndex(this).IconIndex; }
		}

		/// <summary>
		/// 中身を読むフォルダ。デスクトップは ~/Desktop、マイ ドキュメントはホーム、ごみ箱は Trash です。
		/// </summary>
		internal string ContentsPath
		{
			get
			{
				// The three virtual folders that have local counterparts map to those folders. My
				// Computer, the network and Control Panel have none and return null, as files do.
				switch (_path)
				{
					case DESKTOP_PATH:
						return DESKTOP_DIR;
					case MYDOCUMENTS_PATH:
						return MYDOCUMENTS_DIR;
					case RECYCLE_PATH:
						return TRASH_DIR;
				}
				return (_isFileSystem && _isFolder) ? _path : null;
			}
		}

		/// <summary>サブフォルダを持つか</summary>
		internal bool HasSubFolders
		{
			get
			{
				// Their children are built in AddItems rather than read only from a folder, so
				// they always count as having some.
				if (_path == DESKTOP_PATH || _path == MYCOMPUTER_PATH)
				{
					return true;
				}
				string dir = ContentsPath;
				if (dir == null)
				{
					return false;
				}
				try
				{
					// EnumerateDirectories yields lazily, so the loop stops at the first subfolder
					// instead of listing the whole folder.
					foreach (string sub in Directory.EnumerateDirectories(dir))
					{
						return true;
					}
					return false;
				}
				catch (IOException)
				{
					return false;
				}
				catch (UnauthorizedAccessException)
				{
					return false;
				}
			}
		}

		#endregion

		#region "Methods"

		/// <summary>
		/// デスクトップのアイテム (ひとつだけ) を返します。
		/// </summary>
		public static CShItem GetDeskTop()
		{
			// Created on the first call and reused, so every Parent chain ends at the same object.
			if (_desktop == null)
			{
				_desktop = new CShItem(DESKTOP_PATH);
			}
			return _desktop;
		}

		/// <summary>
		/// 子のフォルダとファイルを返します (フォルダが先、それぞれ名前順)。
		/// </summary>
		public ArrayList GetItems()
		{
			ArrayList items = new ArrayList();
			// With both flags set, folders come first and files after; each group is sorted by
			// AddChildren.
			AddItems(items, true, true);
			return items;
		}

		/// <summary>
		/// 子のフォルダを返します。
		/// </summary>
		public CShItem[] GetDirectories()
		{
			ArrayList items = new ArrayList();
			AddItems(items, true, false);
			return (CShItem[])items.ToArray(typeof(CShItem));
		}

		/// <summary>
		/// 子のファイルを返します。
		/// </summary>
		public IList GetFiles()
		{
			ArrayList items = new ArrayList();
			AddItems(items, false, true);
			return items;
		}

		private void AddItems(ArrayList items, bool folders, bool files)
		{
			// The desktop lists four virtual folders ahead of the contents of its own folder;
			// Control Panel is not among them.
			if (folders && _path == DESKTOP_PATH)
			{
				foreach (string path in new string[] { MYDOCUMENTS_PATH, MYCOMPUTER_PATH, NETWORK_PATH, RECYCLE_PATH })
				{
					AddChild(items, new CShItem(path));
				}
			}
			else if (folders && _path == MYCOMPUTER_PATH)
			{
				// The drives are read again each time My Computer is listed, so new mounts show up.
				_drives = Environment.GetLogicalDrives();
				foreach (string drive in _drives)
				{
					AddChild(items, new CShItem(drive));
				}
			}
			// The desktop falls through to list its own folder as well. My Computer has no
			// ContentsPath and stops here after its drives.
			string dir = ContentsPath;
			if (dir == null || !Directory.Exists(dir))
			{
				return;
			}
			try
			{
				DirectoryInfo info = new DirectoryInfo(dir);
				if (folders)
				{
					AddChildren(items, info.GetDirectories());
				}
				// If reading the files fails after the folders were added, the folders already in
				// the list are kept.
				if (files)
				{
					AddChildren(items, info.GetFiles());
				}
			}
			catch (UnauthorizedAccessException)
			{
				// A folder that cannot be read, or is gone, lists nothing, as the shell shows it.
			}
			catch (IOException)
			{
			}
		}

		private void AddChildren(ArrayList items, FileSystemInfo[] infos)
		{
			// Names are sorted ordinally, ignoring case, so "B" and "b" compare equal and "a10"
			// comes before "a2"; the tree re-sorts folder nodes by its own rule.
			Array.Sort(infos, delegate(FileSystemInfo x, FileSystemInfo y)
			{
				return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
			});
			foreach (FileSystemInfo info in infos)
			{
				AddChild(items, new CShItem(info));
			}
		}

		private void AddChild(ArrayList items, CShItem child)
		{
			// Setting the parent here stops Parent from deriving one. A child listed under the
			// desktop therefore keeps the desktop as its parent, even though its path lies in an
			// ordinary folder.
			child._parent = this;
			items.Add(child);
		}

		/// <summary>
		/// 画像ファイルのサムネイルを、白地の width x height の中央に縦横比を保って描きます。
		/// 画像でないもの (フォルダを含む) は null です。
		/// </summary>
		public Image GetThumbnail(int width, int height)
		{
			// Virtual folders count as folders too, so they also return null.
			if (_isFolder)
			{
				return null;
			}
			try
			{
				// The stream stays open until drawing ends, because an image read by
				// Image.FromStream needs its stream for its whole lifetime.
				using (FileStream stream = File.OpenRead(_path))
				using (Image source = Image.FromStream(stream))
				{
					// The scale never exceeds 1, so small images are centered at their own size.
					// An 800x600 image in 96x96 gets scale 0.12 and size 96x72, and is drawn at
					// (0, 12).
					double scale = Math.Min(1.0, Math.Min((double)width / source.Width, (double)height / source.Height));
					// At least one pixel in each direction, so a very thin image still draws.
					int w = Math.Max(1, (int)(source.Width * scale));
					int h = Math.Max(1, (int)(source.Height * scale));
					// The caller owns the returned bitmap and must dispose of it.
					Bitmap thumbnail = new Bitmap(width, height);
					using (Graphics g = Graphics.FromImage(thumbnail))
					{
						g.Clear(Color.White);
						g.InterpolationMode = InterpolationMode.HighQualityBicubic;
						g.DrawImage(source, (width - w) / 2, (height - h) / 2, w, h);
					}
					return thumbnail;
				}
			}
			catch (Exception)
			{
				// Any failure, such as a file that is not an image or cannot be opened, gives
				// null, just as a non-image does.
				return null;
			}
		}

		/// <summary>
		/// 既定の動作 (開く) を実行します。
		/// </summary>
		public void InvokeVerb()
		{
			ProcessStartInfo start = new ProcessStartInfo(_path);
			// Only .lnk shortcuts are resolved here; a symbolic link is started through its own
			// path.
			if (IsLink && string.Compare(System.IO.Path.GetExtension(_path), ".lnk", true) == 0)
			{
				// ShellExecute runs a shortcut's target in its working folder.
				using (LANLALOR.Utility.ShellLink link = new LANLALOR.Utility.ShellLink(_path))
				{
					start.FileName = link.TargetPath;
					start.WorkingDirectory = link.WorkingDirectory;
				}
			}
			try
			{
				Process.Start(start);
			}
			catch (System.ComponentModel.Win32Exception e) when (e.NativeErrorCode == 5)
			{
				// Not a program (Mono answers "access denied"): ShellExecute opens it with its associated
				// program, here the desktop's opener.
				start.Arguments = "\"" + start.FileName + "\"";
				// The earlier file name, now quoted in Arguments, stays one argument even if it
				// contains spaces; a working folder set for a shortcut carries over to this second
				// start.
				start.FileName = "xdg-open";
				Process.Start(start);
			}
		}

		/// <summary>
		/// ID リストの最後のアイテム ID を返します。
		/// </summary>
		public IntPtr GetLastItemId()
		{
			// Walks the size fields to the final nonzero entry and returns a pointer into the
			// item's own list, not a copy. For "/home/a" the entries sit at offsets 0 (size 7) and
			// 7 (size 4), so the result is the list start plus 7; the empty desktop list returns
			// its start.
			IntPtr pidl = PIDL;
			int last = 0;
			for (int offset = 0, cb; (cb = (ushort)Marshal.ReadInt16(pidl, offset)) != 0; offset += cb)
			{
				last = offset;
			}
			return new IntPtr(pidl.ToInt64() + last);
		}

		public void Dispose()
		{
			// A second Dispose finds _pidl zero and does nothing. A later read of PIDL builds a
			// new list.
			FreePidl();
			GC.SuppressFinalize(this);
		}

		private void FreePidl()
		{
			if (_pidl != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(_pidl);
				_pidl = IntPtr.Zero;
			}
		}

		/// <summary>
		/// 属性の文字表記を返します。読み取り専用 R、隠し H、システム S、アーカイブ A、圧縮 C、暗号化 E です。
		/// </summary>
		public static string GetAttributesName(int attributes)
		{
			StringBuilder name = new StringBuilder();
			// Letters appear in a fixed order, one for each set flag: ReadOnly with Hidden gives
			// "RH", and no flags give an empty string.
			if ((attributes & (int)FileAttributes.ReadOnly) != 0) name.Append('R');
			if ((attributes & (int)FileAttributes.Hidden) != 0) name.Append('H');
			if ((attributes & (int)FileAttributes.System) != 0) name.Append('S');
			if ((attributes & (int)FileAttributes.Archive) != 0) name.Append('A');
			if ((attributes & (int)FileAttributes.Compressed) != 0) name.Append('C');
			if ((attributes & (int)FileAttributes.Encrypted) != 0) name.Append('E');
			return name.ToString();
		}

		/// <summary>
		/// サイズを切り上げた KB で表します (エクスプローラと同じく 1 バイトは "1 KB")。
		/// </summary>
		public static string GetItemSizeString(long size)
		{
			// Adding 1023 rounds up: 0 gives "0 KB", both 1 and 1024 give "1 KB", 1025 gives "2
			// KB", and 1,500,000 bytes give "1,465 KB" with the culture's group separator.
			return ((size + 1023) / 1024).ToString("#,0") + " KB";
		}

		#endregion

		#region "Paths and ID lists"

		/// <summary>
		/// 比較に使う形のパスにします: 仮想フォルダは決まった綴り、ファイルシステムは絶対パスで、
		/// 末尾の区切りはドライブだけに付けます。
		/// </summary>
		internal static string GetNormalPath(string path)
		{
			// Virtual paths that match the table without regard to case return the table's
			// spelling, so that later == tests succeed; other "::" paths are returned as given.
			if (path.StartsWith("::"))
			{
				for (int i = 0; i < VIRTUAL_FOLDERS.GetLength(0); i++)
				{
					if (string.Compare(path, VIRTUAL_FOLDERS[i, 0], true) == 0)
					{
						return VIRTUAL_FOLDERS[i, 0];
					}
				}
				return path;
			}
			// GetFullPath resolves relative parts, and trailing slashes are removed so that
			// "/home/u/" and "/home/u" compare equal.
			string fullPath = System.IO.Path.GetFullPath(path).TrimEnd('/');
			// Trimming "/" leaves an empty string, which turns back into "/". A mount point such
			// as "/mnt/usb" gets its slash back, giving "/mnt/usb/".
			if (fullPath.Length == 0 || Array.IndexOf(_drives, fullPath) >= 0)
			{
				fullPath += "/";
			}
			return fullPath;
		}

		/// <summary>
		/// パスの ID リストを作ります。アイテム ID ひとつにフォルダかファイルの名前 (UTF-8) をひとつ持ち、
		/// ルートは空の名前ひとつ、仮想フォルダは "::{GUID}" の各段、デスクトップは空のリストです。
		/// </summary>
		internal static IntPtr CreatePidl(string path)
		{
			// The desktop has no entries. A virtual path gets one entry per backslash-separated
			// "::" segment, kept whole, and a disk path gets one entry per folder name.
			string[] names;
			if (path == DESKTOP_PATH)
			{
				names = new string[0];
			}
			else if (path.StartsWith("::"))
			{
				names = path.Split('\\');
			}
			else
			{
				// A disk path drops its leading and trailing slashes, so "/mnt/usb/" gives "mnt"
				// and "usb"; the root becomes a single empty name.
				names = (path == "/") ? new string[] { string.Empty } : path.Trim('/').Split('/');
			}
			// Each entry is a 2-byte size that counts itself, followed by the UTF-8 name and a
			// NUL. A zero size ends the list, and the starting 2 bytes are for it. "/home/a" gives
			// entries of 7 and 4 bytes plus the terminator, 13 bytes in all.
			int size = 2;
			byte[][] ids = new byte[names.Length][];
			for (int i = 0; i < names.Length; i++)
			{
				ids[i] = Encoding.UTF8.GetBytes(names[i] + "\0");
				size += 2 + ids[i].Length;
			}
			// Allocated with the COM allocator, which FreePidl matches with FreeCoTaskMem.
			IntPtr pidl = Marshal.AllocCoTaskMem(size);
			int offset = 0;
			foreach (byte[] id in ids)
			{
				Marshal.WriteInt16(pidl, offset, (short)(2 + id.Length));
				Marshal.Copy(id, 0, new IntPtr(pidl.ToInt64() + offset + 2), id.Length);
				offset += 2 + id.Length;
			}
			Marshal.WriteInt16(pidl, offset, 0);
			return pidl;
		}

		/// <summary>
		/// ID リストのパスを返します (CreatePidl の逆)。
		/// </summary>
		internal static string GetPathFromPidl(IntPtr pidl)
		{
			ArrayList names = new ArrayList();
			// The size is read as unsigned and includes its own two bytes, so cb - 2 bytes of name
			// follow; the NUL written by CreatePidl is trimmed off.
			for (int offset = 0, cb; (cb = (ushort)Marshal.ReadInt16(pidl, offset)) != 0; offset += cb)
			{
				byte[] id = new byte[cb - 2];
				Marshal.Copy(new IntPtr(pidl.ToInt64() + offset + 2), id, 0, id.Length);
				names.Add(Encoding.UTF8.GetString(id).TrimEnd('\0'));
			}
			if (names.Count == 0)
			{
				return DESKTOP_PATH;
			}
			string[] parts = (string[])names.ToArray(typeof(string));
			// A first entry that starts with "::" marks a virtual path, which is rejoined with
			// backslashes. Otherwise the names are joined under "/", and the root's single empty
			// name gives "/" again.
			if (parts[0].StartsWith("::"))
			{
				return string.Join("\\", parts);
			}
			return "/" + string.Join("/", parts);
		}

		#endregion
	}
}
