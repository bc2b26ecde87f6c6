// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;

namespace Shell32
{
	/// <summary>
	/// 特殊フォルダの番号 (NameSpace に渡します)。
	/// </summary>
	public enum ShellSpecialFolderConstants
	{
		ssfDESKTOP = 0x0000,
		ssfCONTROLS = 0x0003,
		ssfDESKTOPDIRECTORY = 0x0010,
		ssfDRIVES = 0x0011,
	}
}
