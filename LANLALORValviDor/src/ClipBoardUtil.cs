/*
 * Reads and writes the shell's cut-or-copy marker and file list on the Windows clipboard.
 * SetCutInformation takes whatever file paths GetFilePathArray finds on the clipboard at that
 * moment and posts them again with a move drop effect, so the paths must already be there before
 * it is called. IsMove later reads that marker back. Clipboard failures in IsMove,
 * SetCutInformation and Clear are swallowed.
 */
using System;
using System.IO ;
using System.Windows.Forms ;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ClipBoardDataを操作するユーティリティクラスです。
	/// </summary>
	public class ClipBoardUtil
	{
		/// <summary>Shellが使用するDataFormat</summary>
		public const string DROP_EFFECT = "Preferred DropEffect";

		/// <summary>DragEventArgsのValue取得用定数[None]</summary>
		public const int DROPEFFECT_NONE = 0;
		/// <summary>DragEventArgsのValue取得用定数[Copy]</summary>
		public const int DROPEFFECT_COPY = 1;
		/// <summary>DragEventArgsのValue取得用定数[Move]</summary>
		public const int DROPEFFECT_MOVE = 2;
		/// <summary>DragEventArgsのValue取得用定数[Link]</summary>
		public const int DROPEFFECT_LINK = 4;

		private ClipBoardUtil()
		{
		}

		/// <summary>
		/// クリップボートデータの操作モードは切り取りかを取得します。
		/// </summary>
		public static bool IsMove
		{
			get
			{
				bool result = false;

				IDataObject dataObj = Clipboard.GetDataObject();
				// When no data object is available, the GetData call throws inside this try and
				// the property returns false.
				try
				{
					object dropTo = dataObj.GetData(ClipBoardUtil.DROP_EFFECT);
					if (dropTo != null && dropTo.GetType() == typeof(MemoryStream))
					{
						MemoryStream memory = (MemoryStream)dropTo;
						// The drop effect is stored as a four-byte integer and tested as bit
						// flags: the value 2 written by SetCutInformation gives 2 & 2 = 2, so
						// true, while a copy value of 1 gives 0, so false.
						int i = BitConverter.ToInt32(memory.ToArray(), 0);
						if ((i & ClipBoardUtil.DROPEFFECT_MOVE) != 0)
						{
							result = true;
						}
					}
				}
					//クリップボードが参照できない場合は何もしない
				catch { }
				return result;
			}
		}

		/// <summary>
		/// クリップボートデータの操作モードを切り取りに設定します。
		/// </summary>
		public static void SetCutInformation()
		{
			byte[] bytes = BitConverter.GetBytes(DROPEFFECT_MOVE);
			MemoryStream memory = new MemoryStream(bytes);

			DataObject dataObj = new DataObject(DROP_EFFECT, memory);
			dataObj.SetData(DataFormats.FileDrop, GetFilePathArray());
			try
			{
				// Passing true keeps the data on the clipboard after the application exits.
				Clipboard.SetDataObject(dataObj, true);
			}
			catch {}
		}

		/// <summary>
		/// クリップボートデータからファイルパスのリストを取得します。
		/// </summary>
		/// <returns>ファイルパスのリスト</returns>
		public static string[] GetFilePathArray()
		{
			IDataObject dataObj = Clipboard.GetDataObject();

			// An empty clipboard gives no data object here.
			if (dataObj != null && dataObj.GetDataPresent(DataFormats.FileDrop))
				return (string[])dataObj.GetData(DataFormats.FileDrop);
			else
				return null;
		}

		/// <summary>
		/// クリップボートデータをクリアします。
		/// </summary>
		public static void Clear()
		{
			try
			{
				Clipboard.SetDataObject(string.Empty, true);
			}
			catch {}
		}
	}
}
