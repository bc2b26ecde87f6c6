/*
 * A toolbar with six buttons that forward copy, cut, paste, delete, permanent delete and path copy
 * to the main form's edit commands, plus pictures that close it or only hand focus back. Setting
 * IsFull to true shows the button panels and calls Prepared. Prepared records whether the tree
 * view had focus and enables buttons from the current selection and clipboard. Every click handler
 * then uses that recorded flag to refocus the tree view or the active list view, and raises
 * OnClickLink.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	public class EditToolBar : System.Windows.Forms.UserControl
	{
		public event EventHandler OnClose;
		public event EventHandler OnClickLink;
		private MainForm _mainForm;
		/// <summary>
		/// Starts true without Prepared having run, so button states and the focus flag only become
		/// current after IsFull is set to true.
		/// </summary>
		private bool _isFull = true;
		private bool _isTreeViewFocused = false;
		private System.Windows.Forms.Panel pnMain;
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.Panel pnTop;
		private LANLALOR.WCL.LanlalorButton btnPaste;
		private LANLALOR.WCL.LanlalorButton btnCut;
		private LANLALOR.WCL.LanlalorButton btnCopy;
		private System.Windows.Forms.Panel pnDown;
		private LANLALOR.WCL.LanlalorButton btnCopyPath;
		private LANLALOR.WCL.LanlalorButton btnKill;
		private LANLALOR.WCL.LanlalorButton btnDelete;
		private System.ComponentModel.IContainer components;
		private LANLALOR.WCL.BallonToolTip ballonToolTip;
		private System.Windows.Forms.Panel pnRight;
		private System.Windows.Forms.PictureBox picClose;
		private System.Windows.Forms.PictureBox picRestore;

		public EditToolBar()
		{
			InitializeComponent();
			_mainForm = FileController.GetInstance().MainForm;
		}

		public bool IsFull
		{
			get
			{
				return _isFull;
			}
			set
			{
				// False collapses the bar to the icon alone; true shows the panels and rereads
				// focus and selection state.
				_isFull = value;
				pnMain.Visible = value;
				pnRight.Visible = value;
				picIcon.Visible = !value;
				if(value)
				{
					Prepared();
				}
			}
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditToolBar));
			this.pnMain = new System.Windows.Forms.Panel();
			this.pnDown = new System.Windows.Forms.Panel();
			this.btnCopyPath = new LANLALOR.WCL.LanlalorButton();
			this.btnKill = new LANLALOR.WCL.LanlalorButton();
			this.btnDelete = new LANLALOR.WCL.LanlalorButton();
			this.pnTop = new System.Windows.Forms.Panel();
			this.btnPaste = new LANLALOR.WCL.LanlalorButton();
			this.btnCut = new LANLALOR.WCL.LanlalorButton();
			this.btnCopy = new LANLALOR.WCL.LanlalorButton();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.picClose = new System.Windows.Forms.PictureBox();
			this.picRestore = new System.Windows.Forms.PictureBox();
			this.pnRight = new System.Windows.Forms.Panel();
			this.pnMain.SuspendLayout();
			this.pnDown.SuspendLayout();
			this.pnTop.SuspendLayout();
			this.pnRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnMain
			// 
			this.pnMain.Controls.Add(this.pnDown);
			this.pnMain.Controls.Add(this.pnTop);
			this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMain.Location = new System.Drawing.Point(20, 0);
			this.pnMain.Name = "pnMain";
			this.pnMain.Size = new System.Drawing.Size(94, 48);
			this.pnMain.TabIndex = 1;
			// 
			// pnDown
			// 
			this.pnDown.Controls.Add(this.btnCopyPath);
			this.pnDown.Controls.Add(this.btnKill);
			this.pnDown.Controls.Add(this.btnDelete);
			this.pnDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnDown.Location = new System.Drawing.Point(0, 24);
			this.pnDown.Name = "pnDown";
			this.pnDown.Size = new System.Drawing.Size(94, 24);
			this.pnDown.TabIndex = 1;
			// 
			// btnCopyPath
			// 
			this.btnCopyPath.Angle = 0F;
			this.btnCopyPath.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCopyPath.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnCopyPath.EnabledOverColor = true;
			this.btnCopyPath.EndColor = System.Drawing.Color.HotPink;
			this.btnCopyPath.ForeColor = System.Drawing.Color.Blue;
			this.btnCopyPath.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCopyPath.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyPath.Image")));
			this.btnCopyPath.Location = new System.Drawing.Point(52, 0);
			this.btnCopyPath.Name = "btnCopyPath";
			this.btnCopyPath.Size = new System.Drawing.Size(26, 24);
			this.btnCopyPath.StartColor = System.Drawing.Color.Pink;
			this.btnCopyPath.TabIndex = 14;
			this.ballonToolTip.SetToolTip(this.btnCopyPath, "パスコピー");
			this.btnCopyPath.Click += new System.EventHandler(this.btnCopyPath_Click);
			// 
			// btnKill
			// 
			this.btnKill.Angle = 0F;
			this.btnKill.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnKill.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnKill.EnabledOverColor = true;
			this.btnKill.EndColor = System.Drawing.Color.HotPink;
			this.btnKill.ForeColor = System.Drawing.Color.Blue;
			this.btnKill.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnKill.Image = ((System.Drawing.Image)(resources.GetObject("btnKill.Image")));
			this.btnKill.Location = new System.Drawing.Point(26, 0);
			this.btnKill.Name = "btnKill";
			this.btnKill.Size = new System.Drawing.Size(26, 24);
			this.btnKill.StartColor = System.Drawing.Color.Pink;
			this.btnKill.TabIndex = 13;
			this.ballonToolTip.SetToolTip(this.btnKill, "完全削除");
			this.btnKill.Click += new System.EventHandler(this.btnKill_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Angle = 0F;
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnDelete.EnabledOverColor = true;
			this.btnDelete.EndColor = System.Drawing.Color.HotPink;
			this.btnDelete.ForeColor = System.Drawing.Color.Blue;
			this.btnDelete.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
			this.btnDelete.Location = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(26, 24);
			this.btnDelete.StartColor = System.Drawing.Color.Pink;
			this.btnDelete.TabIndex = 12;
			this.ballonToolTip.SetToolTip(this.btnDelete, "削除");
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// pnTop
			// 
			this.pnTop.Controls.Add(this.btnPaste);
			this.pnTop.Controls.Add(this.btnCut);
			this.pnTop.Controls.Add(this.btnCopy);
			this.pnTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnTop.Location = new System.Drawing.Point(0, 0);
			this.pnTop.Name = "pnTop";
			this.pnTop.Size = new System.Drawing.Size(94, 24);
			this.pnTop.TabIndex = 0;
			// 
			// btnPaste
			// 
			this.btnPaste.Angle = 0F;
			this.btnPaste.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPaste.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnPaste.EnabledOverColor = true;
			this.btnPaste.EndColor = System.Drawing.Color.HotPink;
			this.btnPaste.ForeColor = System.Drawing.Color.Blue;
			this.btnPaste.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
			this.btnPaste.Location = new System.Drawing.Point(52, 0);
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Size = new System.Drawing.Size(26, 24);
			this.btnPaste.StartColor = System.Drawing.Color.Pink;
			this.btnPaste.TabIndex = 8;
			this.ballonToolTip.SetToolTip(this.btnPaste, "貼り付け");
			this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
			// 
			// btnCut
			// 
			this.btnCut.Angle = 0F;
			this.btnCut.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCut.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnCut.EnabledOverColor = true;
			this.btnCut.EndColor = System.Drawing.Color.HotPink;
			this.btnCut.ForeColor = System.Drawing.Color.Blue;
			this.btnCut.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
			this.btnCut.Location = new System.Drawing.Point(26, 0);
			this.btnCut.Name = "btnCut";
			this.btnCut.Size = new System.Drawing.Size(26, 24);
			this.btnCut.StartColor = System.Drawing.Color.Pink;
			this.btnCut.TabIndex = 7;
			this.ballonToolTip.SetToolTip(this.btnCut, "切り取り");
			this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Angle = 0F;
			this.btnCopy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCopy.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnCopy.EnabledOverColor = true;
			this.btnCopy.EndColor = System.Drawing.Color.HotPink;
			this.btnCopy.ForeColor = System.Drawing.Color.Blue;
			this.btnCopy.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
			this.btnCopy.Location = new System.Drawing.Point(0, 0);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(26, 24);
			this.btnCopy.StartColor = System.Drawing.Color.Pink;
			this.btnCopy.TabIndex = 6;
			this.ballonToolTip.SetToolTip(this.btnCopy, "コピー");
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// picIcon
			// 
			this.picIcon.Dock = System.Windows.Forms.DockStyle.Left;
			this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
			this.picIcon.Location = new System.Drawing.Point(0, 0);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(20, 48);
			this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picIcon.TabIndex = 10;
			this.picIcon.TabStop = false;
			// 
			// picClose
			// 
			this.picClose.Dock = System.Windows.Forms.DockStyle.Top;
			this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
			this.picClose.Location = new System.Drawing.Point(0, 0);
			this.picClose.Name = "picClose";
			this.picClose.Size = new System.Drawing.Size(16, 16);
			this.picClose.TabIndex = 10;
			this.picClose.TabStop = false;
			this.ballonToolTip.SetToolTip(this.picClose, "非表示");
			this.picClose.Click += new System.EventHandler(this.picClose_Click);
			// 
			// picRestore
			// 
			this.picRestore.Dock = System.Windows.Forms.DockStyle.Top;
			this.picRestore.Image = ((System.Drawing.Image)(resources.GetObject("picRestore.Image")));
			this.picRestore.Location = new System.Drawing.Point(0, 16);
			this.picRestore.Name = "picRestore";
			this.picRestore.Size = new System.Drawing.Size(16, 16);
			this.picRestore.TabIndex = 11;
			this.picRestore.TabStop = false;
			this.ballonToolTip.SetToolTip(this.picRestore, "キャンセル");
			this.picRestore.Click += new System.EventHandler(this.picRestore_Click);
			// 
			// pnRight
			// 
			this.pnRight.Controls.Add(this.picRestore);
			this.pnRight.Controls.Add(this.picClose);
			this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnRight.Location = new System.Drawing.Point(98, 0);
			this.pnRight.Name = "pnRight";
			this.pnRight.Size = new System.Drawing.Size(16, 48);
			this.pnRight.TabIndex = 11;
			// 
			// EditToolBar
			// 
			this.Controls.Add(this.pnRight);
			this.Controls.Add(this.pnMain);
			this.Controls.Add(this.picIcon);
			this.Name = "EditToolBar";
			this.Size = new System.Drawing.Size(114, 48);
			this.pnMain.ResumeLayout(false);
			this.pnDown.ResumeLayout(false);
			this.pnTop.ResumeLayout(false);
			this.pnRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		private void btnCopy_Click(object sender, EventArgs e)
		{
			// Focus goes back to the recorded view before the menu item is clicked, so the command
			// runs with that view focused again rather than the toolbar button.
			ActivatePrevFocusedControl();
			_mainForm.mnEditCopy.PerformClick();
		}

		private void btnCut_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
			_mainForm.mnEditCut.PerformClick();
		}

		private void btnPaste_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
			_mainForm.mnEditPaste.PerformClick();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
			_mainForm.mnEditRecycle.PerformClick();
		}

		private void btnKill_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
			_mainForm.mnEditKill.PerformClick();
		}

		private void btnCopyPath_Click(object sender, System.EventArgs e)
		{
			ListViewForm lvForm = (ListViewForm)_mainForm.ActiveMdiChild;
			// With no active MDI child nothing is copied, but focus is still handed back below.
			if(lvForm != null)
			{
				ArrayList list = new ArrayList();
				// For example, three selected list items with the list focused copy three paths;
				// with the tree focused or nothing selected, only the list view's current folder
				// is copied.
				if(lvForm.listView.SelectedItems.Count > 0 && !_isTreeViewFocused)
				{
					foreach(ExplorerListViewItem item in lvForm.listView.SelectedItems)
					{
						list.Add(item.ShellFolderItem);
					}
				}
				else
				{
					list.Add(lvForm.listView.SelectFolder);
				}
				ShellMenuHelper.CopyPath((CShItem[])list.ToArray(typeof(CShItem)));
			}
			ActivatePrevFocusedControl();
		}

		private void picClose_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
			if(OnClose != null)
			{
				OnClose(this, e);
			}
		}

		private void picRestore_Click(object sender, System.EventArgs e)
		{
			ActivatePrevFocusedControl();
		}

		private void ActivatePrevFocusedControl()
		{
			// Relies on the flag captured in Prepared, since by now the toolbar itself holds
			// focus.
			if(_isTreeViewFocused)
			{
				_mainForm.TreeView.InnerTreeView.Focus();
			}
			else
			{
				ListViewForm lvForm = (ListViewForm)_mainForm.ActiveMdiChild;
				if(lvForm != null)
				{
					lvForm.listView.Focus();
				}
			}
			if(OnClickLink != null)
			{
				OnClickLink(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Methods
		private void Prepared()
		{
			// Read when the bar opens, before clicking it can move focus away.
			_isTreeViewFocused = _mainForm.TreeView.InnerTreeView.Focused;

			bool isFocused = true;
			if(!_isTreeViewFocused)
			{
				ListViewForm lvForm = (ListViewForm)_mainForm.ActiveMdiChild;
				// With the tree focused every edit button stays enabled; otherwise there must be
				// an active list form with at least one selected item.
				isFocused = (lvForm != null) && (lvForm.listView.SelectedItems.Count > 0);
			}
			btnCopy.Enabled = isFocused;
			btnCut.Enabled = isFocused;
			btnDelete.Enabled = isFocused;
			btnKill.Enabled = isFocused;
			btnPaste.Enabled = (ClipBoardUtil.GetFilePathArray() != null);
		}

		/// <summary>
		/// Copy path is the fallback because Prepared never disables it.
		/// </summary>
		public void SetFocusLink()
		{
			if(btnCopy.Enabled)
			{
				btnCopy.Focus();
			}
			else if(btnPaste.Enabled)
			{
				btnPaste.Focus();
			}
			else
			{
				btnCopyPath.Focus();
			}
		}

		/// <summary>
		/// Top-row buttons come first, then bottom-row ones, each in the panel's Controls order.
		/// </summary>
		public IList GetCommandButtons()
		{
			ArrayList list = new ArrayList();
			foreach(Control ctrl in pnTop.Controls)
			{
				if(ctrl is LanlalorButton)
				{
					list.Add(ctrl);
				}
			}
			foreach(Control ctrl in pnDown.Controls)
			{
				if(ctrl is LanlalorButton)
				{
					list.Add(ctrl);
				}
			}
			return list;
		}
		#endregion
	}
}
