/*
 * Turns a shell item into a PIDL by parsing display names through desktop and parent IShellFolder
 * objects. The branch is chosen from the item's path and its parent's path: drive roots, items
 * under the printer prefix, plain file-system paths, and items directly under the desktop. Some
 * branches also return through sfTarget the folder used to parse the child name, and dispName
 * always holds the last name chosen for parsing. Exceptions are swallowed, so the caller gets
 * whatever pidl was reached, which may be IntPtr.Zero.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

using LANLALOR.ExplorerControls;
using LANLALOR.Utility;
using IShellFolder = LANLALOR.ExplorerControls.ShellDll.IShellFolder;
using IEnumIDList = LANLALOR.ExplorerControls.ShellDll.IEnumIDList;
using CSIDL = LANLALOR.ExplorerControls.ShellDll.CSIDL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// アイテムIDに対するヘルパークラスです。
	/// </summary>
	public class ItemIdHelper
	{
		private ItemIdHelper()
		{
		}

		/// <summary>
		/// デスクトップのIShellFolder。
		/// </summary>
		public static IShellFolder DesktopFolder
		{
			get
			{
				IShellFolder iSf = null;
				// SHGetDesktopFolder returns a new interface reference on every get, so each
				// caller must release its own, as GetPidl does in its finally block.
				ShellDll.SHGetDesktopFolder(ref iSf);

				return iSf;
			}
		}

		/// <summary>
		/// マイコンピュータなどのフォルダのPIDLを取得します。
		/// </summary>
		/// <param name="folderItem">フォルダアイテム</param>
		/// <param name="parentPath">親のパス</param>
		/// <param name="dispName">フォルダアイテムの表示名。</param>
		/// <param name="sfTarget">フォルダアイテムの親のIShellFolder。</param>
		/// <returns>PIDLへのポインタ</returns>
		public static IntPtr GetPidl(CShItem folderItem, string parentPath, out string dispName,
			out IShellFolder sfTarget)
		{
			IntPtr pidl = IntPtr.Zero;
			string path = folderItem.Path;
			const string ALLDESKTOPPATH = "::{00021400-0000-0000-c000-000000000046}";	// デスクトップ
			const string ROOTPATH = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";	// マイコンピュータ
			IShellFolder sfDesktop = DesktopFolder;
			sfTarget = null;

			IEnumIDList pEnumIdList = null;
			int chtEaten = 0;
			int dwAttr = 0;
			Guid guidSf = typeof(IShellFolder).GUID;
			dispName = path;

			try
			{
				// Handles a drive root such as "C:\": the drives folder is bound and "C:\" is
				// parsed inside it, so the PIDL is relative to that folder, not to the desktop.
				if (path.Length == 3 && path.EndsWith(":\\"))
				{
					ShellDll.SHGetSpecialFolderLocation(0, CSIDL.CSIDL_DRIVES, ref pidl);
					sfDesktop.BindToObject(pidl, IntPtr.Zero, ref guidSf, ref sfTarget);
					sfTarget.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, ref dwAttr);
				}
				// プリンタの場合ならば
				else if(parentPath.StartsWith("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}"))
				{
					ShellDll.SHGetSpecialFolderLocation(0, CSIDL.CSIDL_CONTROLS, ref pidl);

					// "印刷の管理"、"ファイルに印刷"、"Microsoft Shared Fax Driver"という名前は
					// 翻訳され、その言語にユーザーが誘導されるかもしれない。危険！
					//
					// しかしCSIDLがうまく働かないので、こうした。
					if (parentPath == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\\::{D6277990-4C6A-11CF-8D87-00AA0060F5BF}" ||
						parentPath == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\\::{2227A280-3AEA-1069-A2DE-08002B30309D}" ||
						parentPath == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\\::{7007ACC7-3202-11D1-AAD2-00805FC1270E}")
					{
						sfDesktop.ParseDisplayName(0, IntPtr.Zero, parentPath, ref chtEaten, ref pidl, ref dwAttr);
					}

					// Strips the printer prefix, so prefix plus "\Foo" leaves "Foo"; a remaining
					// "::{" means another class-id segment, and then the whole path is parsed from
					// the desktop instead.
					dispName = path.Replace(@"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}\", string.Empty);

					if (dispName.IndexOf(@"::{") >= 0)
					{
						dispName = path;
						sfDesktop.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, 
							ref dwAttr);
					}						
					else if (dispName == string.Empty)
					{
						sfDesktop.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, 
							ref dwAttr);
					}
					else
					{
						// Binds sfTarget to the folder at pidl, then replaces pidl with the item's
						// own last ID, which is relative to that folder.
						sfDesktop.BindToObject(pidl, IntPtr.Zero, ref guidSf, ref sfTarget);
						pidl = folderItem.GetLastItemId();
					}
				}
				// クラス名付きのパスでない場合 かつ 親がデスクトップでない場合
				else if (path.IndexOf(@"::{", 0) < 0 && parentPath != ALLDESKTOPPATH)
				{
					if (parentPath == ROOTPATH)
					{
						// A parent equal to ROOTPATH is replaced by the item's directory, so
						// "D:\a\b" is parsed under "D:\a".
						parentPath = Path.GetDirectoryName(path);
					}
					
					sfDesktop.ParseDisplayName(
									0,
									IntPtr.Zero,
									parentPath,
									ref chtEaten,
									ref pidl,
									ref dwAttr);

					dispName = Path.GetFileName(path);

					sfDesktop.BindToObject(
						pidl,
						IntPtr.Zero,
						ref guidSf,
						ref sfTarget);

					// The parent is parsed from the desktop, bound, and then the bare name is
					// parsed inside it, so the returned PIDL is relative to the parent, not
					// absolute.
					sfTarget.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, ref dwAttr);
				}
				// 親はデスクトップである or 自分はデスクトップである
				else if (!(parentPath == null && path == ALLDESKTOPPATH))
				{
					// MyDocだった場合、特殊フォルダの原則に従う。（つまりマイコンピュータの子は絶対パスを置く）
					if (FileUtility.IsMyDoc(path) && parentPath == ALLDESKTOPPATH)
					{
						// My Documents under the desktop takes its PIDL from the special folder
						// instead of parsing a path.
						CShItem csh = new CShItem(CSIDL.CSIDL_MYDOCUMENTS);
						pidl = csh.PIDL;
					}
					// ローカルファイルかつ、親がデスクトップで、クラス名付きのフォルダも特別なフォルダではない場合
					else if (parentPath == ALLDESKTOPPATH && path.IndexOf("::{") < 0)
					{
						// Only the last name is parsed against the desktop, so
						// "X:\Desktop\memo.txt" becomes "memo.txt".
						dispName = Path.GetFileName(path);

						sfDesktop.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, 
							ref dwAttr);
					}
					// 親も特別なフォルダか、または自分がデスクトップを表していないならば
					else
					{
						sfDesktop.ParseDisplayName(0, IntPtr.Zero, dispName, ref chtEaten, ref pidl, 
							ref dwAttr);
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Only the desktop folder is released here; sfTarget goes out to the caller, who
				// then owns it.
				if(sfDesktop!=null)
				{
					Marshal.ReleaseComObject(sfDesktop);
				}
				if (pEnumIdList != null)
				{
					Marshal.ReleaseComObject(pEnumIdList);
				}
			}
			// Stays IntPtr.Zero when no branch assigns it or when the first call throws.
			return pidl;
		}

		/// <summary>
		/// ExtractIcon。
		/// </summary>
		/// <param name="pidl">フォルダのPIDL</param>
		/// <returns>ExtractIcon。</returns>
		public Icon GetExtractIcon(IntPtr pidl)
		{
			return null;
		}
	}
}
