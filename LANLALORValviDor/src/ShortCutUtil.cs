/*
 * Creates a .lnk file in createDir that points at source and uses the source's parent as working
 * directory; source "C:\data\report.txt" yields a file named "report.txt へのショートカット.lnk".
 * Exceptions reach the caller.
 */
using System;
using System.IO;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ショートカットファイルを作るユーティリティクラスです。
	/// </summary>
	public class ShortCutUtil
	{
		/// <summary>ショートカットファイル名称末尾文字列</summary>
		private const string SHORTCUT_FOOTER = " へのショートカット.lnk";

		private ShortCutUtil()
		{
		}

		/// <summary>
		/// 指定フォルダに指定フォルダへのショートカットファイルを作成します
		/// </summary>
		/// <param name="createDir">作成ディレクトリ</param>
		/// <param name="source">作成する対象ファイルのパス</param>
		public static void Create(string createDir, string source)
		{
			try
			{
				using (ShellLink link = new ShellLink())
				{
					link.TargetPath = source;
					link.WorkingDirectory = FileUtility.GetParentDir(source);
					link.Save(Path.Combine(createDir, Path.GetFileName(source) + ShortCutUtil.SHORTCUT_FOOTER));
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
