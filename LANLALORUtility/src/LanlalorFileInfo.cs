/*
 * Holds a snapshot of one file or folder's name, attributes, timestamps and size. Every
 * constructor but the empty one fills the fields through SetInfo from a FileSystemInfo. That
 * object is either looked up from a path or handed in by LanlalorDirectory's listing. Afterwards
 * the values are plain settable data that do not follow later changes on disk. IsDirectory and
 * ParentPath are worked out on each read from the current Attribute and Path.
 */
using System;
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ファイルまたはフォルダの名前、属性、日時、サイズです。
	/// </summary>
	public class LanlalorFileInfo
	{
		#region プロパティ
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}
		private string _path = string.Empty;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _name = string.Empty;

		/// <summary>FileAttributes の値</summary>
		public int Attribute
		{
			get { return _attribute; }
			set { _attribute = value; }
		}
		private int _attribute;

		public DateTime CreateTime
		{
			get { return _createTime; }
			set { _createTime = value; }
		}
		private DateTime _createTime;

		public DateTime LastAccessTime
		{
			get { return _lastAccessTime; }
			set { _lastAccessTime = value; }
		}
		private DateTime _lastAccessTime;

		public DateTime LastWriteTime
		{
			get { return _lastWriteTime; }
			set { _lastWriteTime = value; }
		}
		private DateTime _lastWriteTime;

		/// <summary>バイト数（フォルダは 0）</summary>
		public long FileSize
		{
			get { return _fileSize; }
			set { _fileSize = value; }
		}
		private long _fileSize;

		public bool IsDirectory
		{
			// Setting Attribute therefore also changes this result.
			get { return (_attribute & (int)FileAttributes.Directory) != 0; }
		}

		public string ParentPath
		{
			get { return FileUtility.GetParentDir(_path); }
		}
		#endregion

		public LanlalorFileInfo()
		{
		}

		/// <summary>
		/// 指定したファイルまたはフォルダの情報を読み込みます。
		/// </summary>
		public LanlalorFileInfo(string path)
		{
			// A path that is not an existing folder is read as a file.
			if(Directory.Exists(path))
			{
				SetInfo(path, new DirectoryInfo(path));
			}
			else
			{
				SetInfo(path, new FileInfo(path));
			}
		}

		internal LanlalorFileInfo(string path, FileSystemInfo info)
		{
			SetInfo(path, info);
		}

		private void SetInfo(string path, FileSystemInfo info)
		{
			_path = path;
			// Trailing separators are trimmed first so that, for a folder path ending in a
			// separator, the last segment is taken as the name.
			_name = FileUtility.GetFileName(path.TrimEnd('\\', '/'));
			_attribute = (int)info.Attributes;
			_createTime = info.CreationTime;
			_lastAccessTime = info.LastAccessTime;
			_lastWriteTime = info.LastWriteTime;
			// Only files have a length; for folders FileSize keeps its default of 0.
			FileInfo fileInfo = info as FileInfo;
			if(fileInfo != null)
			{
				_fileSize = fileInfo.Length;
			}
		}

		/// <summary>
		/// 表示名を設定します。名前のないドライブのルートはパスそのものを表示名にします。
		/// </summary>
		public void SetDisplayName()
		{
			// Only an empty name is replaced, so calling this again or on an ordinary entry
			// changes nothing.
			if(_name == string.Empty)
			{
				_name = _path;
			}
		}
	}
}
