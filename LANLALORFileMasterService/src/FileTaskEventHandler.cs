using System.Windows;

namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// ファイルタスクイベントハンドラ
	/// </summary>
	public delegate void FileTaskEventHandler(FileTask fileTask);
}
