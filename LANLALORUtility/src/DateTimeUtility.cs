using System.Threading;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 時間に関するユーティリティです。
	/// </summary>
	public class DateTimeUtility
	{
		private DateTimeUtility()
		{
		}

		/// <summary>
		/// 指定したミリ秒だけ現在のスレッドを待たせます。
		/// </summary>
		public static void WaitTime(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}
	}
}
