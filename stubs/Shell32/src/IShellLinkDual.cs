// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;

namespace Shell32
{
	/// <summary>
	/// ショートカットです。
	/// </summary>
	public interface IShellLinkDual
	{
		/// <summary>リンク先のパス</summary>
		string Path { get; }
	}
}
