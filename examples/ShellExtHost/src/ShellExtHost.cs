// Example: plays Explorer's part for the Explorer extension (LANLALOR.ValviDor.ShellExt).
// Usage: MONO_IOMAP=all mono ShellExtHost.exe <path> [<path> ...]
// It makes the registry keys that Windows always has, registers the extension as regasm would, hands it the
// paths as the selection (CF_HDROP), shows the menu item that the extension adds and chooses it; the extension
// then starts ValviDor.exe from the folder that the registration wrote, with the paths.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using LANLALOR.ValviDor.ShellExt;

namespace LANLALOR.Examples.ShellExtHost
{
	public class ShellExtHost
	{
		private const int ID_CMD_FIRST = 100;

		[DllImport("user32.dll")]
		private static extern IntPtr CreatePopupMenu();

		[DllImport("user32.dll")]
		private static extern int GetMenuItemCount(IntPtr hMenu);

		[DllImport("user32.dll")]
		private static extern uint GetMenuItemID(IntPtr hMenu, int nPos);

		[DllImport("user32.dll", CharSet = CharSet.Ansi)]
		private static extern int GetMenuString(IntPtr hMenu, uint uIDItem, StringBuilder lpString, int nMaxCount, MenuFlags uFlag);

		private static int Main(string[] args)
		{
			Registry.ClassesRoot.CreateSubKey(@"Folder\shellex\ContextMenuHandlers").Close();
			Registry.ClassesRoot.CreateSubKey(@"*\shellex\ContextMenuHandlers").Close();
			Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Shell Extensions\Approved").Close();
			ShellExt.RegisterServer(null);

			ShellExt ext = new ShellExt();
			string[] paths = Array.ConvertAll(args, Path.GetFullPath);
			Console.WriteLine("Initialize: 0x{0:X8}", ext.Initialize(IntPtr.Zero, new DropFilesDataObject(paths), 0));

			IntPtr menu = CreatePopupMenu();
			Console.WriteLine("QueryContextMenu: {0}", ext.QueryContextMenu(new HMenu(menu), 0, ID_CMD_FIRST, 0x7fff, CMF.CMF_NORMAL));
			int verb = -1;
			for (int i = 0; i < GetMenuItemCount(menu); i++)
			{
				StringBuilder text = new StringBuilder(256);
				if (GetMenuString(menu, (uint)i, text, text.Capacity, MenuFlags.MF_BYPOSITION) > 0)
				{
					verb = (int)GetMenuItemID(menu, i) - ID_CMD_FIRST;
					Console.WriteLine("menu item: {0}", text);
				}
			}
			if (verb < 0)
			{
				return 1;
			}

			INVOKECOMMANDINFO info = new INVOKECOMMANDINFO();
			info.cbSize = Marshal.SizeOf(typeof(INVOKECOMMANDINFO));
			info.verb = (uint)verb;
			info.Show = 1;
			IntPtr pici = Marshal.AllocHGlobal(info.cbSize);
			Marshal.StructureToPtr(info, pici, false);
			int hr = ext.InvokeCommand(pici);
			Marshal.FreeHGlobal(pici);
			Console.WriteLine("InvokeCommand: 0x{0:X8}", hr);
			return hr == ShellExt.S_OK ? 0 : 1;
		}
	}

	/// <summary>
	/// The selection as Explorer hands it over: a DROPFILES block with the wide names in global memory.
	/// </summary>
	public class DropFilesDataObject : LANLALOR.ValviDor.ShellExt.IDataObject
	{
		private const int E_NOTIMPL = unchecked((int)0x80004001);
		private const int DV_E_FORMATETC = unchecked((int)0x80040064);
		private string[] _paths;

		public DropFilesDataObject(string[] paths)
		{
			this._paths = paths;
		}

		public int GetData(ref FORMATETC a, ref STGMEDIUM b)
		{
			if (a.cfFormat != CLIPFORMAT.CF_HDROP || (a.tymed & TYMED.TYMED_HGLOBAL) == 0)
			{
				return DV_E_FORMATETC;
			}
			// DROPFILES: pFiles, pt.x, pt.y, fNC, fWide; then the names, each ended by a zero, and one more zero.
			byte[] names = Encoding.Unicode.GetBytes(string.Join("\0", this._paths) + "\0\0");
			IntPtr h = Marshal.AllocHGlobal(20 + names.Length);
			int[] header = { 20, 0, 0, 0, 1 };
			Marshal.Copy(header, 0, h, header.Length);
			Marshal.Copy(names, 0, h + 20, names.Length);
			b.tymed = (uint)TYMED.TYMED_HGLOBAL;
			b.hGlobal = h;
			b.pUnkForRelease = IntPtr.Zero;
			return ShellExt.S_OK;
		}

		public void GetDataHere(int a, ref STGMEDIUM b)
		{
		}

		public int QueryGetData(int a)
		{
			return E_NOTIMPL;
		}

		public int GetCanonicalFormatEtc(int a, ref int b)
		{
			return E_NOTIMPL;
		}

		public int SetData(int a, int b, int c)
		{
			return E_NOTIMPL;
		}

		public int EnumFormatEtc(uint a, ref object b)
		{
			return E_NOTIMPL;
		}

		public int DAdvise(int a, uint b, object c, ref uint d)
		{
			return E_NOTIMPL;
		}

		public int DUnadvise(uint a)
		{
			return E_NOTIMPL;
		}

		public int EnumDAdvise(ref object a)
		{
			return E_NOTIMPL;
		}
	}
}
