namespace LANLALOR.Utility
{
	/// <summary>
	/// シェルの定数です。
	/// </summary>
	public class Win32API
	{
		/// <summary>
		/// Shell.NameSpace に渡す特殊フォルダ（ShellSpecialFolderConstants の値）
		/// </summary>
		public enum ShellFolder : int
		{
			Desktop = 0x00,
			DesktopDirectory = 0x10,
			MyComputer = 0x11,
		}

		private Win32API()
		{
		}
	}
}
