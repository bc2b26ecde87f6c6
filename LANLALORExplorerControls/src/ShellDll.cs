using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// シェル (shell32, mpr) の API とインターフェースの宣言です。
	/// </summary>
	public class ShellDll
	{
		private ShellDll()
		{
		}

		#region "Enums and structures"

		/// <summary>
		/// 特殊フォルダの識別子です。DRIVES と MYCOMPUTER は CSIDL_DRIVES の別名です。
		/// </summary>
		public enum CSIDL : int
		{
			CSIDL_CONTROLS = 0x0003,
			CSIDL_MYDOCUMENTS = 0x000c,
			CSIDL_DRIVES = 0x0011,
			CSIDL_NETWORK = 0x0012,
			DRIVES = 0x0011,
			MYCOMPUTER = 0x0011,
		}

		/// <summary>
		/// ドロップの効果です。
		/// </summary>
		[Flags]
		public enum DROPEFFECTS : uint
		{
			DROPEFFECT_COPY = 0x00000001,
			DROPEFFECT_MOVE = 0x00000002,
			DROPEFFECT_LINK = 0x00000004,
			DROPEFFECT_SCROLL = 0x80000000,
		}

		/// <summary>
		/// ネットワーク資源の情報です。
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NETRESOURCE
		{
			public int dwScope;
			public int dwType;
			public int dwDisplayType;
			public int dwUsage;
			public string lpLocalName;
			public string lpRemoteName;
			public string lpComment;
			public string lpProvider;
		}

		#endregion

		#region "Interfaces"

		/// <summary>
		/// COM の IUnknown です (インターフェースの受け取りにだけ使います)。
		/// </summary>
		[ComImport, Guid("00000000-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IUnknown
		{
		}

		/// <summary>
		/// OLE の IDataObject です。
		/// </summary>
		[ComImport, Guid("0000010e-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IDataObject
		{
		}

		/// <summary>
		/// アイテム ID の列挙子です。
		/// </summary>
		[ComImport, Guid("000214F2-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IEnumIDList
		{
		}

		/// <summary>
		/// OLE のドロップ先です。DragLeave はテーブルの位置を合わせるために宣言します。
		/// </summary>
		[ComImport, Guid("00000122-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IDropTarget
		{
			[PreserveSig]
			int DragEnter(IDataObject pDataObj, int grfKeyState, int x, int y, ref DROPEFFECTS pdwEffect);
			[PreserveSig]
			int DragOver(int grfKeyState, int x, int y, ref DROPEFFECTS pdwEffect);
			[PreserveSig]
			int DragLeave();
			[PreserveSig]
			int Drop(IDataObject pDataObj, int grfKeyState, int x, int y, ref DROPEFFECTS pdwEffect);
		}

		/// <summary>
		/// シェルフォルダです。GetUIObjectOf までのメソッドをテーブルの順に宣言します。
		/// </summary>
		[ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IShellFolder
		{
			[PreserveSig]
			int ParseDisplayName(int hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName,
				ref int pchEaten, ref IntPtr ppidl, ref int pdwAttributes);
			[PreserveSig]
			int EnumObjects(int hwndOwner, int grfFlags, ref IEnumIDList ppenumIDList);
			[PreserveSig]
			int BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, ref IShellFolder ppvOut);
			[PreserveSig]
			int BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, ref IntPtr ppvObj);
			[PreserveSig]
			int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);
			[PreserveSig]
			int CreateViewObject(IntPtr hwndOwner, ref Guid riid, ref IntPtr ppvOut);
			[PreserveSig]
			int GetAttributesOf(int cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IntPtr[] apidl, ref int rgfInOut);
			[PreserveSig]
			int GetUIObjectOf(IntPtr hwndOwner, int cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] IntPtr[] apidl,
				ref Guid riid, out int prgfInOut, ref IUnknown ppvOut);
		}

		#endregion

		#region "API"

		[DllImport("shell32.dll")]
		public static extern int SHGetDesktopFolder(ref IShellFolder ppshf);

		[DllImport("shell32.dll")]
		public static extern int SHGetSpecialFolderLocation(int hwndOwner, CSIDL nFolder, ref IntPtr ppidl);

		[DllImport("mpr.dll")]
		public static extern int WNetAddConnection3(IntPtr hwndOwner, ref NETRESOURCE lpNetResource, string lpPassword,
			string lpUserName, int dwFlags);

		[DllImport("shell32.dll")]
		private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

		[DllImport("shell32.dll")]
		private static extern IntPtr SHLockShared(IntPtr hData, int dwProcessId);

		[DllImport("shell32.dll")]
		private static extern bool SHUnlockShared(IntPtr pvData);

		/// <summary>
		/// エクスプローラが ":ハンドル:プロセスID" の形で渡した ID リスト (%I) の実パスを返します。
		/// 読めないときは空文字列です。
		/// </summary>
		public static string GetPathFromIdList(string pidlString)
		{
			StringBuilder path = new StringBuilder(260);
			string[] parts = pidlString.Split(':');
			long handle;
			int processId;
			if (parts.Length == 3 && long.TryParse(parts[1], out handle) && int.TryParse(parts[2], out processId))
			{
				IntPtr pidl = SHLockShared(new IntPtr(handle), processId);
				if (pidl != IntPtr.Zero)
				{
					SHGetPathFromIDList(pidl, path);
					SHUnlockShared(pidl);
				}
			}
			return path.ToString();
		}

		#endregion
	}
}
