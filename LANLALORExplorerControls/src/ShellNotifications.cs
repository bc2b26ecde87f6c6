using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// フォルダの下の変更をシェルの変更通知 (SHCNE_*) として知らせます。
	/// </summary>
	/// <remarks>
	/// Windows ではシェルが登録したウィンドウにメッセージを送り、ウィンドウが NotificationReceipt に渡します。
	/// ここでは FileSystemWatcher が変更を見て、同じ形 (ID リストふたつの組とイベントの種類) を
	/// ウィンドウのスレッドで NotificationReceipt に渡します。
	/// </remarks>
	public class ShellNotifications
	{
		#region "Nested types"

		/// <summary>
		/// 見張るフォルダ
		/// </summary>
		public enum CSIDL : int
		{
			CSIDL_DESKTOP = 0x0000,
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SHNOTIFYSTRUCT
		{
			public IntPtr dwItem1;
			public IntPtr dwItem2;
		}

		#endregion

		#region "Constants"

		private const int SHCNE_RENAMEITEM = 0x00000001;
		private const int SHCNE_CREATE = 0x00000002;
		private const int SHCNE_DELETE = 0x00000004;
		private const int SHCNE_MKDIR = 0x00000008;
		private const int SHCNE_UPDATEDIR = 0x00001000;
		private const int SHCNE_UPDATEITEM = 0x00002000;
		private const int SHCNE_RENAMEFOLDER = 0x00020000;

		#endregion

		private FileSystemWatcher _watcher = null;
		private IntPtr _hWnd = IntPtr.Zero;

		/// <summary>変更通知を受け取ったときに発生します。</summary>
		public event ShellNotifyHandler ShellNotify;

		/// <summary>
		/// フォルダ (recursive のときはその下すべて) の変更を hWnd のスレッドに知らせるようにします。
		/// </summary>
		public bool RegisterChangeNotify(IntPtr hWnd, CSIDL folder, bool recursive)
		{
			UnregisterChangeNotify();
			string dir = new CShItem((ShellDll.CSIDL)folder).ContentsPath;
			if (dir == null || !Directory.Exists(dir))
			{
				return false;
			}
			_hWnd = hWnd;
			_watcher = new FileSystemWatcher(dir);
			_watcher.IncludeSubdirectories = recursive;
			_watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite
				| NotifyFilters.Size | NotifyFilters.Attributes;
			_watcher.Created += new FileSystemEventHandler(watcher_Created);
			_watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
			_watcher.Changed += new FileSystemEventHandler(watcher_Changed);
			_watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
			_watcher.EnableRaisingEvents = true;
			return true;
		}

		/// <summary>
		/// 知らせるのをやめます。登録していなければ false です。
		/// </summary>
		public bool UnregisterChangeNotify()
		{
			if (_watcher == null)
			{
				return false;
			}
			_watcher.EnableRaisingEvents = false;
			_watcher.Dispose();
			_watcher = null;
			return true;
		}

		/// <summary>
		/// 変更通知 (wParam は ID リストふたつの組、lParam はイベントの種類) を読んで ShellNotify を発生させます。
		/// </summary>
		public bool NotificationReceipt(IntPtr wParam, IntPtr lParam)
		{
			SHNOTIFYSTRUCT notify = (SHNOTIFYSTRUCT)Marshal.PtrToStructure(wParam, typeof(SHNOTIFYSTRUCT));
			NotifyInfos infos = new NotifyInfos(lParam.ToInt32(), CShItem.GetPathFromPidl(notify.dwItem1));
			if (ShellNotify != null)
			{
				ShellNotify(infos);
			}
			return true;
		}

		#region "Watcher events"

		private void watcher_Created(object sender, FileSystemEventArgs e)
		{
			Post(Directory.Exists(e.FullPath) ? SHCNE_MKDIR : SHCNE_CREATE, e.FullPath);
		}

		private void watcher_Deleted(object sender, FileSystemEventArgs e)
		{
			Post(SHCNE_DELETE, e.FullPath);
		}

		private void watcher_Changed(object sender, FileSystemEventArgs e)
		{
			Post(Directory.Exists(e.FullPath) ? SHCNE_UPDATEDIR : SHCNE_UPDATEITEM, e.FullPath);
		}

		private void watcher_Renamed(object sender, RenamedEventArgs e)
		{
			Post(Directory.Exists(e.FullPath) ? SHCNE_RENAMEFOLDER : SHCNE_RENAMEITEM, e.OldFullPath);
		}

		/// <summary>
		/// 通知を組み立て、hWnd のスレッドで NotificationReceipt に渡します (ウィンドウがなければこのスレッドで)。
		/// </summary>
		private void Post(int eventId, string path)
		{
			SHNOTIFYSTRUCT notify = new SHNOTIFYSTRUCT();
			notify.dwItem1 = CShItem.CreatePidl(path);
			IntPtr wParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(SHNOTIFYSTRUCT)));
			Marshal.StructureToPtr(notify, wParam, false);
			MethodInvoker receipt = delegate
			{
				try
				{
					NotificationReceipt(wParam, new IntPtr(eventId));
				}
				finally
				{
					Marshal.FreeCoTaskMem(notify.dwItem1);
					Marshal.FreeCoTaskMem(wParam);
				}
			};
			Control window = Control.FromHandle(_hWnd);
			if (window != null && window.IsHandleCreated)
			{
				window.BeginInvoke(receipt);
			}
			else
			{
				receipt();
			}
		}

		#endregion
	}
}
