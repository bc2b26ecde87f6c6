using System;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// シェルの変更通知を受けるメソッドです。
	/// </summary>
	public delegate void ShellNotifyHandler(NotifyInfos notifyInfos);
}
