/*
 * Mirrors the files currently on the system clipboard in a list that is hidden while the clipboard
 * holds no file list. Once StartObservation enables observeTimer, each tick reads the clipboard
 * and compares the file array and the cut/copy flag from ClipBoardUtil with the last ones seen.
 * The list is rebuilt only when either has changed. Items show the file name and keep the full
 * path in Tag. Deleting items writes the remaining paths back to the clipboard, and the next tick
 * picks that change up. Drag-and-drop handling inherited from ClipPorchListView is switched off
 * here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// <see cref="UCFileExplorer"/> の左ペイン下のクリップボード表示用 ListView
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
	public class ClipBoardListView : ClipPorchListView
	{
		#region " Private Field "

		/// <summary>
		/// ClipBoardListView が管理するデータが コピーの時のカラム名
		/// </summary>
		private const string NAME_COPY = "コピーファイル名";

		/// <summary>
		/// ClipBoardListView が管理するデータが カットの時のカラム名
		/// </summary>
		private const string NAME_CUT = "切り取りファイル名";

		/// <summary>
		/// Ticks every 500 ms once StartObservation is called.
		/// </summary>
		private System.Windows.Forms.Timer observeTimer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// クリップボードデータ管理配列
		/// </summary>
		private string[] _currentDataArray = null;

		/// <summary>
		/// カット or コピー (TreeOnFileExplorer で コピー・カット用 Menu 選択時に設定)
		/// </summary>
		private bool _isCurrentMove = false;
		#endregion

		#region " Constructor "

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public ClipBoardListView() : base()
		{
			//デザイナ サポートに必要なメソッド
			InitializeComponent();

			HideSelection = false;
			this.Visible = false;

			toolTip.AutomaticDelay = 100;
			toolTip.AutoPopDelay = 3500;
			toolTip.ReshowDelay = 2000;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if(! this.IsDisposed)
			{
				try
				{
					// Keeps the single column as wide as the control; any exception here is
					// ignored.
					Columns[0].Width = this.Width - 1;
				}
				catch
				{
				}
			}
		}
		#endregion

		/// <summary>
		/// Drop
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			//なにもしない
		}

		/// <summary>
		/// OnDragEnter メソッド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			//なにもしない
		}

		/// <summary>
		/// OnDragOver メソッド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			//なにもしない
		}

		#region " Override Method "

		/// <summary>
		/// キーダウンイベントのオーバーライド
		/// </summary>
		/// <param name="e">
		/// e.KeyCode     押されたキーのキーコード
		/// e.Modifiers   押されたキー
		/// (Alt、Ctrl、Shift それぞれの押下があるかないか）
		/// データ型 Keys
		/// </param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Ctrl+A alone selects all and stops here; Delete removes the selected items from the
			// list and from the clipboard.
			if(e.KeyCode == Keys.A && (int)e.Modifiers == (int)Keys.Control)
			{
				//すべて選択
				SelectAllItems();
				return;
			}
			if(e.KeyCode == Keys.Delete)
			{
				DeleteSelectItems();
			}
		}

		protected override void Dispose( bool disposing )
		{
			observeTimer.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// OnSelectedIndexChanged
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Tag holds the full path, so a single selection shows it as a tool tip.
			// base.OnSelectedIndexChanged is not called, so SelectedIndexChanged handlers are not
			// raised for this list.
			if(this.SelectedItems.Count == 1)
			{
				toolTip.SetToolTip(this, this.SelectedItems[0].Tag.ToString());
			}
			else
			{
				toolTip.RemoveAll();
			}
		}
		#endregion

		/// <summary>
		/// A separate field from the private tool tip of ClipPorchListView; this is the instance
		/// configured in the constructor and used here.
		/// </summary>
		private ToolTip toolTip = new ToolTip();

		#region " Designer サポートに必要なメソッド "
		/// <summary>
		/// 基本メソッド
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.observeTimer = new System.Windows.Forms.Timer(components);
			this.observeTimer.Interval = 500;

			this.observeTimer.Tick += new System.EventHandler(observeTimer_Tick);
		}
		#endregion

		#region " Private Method "

		/// <summary>
		/// GetDataObject() で取得した配列の値が、直前 (_currentDataArray) の配列とまったく同じか否かを返す
		/// </summary>
		/// <param name="filePathArray">チェック対象の配列</param>
		/// <returns>戻り値 : True -> 同じ False -> 違う</returns>
		private bool IsArraySameString(string[] filePathArray)
		{
			// Paths are compared position by position after FormatUtility.ToUpper, so ["a.txt"]
			// and ["A.TXT"] count as the same. A different order or length counts as a change.
			if(_currentDataArray == null)
			{
				return false;
			}

			if(_currentDataArray.Length != filePathArray.Length)
			{
				return false;
			}

			try
			{
				for(int i = 0; i < _currentDataArray.Length; i++)
				{
					if( FormatUtility.ToUpper(_currentDataArray[i]) != FormatUtility.ToUpper(filePathArray[i]) )
					{
						return false;
					}
				}
			}
			catch
			{
				// An exception during the comparison is treated as "same", so that tick leaves the
				// list untouched.
				return true;
			}
			return true;
		}
		#endregion

		#region " Public Method "

		/// <summary>
		/// クリップボード監視を開始する
		/// </summary>
		public void StartObservation()
		{
			observeTimer.Enabled = true;
		}

		/// <summary>
		/// 選択アイテムを削除する
		/// </summary>
		public  void DeleteSelectItems()
		{
			if(Items.Count == 0)
			{
				return;
			}
			base.BeginUpdate();
			foreach(ListViewItem item in this.SelectedItems)
			{
				item.Remove();
			}
			base.EndUpdate();

			#region " Clipboard を更新 "

			//削除して、残りのファイルでまたセット
			StringCollection arr = new StringCollection();
			// Paths are rebuilt from the Tag of each remaining item, in display order.
			foreach(ListViewItem item in this.Items)
			{
				arr.Add(item.Tag.ToString());
			}

			if(arr.Count == 0)
			{
				try
				{
					// With no items left the clipboard is overwritten with an empty string, so the
					// next tick finds no file list and hides the list through Cleaning.
					Clipboard.SetDataObject(string.Empty);
				}
				catch
				{
				}
				return;
			}

			string[] strArr = new string[arr.Count];
			arr.CopyTo(strArr, 0);
			IDataObject obj = new DataObject(DataFormats.FileDrop, strArr);
			try
			{
				// The second argument keeps the data on the clipboard after the application exits;
				// clipboard errors are ignored.
				Clipboard.SetDataObject(obj, true);
			}
			catch
			{
			}
			#endregion
		}

		/// <summary>
		/// すべてのアイテムを選択する
		/// </summary>
		public void SelectAllItems()
		{
			if(Items.Count == 0)
			{
				return;
			}

			BeginUpdate();
			foreach(ListViewItem item in Items)
			{
				item.Selected = true;
			}
			EndUpdate();
		}
		#endregion

		#region " 0.5 sec timer "

		/// <summary>
		/// 0.5秒間隔クリップボード監視用 タイマ
		/// </summary>
		private void observeTimer_Tick(object sender, EventArgs e)
		{
			IDataObject objthis = null;
			try
			{
				// A failed read, for example while another process holds the clipboard, skips this
				// tick.
				objthis = Clipboard.GetDataObject();
			}
			catch
			{
				return;
			}

			if(objthis == null)
			{
				#region " クリップボードが空だったら、管理用配列も NULL "
				if(this.Items.Count > 0)
				{
					this.Items.Clear();
				}
				_currentDataArray = null;
				return;
				#endregion
			}

			bool bHasFocus = false;
			// Any other content, such as plain text, clears and hides the list.
			if(objthis.GetDataPresent(DataFormats.FileDrop))
			{
				try
				{
					string[] fileArray = 
						(string[])objthis.GetData(DataFormats.FileDrop);

					#region " クリップボードの状態が同じときは何もしない "
					bool isMove = ClipBoardUtil.IsMove;
					// Both conditions must hold, so switching between cut and copy of the same
					// files still rebuilds the list and retitles the column.
					if(_isCurrentMove == isMove && IsArraySameString(fileArray))
					{
						objthis = null;
						fileArray = null;
						return;
					}
					#endregion

					if(fileArray == null)
					{
						#region " 取得配列が NULL のときは何もしない "
						return;
						#endregion
					}

					// Focus is noted before Items.Clear so that the finally block can hand it back
					// to the first item.
					bHasFocus = this.Focused;
					Visible = true;
					BeginUpdate();
					Items.Clear();

					#region " アイテム追加 "
					foreach(string filePath in fileArray)
					{
						this.AddItemForFileName(filePath);
					}
					#endregion

					_currentDataArray = fileArray;

					#region " もういっかいクリップボード設定しなおしておく "
					try
					{
						Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, fileArray), true);
					}
					catch
					{
					}
					#endregion

					#region " Mouve_Effect があったらカット表示にする "
					if(isMove)
					{
						this.Columns[0].Text = NAME_CUT;
						ClipBoardUtil.SetCutInformation();
					}
					else
					{
						Columns[0].Text = NAME_COPY;
					}
					_isCurrentMove = isMove;
					#endregion
				}
				catch
				{
					// Any failure while rebuilding empties and hides the list and forgets the
					// stored array, so the next tick starts over.
					Cleaning();
				}
				finally
				{
					EndUpdate();

					// Focus is restored only if the list had it before the rebuild and now has
					// items.
					if(bHasFocus && this.Items.Count > 0)
					{
						this.Focus();
						this.Items[0].Focused = true;
					}
				}
			}
			else
			{
				Cleaning();
			}
		}

		/// <summary>
		/// データをクリアして、隠す
		/// </summary>
		private void Cleaning()
		{
			// The column title is cleared as well; the next rebuild sets it to the cut or copy
			// label.
			this.Items.Clear();
			this.Columns[0].Text = string.Empty;
			this.Visible = false;
			_currentDataArray = null;
		}

		#endregion
	}
}
