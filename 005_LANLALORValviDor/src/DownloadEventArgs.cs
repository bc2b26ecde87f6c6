using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// Downloadイベントのイベント引数クラスです。
	/// </summary>
	public class DownloadEventArgs : EventArgs
	{
		/// <summary>コンストラクタ</summary>
		public DownloadEventArgs()
		{
		}
	}
	/// <summary>
	/// DownloadEventに関連付けるイベントハンドラのデリゲートです。
	/// </summary>
	public delegate void DownloadEventHandler (object sender,DownloadEventArgs e);
}
