// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;
using System.Collections;

namespace Shell32
{
	/// <summary>
	/// フォルダのアイテムの並びです。
	/// </summary>
	public interface FolderItems : IEnumerable
	{
		int Count { get; }
		FolderItem Item(object index);
	}
}
