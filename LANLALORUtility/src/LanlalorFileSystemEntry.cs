/*
 * Pairs two untyped lists filled by LanlalorDirectory. Callers must cast elements to the type the
 * producing method added. The properties return the live lists, so additions made through them
 * stay in this object.
 */
using System.Collections;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 一つのフォルダの中身（ファイルとサブフォルダ）です。LanlalorDirectory が作ります。
	/// 要素はパス文字列（GetFileEntries）か LanlalorFileInfo（GetFileInfoEntries）です。
	/// </summary>
	public class LanlalorFileSystemEntry
	{
		public IList Directories
		{
			get { return _directories; }
		}
		private ArrayList _directories = new ArrayList();

		public IList Files
		{
			get { return _files; }
		}
		private ArrayList _files = new ArrayList();
	}
}
