// Stands in for the interop assembly of the shell's automation library (Microsoft Shell Controls and Automation,
// shell32.dll), with only the types and members that ValviDor uses, working on the file system.
using System;

namespace Shell32
{
	/// <summary>
	/// ショートカット (ここではシンボリックリンク) です。
	/// </summary>
	internal class ShellLinkObject : IShellLinkDual
	{
		private string _path;

		internal ShellLinkObject(string path)
		{
			_path = path;
		}

		public string Path
		{
			get { return _path; }
		}
	}
}
