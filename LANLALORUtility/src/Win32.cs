/*
 * Collects Windows API imports with the constants and structures they need, plus helpers that fill
 * those structures before calling. A size field such as cbSize or dwLength must hold the
 * structure's marshalled size before the call, and the helpers set it. Unmanaged memory a helper
 * allocates is released before it returns. Public imports can be called directly; private ones are
 * reached only through the helpers.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// Windows API（user32、kernel32、ole32、mpr、shell32、shlwapi）の宣言と、それを使う小さなヘルパーです。
	/// </summary>
	public class Win32
	{
		#region 定数
		/// <summary>
		/// Network-disk resource type for WNetConnectionDialog and WNetDisconnectDialog.
		/// </summary>
		public const int RESOURCETYPE_DISK = 0x1;
		/// <summary>
		/// Show command for ShowWindowAsync that restores a minimized window.
		/// </summary>
		public const int SW_RESTORE = 9;
		private const int WM_COPYDATA = 0x004A;
		private const uint MEM_COMMIT = 0x1000;
		private const uint MEM_RESERVE = 0x2000;
		private const uint MEM_RELEASE = 0x8000;
		private const uint PAGE_READWRITE = 0x04;
		private const int SHOP_FILEPATH = 0x2;
		private const uint _MCW_EM = 0x8001F;
		#endregion

		#region 構造体と列挙
		/// <summary>
		/// Sequential layout keeps field order the same as the native structure, which passing
		/// these structures to the API requires.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct POINTAPI
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			/// <summary>
			/// dwData is an application-defined tag that SendCopyData leaves at zero; cbData is a
			/// byte count and lpData points at the payload.
			/// </summary>
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct HMenu
		{
			public IntPtr handle;
		}

		public enum MenuFlags : int
		{
			MF_BYPOSITION = 0x400,
		}

		/// <summary>
		/// SHAutoComplete のフラグです。SHACF_FILESYSONLY と SHACF_FILESYS_ONLY は同じ値です。
		/// </summary>
		[Flags]
		public enum SHAutoCompleteFlags : uint
		{
			/// <summary>
			/// Equal values let either name be used; as flags, values can be combined with |.
			/// </summary>
			SHACF_FILESYSONLY = 0x10,
			SHACF_FILESYS_ONLY = 0x10,
			SHACF_AUTOAPPEND_FORCE_ON = 0x40000000,
		}

		/// <summary>
		/// ごみ箱の中身の合計サイズと項目数です（SHQueryRecycleBin）。
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LPSHQUERYRBINFO
		{
			/// <summary>
			/// Must hold the structure size before the query, as GetRecycleInfoAll sets it.
			/// </summary>
			public int cbSize;
			public long i64Size;
			public long i64NumItems;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct MEMORYSTATUSEX
		{
			/// <summary>
			/// Set to the structure size before GlobalMemoryStatusEx; the long fields that follow
			/// are byte counts.
			/// </summary>
			public int dwLength;
			public int dwMemoryLoad;
			public long ullTotalPhys;
			public long ullAvailPhys;
			public long ullTotalPageFile;
			public long ullAvailPageFile;
			public long ullTotalVirtual;
			public long ullAvailVirtual;
			public long ullAvailExtendedVirtual;
		}
		#endregion

		#region user32
		/// <summary>
		/// The overloads differ only in how lParam is marshalled: int, uint, or a COPYDATASTRUCT by
		/// reference. The last is private, so only SendCopyData uses it.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, uint lParam);

		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string className, string windowName);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool ClientToScreen(IntPtr hWnd, ref POINTAPI pt);

		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

		[DllImport("user32.dll")]
		public static extern bool InsertMenu(HMenu hMenu, int position, MenuFlags flags, int idNewItem, string newItem);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr processId);

		[DllImport("user32.dll")]
		private static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool attach);

		[DllImport("user32.dll")]
		public static extern bool MessageBeep(MessageBeepType type);
		#endregion

		#region kernel32、ole32、mpr、shell32、shlwapi、msvcrt
		[DllImport("kernel32.dll")]
		private static extern int GetCurrentThreadId();

		[DllImport("kernel32.dll")]
		private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX status);

		[DllImport("kernel32.dll")]
		private static extern IntPtr VirtualAlloc(IntPtr address, uint size, uint allocationType, uint protect);

		[DllImport("kernel32.dll")]
		private static extern bool VirtualFree(IntPtr address, uint size, uint freeType);

		/// <summary>
		/// CoInitialize and CoUninitialize are to be paired on the same thread.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CoInitialize(int reserved);

		[DllImport("ole32.dll")]
		public static extern void CoUninitialize();

		[DllImport("mpr.dll")]
		public static extern int WNetConnectionDialog(IntPtr hWnd, int type);

		[DllImport("mpr.dll")]
		public static extern int WNetDisconnectDialog(IntPtr hWnd, int type);

		[DllImport("shell32.dll")]
		private static extern int SHQueryRecycleBin(string rootPath, ref LPSHQUERYRBINFO info);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern bool SHObjectProperties(IntPtr hWnd, int type, string objectName, string propertyPage);

		[DllImport("shlwapi.dll")]
		private static extern int SHAutoComplete(IntPtr hWnd, SHAutoCompleteFlags flags);

		[DllImport("msvcrt.dll")]
		private static extern uint _controlfp(uint newControl, uint mask);
		#endregion

		#region ヘルパー
		/// <summary>
		/// 直前の API 呼び出しのエラーコードをメッセージにします。
		/// </summary>
		public static string GetWin32ErrorMessage()
		{
			// Formats the system message text followed by the numeric code in parentheses.
			int code = Marshal.GetLastWin32Error();
			return new Win32Exception(code).Message + " (" + code + ")";
		}

		/// <summary>
		/// 前面のウィンドウのスレッドに入力を結び付けてから、ウィンドウを前面に出します。
		/// </summary>
		public static bool AbsoluteSetForegroundWindow(IntPtr hWnd)
		{
			// Input is attached to the foreground window's thread only around the
			// SetForegroundWindow call and then detached. The attach results are not checked; the
			// value returned is SetForegroundWindow's own.
			int foreThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
			int thisThread = GetCurrentThreadId();
			AttachThreadInput(thisThread, foreThread, true);
			bool ret = SetForegroundWindow(hWnd);
			AttachThreadInput(thisThread, foreThread, false);
			return ret;
		}

		/// <summary>
		/// 文字列を WM_COPYDATA（UTF-16）で送ります。
		/// </summary>
		public static void SendCopyData(IntPtr hWnd, string data)
		{
			COPYDATASTRUCT cds = new COPYDATASTRUCT();
			// Byte count of the UTF-16 characters without a terminator: 6 for "abc". The receiver
			// must use cbData rather than look for a null.
			cds.cbData = data.Length * 2;
			cds.lpData = Marshal.StringToHGlobalUni(data);
			try
			{
				SendMessage(hWnd, WM_COPYDATA, 0, ref cds);
			}
			finally
			{
				// SendMessage returns only after the receiver has handled the message, so the
				// buffer can be freed here. finally frees it even if the send throws.
				Marshal.FreeHGlobal(cds.lpData);
			}
		}

		/// <summary>
		/// テキストボックスに自動補完を設定します。
		/// </summary>
		public static void SetAutoComplete(TextBox textBox, SHAutoCompleteFlags flags)
		{
			// Reading Handle creates the window handle if it does not exist yet.
			SHAutoComplete(textBox.Handle, flags);
		}

		/// <summary>
		/// ファイルのプロパティダイアログを表示します。
		/// </summary>
		public static void ShowFileProperty(IntPtr hWnd, string path)
		{
			// SHOP_FILEPATH marks the name as a file path; a null page name opens the default
			// page.
			SHObjectProperties(hWnd, SHOP_FILEPATH, path, null);
		}

		/// <summary>
		/// 浮動小数点の例外をすべてマスクします（ネイティブのプラグインが例外を起こさないように）。
		/// </summary>
		public static void DisabledArithmeticException()
		{
			// Passing the same value as both new value and mask sets only those bits of the
			// floating-point control word and leaves the rest unchanged.
			_controlfp(_MCW_EM, _MCW_EM);
		}

		/// <summary>
		/// すべてのドライブのごみ箱の合計サイズと項目数を返します。
		/// </summary>
		public static LPSHQUERYRBINFO GetRecycleInfoAll()
		{
			LPSHQUERYRBINFO info = new LPSHQUERYRBINFO();
			info.cbSize = Marshal.SizeOf(typeof(LPSHQUERYRBINFO));
			// A null root path asks for the recycle bins of all drives together.
			SHQueryRecycleBin(null, ref info);
			return info;
		}

		/// <summary>物理メモリの総量（バイト）</summary>
		public static long GetPhysicalMemorySize()
		{
			// Each call queries afresh, so a total and an available figure taken by separate calls
			// may come from different moments.
			return GetMemoryStatus().ullTotalPhys;
		}

		/// <summary>使用可能な物理メモリ（バイト）</summary>
		public static long GetAvailPhysicalMemorySize()
		{
			return GetMemoryStatus().ullAvailPhys;
		}

		private static MEMORYSTATUSEX GetMemoryStatus()
		{
			MEMORYSTATUSEX status = new MEMORYSTATUSEX();
			status.dwLength = Marshal.SizeOf(typeof(MEMORYSTATUSEX));
			GlobalMemoryStatusEx(ref status);
			return status;
		}

		/// <summary>
		/// 指定バイトのメモリを確保して書き込み、すぐに解放します。他のプロセスのページが
		/// 追い出されて、使用可能な物理メモリが増えます。
		/// </summary>
		public static void CleanMemory(uint size)
		{
			// Reserves and commits the range in one call; if that fails, nothing is touched.
			IntPtr mem = VirtualAlloc(IntPtr.Zero, size, MEM_RESERVE | MEM_COMMIT, PAGE_READWRITE);
			if(mem == IntPtr.Zero)
			{
				return;
			}
			// Touches one byte in every 4096-byte step so each part of the range is actually used.
			// For example, size 10000 writes at offsets 0, 4096 and 8192.
			for(long offset = 0; offset < size; offset += 4096)
			{
				Marshal.WriteByte(new IntPtr(mem.ToInt64() + offset), 0xFF);
			}
			// MEM_RELEASE takes a size of 0 and frees the whole region starting at the base
			// address.
			VirtualFree(mem, 0, MEM_RELEASE);
		}
		#endregion
	}
}
