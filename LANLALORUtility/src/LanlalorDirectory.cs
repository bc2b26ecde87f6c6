/*
 * Wraps System.IO existence checks and folder creation, and lists the immediate children of a
 * folder. Both entry-list methods read the children through GetInfos, which turns I/O and access
 * failures into FileFindException. They then sort each child into the Directories or Files list of
 * a new LanlalorFileSystemEntry, either as path strings or as LanlalorFileInfo objects. No
 * ordering is applied beyond what the file system returns.
 */
using System;
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// フォルダの作成、存在の確認、中身の列挙を行います。
	/// </summary>
	public class LanlalorDirectory
	{
		private LanlalorDirectory()
		{
		}

		#region 存在確認と作成
		public static bool ExistsDir(string path)
		{
			return Directory.Exists(path);
		}

		public static bool ExistsFile(string path)
		{
			return File.Exists(path);
		}

		public static bool ExistsFileOrDir(string path)
		{
			return File.Exists(path) || Directory.Exists(path);
		}

		/// <summary>
		/// フォルダを作成します。途中のフォルダもまとめて作成します。
		/// </summary>
		public static void Create(string path)
		{
			Directory.CreateDirectory(path);
		}
		#endregion

		#region 列挙
		/// <summary>
		/// フォルダ直下のファイルとサブフォルダのパスを返します。
		/// </summary>
		public static LanlalorFileSystemEntry GetFileEntries(string dir)
		{
			LanlalorFileSystemEntry entry = new LanlalorFileSystemEntry();
			foreach(FileSystemInfo info in GetInfos(dir))
			{
				// Joins the caller's dir with the child name instead of using FullName, so
				// returned paths keep the form dir was given in, relative or absolute.
				string path = System.IO.Path.Combine(dir, info.Name);
				if((info.Attributes & FileAttributes.Directory) != 0)
				{
					entry.Directories.Add(path);
				}
				else
				{
					entry.Files.Add(path);
				}
			}
			return entry;
		}

		/// <summary>
		/// フォルダ直下のファイルとサブフォルダを、属性、日時、サイズ付きの LanlalorFileInfo で返します。
		/// </summary>
		public static LanlalorFileSystemEntry GetFileInfoEntries(string dir)
		{
			LanlalorFileSystemEntry entry = new LanlalorFileSystemEntry();
			foreach(FileSystemInfo info in GetInfos(dir))
			{
				// Passes the FileSystemInfo already read by the listing, so the path is not looked
				// up again for each entry.
				LanlalorFileInfo fileInfo = new LanlalorFileInfo(System.IO.Path.Combine(dir, info.Name), info);
				if(fileInfo.IsDirectory)
				{
					entry.Directories.Add(fileInfo);
				}
				else
				{
					entry.Files.Add(fileInfo);
				}
			}
			return entry;
		}

		/// <summary>
		/// フォルダ直下のファイルとサブフォルダのパスを一つの配列で返します。
		/// </summary>
		public static string[] GetFileSystemEntryPathArray(string dir)
		{
			// Calls Directory directly, so its exceptions are not wrapped in FileFindException as
			// the other two listings' are.
			return Directory.GetFileSystemEntries(dir);
		}

		private static FileSystemInfo[] GetInfos(string dir)
		{
			try
			{
				return new DirectoryInfo(dir).GetFileSystemInfos();
			}
			catch(Exception ex)
			{
				// A missing folder (DirectoryNotFoundException is an IOException) is wrapped with
				// the folder name, as are access and security failures. Anything else, such as an
				// invalid path argument, is rethrown unchanged with its original stack.
				if(ex is IOException || ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
				{
					throw new FileFindException(dir + " の内容を取得できません。", ex);
				}
				throw;
			}
		}
		#endregion
	}
}
