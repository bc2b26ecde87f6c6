/*
 * Appends timestamped entries to a file in the application's base directory through one shared
 * instance, created when the class is first used. Header and WriteStackFrame are write-only
 * settings, read on each call. All FileWrite overloads end in the two-argument form. That form
 * builds the whole entry first and holds the lock only for the append.
 */
using System;
using System.IO;
using System.Text;

namespace LANLALOR.Utility
{
	/// <summary>
	/// エラーや状況をプログラムフォルダのログファイルに書き込むロガーです。
	/// 一つのインスタンスを GetInstance で共有します。
	/// </summary>
	public class LanlalorLogger
	{
		private const string LOG_FILE_NAME = "Error.log";

		private static LanlalorLogger _instance = new LanlalorLogger();
		private object _lockObject = new object();
		private string _logPath;

		#region プロパティ
		/// <summary>
		/// 各エントリの先頭に書き込む見出し（アプリケーション名とバージョンなど）
		/// </summary>
		public string Header
		{
			set { _header = value; }
		}
		private string _header = string.Empty;

		/// <summary>
		/// 例外のスタックトレースも書き込むか
		/// </summary>
		public bool WriteStackFrame
		{
			set { _writeStackFrame = value; }
		}
		private bool _writeStackFrame = true;
		#endregion

		private LanlalorLogger()
		{
			_logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOG_FILE_NAME);
		}

		public static LanlalorLogger GetInstance()
		{
			return _instance;
		}

		#region FileWrite メソッド
		public void FileWrite(string message)
		{
			FileWrite(message, null);
		}

		public void FileWrite(Exception ex)
		{
			FileWrite(string.Empty, ex);
		}

		/// <summary>
		/// メッセージと例外の内容をログファイルの末尾に追記します。
		/// </summary>
		public void FileWrite(string message, Exception ex)
		{
			StringBuilder sb = new StringBuilder();
			// The "/" and ":" in the format are replaced by the current culture's separators; the
			// header follows even when it is empty.
			sb.AppendFormat("[{0:yyyy/MM/dd HH:mm:ss}] {1}\r\n", DateTime.Now, _header);
			if(message != null && message != string.Empty)
			{
				sb.Append(message).Append("\r\n");
			}
			if(ex != null)
			{
				sb.Append(ex.GetType().FullName).Append(": ").Append(ex.Message).Append("\r\n");
				// StackTrace is null for an exception that was created but never thrown, so
				// nothing extra is written then.
				if(_writeStackFrame && ex.StackTrace != null)
				{
					sb.Append(ex.StackTrace).Append("\r\n");
				}
			}
			// The lock stops entries from concurrent calls in this process from interleaving. I/O
			// and access failures on the file are swallowed, so logging never passes those
			// exceptions to the caller.
			lock(_lockObject)
			{
				try
				{
					File.AppendAllText(_logPath, sb.ToString(), Encoding.UTF8);
				}
				catch(IOException)
				{
				}
				catch(UnauthorizedAccessException)
				{
				}
			}
		}
		#endregion
	}
}
