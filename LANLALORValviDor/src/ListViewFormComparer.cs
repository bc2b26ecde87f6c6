/*
 * Orders ListViewForms by the folder they show, ignoring case. While IsRestore is set, RestorePath
 * is used, otherwise the list view's SelectDirPath. Both arguments must be ListViewForms or the
 * casts throw.
 */
using System.Collections;
using LANLALOR.ValviDor;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// LanlalorListView のソートを行うクラスです。
	/// </summary>
	public class ListViewFormComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			ListViewForm form1 = (ListViewForm)x;
			ListViewForm form2 = (ListViewForm)y;
			string path1 = (!form1.IsRestore) ? form1.listView.SelectDirPath : form1.RestorePath;
			string path2 = (!form2.IsRestore) ? form2.listView.SelectDirPath : form2.RestorePath;

			return string.Compare(path1, path2, true);
		}
	}
}
