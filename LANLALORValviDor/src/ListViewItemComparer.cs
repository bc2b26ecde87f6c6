/*
 * Orders ExplorerListViewItems for a list view sort by the text of one sub-item column. The parent
 * entry comes first. After that the column's mode decides the comparison: plain text, a number
 * taken from a KB size, or a parsed date. Text and date modes place folders before files, and text
 * mode also places drives before other items. The ColumnModes array, when it covers the column,
 * replaces Mode on each call. Descending order negates the result, and None makes it 0.
 */
using LANLALOR.Utility;
using System;
using System.Collections;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
    /// <summary>
    /// ListViewのソートを行うためのコンバレータ
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        /// <summary>
        /// Index into SubItems; each compared item needs at least this many plus one sub-items, or
        /// the indexing throws.
        /// </summary>
        private int _column;
	    private SortOrder _order;
        private ComparerMode _mode;
        /// <summary>
        /// When set and longer than the column index, its entry overwrites _mode on every Compare,
        /// so a value set through Mode lasts only for columns the array doesn't cover.
        /// </summary>
        private ComparerMode[] _columnModes;

        /// <summary>
        /// 比較する列の番号（0～）を取得／設定する
        /// </summary>
        public int Column
        {
            get { return this._column; }
            set { this._column = value; }
        }

        /// <summary>
        /// ソート順を取得／設定する
        /// </summary>
        public SortOrder Order
        {
            get { return this._order; }
            set { this._order = value; }
        }

        /// <summary>
        /// 文字列の比較法を取得／設定する
        /// </summary>
        public ComparerMode Mode
        {
            get { return this._mode; }
            set { this._mode = value; }
        }

        /// <summary>
        /// 列ごとのモードの配列を与える
        /// </summary>
        public ComparerMode[] ColumnModes
        {
            set { this._columnModes = value; }
        }
        

        /// <summary>
        /// シェルのコメント順で比較
        /// </summary>
        public static bool EnabledShellXpCompare = false;


        /// <summary>
        /// 比較方法に関する列挙型．
        /// </summary>
        public enum ComparerMode
        {
            /// <summary>大文字小文字を区別する文字列として比較．</summary>
            String = 0,
            /// <summary>整数値として比較．</summary>
            Integer = 1,
            /// <summary>日付として比較．</summary>
            DateTime = 2
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="col">カラム番号</param>
        /// <param name="ord">ソート順</param>
        /// <param name="cmod">比較法</param>
	    public ListViewItemComparer(int col, SortOrder ord, ComparerMode cmod)
	    {
		    _column = col;
		    _order = ord;
            _mode = cmod;
	    }

        /// <summary>
        /// コンストラクタ
        /// </summary>
	    public ListViewItemComparer()
	    {
            _column = 0;
            _order = SortOrder.Ascending;
            // Defaults to an ascending text sort on the first column.
            _mode = ComparerMode.String;
	    }

        /// <summary>
        /// ListViewItemを比較し、その大小関係を計算する
        /// </summary>
        /// <param name="x">ListViewItemオブジェクト</param>
        /// <param name="y">ListViewItemオブジェクト</param>
        /// <returns>比較した結果</returns>
        public int Compare(object x, object y)
	    {
            // Stays 0 for a mode value outside the three cases.
            int retVal = 0;
		
		    ExplorerListViewItem lvItemX, lvItemY;
		    lvItemX = (ExplorerListViewItem)x;
		    // Both arguments must be ExplorerListViewItems; the casts throw for anything else.
		    lvItemY = (ExplorerListViewItem)y;

		    // カラムのモードを指定する
            if (_columnModes != null && _columnModes.Length > _column)
                _mode = _columnModes[_column];
    		
		    // 親フォルダのときは前へ持ってくる
            if (lvItemX.IsParent)
                return -1;

            // 親フォルダのときは前へ持ってくる
            if (lvItemY.IsParent)
                return 1;

            // A parent on x has already returned -1, even when y is a parent too, and a parent on
            // y has returned 1. Those early returns skip the Descending negation, so the parent
            // row stays on top in both orders.
            switch (this._mode)
		    {
                case ComparerMode.String:
				    // Exactly one drive puts the drive first, and two drives compare by Path.
				    if (lvItemX.IsDisk ^ lvItemY.IsDisk)
				    {
                        retVal = (lvItemX.IsDisk ? -1 : 1);
				    }
                    else if (lvItemX.IsDisk && lvItemY.IsDisk)
				    {
					    retVal = string.Compare(lvItemX.Path, lvItemY.Path);
				    }
				    else if (lvItemX.ShellItemType == ShellItemType.File && lvItemY.ShellItemType == ShellItemType.FileSystemFolder)
				    {
					    retVal = 1;
				    }
				    else if (lvItemX.ShellItemType == ShellItemType.FileSystemFolder && lvItemY.ShellItemType == ShellItemType.File)
				    {
					    retVal = -1;
				    }
				    else
				    {
					     // Same-kind items compare by column text, through
					     // FormatUtility.CompareShellXpMode when the static flag is on, and
					     // otherwise through the culture-sensitive string.Compare.
					     if (EnabledShellXpCompare)
						    retVal = FormatUtility.CompareShellXpMode(lvItemX.SubItems[_column].Text, lvItemY.SubItems[_column].Text);
					     else
						    retVal = string.Compare(lvItemX.SubItems[_column].Text, lvItemY.SubItems[_column].Text);
				    }

				    break;

                case ComparerMode.Integer:
				    try
				    {
                        // Removes the KB suffix and thousands separators, so "2,048 KB" becomes
                        // "2048".
                        string sxsize = lvItemX.SubItems[_column].Text.Replace(FileSystemListViewLabels.SizeInKB, string.Empty).Replace(",", string.Empty).Trim();
                        string sysize = lvItemY.SubItems[_column].Text.Replace(FileSystemListViewLabels.SizeInKB, string.Empty).Replace(",", string.Empty).Trim();
					    int xsize = 0;
					    int ysize = 0;
					    if (FormatUtility.IsNumeric(sxsize))
						    xsize = int.Parse(sxsize);
					    if (FormatUtility.IsNumeric(sysize))
						    ysize = int.Parse(sysize);
					    // Text that isn't numeric, such as a blank folder size, counts as 0 and
					    // sorts as smallest. "2048" against "512" gives 1536, a positive result. A
					    // parse overflow falls to the catch and yields 0.
					    retVal = xsize - ysize;
				    }
				    catch
				    {
					    retVal = 0;
				    }
					
				    break;

                case ComparerMode.DateTime:
				    if (lvItemX.ShellItemType == ShellItemType.File && lvItemY.ShellItemType == ShellItemType.FileSystemFolder)
				    {
					    retVal = 1;
				    }
				    else if (lvItemX.ShellItemType == ShellItemType.FileSystemFolder && lvItemY.ShellItemType == ShellItemType.File)
				    {
					    retVal = -1;
				    }
				    else
				    {
					    // A date that fails to parse counts as DateTime.MinValue, so it sorts
					    // first in ascending order.
					    DateTime xdt, ydt;
					    try
					    {
						    xdt = DateTime.Parse(lvItemX.SubItems[_column].Text);
					    }
					    catch
					    {
						    xdt = DateTime.MinValue;
					    }
					    try
					    {
						    ydt = DateTime.Parse(lvItemY.SubItems[_column].Text);
					    }
					    catch
					    {
						    ydt = DateTime.MinValue;
					    }
					    retVal = DateTime.Compare(xdt, ydt);
				    }
				    break;
		    }

		    // Only the result of the mode comparison is flipped or zeroed here.
		    if (this._order == SortOrder.Descending)
			    retVal = -retVal;
            else if (this._order == SortOrder.None)
                retVal = 0;

            return retVal;
	    }

    }
}
