using System;
using System.Threading;
using System.Windows.Forms;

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
		/// 指定したミリ秒だけ現在のスレッドを待たせます。画面のスレッドでは待つ間もメッセージを処理するので、
		/// 別のスレッドから画面に頼んだ処理（一覧の読み込みなど）が進みます。
		/// </summary>
		public static void WaitTime(int milliseconds)
		{
			if(!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
			{
				Thread.Sleep(milliseconds);
				return;
			}
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while(DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
	}
}
