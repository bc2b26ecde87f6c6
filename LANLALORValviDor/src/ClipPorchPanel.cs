/*
 * Keeps a checklist of file paths on a tab panel and lets the user copy or move the checked ones
 * into the folder shown by the active MDI list window, or remove them from the list. Paths arrive
 * through AddItem. The button and the keyboard open or trigger a context menu whose Popup handler
 * decides whether copy and move are enabled. PasteClipPorchToActiveWindow reruns that handler and
 * uses the copy item's Enabled flag as its guard, so the enabling rule lives in one place. The
 * delete commands only remove list entries and leave files untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ClipPorchPanel の概要の説明です。
	/// </summary>
	public class ClipPorchPanel : TabPanel
	{
		public LANLALOR.ValviDor.ClipPorchListView porchListView;
		private System.Windows.Forms.Panel pnPorchTop;
		public LANLALOR.WCL.LanlalorButton btnClipCommand;
		private System.Windows.Forms.ContextMenu contextClipPorch;
		private LANLALOR.WCL.LanlalorImageMenuItem mnClipPorchCopy;
		private LANLALOR.WCL.LanlalorImageMenuItem mnClipPorchMove;
		/// <summary>
		/// Separator entry, since its Text is "-"; it has no Click handler.
		/// </summary>
		private LANLALOR.WCL.LanlalorImageMenuItem menuItem3;
		private LANLALOR.WCL.LanlalorImageMenuItem mnClipPorchDelete;
		private LANLALOR.WCL.LanlalorImageMenuItem mnClipPorchDeleteAll;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ClipPorchPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClipPorchPanel));
			this.porchListView = new LANLALOR.ValviDor.ClipPorchListView();
			this.pnPorchTop = new System.Windows.Forms.Panel();
			this.btnClipCommand = new LANLALOR.WCL.LanlalorButton();
			this.contextClipPorch = new System.Windows.Forms.ContextMenu();
			this.mnClipPorchCopy = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnClipPorchMove = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnClipPorchDelete = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnClipPorchDeleteAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.panel.SuspendLayout();
			this.pnPorchTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 

			this.panel.Controls.Add(this.porchListView);
			this.panel.Controls.Add(this.pnPorchTop);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(751, 527);

			// 
			// porchListView
			// 
			this.porchListView.AllowDrop = true;
			this.porchListView.BackColor = Color.Pink;
			this.porchListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.porchListView.CheckBoxes = true;
			this.porchListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.porchListView.FullRowSelect = true;
			this.porchListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.porchListView.Location = new System.Drawing.Point(0, 19);
			this.porchListView.Name = "porchListView";
			this.porchListView.Size = new System.Drawing.Size(751, 508);
			this.porchListView.TabIndex = 3;
			this.porchListView.View = System.Windows.Forms.View.Details;
			this.porchListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.porchListView_KeyDown);
            // 
            // pnPorchTop
            // 
            this.pnPorchTop.BackColor = System.Drawing.Color.Transparent;
            this.pnPorchTop.Controls.Add(this.btnClipCommand);
            this.pnPorchTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnPorchTop.Location = new System.Drawing.Point(0, 0);
            this.pnPorchTop.Name = "pnPorchTop";
            this.pnPorchTop.Size = new System.Drawing.Size(751, 19);
            this.pnPorchTop.TabIndex = 2;
            // 
            // btnClipCommand
            // 
            this.btnClipCommand.Angle = 0F;
            this.btnClipCommand.EnabledOverColor = true;
            this.btnClipCommand.EndColor = System.Drawing.Color.HotPink;
            this.btnClipCommand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClipCommand.ForeColor = System.Drawing.Color.Blue;
            this.btnClipCommand.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            this.btnClipCommand.Location = new System.Drawing.Point(0, 0);
            this.btnClipCommand.Name = "btnClipCommand";
            this.btnClipCommand.Size = new System.Drawing.Size(132, 19);
            this.btnClipCommand.StartColor = System.Drawing.Color.Pink;
            this.btnClipCommand.TabIndex = 0;
            this.btnClipCommand.Text = "クリップポーチメニュー(&L)";
            this.btnClipCommand.Click += new System.EventHandler(this.btnClipCommand_Click);
            // 
            // contextClipPorch
            // 
            this.contextClipPorch.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                              this.mnClipPorchCopy,
                                                                                              this.mnClipPorchMove,
                                                                                              this.menuItem3,
                                                                                              this.mnClipPorchDelete,
                                                                                              this.mnClipPorchDeleteAll});
            this.contextClipPorch.Popup += new System.EventHandler(this.contextClipPorch_Popup);
            // 
            // mnClipPorchCopy
            // 
            this.mnClipPorchCopy.Icon = null;
            this.mnClipPorchCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnClipPorchCopy.Image")));
            this.mnClipPorchCopy.Index = 0;
            this.mnClipPorchCopy.OwnerDraw = true;
            this.mnClipPorchCopy.ShortCutKey = "Ctrl+P";
            this.mnClipPorchCopy.Tag = null;
            this.mnClipPorchCopy.Text = "チェック項目をアクティブウィンドウにコピー(&P)";
            this.mnClipPorchCopy.TopLevel = false;
            this.mnClipPorchCopy.Click += new System.EventHandler(this.mnClipPorchCopy_Click);
            // 
            // mnClipPorchMove
            // 
            this.mnClipPorchMove.Icon = null;
            this.mnClipPorchMove.Image = ((System.Drawing.Image)(resources.GetObject("mnClipPorchMove.Image")));
            this.mnClipPorchMove.Index = 1;
            this.mnClipPorchMove.OwnerDraw = true;
            this.mnClipPorchMove.ShortCutKey = "Ctrl+O";
            this.mnClipPorchMove.Tag = null;
            this.mnClipPorchMove.Text = "チェック項目をアクティブウィンドウに移動(&M)";
            this.mnClipPorchMove.TopLevel = false;
            this.mnClipPorchMove.Click += new System.EventHandler(this.mnClipPorchMove_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Icon = null;
            this.menuItem3.Image = null;
            this.menuItem3.Index = 2;
            this.menuItem3.OwnerDraw = true;
            this.menuItem3.ShortCutKey = "";
            this.menuItem3.Tag = null;
            this.menuItem3.Text = "-";
            this.menuItem3.TopLevel = false;
            // 
            // mnClipPorchDelete
            // 
            this.mnClipPorchDelete.Icon = null;
            this.mnClipPorchDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnClipPorchDelete.Image")));
            this.mnClipPorchDelete.Index = 3;
            this.mnClipPorchDelete.OwnerDraw = true;
            this.mnClipPorchDelete.ShortCutKey = "Del";
            this.mnClipPorchDelete.Tag = null;
            this.mnClipPorchDelete.Text = "チェックした項目をリストから削除(&L)";
            this.mnClipPorchDelete.TopLevel = false;
            this.mnClipPorchDelete.Click += new System.EventHandler(this.mnClipPorchDelete_Click);
            // 
            // mnClipPorchDeleteAll
            // 
            this.mnClipPorchDeleteAll.Icon = null;
            this.mnClipPorchDeleteAll.Image = null;
            this.mnClipPorchDeleteAll.Index = 4;
            this.mnClipPorchDeleteAll.OwnerDraw = true;
            this.mnClipPorchDeleteAll.ShortCutKey = "Ctrl+Del";
            this.mnClipPorchDeleteAll.Tag = null;
            this.mnClipPorchDeleteAll.Text = "すべてリストから削除(&A)";
            this.mnClipPorchDeleteAll.TopLevel = false;
            this.mnClipPorchDeleteAll.Click += new System.EventHandler(this.mnClipPorchDeleteAll_Click);
            // 
            // ClipPorchPanel
            // 
            this.Name = "ClipPorchPanel";
            this.Size = new System.Drawing.Size(751, 527);
            this.panel.ResumeLayout(false);
            this.pnPorchTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets the caption and the image-list index of the tab page tied to this panel.
		/// </summary>
		public override void BindTabInfo()
		{
			this.RelatedTabPage.Text = "クリップポーチ";
			this.RelatedTabPage.ImageIndex = 5;
		}
		
		public override void SetColor(Color foreColor,Color backColor)
		{
			base.SetColor(foreColor,backColor);
			
			// The menu button is not recoloured by the base call, so it gets the same colours
			// here.
			SetButtonColor(btnClipCommand,foreColor,backColor);
		}
		
		public void AddItem(string path)
		{
			porchListView.AddItem(path);
		}
		
		private void contextClipPorch_Popup(object sender, System.EventArgs e)
		{
			// Copy and move are enabled only when three things hold: the active window shows a
			// folder path without "::{", that folder exists on disk, and at least one item is
			// checked. Otherwise both are disabled.
			ListViewForm activeForm = (ListViewForm)this.MainForm.ActiveMdiChild;
			if(activeForm != null && activeForm.listView.SelectDirPath != null){
				string activeFormPath = _controller.GetCreateFolderPath(activeForm.listView.SelectDirPath);
				if(activeFormPath.IndexOf("::{") < 0 && LanlalorDirectory.ExistsDir(activeFormPath) &&
					porchListView.CheckedItems.Count > 0)
				{
					mnClipPorchCopy.Enabled = true;
					mnClipPorchMove.Enabled = true;
					
					return;
				}
			}
			
			mnClipPorchCopy.Enabled = false;
			mnClipPorchMove.Enabled = false;
		}
		
		private void PasteClipPorchToActiveWindow(bool isMove)
		{
			contextClipPorch_Popup(this, EventArgs.Empty);
			// Popup always sets copy and move to the same state, so checking the copy flag also
			// covers a move. With no checked items or no usable active folder, this returns before
			// any task is queued.
			if(!mnClipPorchCopy.Enabled) return;
			
			ListViewForm activeForm = (ListViewForm)this.MainForm.ActiveMdiChild;
			
			string target = string.Empty;
			
			// The destination is computed again here and is not carried over from the Popup check.
			string destPath = _controller.GetCreateFolderPath(activeForm.listView.SelectDirPath);
			
			foreach(ListViewItem item in porchListView.CheckedItems)
			{
				// Checked paths are joined into one string: "C:\a.txt" and "C:\b" give
				// "C:\a.txt|C:\b|", and the trailing separator is trimmed below.
				target = target + item.Text + "|";
			}
			
			target = target.TrimEnd('|');
			
			// All checked paths are handed to the controller as a single task.
			_controller.AddFileTask(target,destPath,
				isMove ? LanlalorFileCommandTypeEnum.Move : LanlalorFileCommandTypeEnum.Copy);
			
			
			// Suspends redrawing so that removing several items repaints the list only once.
			porchListView.BeginUpdate();
			
			// Only a move drops items from the list. After a copy, the checked items stay.
			if(isMove){
				foreach(ListViewItem item in porchListView.CheckedItems)
				{
					item.Remove();
				}
			}
			
			porchListView.EndUpdate();
		}
		
		private void mnClipPorchCopy_Click(object sender, System.EventArgs e)
		{
			PasteClipPorchToActiveWindow(false);
		}
		
		private void mnClipPorchMove_Click(object sender, System.EventArgs e)
		{
			PasteClipPorchToActiveWindow(true);
		}
		
		private void mnClipPorchDelete_Click(object sender, System.EventArgs e)
		{
			porchListView.BeginUpdate();
			
			foreach(ListViewItem item in porchListView.CheckedItems)
			{
				item.Remove();
			}
			
			porchListView.EndUpdate();
		}
		
		private void mnClipPorchDeleteAll_Click(object sender, System.EventArgs e)
		{
			porchListView.BeginUpdate();
			
			// Removes unchecked items as well, unlike mnClipPorchDelete_Click, which removes only
			// checked ones.
			porchListView.Items.Clear();
			
			porchListView.EndUpdate();
		}
		
		private void btnClipCommand_Click(object sender, System.EventArgs e)
		{
			// The menu is attached only while it is shown. Show returns after the menu closes, so
			// the button ends with no right-click menu.
			btnClipCommand.ContextMenu = this.contextClipPorch;
			// Opens the menu just below the button's lower left corner.
			contextClipPorch.Show(btnClipCommand,new Point(0,btnClipCommand.Height));
			btnClipCommand.ContextMenu = null;
		}
		
		private void porchListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// These keys mirror the ShortCutKey texts of the menu items and go through the same
			// Click handlers, so change both together.
			if (e.Control)
			{
				// Ctrl+Delete is caught in this branch. Plain Delete is handled only in the else
				// branch, so Ctrl+Delete never also runs the single delete.
				if(e.KeyCode ==  Keys.Delete)
				{
					mnClipPorchDeleteAll.PerformClick();
				}
				else if (e.KeyCode == Keys.P)
				{
					// No menu was opened on this path, but PasteClipPorchToActiveWindow reruns the
					// enabling check itself, so the shortcut gets the same guard as the menu.
					mnClipPorchCopy.PerformClick();
				}
				else if (e.KeyCode == Keys.O)
				{
					mnClipPorchMove.PerformClick();
				}
			}
			else
			{
				if(e.KeyCode == Keys.Delete)
				{
					mnClipPorchDelete.PerformClick();
				}
			}
		}
	}
}
