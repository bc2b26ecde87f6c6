/*
 * Implements an Explorer context-menu handler that adds an item for opening the selected files and
 * folders in ValviDor.exe, plus the code that installs and removes it. The shell calls Initialize
 * first, which copies the dropped file names into _fileEntries. QueryContextMenu adds its items
 * only when that array is set. InvokeCommand turns the same array into a command line for the
 * executable in the folder that RegisterServer stored in the registry. Registration and
 * Unregistration run gacutil and regasm on the DLL, and regasm in turn calls RegisterServer or
 * UnregisterServer to write or delete the registry keys.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;

namespace LANLALOR.ValviDor.ShellExt
{
	/// <summary>
	/// Shell Extension 本体です。
	/// </summary>
	[ComVisible(true),
	GuidAttribute("1DFA32FA-A20D-4cc6-B383-2FDEB712C66B")]
	public class ShellExt : IContextMenu, IShellExtInit
	{
		#region Medodds

		public const int E_INVALIDARG = unchecked ((int)0x80000003);

		/// <summary>
		/// The exitted by static-method codes 
		/// </summary>
		public const int S_OK = 0;
		private const int E_FAIL =unchecked ((int)0x80004005);

		[DllImport("user32.dll")]
		public static extern bool InsertMenu(HMenu hMenu, int wPosition, MenuFlags wFlags, int wIDNewItem, string lpNewItem);

		[DllImport("shell32", CharSet=CharSet.Auto)]
		public static extern int SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		public static extern int DragQueryFile(IntPtr hDrop, uint iFile, [Out] StringBuilder lpszFile, int cch);

		/// <summary>
		/// Same value as the class GuidAttribute; the register functions write it in braced form as
		/// the handler's CLSID.
		/// </summary>
		private static Guid GUID_VALVIDOR = new Guid(@"1DFA32FA-A20D-4cc6-B383-2FDEB712C66B");

		#endregion

		#region IContextMenu メンバ

		
		[return: MarshalAs(UnmanagedType.I4)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		public int QueryContextMenu(HMenu hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags)
		{
			// If the flags include CMF_DEFAULTONLY then we shouldn't do anything.
			int cnt = 0;

			// Items are added for a normal menu (none of DEFAULTONLY, VERBSONLY or NOVERBS set),
			// or whenever CMF_EXPLORE is set, even alongside those flags.
			if ((uFlags & (CMF.CMF_DEFAULTONLY | CMF.CMF_VERBSONLY | CMF.CMF_NOVERBS)) == 0 || (uFlags & CMF.CMF_EXPLORE) != 0)
			{

				// _fileEntries is null before Initialize or after it failed, so nothing is
				// inserted and 0 is returned.
				if (this._fileEntries != null)
				{
					//もし，一つ以上のファイルが選択されているなら

					// Insert a separator.
					InsertMenu(hmenu, iMenu + (++cnt), MenuFlags.MF_SEPARATOR| MenuFlags.MF_BYPOSITION, idCmdFirst, null);

					// The leading separator got the same idCmdFirst, so this item has command
					// offset 0, which InvokeCommand accepts. The next ID goes to the trailing
					// separator. With iMenu 5 the three entries land at positions 6, 7 and 8 and
					// cnt ends at 4.
					InsertMenu(hmenu, iMenu + (++cnt), MenuFlags.MF_BYPOSITION, idCmdFirst++, @"ValviDorで開く(&H)");

					// Insert another separator.
					InsertMenu(hmenu, iMenu + (++cnt), MenuFlags.MF_SEPARATOR | MenuFlags.MF_BYPOSITION, idCmdFirst++, null);

					cnt++; // returns 1 more than the operation number

				}
				
			}

			// Return the total number of menu items that were added.
			return cnt;
		}

		/// <summary>
		/// メニューが選択されたアクションを実行します。
		/// </summary>
		/// <param name="pici"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.I4)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		public int InvokeCommand(IntPtr pici)
		{
			int result = E_INVALIDARG;

			try
			{
				//アクションを決定
				INVOKECOMMANDINFO info = (INVOKECOMMANDINFO)Marshal.PtrToStructure(pici, typeof(INVOKECOMMANDINFO));
				// LOWORD yields the upper 16 bits of verb; a small command offset such as 0 has
				// zero upper bits and passes the 0-to-1 check below.
				UInt32 m = LOWORD(info.verb);

				//ハンドルが適正かを確認
				if(m >= 0 && m <= 1)
				{
					//すべての選択されたファイルを引数に変換
					string arg = string.Empty;
					// If Initialize never succeeded, _fileEntries is null and this loop throws;
					// the empty catch turns that into E_INVALIDARG.
					foreach(string fs in this._fileEntries)
					{
						// Drive roots stay unquoted, since quoting them would put a backslash
						// right before the closing quote, which standard Windows argument parsing
						// reads as an escaped quote. E.g. C:\ and D:\a b give C:\ "D:\a b" after
						// the trim.
						if(fs.EndsWith(@":\"))
						{
							arg += fs + " ";
						}
						else
						{
							arg += "\"" + fs + "\" ";
						}
					}
					//End of For

					//最後のスペースを消す
					arg = arg.TrimEnd(' ');

					//レジストリエントリからアプリケーションのパスを取得
					RegistryKey r = Registry.ClassesRoot.OpenSubKey(@"Folder\shellex\ContextMenuHandlers\ValviDor");
					// RegisterServer stores DirectoryPath with a trailing separator, so the exe
					// name is appended directly. A missing key or value throws here, the catch
					// swallows it, and the method returns E_INVALIDARG.
					string path = r.GetValue("DirectoryPath").ToString();
					path += "ValviDor.exe";

					//プロセスを実行する
					Process.Start(path, arg);


					// Reached only if Process.Start did not throw; any exception on the way leaves
					// E_INVALIDARG.
					result = S_OK;
				}	//End of If
			}
			catch
			{
				//エラー
			}
			return(result);
		}	//End of InvokeCommand

		[return: MarshalAs(UnmanagedType.I4)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		public int GetCommandString(int idcmd, uint uflags, int reserved, IntPtr commandstring, int cch)
		{
			uint flags = uflags;
			// Value 1 is GCS.HELPTEXTA, the ANSI status-bar text. Every other request, including
			// the Unicode forms, gets E_INVALIDARG, and idcmd is not checked.
			if(flags == 1)	//トゥールチップ
			{
				PokeAnsiString(commandstring, @"ValviDorで開く", cch);
				return S_OK;
			}
			else
			{
				return E_INVALIDARG;
			}
		}

		#endregion

		#region IShellExtInit メンバ

		[return: MarshalAs(UnmanagedType.I4)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		public int Initialize(IntPtr pidlFolder, IDataObject lpdobj, uint hKeyProgID)
		{
			// Returns without touching _fileEntries, so any earlier selection stays in place.
			if (lpdobj == null) return E_FAIL;

			FORMATETC fe;
			// Asks for the selection as a CF_HDROP file list held in global memory.
			fe.cfFormat		=	CLIPFORMAT.CF_HDROP;
			fe.ptd			=	IntPtr.Zero;
			fe.dwAspect		=	DVASPECT.DVASPECT_CONTENT;
			fe.lindex		=	-1;
			fe.tymed		=	TYMED.TYMED_HGLOBAL;
			STGMEDIUM st = new STGMEDIUM();

			int ir = lpdobj.GetData(ref fe, ref st);
			if (ir >= 0)
			{
				IntPtr hdrop = st.hGlobal;
				StringBuilder fn = new StringBuilder();
				// Index 0xFFFFFFFF makes DragQueryFile return the number of files instead of a
				// name, which sizes the array.
				int ir2 = DragQueryFile(hdrop, 0xffffffffu, fn, 0);
				this._fileEntries = new string[ir2];

				for(int i=0; i<ir2; i++)
				{
					// A fresh 1024-character buffer per file; names are stored in selection order.
					fn = new StringBuilder(1024);
					DragQueryFile(hdrop, (uint)i, fn, fn.Capacity + 1);
					this._fileEntries[i] = fn.ToString();

				}

				// The medium is released only after every name has been copied into managed
				// strings.
				GlobalUnlock(st.hGlobal);
				ReleaseStgMedium(ref st);

				return S_OK;	//成功！
			}

			else
			{
				// Clearing the array makes QueryContextMenu add nothing when the selection is not
				// a file drop.
				this._fileEntries = null;

				return E_INVALIDARG;	//失敗
			}
		}

		[DllImport("ole32.dll")]
		private static extern void ReleaseStgMedium([In] ref STGMEDIUM pmedium);

		[DllImport("kernel32.dll")]
		private static extern bool GlobalUnlock(IntPtr hMem);


		#endregion

		/// <summary>
		/// 選択されたファイルのパスを記憶する文字列の配列
		/// </summary>
		private string[] _fileEntries = null;

		#region ヘルパ

		/// <summary>
		/// Writes theString as Shift-JIS bytes, stopping at sizeMax-1 bytes so that for sizeMax of
		/// 1 or more the terminating zero fits. E.g. sizeMax 5 with 8 encoded bytes: bytes 0 to 3
		/// are written, then 0 at index 4.
		/// </summary>
		private void PokeAnsiString(IntPtr memPtr, string theString, int sizeMax)
		{
			byte[] encodedString = Encoding.GetEncoding(@"SHIFT-JIS").GetBytes(theString);
			int i = 0;
			for(i=0; i<encodedString.Length; i++)
			{
				if (i == (sizeMax-1)) break;	//バッファが読み終わった
				Marshal.WriteByte(memPtr, i, encodedString[i]);
			}
			Marshal.WriteByte(memPtr, i, 0);
		}
		#endregion

		#region インストールとアンインストール
		//インストールでレジストリに書き込む
		[ComRegisterFunction]
		public static void RegisterServer(string str1)
		{
			try
			{
				string keyName		= @"ValviDor";
				string GUID_TEXT	= @"{" + GUID_VALVIDOR.ToString() + @"}";

				// An exception at any step skips the remaining steps, and the catch only prints
				// it, so registration can be left partial.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(
					"Software\\\\Microsoft\\\\Windows\\\\CurrentVersion\\\\Shell Extensions\\\\Approved", true);
				rk.SetValue(GUID_TEXT, keyName);
				rk.Close();


				// Folder
				// Add the entry for our shell extension

				string dirPath = Assembly.GetExecutingAssembly().CodeBase;
				dirPath =  new Uri(dirPath).LocalPath.Replace(@"LANLALOR.ValviDor.ShellExt.dll", string.Empty);


				// The Folder entry covers directories and drives. It is the only entry holding
				// DirectoryPath, which InvokeCommand and ValidRegistration read back.
				rk = Registry.ClassesRoot.OpenSubKey(@"Folder\shellex\ContextMenuHandlers", true);

				RegistryKey rk2 = rk.OpenSubKey(keyName, true);
				if (rk2 == null)
				{
					rk2 = rk.CreateSubKey(keyName);
				}
				rk2.SetValue("", GUID_TEXT);
				rk2.SetValue("DirectoryPath", dirPath);
				rk2.Close();


				// *
				// Add the entry for our shell extension

				rk = Registry.ClassesRoot.OpenSubKey(@"*\shellex\ContextMenuHandlers", true);
				// The * entry attaches the same handler to files of every type but gets no
				// DirectoryPath.
				rk2 = rk.OpenSubKey(keyName, true);
				if (rk2 == null)
				{
					rk2 = rk.CreateSubKey(keyName);
				}
				rk2.SetValue("", GUID_TEXT);

				
				rk2.Close();

			}
			catch(Exception err)
			{
				Console.WriteLine(err.ToString());
			}
		}

		// Removes Registry entries
		[ComUnregisterFunction]
		public static void UnregisterServer(string str1)
		{
			try  
			{
				string keyName		= @"ValviDor";
				string GUID_TEXT	= @"{" + GUID_VALVIDOR.ToString() + @"}";

				RegistryKey rk = Registry.LocalMachine.OpenSubKey(
					"Software\\\\Microsoft\\\\Windows\\\\CurrentVersion\\\\Shell Extensions\\\\Approved", true);
				// DeleteValue throws if the value is absent, which skips removing the handler
				// keys. The DeleteSubKey calls pass false, so a missing key does not throw.
				rk.DeleteValue(GUID_TEXT);
				rk.Close();

				// Folder
				// Remove the entry for our shell extension
				rk = Registry.ClassesRoot.OpenSubKey(@"Folder\shellex\ContextMenuHandlers", true);
				rk.DeleteSubKey(keyName, false);
				rk.Close();

				// *
				// Remove the entry for our shell extension
				rk = Registry.ClassesRoot.OpenSubKey(@"*\shellex\ContextMenuHandlers", true);
				rk.DeleteSubKey(keyName, false);
				rk.Close();

			}
			catch(Exception err)
			{
				Console.WriteLine(err.ToString());
			}
		}

		#endregion

		#region ランタイムディレクトリの解決 GetRunTimeDirectory

		/// <summary>
		/// .NET Framework のファイルが存在するディレクトリへのパスを取得
		/// </summary>
		public static string DotNetDirectory
		{
			// Registration and Unregistration append executable names directly to this path.
			get{return RuntimeEnvironment.GetRuntimeDirectory() + @"\";}
		}

		#endregion

		#region 登録状態を調べる

		/// <summary>
		/// レジストリへの登録状態を返す
		/// </summary>
		/// <returns>登録状態</returns>
		public static bool IsRegistation()
		{
			try
			{
				// Only the Folder entry is checked; the * entry is not consulted.
				RegistryKey rk = Registry.ClassesRoot.OpenSubKey(@"Folder\shellex\ContextMenuHandlers\ValviDor");
				return ((rk != null));
			}
			catch(Exception)
			{
				return false;
			}
		}


		/// <summary>
		/// 登録中のディレクトリが正しいか
		/// </summary>
		/// <param name="appPath"></param>
		/// <returns></returns>
		public static bool ValidRegistration(string appPath)
		{
			//レジストリエントリからアプリケーションのパスを取得
			RegistryKey r = Registry.ClassesRoot.OpenSubKey(@"Folder\shellex\ContextMenuHandlers\ValviDor");
			// There is no catch here. A missing key leaves r null and a missing value makes
			// GetValue return null, so either throws to the caller; call IsRegistation first.
			string path = r.GetValue("DirectoryPath").ToString();
			// The stored path ends in a separator. Trimming it and comparing case-insensitively
			// lets appPath be given without one.
			path = path.TrimEnd(Path.DirectorySeparatorChar);

			return (path.ToUpper() == appPath.ToUpper());
		}

		#endregion

		#region 登録・解除
		/// <summary>
		/// 登録する
		/// </summary>
		public static void Registration()
		{

			string runtime = DotNetDirectory;
			// The DLL is expected beside the running application; quoting keeps paths with spaces
			// as one argument.
			string args = "\"" + System.Windows.Forms.Application.StartupPath + @"\LANLALOR.ValviDor.ShellExt.dll" + "\"";


			//Gacに登録する
			string gacfile = runtime + "gacutil.exe";
			bool isdel = false;
			// If the runtime folder lacks gacutil.exe, the embedded copy is extracted there and
			// flagged for deletion afterwards.
			if (!File.Exists(gacfile))
			{
				gacfile = GacUtilHelper.CreateGacUtil();
				isdel = true;
			}
			
			
			Process p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.FileName = gacfile;
			p.StartInfo.Arguments = "/i " + args;
			p.Start();
			// After five seconds WaitForExit returns even if gacutil is still running. The process
			// is not stopped, no exit code is checked, and regasm starts regardless.
			p.WaitForExit(5000);


			//アセンブリを登録する
			string regfile = runtime + "regasm.exe";
			// regasm registers the COM class and, through the ComRegisterFunction attribute, runs
			// RegisterServer.
			p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.FileName = regfile;
			p.StartInfo.Arguments = args;

			p.Start();
			p.WaitForExit(5000);

			// Deletion errors are ignored, so a copy still in use stays in the runtime folder.
			if(isdel)
			{
				try
				{
					File.Delete(gacfile);
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>
		/// 登録を抹消する
		/// </summary>
		public static void Unregistration()
		{
			string runtime = DotNetDirectory;
			string args = "\"" + System.Windows.Forms.Application.StartupPath + @"\LANLALOR.ValviDor.ShellExt.dll" + "\"";


			//Gacから削除する
			string gacfile = runtime + "gacutil.exe";
			bool isdel = false;
			if(!File.Exists(gacfile))
			{
				gacfile = GacUtilHelper.CreateGacUtil();
				isdel = true;
			}
			Process p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.FileName = gacfile;
			// Removal from the GAC goes by assembly name, not by file path.
			p.StartInfo.Arguments = "/u LANLALOR.ValviDor.ShellExt";
			p.Start();
			p.WaitForExit(5000);


			//アセンブリの登録を解除する
			string regfile = runtime + "regasm.exe";
			p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.FileName = regfile;
			p.StartInfo.Arguments = args + " /u";
			p.Start();
			// regasm /u runs UnregisterServer; this wait is capped at three seconds.
			p.WaitForExit(3000);
			if(isdel)
			{
				try
				{
					File.Delete(gacfile);
				}
				catch(Exception)
				{
				}
			}
		}
		#endregion

		
		#region ヘルパメソッド
		/// <summary>
		/// 上位16bitを取得するヘルパ
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private static uint LOWORD(uint val)
		{
			// E.g. 0x00010002 gives 1 and 0x00000001 gives 0.
			return val >> 16;
		}

		#endregion

	}

	#region Win32 enums

	//See http://msdn2.microsoft.com/en-us/library/ms817592.aspx

	/// <summary>
	/// Menu flags.
	/// </summary>
	[Flags]
	public enum MenuFlags : int
	{
		/// <summary>
		/// MF_STRING is 0, so MF_BYPOSITION alone inserts a text item.
		/// </summary>
		MF_STRING     = 0x00000000,
		MF_BYPOSITION = 0x00000400,
		MF_SEPARATOR  = 0x00000800,
		MF_REMOVE     = 0x00001000,
	}

	#endregion

	/// <summary>
	/// フォーマット
	/// </summary>
	public enum CLIPFORMAT : uint
	{
		/// <summary>
		/// Members without a value continue from the previous one, so CF_HDROP is 15.
		/// </summary>
		CF_TEXT = 1,
		CF_BITMAP,
		CF_METAFILEPICT,
		CF_SYLK,
		CF_DIF,
		CF_TIFF,
		CF_OEMTEXT,
		CF_DIB,
		CF_PALETTE,
		CF_PENDATA,
		CF_RIFF,
		CF_WAVE,
		CF_UNICODETEXT,
		CF_ENHMETAFILE,
		CF_HDROP,
		CF_LOCALE,
		CF_MAX,

		CF_OWNERDISPLAY = 0x80,
		CF_DSPTEXT,
		CF_DSPBITMAP,
		CF_DSPMETAFILEPICT,
		CF_DSPENHMETAFILE = 0x8E,

		CF_PRIVATEFIRST = 0x200,
		CF_PRIVATELAST  = 0x2FF,

		CF_GDIOBJFIRST = 0x300,
		CF_GDIOBJLAST  = 0x3FF,
	}

	/// <summary>
	/// ショートカットメニューの挙動をきめる
	/// </summary>
	[Flags]
	public enum CMF : uint
	{
		CMF_NORMAL         = 0x00000000,
		CMF_DEFAULTONLY    = 0x00000001,
		CMF_VERBSONLY      = 0x00000002,
		CMF_EXPLORE        = 0x00000004,
		CMF_NOVERBS        = 0x00000008,
		CMF_CANRENAME      = 0x00000010,
		CMF_NODEFAULT      = 0x00000020,
		CMF_INCLUDESTATIC  = 0x00000040,
		CMF_RESERVED       = 0xffff0000,
	}

	[Flags]
	public enum DVASPECT : uint
	{
		DVASPECT_CONTENT	= 1,
		DVASPECT_THUMBNAIL	= 2,
		DVASPECT_ICON		= 4,
		DVASPECT_DOCPRINT	= 8,
	}

	[Flags]
	public enum GCS : uint
	{
		/// <summary>
		/// VERB, HELPTEXT and VALIDATE repeat the ANSI values, and UNICODE is the bit shared by the
		/// wide forms. GetCommandString compares against the raw number, not these members.
		/// </summary>
		VERBA               = 0x00000000,       // canonical verb
		HELPTEXTA           = 0x00000001,       // help text (for status bar)
		VALIDATEA           = 0x00000002,       // validate command exists
		VERBW               = 0x00000004,       // canonical verb (unicode)
		HELPTEXTW           = 0x00000005,       // help text (unicode version)
		VALIDATEW           = 0x00000006,       // validate command exists (unicode)
		UNICODE             = 0x00000004,		// for bit-testing - verb is unicode

		VERB                = 0x00000000,       // canonical verb
		HELPTEXT            = 0x00000001,       // help text (for status bar)
		VALIDATE            = 0x00000002,       // validate command exists
	}

	//ハンドル
	public struct HMenu
	{
		public IntPtr handle;
		public HMenu(IntPtr x)
		{
			this.handle= x;
		}
	}

	#region メンバ別の非管理コードの構造体

	/// <summary>
	/// Sequential layout matches the native FORMATETC, which GetData receives by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct FORMATETC
	{
		public CLIPFORMAT	cfFormat;
		public IntPtr		ptd;
		public DVASPECT		dwAspect;
		public int			lindex;
		public TYMED			tymed;
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct INVOKECOMMANDINFO
	{
		public int cbSize;
		public uint fMask ;
		public uint wnd ;
		/// <summary>
		/// The only field InvokeCommand reads.
		/// </summary>
		public uint verb ;
		[MarshalAs(UnmanagedType.LPStr)]
		public string parameters ;
		[MarshalAs(UnmanagedType.LPStr)]
		public string directory ;
		public int Show ;
		public uint HotKey ;
		public uint hIcon ;
	}

	public enum TYMED : uint
	{
		TYMED_HGLOBAL	= 1,
		TYMED_FILE		= 2,
		TYMED_ISTREAM	= 4,
		TYMED_ISTORAGE	= 8,
		TYMED_GDI		= 16,
		TYMED_MFPICT	= 32,
		TYMED_ENHMF		= 64,
		TYMED_NULL		= 0
	}


	/// <summary>
	/// Structs default to sequential layout. Initialize reads hGlobal after GetData fills it and
	/// hands the whole struct to ReleaseStgMedium.
	/// </summary>
	public struct STGMEDIUM
	{
		public uint tymed;
		public IntPtr hGlobal;
		public IntPtr pUnkForRelease;
	}
	#endregion


	/// <summary>
	/// PreserveSig keeps each HRESULT as the int return value instead of turning failures into
	/// exceptions. Declaration order fixes the vtable slots.
	/// </summary>
	[ComImport, Guid("000214e4-0000-0000-c000-000000000046"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IContextMenu
	{
		[return: MarshalAs(UnmanagedType.I4)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int QueryContextMenu(HMenu hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int InvokeCommand(IntPtr pici);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int GetCommandString(int idcmd, uint uflags, int reserved, IntPtr commandstring, int cch);
	}

	/// <summary>
	/// The shell calls Initialize before any IContextMenu method, which is what fills _fileEntries.
	/// </summary>
	[ComImport, Guid("000214e8-0000-0000-c000-000000000046"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IShellExtInit
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int Initialize(IntPtr pidlFolder, IDataObject lpdobj, uint hKeyProgID);
	}

	//See http://msdn.microsoft.com/en-us/library/ms691269(VS.85).aspx
	[ComImport, Guid("0000010e-0000-0000-C000-000000000046"), 
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDataObject
	{
		/// <summary>
		/// Only GetData is called, but the later members must stay in this order because each
		/// occupies a vtable slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int GetData(ref FORMATETC a, ref STGMEDIUM b);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		void GetDataHere(int a, ref STGMEDIUM b);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int QueryGetData(int a);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int GetCanonicalFormatEtc(int a, ref int b);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int SetData(int a, int b, int c);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int EnumFormatEtc(uint a, ref object b);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int DAdvise(int a, uint b, object c, ref uint d);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int DUnadvise(uint a);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.I4)]
		int EnumDAdvise(ref object a);
	}
}
