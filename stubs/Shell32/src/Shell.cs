// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;
using System.Runtime.InteropServices;

namespace Shell32
{
	/// <summary>
	/// シェルのオートメーションオブジェクト (new Shell() は ShellClass を作ります)。
	/// </summary>
	[ComImport, Guid("EFD84B2D-4BCF-4298-BE25-EB542A59FBDA"), CoClass(typeof(ShellClass))]
	public interface Shell : IShellDispatch4
	{
	}
}
