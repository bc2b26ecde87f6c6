/*
 * Runs a dialog that steps through a list of file and folder paths one at a time, so the user can
 * edit each name and then rename or skip that item. On Load the paths fill a list view with icons,
 * and the trim combo box gets the saved history plus two built-in regular expressions. Selecting
 * an item fills the name and extension boxes, and the trim, insert and replace buttons edit those
 * boxes in place. Execute builds the new path, renames, and then reuses the skip handler, which
 * removes the current item and selects the next one or closes the form. On closing, the trim
 * history is written back to the shared settings list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	public class RenameForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		private System.Windows.Forms.GroupBox gpRenameTarget;
		private System.Windows.Forms.ListView lvRenameTarget;
		private System.Windows.Forms.TextBox txtCurrentName;
		private System.Windows.Forms.TextBox txtNewName;
		private System.Windows.Forms.TextBox txtNewExt;
		private System.Windows.Forms.GroupBox gpExt;
		private System.Windows.Forms.GroupBox gpCurrent;
		private System.Windows.Forms.GroupBox gpNew;
		private LanlalorButton btnExtUpper;
		private LanlalorButton btnExtLower;
		private LanlalorFlatComboBox cbTrim;
		private LanlalorButton btnTrim;
		private LanlalorFlatComboBox cbInsert;
		private LanlalorButton btnInsert;
		private LanlalorButton btnExecute;
		private LanlalorButton btnCancel;
		private LanlalorButton btnSkip;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// Read only once, in Load, where each element is cast to String, so the list must hold
		/// path strings.
		/// </summary>
		private System.Collections.IList _targetList;
		/// <summary>
		/// The designer creates an empty menu, and the constructor replaces it with the one from
		/// RegexMenuCreator.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextRegex;
		private LanlalorFlatComboBox cbReplace;
		private LanlalorButton btnReplace;
		private System.Windows.Forms.CheckBox chkExtDivide;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both built-in trim patterns are regular expressions: the first is anchored at the start
		/// of the name and the second at the end. They are never moved to the front of the combo
		/// box or saved.
		/// </summary>
		private const String TRIM_COPY = @"^コピー\s.*～\s";
		private const String TRIM_SHORTCUT = @"\sへのショートカット$";

		#endregion

		#region ■ コンストラクタ

		public RenameForm()
		{
			InitializeComponent();
			
			MainViewHelper.ChangeControlsColor(this);

			// Starts empty; AddListViewItem appends one icon per listed path, so icon indexes
			// follow insertion order.
			ImageList il = new ImageList();
			il.ColorDepth = ColorDepth.Depth32Bit;
			il.ImageSize = new Size(16,16);
			lvRenameTarget.SmallImageList = il;

			RegexMenuCreator rmc = new RegexMenuCreator();
			contextRegex = rmc.GetRegexMenu();
			// The loop casts each menu item, so every item the menu creator returns must be a
			// LanlalorImageMenuItem.
			foreach(LanlalorImageMenuItem child in contextRegex.MenuItems)
			{
				child.Click += new EventHandler(menuItem_Click);
			}
		}

		/// <summary>
		/// Chains to the default constructor so all controls exist before the list is stored; the
		/// list is not read until Load.
		/// </summary>
		public RenameForm(IList targetList) : this()
		{
			_targetList = targetList;
		}

		#endregion

		#region ■ プロパティ

		/// <summary>
		/// Write-only. Passing false also blanks all three text boxes, so no earlier item's name
		/// stays visible while nothing is selected.
		/// </summary>
		public Boolean EnabledRename
		{
			set
			{
				btnExecute.Enabled = value;
				btnSkip.Enabled = value;
				gpNew.Enabled = value;

				if(value == false)
				{
					txtCurrentName.Text = string.Empty;
					txtNewName.Text = string.Empty;
					txtNewExt.Text = string.Empty;
				}
			}
		}

		#endregion

		#region ■ メソッド
		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameForm));
			this.gpRenameTarget = new System.Windows.Forms.GroupBox();
			this.lvRenameTarget = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.gpCurrent = new System.Windows.Forms.GroupBox();
			this.txtCurrentName = new System.Windows.Forms.TextBox();
			this.gpNew = new System.Windows.Forms.GroupBox();
			this.chkExtDivide = new System.Windows.Forms.CheckBox();
			this.btnReplace = new LANLALOR.WCL.LanlalorButton();
			this.cbReplace = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.btnInsert = new LANLALOR.WCL.LanlalorButton();
			this.cbInsert = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.cbTrim = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.gpExt = new System.Windows.Forms.GroupBox();
			this.btnExtLower = new LANLALOR.WCL.LanlalorButton();
			this.txtNewExt = new System.Windows.Forms.TextBox();
			this.btnExtUpper = new LANLALOR.WCL.LanlalorButton();
			this.txtNewName = new System.Windows.Forms.TextBox();
			this.btnTrim = new LANLALOR.WCL.LanlalorButton();
			this.btnExecute = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.btnSkip = new LANLALOR.WCL.LanlalorButton();
			this.contextRegex = new System.Windows.Forms.ContextMenu();
			this.gpRenameTarget.SuspendLayout();
			this.gpCurrent.SuspendLayout();
			this.gpNew.SuspendLayout();
			this.gpExt.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpRenameTarget
			// 
			this.gpRenameTarget.Controls.Add(this.lvRenameTarget);
			this.gpRenameTarget.Location = new System.Drawing.Point(8, 244);
			this.gpRenameTarget.Name = "gpRenameTarget";
			this.gpRenameTarget.Size = new System.Drawing.Size(460, 100);
			this.gpRenameTarget.TabIndex = 5;
			this.gpRenameTarget.TabStop = false;
			this.gpRenameTarget.Text = "残りのリネーム対象(&M)";
			// 
			// lvRenameTarget
			// 
			this.lvRenameTarget.AutoArrange = false;
			this.lvRenameTarget.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvRenameTarget.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1});
			this.lvRenameTarget.FullRowSelect = true;
			this.lvRenameTarget.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvRenameTarget.HideSelection = false;
			this.lvRenameTarget.Location = new System.Drawing.Point(4, 16);
			this.lvRenameTarget.MultiSelect = false;
			this.lvRenameTarget.Name = "lvRenameTarget";
			this.lvRenameTarget.Size = new System.Drawing.Size(448, 80);
			this.lvRenameTarget.TabIndex = 0;
			this.lvRenameTarget.View = System.Windows.Forms.View.Details;
			this.lvRenameTarget.SelectedIndexChanged += new System.EventHandler(this.lvRenameTarget_SelectedIndexChanged);
			this.lvRenameTarget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvRenameTarget_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 425;
			// 
			// gpCurrent
			// 
			this.gpCurrent.Controls.Add(this.txtCurrentName);
			this.gpCurrent.Location = new System.Drawing.Point(8, 8);
			this.gpCurrent.Name = "gpCurrent";
			this.gpCurrent.Size = new System.Drawing.Size(460, 40);
			this.gpCurrent.TabIndex = 0;
			this.gpCurrent.TabStop = false;
			this.gpCurrent.Text = "現在のファイル名(&D)";
			// 
			// txtCurrentName
			// 
			this.txtCurrentName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCurrentName.Location = new System.Drawing.Point(12, 20);
			this.txtCurrentName.Name = "txtCurrentName";
			this.txtCurrentName.ReadOnly = true;
			this.txtCurrentName.Size = new System.Drawing.Size(436, 12);
			this.txtCurrentName.TabIndex = 0;
			this.txtCurrentName.Text = "";
			// 
			// gpNew
			// 
			this.gpNew.Controls.Add(this.chkExtDivide);
			this.gpNew.Controls.Add(this.btnReplace);
			this.gpNew.Controls.Add(this.cbReplace);
			this.gpNew.Controls.Add(this.btnInsert);
			this.gpNew.Controls.Add(this.cbInsert);
			this.gpNew.Controls.Add(this.cbTrim);
			this.gpNew.Controls.Add(this.gpExt);
			this.gpNew.Controls.Add(this.txtNewName);
			this.gpNew.Controls.Add(this.btnTrim);
			this.gpNew.Location = new System.Drawing.Point(8, 56);
			this.gpNew.Name = "gpNew";
			this.gpNew.Size = new System.Drawing.Size(460, 144);
			this.gpNew.TabIndex = 1;
			this.gpNew.TabStop = false;
			this.gpNew.Text = "新しいファイル名(&N)";
			// 
			// chkExtDivide
			// 
			this.chkExtDivide.Checked = true;
			this.chkExtDivide.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkExtDivide.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkExtDivide.Location = new System.Drawing.Point(356, 120);
			this.chkExtDivide.Name = "chkExtDivide";
			this.chkExtDivide.Size = new System.Drawing.Size(102, 16);
			this.chkExtDivide.TabIndex = 10;
			this.chkExtDivide.Text = "拡張子分割(&D)";
			this.chkExtDivide.CheckedChanged += new System.EventHandler(this.chkExtDivide_CheckedChanged);
			// 
			// btnReplace
			// 
			this.btnReplace.Angle = 0F;
			this.btnReplace.EnabledOverColor = true;
			this.btnReplace.EndColor = System.Drawing.Color.HotPink;
			this.btnReplace.ForeColor = System.Drawing.Color.Blue;
			this.btnReplace.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnReplace.IsClose = false;
			this.btnReplace.Location = new System.Drawing.Point(188, 112);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(92, 23);
			this.btnReplace.StartColor = System.Drawing.Color.Pink;
			this.btnReplace.TabIndex = 9;
			this.btnReplace.Text = "に変換する(&R)";
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// cbReplace
			// 
			this.cbReplace.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URL_ALL;
			this.cbReplace.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbReplace.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbReplace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbReplace.EnabledAutoComplete = false;
			this.cbReplace.EnabledGradient = true;
			this.cbReplace.EnabledHoverPaint = true;
			this.cbReplace.Location = new System.Drawing.Point(8, 114);
			this.cbReplace.Name = "cbReplace";
			this.cbReplace.Size = new System.Drawing.Size(172, 20);
			this.cbReplace.TabIndex = 8;
			// 
			// btnInsert
			// 
			this.btnInsert.Angle = 0F;
			this.btnInsert.EnabledOverColor = true;
			this.btnInsert.EndColor = System.Drawing.Color.HotPink;
			this.btnInsert.ForeColor = System.Drawing.Color.Blue;
			this.btnInsert.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnInsert.IsClose = false;
			this.btnInsert.Location = new System.Drawing.Point(188, 80);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Size = new System.Drawing.Size(92, 23);
			this.btnInsert.StartColor = System.Drawing.Color.Pink;
			this.btnInsert.TabIndex = 4;
			this.btnInsert.Text = "を挿入する(&I)";
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// cbInsert
			// 
			this.cbInsert.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URL_ALL;
			this.cbInsert.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbInsert.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbInsert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInsert.EnabledAutoComplete = false;
			this.cbInsert.EnabledGradient = true;
			this.cbInsert.EnabledHoverPaint = true;
			this.cbInsert.Location = new System.Drawing.Point(8, 83);
			this.cbInsert.Name = "cbInsert";
			this.cbInsert.Size = new System.Drawing.Size(172, 20);
			this.cbInsert.TabIndex = 3;
			// 
			// cbTrim
			// 
			this.cbTrim.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URL_ALL;
			this.cbTrim.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTrim.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTrim.EnabledAutoComplete = false;
			this.cbTrim.EnabledGradient = true;
			this.cbTrim.EnabledHoverPaint = true;
			this.cbTrim.Location = new System.Drawing.Point(8, 50);
			this.cbTrim.Name = "cbTrim";
			this.cbTrim.Size = new System.Drawing.Size(172, 20);
			this.cbTrim.TabIndex = 1;
			// 
			// gpExt
			// 
			this.gpExt.Controls.Add(this.btnExtLower);
			this.gpExt.Controls.Add(this.txtNewExt);
			this.gpExt.Controls.Add(this.btnExtUpper);
			this.gpExt.Location = new System.Drawing.Point(376, 8);
			this.gpExt.Name = "gpExt";
			this.gpExt.Size = new System.Drawing.Size(76, 104);
			this.gpExt.TabIndex = 7;
			this.gpExt.TabStop = false;
			this.gpExt.Text = "拡張子(&E)";
			// 
			// btnExtLower
			// 
			this.btnExtLower.Angle = 0F;
			this.btnExtLower.EnabledOverColor = true;
			this.btnExtLower.EndColor = System.Drawing.Color.HotPink;
			this.btnExtLower.ForeColor = System.Drawing.Color.Blue;
			this.btnExtLower.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnExtLower.IsClose = false;
			this.btnExtLower.Location = new System.Drawing.Point(8, 72);
			this.btnExtLower.Name = "btnExtLower";
			this.btnExtLower.Size = new System.Drawing.Size(60, 23);
			this.btnExtLower.StartColor = System.Drawing.Color.Pink;
			this.btnExtLower.TabIndex = 2;
			this.btnExtLower.Text = "小(&O)";
			this.btnExtLower.Click += new System.EventHandler(this.btnExtLower_Click);
			// 
			// txtNewExt
			// 
			this.txtNewExt.Location = new System.Drawing.Point(8, 16);
			this.txtNewExt.Name = "txtNewExt";
			this.txtNewExt.Size = new System.Drawing.Size(60, 19);
			this.txtNewExt.TabIndex = 0;
			this.txtNewExt.Text = "";
			// 
			// btnExtUpper
			// 
			this.btnExtUpper.Angle = 0F;
			this.btnExtUpper.EnabledOverColor = true;
			this.btnExtUpper.EndColor = System.Drawing.Color.HotPink;
			this.btnExtUpper.ForeColor = System.Drawing.Color.Blue;
			this.btnExtUpper.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnExtUpper.IsClose = false;
			this.btnExtUpper.Location = new System.Drawing.Point(8, 40);
			this.btnExtUpper.Name = "btnExtUpper";
			this.btnExtUpper.Size = new System.Drawing.Size(60, 23);
			this.btnExtUpper.StartColor = System.Drawing.Color.Pink;
			this.btnExtUpper.TabIndex = 1;
			this.btnExtUpper.Text = "大(&P)";
			this.btnExtUpper.Click += new System.EventHandler(this.btnExtUpper_Click);
			// 
			// txtNewName
			// 
			this.txtNewName.HideSelection = false;
			this.txtNewName.Location = new System.Drawing.Point(8, 24);
			this.txtNewName.Name = "txtNewName";
			this.txtNewName.Size = new System.Drawing.Size(356, 19);
			this.txtNewName.TabIndex = 0;
			this.txtNewName.Text = "";
			// 
			// btnTrim
			// 
			this.btnTrim.Angle = 0F;
			this.btnTrim.EnabledOverColor = true;
			this.btnTrim.EndColor = System.Drawing.Color.HotPink;
			this.btnTrim.ForeColor = System.Drawing.Color.Blue;
			this.btnTrim.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnTrim.IsClose = false;
			this.btnTrim.Location = new System.Drawing.Point(188, 48);
			this.btnTrim.Name = "btnTrim";
			this.btnTrim.Size = new System.Drawing.Size(92, 23);
			this.btnTrim.StartColor = System.Drawing.Color.Pink;
			this.btnTrim.TabIndex = 2;
			this.btnTrim.Text = "を除去する(&T)";
			this.btnTrim.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnTrim_MouseDown);
			this.btnTrim.Click += new System.EventHandler(this.btnTrim_Click);
			// 
			// btnExecute
			// 
			this.btnExecute.Angle = 0F;
			this.btnExecute.EnabledOverColor = true;
			this.btnExecute.EndColor = System.Drawing.Color.HotPink;
			this.btnExecute.ForeColor = System.Drawing.Color.Blue;
			this.btnExecute.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
			this.btnExecute.IsClose = false;
			this.btnExecute.Location = new System.Drawing.Point(160, 212);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(100, 23);
			this.btnExecute.StartColor = System.Drawing.Color.Pink;
			this.btnExecute.TabIndex = 2;
			this.btnExecute.Text = "リネーム(&R)";
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(372, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 23);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSkip
			// 
			this.btnSkip.Angle = 0F;
			this.btnSkip.EnabledOverColor = true;
			this.btnSkip.EndColor = System.Drawing.Color.HotPink;
			this.btnSkip.ForeColor = System.Drawing.Color.Blue;
			this.btnSkip.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnSkip.IsClose = false;
			this.btnSkip.Location = new System.Drawing.Point(268, 212);
			this.btnSkip.Name = "btnSkip";
			this.btnSkip.Size = new System.Drawing.Size(96, 23);
			this.btnSkip.StartColor = System.Drawing.Color.Pink;
			this.btnSkip.TabIndex = 3;
			this.btnSkip.Text = "スキップ(&S)";
			this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
			// 
			// RenameForm
			// 
			this.AcceptButton = this.btnExecute;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(474, 352);
			this.Controls.Add(this.btnSkip);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnExecute);
			this.Controls.Add(this.gpCurrent);
			this.Controls.Add(this.gpRenameTarget);
			this.Controls.Add(this.gpNew);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RenameForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "リネーム";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RenameForm_Closing);
			this.Load += new System.EventHandler(this.RenameForm_Load);
			this.gpRenameTarget.ResumeLayout(false);
			this.gpCurrent.ResumeLayout(false);
			this.gpNew.ResumeLayout(false);
			this.gpExt.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ListViewItem登録
		/// </summary>
		/// <param name="path">登録対象のパス</param>
		private System.Windows.Forms.ListViewItem AddListViewItem(string path)
		{
			// Any failure while reading the icon or adding the item returns null, and Load ignores
			// the return value, so that path is simply not listed.
			try
			{
				lvRenameTarget.SmallImageList.Images.Add(ExtractIcons.GetIcon(path,true));
				// The icon was just appended, so its index is the last one; the icon list and the
				// list items must grow together for this to hold.
				ListViewItem lv = new ListViewItem(Path.GetFileName(path),lvRenameTarget.SmallImageList.Images.Count - 1);
				// Tag holds the full path, and every handler reads it back through Tag.ToString();
				// the item text is only the file name.
				lv.Tag = path;
				lvRenameTarget.Items.Add(lv);

				return lv;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Supplies the file time for the two last-write insert options.
		/// </summary>
		private DateTime GetCurrentItemLastWriteTime()
		{
			if(lvRenameTarget.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem lvi = lvRenameTarget.SelectedItems[0];
				String filePath = lvi.Tag.ToString();

				// Uses the selected item's path; with nothing selected the insert falls back to
				// DateTime.MinValue.
				return File.GetLastWriteTime(filePath);
			}

			return DateTime.MinValue;
		}
		#endregion

		#region ■ イベントハンドラ
		private void RenameForm_Load(object sender, System.EventArgs e)
		{
			//リネーム対象を一覧に表示
			foreach(String childPath in _targetList)
			{
				AddListViewItem(childPath);
			}
			// Assumes at least one target; an empty list throws here when the form loads.
			lvRenameTarget.Items[0].Selected = true;

			//設定ファイルからトリム文字列をリストに登録
			ArrayList ts = FileController.GetInstance().Setting.RenameTrimList;
			// Entries come in the most-recent-first order that the Closing handler writes back.
			foreach(String setTrim in ts)
			{
				cbTrim.Items.Add(setTrim);
			}
			// The two built-in patterns are appended after the saved entries on every load and are
			// filtered out again on closing so they are never saved twice.
			cbTrim.Items.Add(TRIM_COPY);
			cbTrim.Items.Add(TRIM_SHORTCUT);
			// Index 0 is the most recently used saved entry, or the first built-in pattern if
			// nothing was saved.
			cbTrim.SelectedIndex = 0;

			//挿入文字列を初期化
			cbInsert.Items.AddRange(new Object[]{"現在日付","現在時刻","現在日時","更新日付","更新日時"});
			cbInsert.SelectedIndex = 0;

			//置換文字列を初期化
			cbReplace.Items.AddRange(new Object[]{"括弧を全角","括弧を半角","スペースを全角","スペースを半角","選択範囲を全角","選択範囲を半角","選択範囲を大文字","選択範囲を小文字"});
			cbReplace.SelectedIndex = 0;

			// Focus is deferred to the first idle moment because focusing during Load is
			// overridden once the form is shown; the handler unsubscribes itself so it runs once.
			Application.Idle += new EventHandler(Application_Idle);
		}

		/// <summary>
		/// Member order must match the cbInsert items. For example, index 3 selects LastWriteDate,
		/// which gives the eight-digit date of the selected file's last write.
		/// </summary>
		enum InsertStringType
		{
			NowDate = 0,
			NowTime,
			NowDateTime,
			LastWriteDate,
			LastWriteDateTime,
		}

		/// <summary>
		/// Member order must match the cbReplace items. The first four members rewrite the whole
		/// name, and the last four rewrite only the selected text.
		/// </summary>
		enum ReplceStringType
		{
			WideCaseArc = 0,
			NarrowCaseArc,
			WideSpace,
			NarrowSpace,
			WideSelection,
			NarrowSelection,
			UpperSelection,
			LowerSelection,
		}

		private void RenameForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//新規で登録がないかがチェック
			ArrayList ts = FileController.GetInstance().Setting.RenameTrimList;
			// The saved list is rebuilt from the combo box so its most-recent-first order is kept.
			ts.Clear();

			// The count is checked after each add, so at most 21 entries are kept: the 21st add
			// makes the count 21, which exceeds 20 and stops the loop.
			foreach(String item in cbTrim.Items)
			{
				//正規表現を書き戻すのではじく。
				if(item != TRIM_COPY && item != TRIM_SHORTCUT)
				{
					ts.Add(item);
				}

				//あまりたまっても困るので適当に数を制限
				if(ts.Count > 20)
				{
					break;
				}
			}
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(Application_Idle);

			txtNewName.Focus();
		}

		private void btnTrim_Click(object sender, System.EventArgs e)
		{
			// The typed or chosen text is passed to FilterUtil.ReplaceFileterExp with an empty
			// replacement, the same call that handles the built-in regular expressions.
			String trimStr = cbTrim.Text;

			if(trimStr != string.Empty)
			{
				//コンボボックスの整列
				if(trimStr != TRIM_COPY && trimStr != TRIM_SHORTCUT)
				{
					// Removing before inserting keeps each string once in the combo box while
					// moving it to the front.
					if(cbTrim.Items.Contains(trimStr))
					{
						cbTrim.Items.Remove(trimStr);
					}
					cbTrim.Items.Insert(0,trimStr);
					// Text is set again so the box shows the string that was just moved to the
					// front.
					cbTrim.Text = trimStr;
				}

				//トリム
				txtNewName.Text = FilterUtil.ReplaceFileterExp(txtNewName.Text,trimStr,string.Empty);
				txtNewName.Focus();
			}
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			if(cbInsert.SelectedIndex >= 0)
			{
				// The casts rely on the combo items being added in the same order as the enum
				// members.
				InsertStringType ist = (InsertStringType) cbInsert.SelectedIndex;
				String insertText = string.Empty;

				switch (ist) 
				{
					case InsertStringType.NowDate:
						insertText = DateTime.Now.ToString("yyyyMMdd");
						break;
					
					case InsertStringType.NowTime:
						insertText = DateTime.Now.ToString("HHmmss");
						break;

					case InsertStringType.NowDateTime:
						insertText = DateTime.Now.ToString("yyyyMMdd_HHmmss");
						break;

					case InsertStringType.LastWriteDate:
						insertText = GetCurrentItemLastWriteTime().ToString("yyyyMMdd");
						break;

					case InsertStringType.LastWriteDateTime:
						insertText = GetCurrentItemLastWriteTime().ToString("yyyyMMdd_HHmmss");
						break;
				}

				// Replaces the current selection, or inserts at the caret when nothing is
				// selected.
				txtNewName.SelectedText = insertText;
				txtNewName.Focus();
			}
		}

		private void btnReplace_Click(object sender, System.EventArgs e)
		{
			if(cbReplace.SelectedIndex >= 0)
			{
				ReplceStringType rst = (ReplceStringType) cbReplace.SelectedIndex;

				switch (rst) 
				{
					case ReplceStringType.WideCaseArc:
						// The patterns are escaped here while the narrow case passes full-width
						// characters literally.
						txtNewName.Text = FilterUtil.ReplaceWideString(txtNewName.Text,
							@"\(", @"\)", @"\[", @"\]", @"\{", @"\}");
						break;
					
					case ReplceStringType.NarrowCaseArc:
						txtNewName.Text = FilterUtil.ReplaceNarrowString(txtNewName.Text,
							"（", "）", "［", "］", "｛","｝");
						break;

					case ReplceStringType.WideSpace:
						// Changes every ASCII space to a full-width space; NarrowSpace does the
						// reverse across the whole name.
						txtNewName.Text = txtNewName.Text.Replace(" ","　");
						break;

					case ReplceStringType.NarrowSpace:
						txtNewName.Text = txtNewName.Text.Replace("　"," ");
						break;

					case ReplceStringType.WideSelection:
						txtNewName.SelectedText = FilterUtil.ReplaceWide(txtNewName.SelectedText);
						break;

					case ReplceStringType.NarrowSelection:
						txtNewName.SelectedText = FilterUtil.ReplaceNarrow(txtNewName.SelectedText);
						break;

					case ReplceStringType.UpperSelection:
						txtNewName.SelectedText = FilterUtil.ReplaceUpper(txtNewName.SelectedText);
						break;

					case ReplceStringType.LowerSelection:
						txtNewName.SelectedText = FilterUtil.ReplaceLower(txtNewName.SelectedText);
						break;
				}
				
				txtNewName.Focus();
			}
		}

		private void btnExtUpper_Click(object sender, System.EventArgs e)
		{
			// An empty extension box is left alone, and focus does not move.
			if(txtNewExt.Text != string.Empty)
			{
				txtNewExt.Text = FilterUtil.ReplaceUpper(txtNewExt.Text);
				txtNewExt.Focus();
			}
		}

		private void btnExtLower_Click(object sender, System.EventArgs e)
		{
			if(txtNewExt.Text != string.Empty)
			{
				txtNewExt.Text = FilterUtil.ReplaceLower(txtNewExt.Text);
				txtNewExt.Focus();
			}
		}

		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			// Without a selected item, nothing happens.
			if(lvRenameTarget.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem lvi = lvRenameTarget.SelectedItems[0];

				String renameCurrentPath = lvi.Tag.ToString();
				// The target keeps its own directory; only the name changes, so the new path is
				// the parent plus the edited name.
				String renameCurrentDirPath = FileUtility.GetParentDir(renameCurrentPath);

				String newFileName = txtNewName.Text;

				// gpExt is enabled only for a file with extension splitting on, so folders and
				// unsplit names get no dot appended. An empty extension box still appends a
				// trailing dot.
				if(gpExt.Enabled)
				{
					newFileName +=  "." + txtNewExt.Text;
				}

				// For example, if GetParentDir gives "C:\dir" for "C:\dir\old.txt", then a name
				// "new" with extension "TXT" yields "C:\dir\new.TXT".
				String renameNewPath = Path.Combine(renameCurrentDirPath,newFileName);

				try
				{
					FileController.GetInstance().Rename(renameCurrentPath,renameNewPath);
					// Success goes through the skip path so the renamed item leaves the list and
					// the next one is selected, or the dialog closes when none remain.
					this.btnSkip.PerformClick();

				}
				catch (Exception ex)
				{
					// A failed rename leaves the item selected and the typed name intact so the
					// user can correct it and retry.
					MsgBoxManager.ShowWarning(Application.ProductName,ex.Message);
				}
			}
		}

		private void btnSkip_Click(object sender, System.EventArgs e)
		{
			// Also serves as the continuation after a successful rename, through PerformClick.
			if(lvRenameTarget.SelectedItems.Count > 0)
			{	
				// Removing the selected item raises SelectedIndexChanged with no selection, which
				// disables the rename controls and clears the text boxes before the next item is
				// selected.
				lvRenameTarget.SelectedItems[0].Remove();

				if(lvRenameTarget.Items.Count <=0 )
				{
					// Renaming or skipping the last item closes the dialog, and the Closing
					// handler then saves the trim history.
					this.Close();
				}
				else
				{
					// Items are always consumed from the top, so the first remaining item becomes
					// current whichever one was selected.
					lvRenameTarget.Items[0].Selected = true;
					txtNewName.Focus();
				}
			}
		}

		/// <summary>
		/// Empty because the button's DialogResult is Cancel, which already closes the dialog; the
		/// Closing handler still runs.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void lvRenameTarget_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs on every selection change, including the moment when no item is selected, so
			// the controls are disabled and cleared until an item is picked.
			this.EnabledRename = lvRenameTarget.SelectedItems.Count > 0;

			if(lvRenameTarget.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem lvi = lvRenameTarget.SelectedItems[0];
				String filePath = lvi.Tag.ToString();
				// Any path that is not an existing folder is handled as a file, including one that
				// no longer exists.
				Boolean isDir = LanlalorDirectory.ExistsDir(filePath);

				txtCurrentName.Text = lvi.Text;
				// Folders never get a separate extension box; their full name, dots included, is
				// edited as one string.
				gpExt.Enabled = !isDir && chkExtDivide.Checked;

				if(isDir || !chkExtDivide.Checked)
				{
					txtNewName.Text = lvi.Text;
					txtNewExt.Text = string.Empty;
				}
				else
				{
					txtNewName.Text = Path.GetFileNameWithoutExtension(filePath);
					String ext = Path.GetExtension(filePath);
					// Path.GetExtension returns the leading dot, which is dropped here and put
					// back on execute. For "a.tar.gz" the name box gets "a.tar" and the extension
					// box "gz".
					txtNewExt.Text = ext != string.Empty ? ext.Remove(0,1) : string.Empty;
				}
			}
		}

		private void lvRenameTarget_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			// The clicked item's ShortCutKey text replaces the current selection in the trim box,
			// and the caret is then moved to the end so further picks append.
			String val = ((LanlalorImageMenuItem)sender).ShortCutKey;
			cbTrim.SelectedText = val;
			cbTrim.SelectionStart = cbTrim.Text.Length;
			cbTrim.SelectionLength = 0;
			cbTrim.Focus();
		}

		private void btnTrim_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// The menu is attached only while shown so that it opens on right-click only,
				// anchored below the button.
				btnTrim.ContextMenu = contextRegex;
				contextRegex.Show(btnTrim,new Point(0,btnTrim.Height));
				btnTrim.ContextMenu = null;
			}
		}

		private void chkExtDivide_CheckedChanged(object sender, System.EventArgs e)
		{
			// Set from the checkbox first, then forced off below for folders, so a folder never
			// gets an enabled extension box.
			gpExt.Enabled = chkExtDivide.Checked;

			if(lvRenameTarget.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem lvi = lvRenameTarget.SelectedItems[0];
				String filePath = lvi.Tag.ToString();
				Boolean isDir = LanlalorDirectory.ExistsDir(filePath);

				if(isDir)
				{
					gpExt.Enabled = false;
				}
				else if(!chkExtDivide.Checked)
				{
					// With splitting turned off the whole file name, extension included, goes into
					// the name box; the extension box keeps its old text but is disabled and
					// ignored on execute.
					txtNewName.Text = Path.GetFileName(filePath);
				}
				else
				{
					// Same split as on selection: "photo.jpeg" puts "photo" in the name box and
					// "jpeg" in the extension box.
					txtNewName.Text = Path.GetFileNameWithoutExtension(filePath);
					String ext = Path.GetExtension(filePath);
					txtNewExt.Text = ext != string.Empty ? ext.Remove(0,1) : string.Empty;
				}
			}
		}

		#endregion

	}
}
