/*
 * Shows a two-column preview of a batch rename for the entries of the folder in DirPath. Callers
 * set DirPath, Pattern, Replacement and RenameMode first and then call RefreshView. RefreshView
 * clears the list and passes each folder name, then each file name, to AddItem. AddItem computes
 * the new name for the current mode and adds a checked row holding the current and new names.
 * Icons are fetched once per upper-cased extension and cached in _iconKeyMap as indexes into
 * SmallImageList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 複数ファイルリネーム入力用 ListView
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
	public class BatchRenameListView : System.Windows.Forms.ListView
	{
		#region " Private Field "

		private string _dirPath = string.Empty;
		private string _pattern = string.Empty;
		private string _replacement = string.Empty;

		private RenameMode _renameMode = RenameMode.WildCard;

		#endregion

		#region " ctor "

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public BatchRenameListView()
		{
			this.MultiSelect = true;
			this.SmallImageList = new ImageList();
			this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.AllowColumnReorder = false;
			this.CheckBoxes = true;
			this.View = View.Details;
			this.FullRowSelect = true;
			this.LabelEdit = false;
			this.Columns.Add("現在のファイル名", 280, HorizontalAlignment.Left);
			this.Columns.Add("リネーム後", 280, HorizontalAlignment.Left);
		}
		#endregion

		#region " Public Property "

		/// <summary>
		/// プロパティ
		/// </summary>
		public string DirPath
		{
			get{return _dirPath;}
			set{_dirPath = value;}
		}

		/// <summary>
		/// プロパティ
		/// </summary>
		public string Pattern
		{
			get{return _pattern;}
			set{_pattern = value;}
		}

		/// <summary>
		/// プロパティ
		/// </summary>
		public string Replacement
		{
			get{return _replacement;}
			set{_replacement = value;}
		}

		/// <summary>
		/// プロパティ
		/// </summary>
		public RenameMode RenameMode
		{
			get{return _renameMode;}
			set{_renameMode = value;}
		}
		#endregion

		/// <summary>
		/// Maps an upper-cased extension to its index in SmallImageList, so all entries sharing an
		/// extension reuse one icon; that includes every extensionless folder.
		/// </summary>
		private Hashtable _iconKeyMap = new Hashtable();

		#region " override "
		/// <summary>
		/// リソースの開放
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
			_iconKeyMap.Clear();
		}
		#endregion

		#region " method "

		/// <summary>
		/// リストビューにデータを追加する
		/// </summary>
		public void AddItem(string name, bool isFolder)
		{
			// The case and width conversion modes change only the base name and reattach this
			// extension, so the ".TXT" of "Report.TXT" is kept whatever the base name becomes.
			string currentName  = Path.GetFileNameWithoutExtension(name);
			string currentExt = Path.GetExtension(name);

			if(_renameMode == RenameMode.WildCard)
			{
				if(FilterUtil.IsMatchFilterWildCard(name, _pattern))
				{
					AddListViewItem(name, FilterUtil.ReplaceFileterWildCard(name, _pattern, _replacement), isFolder);
				}
			}
			else if(_renameMode == RenameMode.RegExpression)
			{
				if(FilterUtil.IsMatchFilterExp(name, _pattern))
				{
					AddListViewItem(name, FilterUtil.ReplaceFileterExp(name, _pattern, _replacement), isFolder);
				}
			}
			else if(_renameMode == RenameMode.String)
			{
				// An empty Pattern is found at index 0 in every name, so every entry is listed.
				// The check below then keeps the name unchanged instead of calling Replace with an
				// empty string.
				if(name.IndexOf(_pattern) >= 0)
				{
					string newName = name;
					if(_pattern != string.Empty)
					{
						newName = name.Replace(_pattern, _replacement);
					}
					AddListViewItem(name, newName, isFolder);
				}
			}
			else if(_renameMode == RenameMode.ToNarrow)
			{
				AddListViewItem(name, FilterUtil.ReplaceNarrow(currentName) + currentExt, isFolder);
			}
			else if(_renameMode == RenameMode.ToWide)
			{
				AddListViewItem(name, FilterUtil.ReplaceWide(currentName) + currentExt, isFolder);
			}
			else if(_renameMode == RenameMode.ToLower)
			{
				AddListViewItem(name, FilterUtil.ReplaceLower(currentName) + currentExt, isFolder);
			}
			else if(_renameMode == RenameMode.ToUpper)
			{
				AddListViewItem(name, FilterUtil.ReplaceUpper(currentName) + currentExt, isFolder);
			}
		}

		/// <summary>
		/// 追加：ListViewItem
		/// </summary>
		/// <param name="currentName"></param>
		/// <param name="newName"></param>
		/// <param name="isFolder"></param>
		/// <returns></returns>
		public ListViewItem AddListViewItem(string currentName, string newName, bool isFolder)
		{
			try
			{
				// The icon is looked up from the full path, but only the extension decides which
				// cached image is used.
				int iconIndex = GetImageIndex(Path.Combine(_dirPath, currentName));
				ListViewItem listItem = new ListViewItem(new string[]{currentName, newName}, iconIndex);
				this.Items.Add(listItem);
				// Rows start checked, and Tag carries whether the entry is a folder. An exception
				// while adding returns null, so AddItem skips that entry without notice.
				listItem.Checked = true;
				listItem.Tag = isFolder;
				return listItem;
			}
			catch
			{
				return null;
			}
		}

		private int GetImageIndex(string path)
		{
			// The lock keeps the check-then-add pair together, so concurrent callers cannot add
			// one extension's icon twice.
			lock(_iconKeyMap.SyncRoot)
			{
				string ext = FormatUtility.ToUpper(Path.GetExtension(path));
				if(! _iconKeyMap.Contains(ext))
				{
					Icon icon = ExtractIcons.GetIcon(path, true);
					this.SmallImageList.Images.Add(icon);
					// The new icon is the last image, so its index is Count - 1.
					_iconKeyMap[ext] = this.SmallImageList.Images.Count - 1;
				}
				return (int)_iconKeyMap[ext];
			}
		}

		/// <summary>
		/// View を更新する
		/// </summary>
		public void RefreshView()
		{
			this.Items.Clear();

			LanlalorFileSystemEntry entries = LanlalorDirectory.GetFileInfoEntries(_dirPath);
			// An exception from a rename function, such as an invalid regular expression, ends the
			// loop and is shown as a warning; rows already added stay in the list.
			try
			{
				//そして、ListViewに入れる
				foreach(LanlalorFileInfo info in entries.Directories)
				{
					AddItem(info.Name, true);
				}

				foreach(LanlalorFileInfo info in entries.Files)
				{
					AddItem(info.Name, false);
				}
				// Pumps pending window messages so the filled list is painted before control
				// returns.
				Application.DoEvents();
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "正規表現の指定に誤りがあります。\r\n\r\n" + ex.Message);
			}
		}
		#endregion

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Modifiers must equal Control exactly, so Ctrl+Shift+A does not select all.
			if(e.KeyCode == Keys.A && (int)e.Modifiers == (int)Keys.Control)
			{
				//すべて選択
				foreach(ListViewItem item in this.Items)
				{
					item.Selected = true;
				}
			}
		}
	}
}
