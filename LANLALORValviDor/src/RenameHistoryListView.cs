/*
 * Shows rename history records in detail rows, using the records the RenameHistoryHolder returns.
 * LoadHistories fetches the list, and BindHisories rebuilds the rows, each tagged with its
 * RenameHistory. Undo and remove act on the selected rows after a confirmation and then reload
 * from the holder. Ctrl+A selects every row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using LANLALOR.Utility;
using System.Collections;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// リネーム履歴ビュー
	/// </summary>
    [ToolboxBitmap(typeof(ListView))]
	public class RenameHistoryListView : ListView
	{
        #region フィールド
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;
        private FileController _controller = null;
        /// <summary>
        /// Filled by LoadHistories; BindHisories iterates it, so calling BindHisories before
        /// LoadHistories throws on the null list.
        /// </summary>
        private IList _historyList = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public RenameHistoryListView()
		{
            InitializeComponent();

            _controller = FileController.GetInstance();

            this.FullRowSelect = true;
            this.View = View.Details;
            // The column order must match the text array built in BindHisories.
            this.Columns.Add("リネーム前", 150, HorizontalAlignment.Left);
            this.Columns.Add("リネーム後", 150, HorizontalAlignment.Left);
            this.Columns.Add("場所", 200, HorizontalAlignment.Left);
            this.Columns.Add("リネーム日時▼", 120, HorizontalAlignment.Left);
            
            // Index 0 is the image for non-folder entries and index 1 the image for folders.
            this.SmallImageList = this.imageList;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 履歴一覧の読み込み
        /// </summary>
        public void LoadHistories()
        {
            _historyList = _controller.RenameHistoryHolder.GetHistories();

            BindHisories();
        }

        /// <summary>
        /// 履歴一覧を描画
        /// </summary>
        public void BindHisories()
        {
            // Redrawing is held off while every row is cleared and rebuilt.
            BeginUpdate();
            Items.Clear();

            foreach (RenameHistory item in _historyList)
            {
                string[] lvieItemTexts = 
                { 
                    item.OldName, 
                    item.NewName, 
                    item.Location, 
                    item.ModifyDate.ToString("yyyy/MM/dd H:mm")
                };

                // The Tag keeps the RenameHistory so that undo and remove can reach it from the
                // selected row.
                ListViewItem lvItem = new ListViewItem(lvieItemTexts, item.IsFolder ? 1 : 0);
                lvItem.Tag = item;
                Items.Add(lvItem);
            }
            EndUpdate();
        }

        /// <summary>
        /// リネーム前に戻す
        /// </summary>
        public void UndoSelectedItems()
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }
            DialogResult result = MsgBoxManager.ShowQuestion(Application.ProductName, "全" + this.SelectedItems.Count + "アイテムのリネームを元に戻します。\nよろしいですか？");
            // Only an explicit No cancels; any other dialog result goes ahead.
            if (result == DialogResult.No)
            {
                return;
            }

            RenameHistory temp = null;
            // The first failure stops the loop. Earlier undos stay done, later items are left as
            // they are, and the error names the failing item's OldPath.
            try
            {
                foreach (ListViewItem item in this.SelectedItems)
                {
                    temp = (RenameHistory)item.Tag;
                    temp.UndoRename();
                }
            }
            catch (Exception e)
            {
                MsgBoxManager.ShowError(Application.ProductName, temp.OldPath + "\nリネームを元に戻そうとしてエラーが発生しました。\n\n" + e.Message);
            }
            // The list reloads even after an error, so the rows show whatever the holder now
            // returns.
            LoadHistories();
        }
        #endregion

        #region 画面部品初期化
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameHistoryListView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;

		}
		#endregion

        /// <summary>
        /// 履歴項目を削除する
        /// </summary>
        public void RemoveSelectedItems()
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }
            DialogResult result = MsgBoxManager.ShowQuestion(Application.ProductName, "全" + this.SelectedItems.Count + "アイテムを削除します。\nよろしいですか？");
            if (result == DialogResult.No)
            {
                return;
            }
            this.BeginUpdate();
            RenameHistory temp;
            foreach (ListViewItem item in this.SelectedItems)
            {
                temp = (RenameHistory)item.Tag;
                // Each record leaves the holder as well as the view, and the reload below rebuilds
                // the rows from the holder.
                this._controller.RenameHistoryHolder.RemoveHistory(temp);
                item.Remove();
            }
            this.EndUpdate();
            LoadHistories();
        }

        /// <summary>
        /// キー入力処理
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base call comes first so KeyDown subscribers still run; Ctrl+A then selects
            // every row.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in this.Items)
                {
                    item.Selected = true;
                }
            }
        }
	}
}
