/*
 * A multi-select file list that accepts files dropped onto it and lets checked rows be dragged out
 * again as a file list. Each added row is a path that exists on disk, and it gets its own icon.
 * There are two ways to add a row. AddItem shows the full path as text and rejects duplicates.
 * AddItemForFileName, used by ClipBoardListView, shows only the file name, keeps the full path in
 * Tag and does not check for duplicates. A single selection shows its text as a tool tip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// <see cref="UCFileClipPorch"/> 用のファイルリスト
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
	public class ClipPorchListView : System.Windows.Forms.ListView
	{
		#region " Private Field "
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		#endregion

		#region " Constructor "

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public ClipPorchListView() : base()
		{
			#region " file_drop_component_code "
			InitializeComponent();
			#endregion

			this.MultiSelect = true;
			this.SmallImageList = new ImageList();
			this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			// Width -2 sizes the column to its header text.
			this.Columns.Add("ファイル名", -2, HorizontalAlignment.Left);
		}
		#endregion

		#region " Public Method "

		/// <summary>
		/// アイテムの追加
		/// </summary>
		/// <param name="path"></param>
		public void AddItem(string path)
		{
			// Duplicates are detected through FormatUtility.IsSameString against the text of each
			// row.
			if(ContainsPath(path))
			{
				return;
			}

			if(LanlalorDirectory.ExistsFileOrDir(path))
			{
				// Each added row appends a new image to SmallImageList and uses the last index;
				// images are not shared between rows.
				SmallImageList.Images.Add(ExtractIcons.GetIconForSize(path, true));
				this.Items.Add(new ListViewItem(path, SmallImageList.Images.Count - 1));
				this.Items[this.Items.Count - 1].Checked = true ;
			}
		}

		/// <summary>
		/// 渡されたアイテムのパスが、既存アイテムに含まれているか否かを返す
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ContainsPath(string path)
		{
			foreach(ListViewItem item in Items)
			{
				if(FormatUtility.IsSameString(item.Text, path))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// アイテムの追加
		/// </summary>
		/// <param name="path"></param>
		public void AddItemForFileName(string path)
		{
			if(LanlalorDirectory.ExistsFileOrDir(path))
			{
				this.SmallImageList.Images.Add(ExtractIcons.GetIconForSize(path, true));
				ListViewItem li = new ListViewItem(Path.GetFileName(path), this.SmallImageList.Images.Count - 1);
				li.Checked = true ;
				li.Tag = path;
				this.Items.Add(li);
			}
		}
		#endregion

		#region " Protected Method "
		/// <summary>
		/// OnDragEnter メソッド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			base.OnDragEnter (drgevent);
			drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
		}

		/// <summary>
		/// OnDragOver メソッド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			base.OnDragOver (drgevent);
			// Reuses OnDragEnter so the Copy effect is set again on every move over the list.
			OnDragEnter(drgevent);
		}
		#endregion

		#region " InitializeComponent "
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip.AutomaticDelay = 100;
			this.toolTip.AutoPopDelay = 3000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 20;
		}
		#endregion

		/// <summary>
		/// Drop メソッド
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			base.OnDragDrop (drgevent);

			// Only paths from a FileDrop payload are added; other formats are ignored.
			this.Cursor = Cursors.WaitCursor;
			this.BeginUpdate();

			if(drgevent.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
			{
				string[] strFile =
					(string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
				foreach(string path in strFile)
				{
					AddItem(path);
				}
			}
			this.EndUpdate();
			this.Cursor = Cursors.Default;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			if(this.SelectedItems.Count == 1)
			{
				toolTip.SetToolTip(this, this.SelectedItems[0].Text);
			}
			else
			{
				toolTip.RemoveAll();
			}
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag (e);
			if((int)e.Button != (int)MouseButtons.Left)
			{
				return;
			}

			ArrayList arr = new ArrayList();
			// Only checked rows whose text still names an existing file or folder are dragged, and
			// nothing starts if none qualify.
			foreach(ListViewItem li in this.CheckedItems)
			{
				if(LanlalorDirectory.ExistsFileOrDir(li.Text))
				{
					arr.Add(li.Text);
				}
			}

			if(arr.Count == 0)
			{
				return;
			}

			FileController ctrl = FileController.GetInstance();
			string[] strArry = (string[])arr.ToArray(typeof(string));
			Icon dragIcon = null;
			try
			{
				// The icon of the first path is handed to the shared drag image form. The finally
				// block sets it even when the icon lookup throws; in that case null is set and the
				// exception still propagates.
				dragIcon = ExtractIcons.GetIconForSize(strArry[0], false);
			}
			finally
			{
				ctrl.DragImageForm.SetImage(dragIcon);
			}
			ctrl.DragImageForm.Visible = true;
			ctrl.DragImageForm.TargetPathArray = strArry;

			IDataObject data = new DataObject(DataFormats.FileDrop, arr.ToArray(typeof(string)));
			// Blocks until the drop finishes; the drop target chooses between copy and move.
			DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
		}
	}
}
