using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// DownloadEventに関連付けるイベントハンドラのデリゲートです。
	/// </summary>
	public delegate void DownloadEventHandler (object sender,DownloadEventArgs e);
}
