/*
 * Fills an owner-drawn combo box with shell locations in a tree-like order the first time it drops
 * down, and draws each row with an indent, icon and name. BindShellItems wraps each CShItem in a
 * ShellDriveComboItem. It adds the desktop, my documents and my computer first, then disks, then
 * folders under my computer, then that node's other children, network, the recycleBin item and the
 * desktop's subfolders. OnDrawItem picks one of three indents per item and rebinds the list when
 * asked to draw an index past its end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using LANLALOR.ExplorerControls;
using LANLALOR.WCL;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	public class ShellDriveComboBox : LanlalorFlatComboBox
	{
		/// <summary>
		/// Turns on file-system path completion and owner drawing of fixed-height rows, so every
		/// row goes through OnDrawItem; at most 20 rows show at once.
		/// </summary>
		public ShellDriveComboBox()
		{
			this.EnabledAutoComplete = true;
			this.AutoCompleteFlags = SHAutoCompleteFlags.SuggestFileSystem;

			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.MaxDropDownItems = 20;
		}
		
		public void BindShellItems(){
			// Clearing first lets a repeated call rebuild the list without duplicating entries.
			if(this.Items.Count > 0){
				this.Items.Clear();
			}
			
			// Paired with EndUpdate in the finally block, so redrawing resumes even when building
			// fails.
			this.BeginUpdate();
			// These name the Name and Path properties of ShellDriveComboItem.
			this.DisplayMember = "Name";
			this.ValueMember = "Path";

			try
			{
				CShItem desktop = CShItem.GetDeskTop();
				ShellDriveComboItem desktopItem = new ShellDriveComboItem(desktop);
				this.Items.Add(desktopItem);

				CShItem myDocs = new CShItem(ExplorerControls.ShellDll.CSIDL.CSIDL_MYDOCUMENTS);
				// Items built with true are desktop children and are drawn at indent 16 instead of
				// 32.
				ShellDriveComboItem myDocsItem = new ShellDriveComboItem(myDocs, true);
				myDocsItem.IsMyDoc = true;
				this.Items.Add(myDocsItem);

				CShItem myComputer = new CShItem(ExplorerControls.ShellDll.CSIDL.CSIDL_DRIVES);
				this.Items.Add(new ShellDriveComboItem(myComputer, true));

				// Disks are added at once, while folders and other entries wait in these lists, so
				// the final order is disks, folders, then the rest.
				ArrayList desktopChildList = new ArrayList();
				ArrayList folderList = new ArrayList();
				ArrayList myComputerChildList = myComputer.GetItems();
				
				foreach(CShItem child in myComputerChildList){
					if(child.IsFileSystem && child.IsDisk){
						this.Items.Add(new ShellDriveComboItem(child));
					}else if(child.IsFolder){
						folderList.Add(new ShellDriveComboItem(child));
					}else{
						desktopChildList.Add(new ShellDriveComboItem(child));
					}
				}

				CShItem network = new CShItem(ExplorerControls.ShellDll.CSIDL.CSIDL_NETWORK);
				desktopChildList.Add(new ShellDriveComboItem(network, true));
				
				CShItem recycleBin = new CShItem("::{645FF040-5081-101B-9F08-00AA002F954E}");
				desktopChildList.Add(new ShellDriveComboItem(recycleBin, true));

                CShItem desktopFolder = new CShItem(FileUtility.DESKTOP);
                CShItem[] desktopFolderChilds = desktopFolder.GetDirectories();
                foreach (CShItem child in desktopFolderChilds)
                {
                    desktopChildList.Add(new ShellDriveComboItem(child, true));
                }

				foreach(ShellDriveComboItem item in folderList){
					this.Items.Add(item);
				}
				foreach(ShellDriveComboItem item in desktopChildList){
					this.Items.Add(item);
				}
			}catch(Exception ex){
				// Any failure is logged and ends building; items added so far stay in the list.
				LanlalorLogger.GetInstance().FileWrite("シェルコンボ初期化中にエラーが発生しました。",ex);
			}finally{
				this.EndUpdate();
			}
		}

		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			try{
				e.DrawBackground();

				// Assumes every entry is a ShellDriveComboItem. An index of -1 throws here and
				// lands in the catch block, which then does nothing.
				ShellDriveComboItem item = (ShellDriveComboItem)this.Items[e.Index];
				string name = item.Name;
				Font font = new Font(this.Font.FontFamily , this.Font.Size);
				Brush brush = new SolidBrush(e.ForeColor);
				
				// Centres the text vertically: with a row height of 20 and a text height of 14,
				// pointY is 3.
				float pointY = (e.Bounds.Height - e.Graphics.MeasureString(name ,font).Height) / 2;

				Point pt;
				// Three indent levels: x 2 for the item whose Path equals this CLSID string, 16
				// for desktop children, and 32 for the rest, such as disks.
				if("::{00021400-0000-0000-c000-000000000046}" == item.Path){
					pt = new Point(2, e.Bounds.Y + (int)(pointY));
				}else if(item.IsDesktopChild){
					pt = new Point(16, e.Bounds.Y + (int)(pointY));
				}else {
					pt = new Point(32, e.Bounds.Y + (int)(pointY));
				}

				System.Drawing.Icon icon = SystemImageListManager.GetSmallIcon(item.FolderItem.IconIndexNormal);
				Rectangle iconRect = new Rectangle(pt , new Size(16 , 16));
				e.Graphics.DrawIcon(icon , iconRect);

				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Near;
				// The text starts after the icon, at bounds X plus the indent plus 16.
				e.Graphics.DrawString(name, font, brush, e.Bounds.X + pt.X + iconRect.Width, e.Bounds.Y + pointY, format);

				// The font, brush, format and icon are created on every draw, so they are released
				// here.
				font.Dispose();
				brush.Dispose();
				format.Dispose();
				icon.Dispose();

				e.DrawFocusRectangle();
			}catch{
				// When the row index is beyond the list, the items are rebuilt, and the control is
				// redrawn if the index now fits; other errors are swallowed.
				if(e.Index >= 0 && e.Index >= this.Items.Count){
					this.BindShellItems();
					if(e.Index < this.Items.Count){
						this.Invalidate();
					}
				}
			}
		}

		protected override void OnDropDown(System.EventArgs e)
		{
			base.OnDropDown (e);
			// Fills the list only while it is empty, with a wait cursor shown during the load.
			if(this.Items.Count == 0){
				this.Cursor = Cursors.WaitCursor;
				this.BindShellItems();
				this.Cursor = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Wraps a CShItem for the combo box. The name and path are copied when it is built, and
	/// IsDesktopChild chooses the drawing indent.
	/// </summary>
	public class ShellDriveComboItem{
		public ShellDriveComboItem(CShItem folderItem)
		{
			this.folderItem = folderItem;
			this._name = folderItem.DisplayName;
			this._path = folderItem.Path;
		}
		
		public ShellDriveComboItem(CShItem folderItem , bool isDesktopChild) : this(folderItem)
		{
			this._isDesktopChild = isDesktopChild;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}
		
		public string Path
		{
			get
			{
				return this._path;
			}
			// Changes only the cached string, not FolderItem.
			set
			{
				this._path = value;
			}
		}
		
		public LANLALOR.ExplorerControls.CShItem FolderItem
		{
			get
			{
				return this.folderItem;
			}
		}

		public bool IsMyDoc
		{
			get
			{
				return this._isMyDoc;
			}
			set
			{
				this._isMyDoc = value;
			}
		}

		public bool IsDesktopChild
		{
			get
			{
				return this._isDesktopChild;
			}
			set
			{
				this._isDesktopChild = value;
			}
		}

		private string _name = string.Empty;
		private string _path = string.Empty;
		private bool _isMyDoc = false;
		private bool _isDesktopChild = false;
		
		private LANLALOR.ExplorerControls.CShItem folderItem;
	}
}
