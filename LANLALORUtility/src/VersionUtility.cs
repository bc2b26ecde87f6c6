using System;

namespace LANLALOR.Utility
{
	/// <summary>
	/// OS のバージョンを調べます。
	/// </summary>
	public class VersionUtility
	{
		private VersionUtility()
		{
		}

		/// <summary>
		/// Windows XP（NT 5.1）以降で動いているか。Windows 以外の OS では false です。
		/// </summary>
		public static bool IsXpOrAbove()
		{
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32NT && os.Version >= new Version(5, 1);
		}
	}
}
