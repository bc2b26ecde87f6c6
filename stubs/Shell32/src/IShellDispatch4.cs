// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;

namespace Shell32
{
	/// <summary>
	/// シェルのオートメーションオブジェクトです。
	/// </summary>
	public interface IShellDispatch4
	{
		Folder NameSpace(object vDir);
		void FileRun();
		void ToggleDesktop();
	}
}
