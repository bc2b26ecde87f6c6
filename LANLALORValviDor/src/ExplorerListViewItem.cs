/*
 * Builds list rows for an explorer view from either a LanlalorFileInfo or a shell item (CShItem),
 * filling the name, type, size, attribute and date columns and choosing an image index and text
 * color. Both Initialize overloads first release the shell item held before. They then classify
 * the entry as file, file-system folder or special folder and finish with SetAttribute, which
 * takes the color from the shared FileController settings. The shell item is created lazily from
 * Path and released on Remove or in the finalizer. FileTypeSelector supplies file type
 * descriptions from the registry.
 */
using System;
using System.IO;

using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// エクスプローラ用 ListViewItem
	/// </summary>
	public class ExplorerListViewItem : BaseExplorerListViewItem
	{
		/// <summary>
		/// The hour has no leading zero and runs 0 to 23, so 9:05 in the morning shows as "9:05".
		/// </summary>
		private const string FORMAT_DATETIME = "yyyy/MM/dd H:mm";
		/// <summary>
		/// フィールド
		///  : 標準フォルダのイメージインデックス
		/// </summary>
		public static int INDEX_NORMAL_FOLDER = 9;

		#region " Private Filed "

		private ShellItemType _itemType;
		/// <summary>
		/// Set once per process by the static constructor; chooses between the default image
		/// indexes 3 and 5.
		/// </summary>
		private static bool IsXpAbove;
		private int _attributes = 0;
		private CShItem _folderItem = null;
		private long _length = 0L;
		private bool _isParent = false;
		private string _path = string.Empty;
		private bool _isDisk = false;
		private bool _hasOverlayImage = false;

		#endregion

		static ExplorerListViewItem()
		{
			IsXpAbove = VersionUtility.IsXpOrAbove();
		}

		/// <summary>
		/// インスタンスの生成
		/// </summary>
		/// <param name="fileInfo"></param>
		public ExplorerListViewItem(LanlalorFileInfo fileInfo) : base(fileInfo.Name, string.Empty)
		{
			this.Initialize(fileInfo);
		}

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		/// <param name="fileInfo"></param>
		public void Initialize(LanlalorFileInfo fileInfo)
		{
			// The old shell item is disposed only while its path still exists; either way the
			// reference is dropped.
			if(_folderItem != null && LanlalorDirectory.ExistsFileOrDir(_folderItem.Path))
			{
				_folderItem.Dispose();
			}
			_folderItem = null;

			this.ImageIndex = (IsXpAbove) ? 3 : 5;
			SubItemName = fileInfo.Name;
			Path = fileInfo.Path;

			SubItemTypeName = GetTypeName(fileInfo);
			SubItemAttributes = CShItem.GetAttributesName(fileInfo.Attribute);
			SubItemModifiedDate = fileInfo.LastWriteTime.ToString(FORMAT_DATETIME);

			if(fileInfo.IsDirectory)
			{
				_itemType = ShellItemType.FileSystemFolder;
				this.ImageIndex = INDEX_NORMAL_FOLDER;

				// A three-character path ending in ":\", such as "D:\", is a drive root and marks
				// the row as a disk.
				if(Path.Length == 3 && Path.EndsWith(@":\"))
				{
					this.IsDisk = true;
				}
			}
			else
			{
				_itemType = ShellItemType.File;
				// Only files get size text and a Length; folders keep the defaults.
				SubItemSize = CShItem.GetItemSizeString(fileInfo.FileSize);
				Length = fileInfo.FileSize;
			}
			SetAttribute(fileInfo.Attribute);
		}
		
		/// <summary>
		/// 初期化メソッド
		/// </summary>
		/// <param name="folderItem"></param>
		protected internal ExplorerListViewItem(CShItem folderItem)
			: base(folderItem.DisplayName, folderItem.TypeName)
		{
			this.Initialize(folderItem);
		}

		~ExplorerListViewItem()
		{
			// Drive and My Documents items are not disposed by the finalizer.
			if(_folderItem != null && ! (_folderItem.IsDisk || _folderItem.IsMyDoc))
			{
				if(LANLALOR.Utility.LanlalorDirectory.ExistsFileOrDir(_folderItem.Path))
				{
					try
					{
						_folderItem.Dispose();
					}
					catch
					{
					}
				}
			}
			_folderItem = null;
		}

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		/// <param name="folderItem"></param>
		public void Initialize(CShItem folderItem)
		{
			if(_folderItem != null && LanlalorDirectory.ExistsFileOrDir(_folderItem.Path))
			{
				_folderItem.Dispose();
			}
			_folderItem = null;

			// Stores the given item and copies its Path; this is the item released by the next
			// Initialize, by Remove or by the finalizer.
			ShellFolderItem = folderItem;

			this.ImageIndex = (IsXpAbove) ? 3 : 5;

			SubItemName = folderItem.DisplayName;
			SubItemTypeName = folderItem.TypeName;
			// Attributes default to Normal, which special folders and drives keep, so they get the
			// normal color.
			int attr = (int)FileAttributes.Normal;

			if(folderItem.IsFolder)
			{
				// フォルダオブジェクト
				if(! folderItem.IsFileSystem)
				{
					// マイコンピュータ
					_itemType = ShellItemType.SpecialFolder;
				}
				else
				{
					this.ImageIndex = INDEX_NORMAL_FOLDER;
					_itemType = ShellItemType.FileSystemFolder;

					if(! folderItem.IsDisk)
					{
						SubItemModifiedDate = folderItem.LastWriteTime.ToString(FORMAT_DATETIME);
						attr = folderItem.Attributes;
						SubItemAttributes = folderItem.ItemAttributes;
					}
				}
				if(folderItem.IsDisk)
				{
					// [デバイス]-->ディスク
					this.IsDisk = true;
				}
			}
			else
			{
				SubItemModifiedDate = folderItem.LastWriteTime.ToString(FORMAT_DATETIME);
				SubItemSize = folderItem.ItemSize;
				_itemType = ShellItemType.File;
				attr = folderItem.Attributes;
				SubItemAttributes = folderItem.ItemAttributes;
				Length = folderItem.Length;
			}

			#region " ディスクオブジェクト判別用 "
			Path = folderItem.Path;
			#endregion

			SetAttribute(attr);
		}

		private void SetAttribute(int attributes)
		{
			Setting uiSetting = FileController.GetInstance().Setting;
			// Compressed is tested first, so an item that is both compressed and encrypted gets
			// the compressed color.
			if(((int)attributes & (int)FileAttributes.Compressed) != 0)
			{
				// 圧縮時の表示は青
				this.ForeColor = uiSetting.ListViewCompressForeColor;
			}
			else if(((int)attributes & (int)FileAttributes.Encrypted) != 0)
			{
				// 暗号化時の表示は緑
				this.ForeColor = uiSetting.ListViewEncryptForeColor;
			}
			else
			{
				this.ForeColor = uiSetting.ListViewNormalForeColor;
			}
			_attributes = attributes;
		}

		/// <summary>
		/// タイプ名を取得する
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		private string GetTypeName(LanlalorFileInfo info)
		{
			if(info.IsDirectory)
			{
				return "ファイル フォルダ";
			}
			string ext = System.IO.Path.GetExtension(info.Path).ToLower();
			return FileTypeSelector.GetFileType(ext);
		}

		#region " Public Property "

		/// <summary>
		/// ExplorerListViewItem の タイプを取得する
		/// </summary>
		public ShellItemType ShellItemType
		{
			get{return _itemType;}
		}

		/// <summary>
		/// アイテムがリスト-ビューの親アイテムか否かを取得する
		/// </summary>
		public bool IsParent
		{
			get{return _isParent;}
			set{_isParent = value;}
		}
		#endregion

		/// <summary>
		/// 破棄処理
		/// </summary>
		public override void Remove()
		{
			// As in Initialize, the shell item is disposed and cleared only when its path still
			// exists; otherwise the reference is kept.
			if(_folderItem != null)
			{
				if(LanlalorDirectory.ExistsFileOrDir(_folderItem.Path))
				{
					try
					{
						_folderItem.Dispose();
					}
					catch
					{
					}
					_folderItem = null;
				}
			}
			base.Remove();
		}

		#region " Protected Internal Property "

		/// <summary>
		/// プロパティ ： ShellFolderItem : CShItem
		/// </summary>
		protected internal CShItem ShellFolderItem
		{
			get
			{
				// Created on first access from Path and cached until it is replaced or released.
				if(_folderItem == null)
				{
					_folderItem = new LANLALOR.ExplorerControls.CShItem(this.Path);
				}
				return _folderItem;
			}
			set
			{
				_folderItem = value;
				this.Path = _folderItem.Path;
			}
		}
		#endregion

		#region " Public プロパティ "

		/// <summary>
		/// プロパティ ： アイテム ファイルパス
		/// </summary>
		public string Path
		{
			get{return _path;}
			set{_path = value;}
		}

		/// <summary>
		/// プロパティ ： アイテム ファイルサイズ
		/// </summary>
		public long Length
		{
			get{return _length;}
			set{_length = value;}
		}


		/// <summary>
		/// プロパティ ： アイテムがディスク (e.g. D:\,E:\)
		/// </summary>
		public bool IsDisk
		{
			get{return _isDisk;}
			set{_isDisk = value;}
		}

		/// <summary>
		/// プロパティ ： アイテムの属性 圧縮や暗号化
		/// </summary>
		public int Attributes
		{
			get{return _attributes;}
			set{_attributes = value;}
		}

		/// <summary>
		/// プロパティ ： オーバーレイイメージを保持しているか
		/// </summary>
		public bool HasOverlayImage
		{
			get{return _hasOverlayImage;}
			set{_hasOverlayImage = value;}
		}
		#endregion
	}

	#region " ExplorerListViewItem : private_section "

	/// <summary>
	/// 拡張子からファイルタイプを取得するクラス
	/// </summary>
	public class FileTypeSelector
	{
		public static string GetFileType(string ext)
		{	
			// Fallback type: the extension without its dot plus "ファイル", so ".log" gives "logファイル"
			// when the registry has no description.
			string type = ext.Replace(".", string.Empty) + "ファイル";

			Microsoft.Win32.RegistryKey regkey;

			regkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
			if(regkey != null)
			{
				Microsoft.Win32.RegistryKey regkeyApplication;
				// Under HKEY_CLASSES_ROOT the extension's default value names a class key, and
				// that key's default value is the readable type name. An empty name keeps the
				// fallback.
				regkeyApplication = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(regkey.GetValue("", string.Empty).ToString());
				if(regkeyApplication != null)
				{
					string type2 = regkeyApplication.GetValue("", string.Empty).ToString();
					if(type2 != string.Empty)
					{
						type = type2;
					}
					regkeyApplication.Close();
				}
				regkey.Close();
			}
			return type;
		}
	}
	#endregion
}
