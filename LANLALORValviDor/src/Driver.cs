/*
 * Starts the application as a single instance and runs the main form. A mutex named after the
 * product is tried without waiting, and if another process holds it the method enumerates windows
 * and returns. Otherwise it sets the log header, routes UI-thread exceptions to
 * Application_ThreadException (which logs, shows the error, then logs the message with the
 * exception), and runs MainForm.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 初期化を行うメインクラス。
	/// </summary>
	public class Driver
	{
		[STAThread]
		private static void Main()
		{
			// 単一起動のミューテックス
			System.Threading.Mutex mutex = new System.Threading.Mutex(false, Application.ProductName);

			// A zero timeout makes WaitOne return at once; false means another process already
			// owns the mutex.
			if(mutex.WaitOne(0, false) == false)
			{
				// hide中のアプリケーションを表示
				AppProcessHelper.EnumWindows(new AppProcessHelper.EnumerateWindowsCallback(AppProcessHelper.EnumerateWindows), 0);
				return;
			}
			
			MainViewHelper.DebugWrite("スタート");

			Win32.DisabledArithmeticException();

			// ログのヘッダ部分
			LanlalorLogger.GetInstance().Header = Application.ProductName + Application.ProductVersion;

			// スレッドで起こったExceptionをキャッチ
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

			// メインフォーム起動
			Application.Run(new MainForm());
			
			// Keeps the mutex reachable until Run returns, so it cannot be collected early and
			// release the name to a second instance.
			GC.KeepAlive(mutex);
		}

		/// <summary>
		/// OutOfMemoryExceptionはAppDomain.UnhandledExceptionでしか捕捉することはできない。
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// コンフィグ情報を破棄したいので、セーブレコードはなし。
			LanlalorLogger.GetInstance().FileWrite("エラー発生");

			string message = "想定外のエラーが発生しました。\n"
				+ Application.StartupPath
				+ "\\LanlalorLog.txtを作者に送って頂けると品質向上の助けになります。"
				+ "\n\n*** エラー内容 ***\n"
				+ e.Exception.Message;
			MsgBoxManager.ShowError(Application.ProductName, message);

			LanlalorLogger.GetInstance().FileWrite(message, e.Exception);
		}
	}
}
