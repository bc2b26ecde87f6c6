/*
 * A menu item that carries the shell items it acts on, a ShellMenuType and a CustomContext. A
 * click hands the whole item to ShellMenuHelper.ExecuteVerb, which can read those values, and the
 * MenuID of the underlying menu is made public through MenuId.
 */
using System;

using LANLALOR.ExplorerControls;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
    public class ShellMenuItem : MenuItem
    {
        private CustomContext _customContext;

        public ShellMenuItem(string text) : base()
        {
            // Each item built here is marked as its menu's default item, which WinForms shows in
            // bold.
            base.DefaultItem = true;
            base.Text = text;
        }

        public ShellMenuItem(string text , CShItem[] folderItems) : this(text)
        {
            this._folderItems = folderItems;
        }

        public ShellMenuItem(string text, CShItem[] folderitems, ShellMenuType menuType) : this(text, folderitems)
        {
            this._shellMenuType = menuType;
        }
        
        private CShItem[] _folderItems = null;

        public CShItem[] FolderItems
        {
            get
            {
                return this._folderItems;
            }
            set
            {
                this._folderItems = value;
            }
        }

        /// <summary>
        /// Items built without a menu type stay Custom.
        /// </summary>
        private ShellMenuType _shellMenuType = ShellMenuType.Custom;

        public ShellMenuType ShellMenuType
        {
            get
            {
                return this._shellMenuType;
            }
            set
            {
                this._shellMenuType = value;
            }
        }

        public int MenuId
        {
            get
            {
                return this.MenuID;
            }
        }

        public CustomContext CustomContext
        {
            get
            {
                return this._customContext;
            }
            set
            {
                this._customContext = value;
            }
        }

        /// <summary>
        /// The base OnClick is not called, so handlers attached to the Click event are not raised.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            ShellMenuHelper.ExecuteVerb(this);
        }
    }
}
