/*
 * Answers questions about shell items and locates Shell32 FolderItem objects for paths and special
 * folders. Most lookups create a Shell, open a namespace folder and scan its items for one whose
 * path or display name matches, returning null when none does. GetLinkPath and GetIShellLink build
 * on GetFolderItem. The array checks apply one test to every item of a selection.
 */
using System;
using System.Collections;
using System.IO;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;
using Shell32;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// Shell32.FolderItemクラスを操作するユーティリティクラスです。
	/// </summary>
	public class FolderItemUtil
	{
		private FolderItemUtil()
		{
		}

		/// <summary>
		/// 指定フォルダがマイコンピュータかを返却します。
		/// </summary>
		/// <param name="folder">対象Shell32.Folder</param>
		/// <returns>[True:マイコンピュータである/False:マイコンピュータでない]</returns>
		/// <remarks>
		/// 引数は内部参照しないため常にTrueを返却します。
		/// </remarks>
		public static bool IsMyComputer(Shell32.Folder folder)
		{
			return true;
		}

		/// <summary>
		/// 指定フォルダがコントロールパネルかを返却します。
		/// </summary>
		/// <param name="folder">対象Folder</param>
		/// <returns>[True:コントロールパネルである/False:コントロールパネルでない]</returns>
		public static bool IsControlPanel(CShItem folder)
		{
			if (folder == null)
				return false;

			// Compares the whole path string exactly and case-sensitively with one fixed
			// shell-namespace path, so any other spelling of the same location returns false.
			if (folder.Path == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}")
				return true;
			else
				return false;
		}

		/// <summary>
		/// 指定フォルダがデスクトップかを返却します。
		/// </summary>
		/// <param name="folder">対象Shell32.Folder</param>
		/// <returns>[True:デスクトップである/False:デスクトップでない]</returns>
		public static bool IsDesktop(Shell32.Folder folder)
		{
			// Matches only when the shell reports this exact localized title and the parent is
			// either missing or titled with the current user name.
			if (folder.Title == "デスクトップ"
				&& (folder.ParentFolder == null || folder.ParentFolder.Title == Environment.UserName))
				return true;
			else
				return false;
		}

		/// <summary>
		/// 指定フォルダがサムネイルフォルダ作成できるフォルダかを返却します。
		/// </summary>
		/// <param name="folder">対象フォルダ</param>
		/// <returns>[True:作成できる/False:作成できない]</returns>
		public static bool CanCreateThumbnailFolder(CShItem folder)
		{
			IList files = folder.GetFiles();
			try
			{
				int count = 0;
				foreach(CShItem file in files)
				{
					// The extension is upper-cased before lookup in ViewConst.EXT_CAN_THUMBNAIL,
					// so its case in the file name does not matter, and the first qualifying file
					// ends the scan with true.
					if (!file.IsFolder && Array.IndexOf(ViewConst.EXT_CAN_THUMBNAIL,Path.GetExtension(file.Path).ToUpper()) >= 0)
						return true;

					// The extension test runs before this limit, so with count starting at 0 the
					// loop examines items 0 to 51, at most 52 files, before giving up with false.
					if (count > 50)
						break;
					count++;
				}

				return false;
			}
			catch
			{
				// Any exception while listing or inspecting the files is treated as "cannot
				// create" instead of being passed on.
				return false;
			}
		}

		/// <summary>
		/// ファイル名からターゲットとなるFolderItemを返却します
		/// </summary>
		/// <param name="filePath">対象ファイル名</param>
		/// <returns>Shell32.FolderItemインスタンス</returns>
		public static FolderItem GetFolderItem(string filePath)
		{
			Shell sh = new Shell();
			Folder folder;

			string folderPath;
			// The folder opened is the parent for a directory or a missing path, and the
			// containing directory for an existing file; the item itself is then searched for
			// among that folder's items.
			if (LanlalorDirectory.ExistsDir(filePath))
				folderPath = FileUtility.GetParentDir(filePath);
			else if (LanlalorDirectory.ExistsFile(filePath))
				folderPath = new FileInfo(filePath).Directory.FullName;
			else
				folderPath = FileUtility.GetParentDir(filePath);

			folder = sh.NameSpace(folderPath);

			FolderItems items = folder.Items();
			// Both paths are lower-cased before comparing, so "C:\Data\A.TXT" matches an item
			// reported as "c:\data\a.txt"; no match returns null.
			foreach (FolderItem item in items)
			{
				//大文字小文字が異なるだけで比較不能なので小文字に変換してやる
				if(FormatUtility.ToLower(item.Path) == FormatUtility.ToLower(filePath))
					return item;
			}
			return null;
		}

		/// <summary>
		/// デスクトップのFolderItemを返却します
		/// </summary>
		/// <returns>Shell32.FolderItemインスタンス</returns>
		public static FolderItem GetDesktopFolderItem()
		{
			Shell sh = new Shell();
			Shell32.Folder folder;
			folder = sh.NameSpace(ShellSpecialFolderConstants.ssfDESKTOPDIRECTORY);
			// The desktop directory's own item is taken from its parent folder's listing and
			// matched by the folder's display title.
			FolderItems items = folder.ParentFolder.Items();
			foreach (FolderItem item in items)
			{
				if(item.Name == folder.Title)
					return item;
			}
			return null;
		}

		/// <summary>
		/// マイ コンピュータのFolderItemを返却します
		/// </summary>
		/// <returns>Shell32.FolderItemインスタンス</returns>
		public static FolderItem GetMyComputerFolderItem()
		{
			Shell sh = new Shell();
			Shell32.Folder folder;
			folder = sh.NameSpace(ShellSpecialFolderConstants.ssfDRIVES);
			FolderItems items = folder.ParentFolder.Items();
			foreach (FolderItem item in items)
			{
				if(item.Name == folder.Title)
					return item;
			}
			return null;
		}

		/// <summary>
		/// マイ ドキュメントのFolderItemを返却します
		/// </summary>
		/// <returns>Shell32.FolderItemインスタンス</returns>
		public static FolderItem GetMyDocumentFolderItem()
		{
			Shell sh = new Shell();
			Shell32.Folder folder;
			folder = sh.NameSpace(ShellSpecialFolderConstants.ssfDESKTOP);
			FolderItems items = folder.Items();
			foreach (FolderItem item in items)
			{
				// Matches a fixed localized display name among the desktop's items, so a shell
				// that reports a different name yields null.
				if(item.Name == "マイ ドキュメント")
					return item;
			}
			return null;
		}

		/// <summary>
		/// 選択したFolderItemsがファイルシステムのものかを返却します
		/// </summary>
		/// <param name="folderItems">選択したFolderItems</param>
		/// <returns>True:すべてファイルシステムである/False:ファイルシステムでないものを含む</returns>
		public static bool IsFileSystem(CShItem[] folderItems)
		{
			// An empty array passes this and the other all-of checks below, returning true.
			foreach (CShItem item in folderItems)
			{
				if (!item.IsFileSystem)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 選択したFolderItemsがファイルかを返却します
		/// </summary>
		/// <param name="folderItems">選択したFolderItems</param>
		/// <returns>True:すべてファイルである/False:フォルダを含む</returns>
		public static bool IsFiles(CShItem[] folderItems)
		{
			foreach (CShItem item in folderItems)
			{
				if (item.IsFolder)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 選択したFolderItemsがフォルダかを返却します
		/// </summary>
		/// <param name="folderItems">選択したFolderItems</param>
		/// <returns>True:すべてファイルシステム上のフォルダである/False:それ以外を含む</returns>
		public static bool IsFolder(CShItem[] folderItems)
		{
			// Each item must be both in the file system and a folder; the first one failing either
			// test returns false.
			foreach (CShItem item in folderItems)
			{
				if (!item.IsFileSystem)
					return false;
				if (!item.IsFolder)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 選択したFolderItemsが画像ファイルかを返却します
		/// </summary>
		/// <param name="folderItems">選択したFolderItems</param>
		/// <returns>True:画像ファイルである/False:画像ファイルでない</returns>
		public static bool IsImageFiles(CShItem[] folderItems)
		{
			foreach (CShItem item in folderItems)
			{
				if (!IsImageFile(item))
					return false;
			}
			return true;
		}

		/// <summary>
		/// FolderItemが画像ファイルかを返却します
		/// </summary>
		/// <param name="folderItem">対象FolderItem</param>
		/// <returns>True:画像ファイルである/False:画像ファイルでない</returns>
		public static bool IsImageFile(CShItem folderItem)
		{
			if (folderItem.IsFolder)
				return false;

			// A file-system item that exists as a file passes only with an extension listed in
			// ViewConst.EXT_IMAGE; a path that does not exist as a file returns false; an item
			// outside the file system whose path does exist as a file returns true with no
			// extension check.
			if (folderItem.IsFileSystem && LanlalorDirectory.ExistsFile(folderItem.Path))
			{
				string extOnly = Path.GetExtension(folderItem.Path).ToUpper();
				if (Array.IndexOf(ViewConst.EXT_IMAGE,extOnly) < 0 )
					return false;
			}
			else if (!LanlalorDirectory.ExistsFile(folderItem.Path))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// コントロールパネルの説明文を返却します
		/// </summary>
		/// <param name="displayName">コントロールパネルの名称</param>
		/// <returns>対象のコントロールパネルの説明文</returns>
		public static string GetControlPanelDescription(string displayName)
		{
			Shell sh = new Shell();
			//コントロールパネルのパス
			Shell32.Folder folder = sh.NameSpace(ShellSpecialFolderConstants.ssfCONTROLS);
			FolderItems items = folder.Items();
			for (int i = 0; i < items.Count; i++)
			{
				FolderItem item = items.Item(i);
				if(item.Name == displayName)
				{
					// Returns the text of details column 1 for the first item whose name equals
					// displayName exactly, or an empty string if none does.
					return folder.GetDetailsOf(item, 1);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// ショートカットファイルのターゲット先パスを返却します
		/// </summary>
		/// <param name="linkPath">ショートカットのパス</param>
		/// <returns>ターゲット先パス</returns>
		public static string GetLinkPath(string linkPath)
		{
			return GetIShellLink(linkPath).Path;
		}

		/// <summary>
		/// ショートカットファイルのIShellLinkDualインスタンスを返却します
		/// </summary>
		/// <param name="linkPath">ショートカットのパス</param>
		/// <returns>Shell32.IShellLinkDualインスタンス</returns>
		public static IShellLinkDual GetIShellLink(string linkPath)
		{
			// When GetFolderItem finds no item for the path it returns null, and this line then
			// throws NullReferenceException.
			return (IShellLinkDual)GetFolderItem(linkPath).GetLink;
		}
	}
}
