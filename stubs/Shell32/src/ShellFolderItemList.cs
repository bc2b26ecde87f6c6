// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;
using System.Collections;

namespace Shell32
{
	/// <summary>
	/// フォルダのアイテムの並びです。
	/// </summary>
	internal class ShellFolderItemList : FolderItems
	{
		private ArrayList _items;

		internal ShellFolderItemList(ArrayList items)
		{
			_items = items;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public FolderItem Item(object index)
		{
			return (FolderItem)_items[Convert.ToInt32(index)];
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}
