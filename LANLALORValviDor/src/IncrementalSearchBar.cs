/*
 * Searches the item texts of the active MDI child's list view, using the typed text as a
 * case-insensitive regular expression. Next and Previous step through the matches from a cursor
 * kept per form in _searchIndexMap, and they wrap when no match is left. Enter and Escape press
 * those buttons, and typing restarts the search from the top when key search is on. A hit is
 * selected and drawn bold and underlined. With marking on, every match turns yellow and is kept in
 * _markItemList for Alt+Enter. Texts that found a hit go into the combo box history, and the
 * icon's right-click menu inserts regex text and searches again.
 */
using LANLALOR.WCL;
using LANLALOR.Utility;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// インクリメンタルサーチバーユーザーコントロール
	/// </summary>
	public class IncrementalSearchBar : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Its text is the pattern handed to Regex.IsMatch, and its item list is the search history
		/// kept by AddList.
		/// </summary>
		public LANLALOR.WCL.LanlalorFlatComboBox cbSearch;


		public LANLALOR.WCL.LanlalorButton btnNext;
		public LANLALOR.WCL.LanlalorButton btnPrev;
        public CheckBox chkMark;
        public PictureBox picIcon;
        private PictureBox picClose;
        private Label lblBorder;
        /// <summary>
        /// Maps each ListViewForm to the index of its last hit; -1 makes Next start before the
        /// first item, and Items.Count makes Previous start after the last one.
        /// </summary>
        private HybridDictionary _searchIndexMap;

        /// <summary>
        /// Built once in the constructor and shown only by picIcon_MouseDown.
        /// </summary>
        ContextMenu _regexMenu = null;

        /// <summary>
        /// Text the current yellow marks were made for; it is empty when nothing is marked, and it
        /// decides whether marks are redrawn or cleared.
        /// </summary>
        private string _highlightWord = string.Empty;

        /// <summary>
        /// Items painted yellow by the last MarkItem run, selected together by Alt+Enter.
        /// </summary>
        private ArrayList _markItemList = new ArrayList();

        private Label label1;
        public CheckBox chkKeySearch;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

		public IncrementalSearchBar()
		{
            InitializeComponent();
            // The map must exist before any button or key handler runs, since every search reads
            // and writes it.
            _searchIndexMap = new HybridDictionary();
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            RegexMenuCreator regexCreator = new RegexMenuCreator();
            _regexMenu = regexCreator.GetRegexMenu();
            // A pick from the regex menu reaches regexMenuCreator_MenuClick through this event.
            regexCreator.MenuClick += new EventHandler(regexMenuCreator_MenuClick);
		}

        /// <summary>
        /// マークフラグを取得または設定します。
        /// </summary>
        public bool EnabledIncrementalSearchMark
        {
            // Setting this raises chkMark's CheckedChanged when the value changes, so it marks or
            // clears marks at once.
            get { return this.chkMark.Checked; }
            set { this.chkMark.Checked = value; }
        }

        /// <summary>
        /// キー入力検索するフラグを取得または設定します。
        /// </summary>
        public bool EnabledIncrementalSearchKeySearch
        {
            get { return this.chkKeySearch.Checked; }
            set { this.chkKeySearch.Checked = value; }
        }

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IncrementalSearchBar));
            this.cbSearch = new LANLALOR.WCL.LanlalorFlatComboBox();
            this.btnNext = new LANLALOR.WCL.LanlalorButton();
            this.btnPrev = new LANLALOR.WCL.LanlalorButton();
            this.chkMark = new System.Windows.Forms.CheckBox();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.lblBorder = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkKeySearch = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbSearch
            // 
            this.cbSearch.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.FileSystem|LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SuggestAppend;
            this.cbSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbSearch.DropDownButtonBackColor = System.Drawing.Color.Pink;
            this.cbSearch.DropDownButtonForeColor = System.Drawing.Color.Blue;
            this.cbSearch.EnabledAutoComplete = false;
            this.cbSearch.EnabledGradient = true;
            this.cbSearch.EnabledHoverPaint = false;
            this.cbSearch.Location = new System.Drawing.Point(71, 1);
            this.cbSearch.Name = "cbSearch";
            this.cbSearch.Size = new System.Drawing.Size(121, 20);
            this.cbSearch.TabIndex = 1;
            this.cbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSearch_KeyDown);
            this.cbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbSearch_KeyUp);
            // 
            // btnNext
            // 
            this.btnNext.Angle = 0;
            this.btnNext.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNext.EnabledOverColor = true;
            this.btnNext.EndColor = System.Drawing.Color.HotPink;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ForeColor = System.Drawing.Color.Blue;
            this.btnNext.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnNext.IsClose = false;
            this.btnNext.Location = new System.Drawing.Point(192, 1);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(56, 20);
            this.btnNext.StartColor = System.Drawing.Color.Pink;
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "次を検索";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Angle = 0;
            this.btnPrev.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPrev.EnabledOverColor = true;
            this.btnPrev.EndColor = System.Drawing.Color.HotPink;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.ForeColor = System.Drawing.Color.Blue;
            this.btnPrev.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnPrev.IsClose = false;
            this.btnPrev.Location = new System.Drawing.Point(248, 1);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(56, 20);
            this.btnPrev.StartColor = System.Drawing.Color.Pink;
            this.btnPrev.TabIndex = 3;
            this.btnPrev.Text = "前を検索";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // chkMark
            // 
            this.chkMark.Checked = true;
            this.chkMark.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMark.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkMark.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkMark.Location = new System.Drawing.Point(304, 1);
            this.chkMark.Name = "chkMark";
            this.chkMark.Size = new System.Drawing.Size(48, 20);
            this.chkMark.TabIndex = 4;
            this.chkMark.Text = "マーク";
            this.chkMark.CheckedChanged += new System.EventHandler(this.chkMark_CheckedChanged);
            // 
            // picIcon
            // 
            this.picIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(0, 1);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(20, 20);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picIcon.TabIndex = 4;
            this.picIcon.TabStop = false;
            this.picIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picIcon_MouseDown);
            // 
            // picClose
            // 
            this.picClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
            this.picClose.Location = new System.Drawing.Point(520, 1);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(16, 20);
            this.picClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picClose.TabIndex = 5;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // lblBorder
            // 
            this.lblBorder.BackColor = System.Drawing.Color.Black;
            this.lblBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBorder.Location = new System.Drawing.Point(0, 0);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(536, 1);
            this.lblBorder.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(20, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "サーチ(&S)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picIcon_MouseDown);
            // 
            // chkKeySearch
            // 
            this.chkKeySearch.Checked = true;
            this.chkKeySearch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeySearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkKeySearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkKeySearch.Location = new System.Drawing.Point(352, 1);
            this.chkKeySearch.Name = "chkKeySearch";
            this.chkKeySearch.Size = new System.Drawing.Size(112, 20);
            this.chkKeySearch.TabIndex = 7;
            this.chkKeySearch.Text = "入力と同時に検索";
            // 
            // IncrementalSearchBar
            // 
            this.Controls.Add(this.chkKeySearch);
            this.Controls.Add(this.chkMark);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.cbSearch);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblBorder);
            this.Name = "IncrementalSearchBar";
            this.Size = new System.Drawing.Size(536, 21);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// バーを閉じる
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {
            ((MenuItem)FileController.GetInstance().MainForm.mnViewSearchBar).PerformClick();
            // The bar is hidden through the view menu's search-bar item, so that item's click
            // handling applies, and then the hidden state is stored in the settings.
            FileController.GetInstance().Setting.VisibledSearchBar = false;
        }

        /// <summary>
        /// 次の項目へジャンプ
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // The active child must be a ListViewForm or null; the cast throws for any other form
            // type.
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            if (!_searchIndexMap.Contains(listForm))
            {
                // The first search on a form starts before index 0.
                _searchIndexMap[listForm] = -1;
            }

            // Old marks are cleared only when the new text is neither the marked word nor a
            // substring of it. For example, with "report" marked, typing "rep" keeps the marks
            // because "report".IndexOf("rep") is 0.
            if (chkMark.Checked && cbSearch.Text != _highlightWord && (_highlightWord.IndexOf(cbSearch.Text) < 0))
            {
                ClearMark();
            }

            // With key search on, cbSearch_KeyUp has already cleared the selection before pressing
            // this button.
            if (!chkKeySearch.Checked)
            {
                ClearSelect();
            }

            // An invalid pattern such as "[" makes Regex.IsMatch throw ArgumentException. The
            // exception is swallowed here, and the cursor is reset below.
            try
            {
                foreach (ListViewItem item in listForm.listView.Items)
                {
                    if (IsMatch(item.Text))
                    {
                        // The first match after the cursor becomes the hit. Matches at or before
                        // the cursor fall to the else branch and lose their bold font and
                        // selection, so only the new hit stays highlighted.
                        if ((int)_searchIndexMap[listForm] < item.Index)
                        {
                            item.Selected = true;
                            item.Font = new Font(item.Font, FontStyle.Bold | FontStyle.Underline);
                            item.EnsureVisible();
                            _searchIndexMap[listForm] = item.Index;

                            if (chkMark.Checked)
                            {
                                // Matches are repainted only when the text has changed, so
                                // repeated Next presses on one word don't rescan for marks.
                                if (cbSearch.Text != _highlightWord)
                                {
                                    MarkItem();
                                }
                            }

                            // Only a text that found a hit is recorded in the history.
                            AddList();

                            return;
                        }
                        else
                        {
                            item.Font = listForm.listView.Font;
                            item.Selected = false;
                        }
                    }
                }
            }
            catch (Exception) { }

            // Reached when no match lies after the cursor. For example, with matches at 2 and 5
            // and the cursor at 5, the cursor returns to -1, so the next press selects item 2
            // again.
            _searchIndexMap[listForm] = -1;
        }

        /// <summary>
        /// 前の項目へジャンプ
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            // A missing cursor, or one reset to -1 by Next, starts the backward scan after the
            // last item. For example, with 10 items and matches at 2 and 5, the cursor becomes 10
            // and the first hit is 5.
            if (!_searchIndexMap.Contains(listForm) || (int)_searchIndexMap[listForm] == -1)
            {
                _searchIndexMap[listForm] = listForm.listView.Items.Count;
            }

            if (chkMark.Checked && cbSearch.Text != _highlightWord && (_highlightWord.IndexOf(cbSearch.Text) < 0))
            {
                ClearMark();
            }

            if (!chkKeySearch.Checked)
            {
                ClearSelect();
            }
            
            try
            {
                // Scans from the last item to the first; matches at or after the cursor are reset
                // to the plain font and deselected.
                for (int i = listForm.listView.Items.Count - 1; i >= 0; i--)
                {
                    var item = listForm.listView.Items[i];
                    {
                        if (IsMatch(item.Text))
                        {
                            if ((int)_searchIndexMap[listForm] > item.Index)
                            {
                                item.Selected = true;
                                item.Font = new Font(item.Font, FontStyle.Bold | FontStyle.Underline);
                                item.EnsureVisible();
                                _searchIndexMap[listForm] = item.Index;

                                AddList();

                                if (chkMark.Checked)
                                {
                                    if (cbSearch.Text != _highlightWord)
                                    {
                                        MarkItem();
                                    }
                                }

                                return;
                            }
                            else
                            {
                                item.Font = listForm.listView.Font;
                                item.Selected = false;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            // No earlier match is left, so the next press wraps to the last match.
            _searchIndexMap[listForm] = listForm.listView.Items.Count;
        }



        /// <summary>
        /// メニュー検索マークの切替
        /// </summary>
        private void chkMark_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking removes the yellow marks and forgets them; checking marks the current
            // text's matches at once.
            if (false == chkMark.Checked)
            {
                ClearMark();
                return;
            }

            MarkItem();
        }

        /// <summary>
        /// Enter / Escape キーで検索するイベント処理
        /// </summary>
        private void cbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyCode is Enter even when a modifier is held, so without these returns Ctrl, Alt or
            // Shift with Enter would also press Next; cbSearch_KeyUp handles those combinations
            // instead.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Enter)
            {
                return;
            }

            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Enter)
            {
                return;
            }
            if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Enter)
            {
                return;
            }

            // Escape goes to the previous match and Enter to the next one.
            if (e.KeyCode == Keys.Escape)
            {
                btnPrev.PerformClick();
            }
            if (e.KeyCode == Keys.Enter)
            {
                btnNext.PerformClick();
            }
        }

        /// <summary>
        /// キー入力時の処理
        /// </summary>
        private void cbSearch_KeyUp(object sender, KeyEventArgs e)
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            // Shift+Enter runs the list view's item action, and focus goes back to the box when
            // that call returns false.
            if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Enter)
            {
                // アイテム実行
                if (!listForm.listView.ListViewItemExecute())
                {
                    this.cbSearch.Focus();
                }
                return;
            }


            // Ctrl+Enter moves focus to the list without searching.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Enter)
            {
                if (listForm != null)
                {
                    listForm.listView.Focus();
                }
                return;
            }

            // Alt + Enter Key
            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Enter)
            {
                // Alt+Enter selects every item marked by the last MarkItem run.
                SelectMarkItems();
                return;
            }

            // Enter and Escape were already handled in KeyDown; Space, the Ctrl and Shift keys and
            // the left and right arrows end here without starting a search.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Space)
                return;

            if (e.KeyCode == Keys.ControlKey)
                return;

            if (e.KeyCode == Keys.ShiftKey)
                return;
            if (e.KeyCode == Keys.Left)
                return;
            if (e.KeyCode == Keys.Right)
                return;





            // Key入力検索処理
            if (!chkKeySearch.Checked)
                return;



            if (_searchIndexMap.Contains(listForm))
            {
                // The cursor is reset so the new text's first match is found from the top; if no
                // cursor exists yet, btnNext_Click creates one at -1.
                _searchIndexMap[listForm] = -1;
            }
            

            ClearSelect();
            // ClearMark empties _highlightWord, so the Next press below marks the new text's
            // matches when it finds a hit.
            if (chkMark.Checked) ClearMark();
            btnNext.PerformClick();
        }




        /// <summary>
        /// メニューアイコンを右クリックで正規表現メニューを出す
        /// </summary>
        private void picIcon_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is attached only around the Show call and detached afterwards. It
                // appears below the icon for right-clicks on either the icon or the label.
                picIcon.ContextMenu = _regexMenu;
                _regexMenu.Show(picIcon, new System.Drawing.Point(0, picIcon.Height));
                picIcon.ContextMenu = null;
            }
        }

        /// <summary>
        /// 正規表現メニューを押したときのイベント処理
        /// </summary>
        private void regexMenuCreator_MenuClick(object sender, EventArgs e)
        {
            // The sender must be a LanlalorImageMenuItem; its ShortCutKey text is what gets
            // inserted.
            string key = ((LanlalorImageMenuItem)sender).ShortCutKey;

            // Replaces the current selection in the box, or inserts at the caret when nothing is
            // selected.
            this.cbSearch.SelectedText = key;
            this.cbSearch.Focus();
            // Puts the caret at the end so typing continues after the inserted text.
            this.cbSearch.SelectionStart = this.cbSearch.Text.Length;
            this.cbSearch.SelectionLength = 0;

            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;

            if (listForm != null)
            {
                // The search restarts from the top as in cbSearch_KeyUp, but here it runs even
                // when key search is off.
                if (_searchIndexMap.Contains(listForm))
                {
                    _searchIndexMap[listForm] = -1;
                }
            }
            ClearSelect();
            if (chkMark.Checked) ClearMark();
            btnNext.PerformClick();
        }


        /// <summary>
        /// 入力された文字を含むかどうかを正規表現で判断する
        /// </summary>
        private bool IsMatch(string text)
        {
            // An empty box never matches, so Next and Previous find nothing and only reset their
            // cursor.
            if (cbSearch.Text == string.Empty)
                return false;

            // The box text is a pattern, not a literal: "^a.*\.txt$" matches "Abc.txt" because
            // case is ignored.
            return Regex.IsMatch(text, cbSearch.Text, RegexOptions.IgnoreCase);
            
        }

        /// <summary>
        /// 入力した文字列を含む項目に印をつける
        /// </summary>
        private void MarkItem()
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            // The wait cursor shows over the bar while every item is tested.
            this.Cursor = Cursors.WaitCursor;

            // The list is rebuilt from scratch for the current text.
            _markItemList.Clear();

            try
            {
                foreach (ListViewItem item in listForm.listView.Items)
                {
                    if (IsMatch(item.Text))
                    {
                        item.BackColor = Color.Yellow;
                        _markItemList.Add(item);
                    }
                }

                // Set only after the scan completes, so a pattern that throws leaves the previous
                // word in place.
                _highlightWord = cbSearch.Text;
            }
            catch (Exception e) 
            {
                // The cursor reset below runs after this warning as well, so the cursor never
                // stays as the wait cursor.
                MsgBoxManager.ShowWarning(Application.ProductName, e.Message); 
            }

            this.Cursor = Cursors.Default;
        }

        private void ClearMark()
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            Setting _setting = FileController.GetInstance().Setting;

            foreach (ListViewItem item in listForm.listView.Items)
            {
                // Marks are found by their yellow background rather than through _markItemList, so
                // every yellow item in the active list gets the configured ListViewBackColor.
                if (item.BackColor == Color.Yellow)
                {
                    item.BackColor = _setting.ListViewBackColor;
                }
            }
        
            _highlightWord = string.Empty;
            _markItemList.Clear();
        }

        private void ClearSelect()
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            foreach (ListViewItem item in listForm.listView.Items)
            {
                // Bold is the highlight left by Next and Previous; such items, and selected ones,
                // get the list's own font back.
                if (item.Selected || item.Font.Bold)
                {
                    item.Selected = false;
                    item.Font = listForm.listView.Font;
                }
            }
        
        }

        private void SelectMarkItems()
        {
            ListViewForm listForm = (ListViewForm)FileController.GetInstance().MainForm.ActiveMdiChild;
            if (listForm == null)
                return;

            // The items come from the last MarkItem run; the focus change below makes the
            // selection visible in the list.
            foreach (ListViewItem item in _markItemList)
            {
                item.Selected = true;
            }

            listForm.listView.Focus();
        }

        /// <summary>
        /// コンボボックスに新しいアイテムを追加する
        /// </summary>
        private void AddList()
        {
            string newText = cbSearch.Text;
            // Empty text is never recorded.
            if (newText == string.Empty)
            {
                return;
            }

            if (!cbSearch.Items.Contains(newText))
            {
                // A new text is appended at the end of the history.
                cbSearch.Items.Add(newText);
            }
            else
            {
                // A known text moves to the top; the box text is then set again and the caret put
                // at the end so editing continues.
                cbSearch.Items.Remove(newText);
                cbSearch.Items.Insert(0, newText);
                cbSearch.Text = newText;
                cbSearch.SelectionStart = newText.Length;
                cbSearch.SelectionLength = 0;
            }

            // 30件で止めとく
            if (this.cbSearch.Items.Count > 30)
            {
                // After an add brings the count to 31, the entry at index 30, which is the last
                // one, is removed, leaving 30 entries.
                this.cbSearch.Items.RemoveAt(30);
            }
        }
	}
}
