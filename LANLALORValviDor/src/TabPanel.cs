/*
 * Provides a UserControl that fills a TabPage and hosts a scrollable inner panel, plus a
 * clipboard-preview subclass built on it. Setting RelatedTabPage attaches a panel to its page and
 * runs the virtual BindTabInfo. BindTabControl then adds the page to a TabControl and remembers
 * that control, which the image, selection and activation members need. ClipBoardPreviewPanel
 * fills the inherited panel with a list view and routes its menu and Delete keys to deletion on
 * that view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
    public class TabPanel : UserControl
    {
        /// <summary>
        /// The getter returns an empty string while no page is set; the setter writes straight to
        /// the page, so a page must be set first.
        /// </summary>
        public string TabName
        {
            get
            {
                if (_relatedTabPage != null)
                {
                    return _relatedTabPage.Text;
                }
                return string.Empty;
            }
            set
            {
                _relatedTabPage.Text = value;
            }
        }
        public ImageList TabImageList
        {
            get
            {
                if (_tabControl == null)
                {
                    return null;
                }
                return _tabControl.ImageList;
            }
            set
            {
                if (_tabControl != null)
                {
                    _tabControl.ImageList = value;
                }
            }
        }
        /// <summary>
        /// The page becomes this control's parent and stores this panel in its Tag, so code holding
        /// only the TabPage can get back to the panel. BindTabInfo runs last so overrides can read
        /// RelatedTabPage. A null value throws at the Controls access.
        /// </summary>
        public TabPage RelatedTabPage
        {
            get
            {
                return _relatedTabPage;
            }
            set
            {
                _relatedTabPage = value;
                _relatedTabPage.Controls.Add(this);
                _relatedTabPage.Tag = this;
                BindTabInfo();
            }
        }
        public Panel InnerPanel
        {
            get { return panel; }
            set
            {
                panel = value;
            }
        }
        public MainForm MainForm
        {
            get { return _mainForm; }
            set
            {
                _mainForm = value;
            }
        }
        public TabPage ActiveTabPageInParent
        {
            get
            {
                return _tabControl.SelectedTab;
            }
            set
            {
                if (value != null && value.Parent == _tabControl)
                {
                    _tabControl.SelectedTab = value;
                }
            }
        }

        #region "^u"
        protected TabControl _tabControl = null;
        protected TabPage _relatedTabPage = null;

        protected FileController _controller;
        private MainForm _mainForm;
        #endregion

        #region "RX|[lg"
        public TabPanel()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            _controller = FileController.GetInstance();
            _mainForm = _controller.MainForm;
        }

        /// <summary>
        /// Stores the page in the field only, so unlike the RelatedTabPage setter it does not add
        /// this control to the page, set the Tag or call BindTabInfo.
        /// </summary>
        public TabPanel(TabPage tabPage, ImageList imageList)
            : this()
        {
            _relatedTabPage = tabPage;
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Panel panel;
        #region "RfUC^"
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.panel.AllowDrop = true;
            this.panel.AutoScroll = true;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(252, 280);
            this.panel.TabIndex = 0;

            this.AllowDrop = true;
            this.AutoScroll = true;
            this.Controls.Add(this.panel);
            this.Name = "TabPanel";
            this.Size = new System.Drawing.Size(252, 280);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region "`pubN"
        public virtual void BindTabInfo() { }
        /// <summary>
        /// tabCtrl is recorded only when the page is added here; if the page is already in tabCtrl,
        /// _tabControl keeps its previous value.
        /// </summary>
        public void BindTabControl(TabControl tabCtrl)
        {
            if (!tabCtrl.TabPages.Contains(_relatedTabPage))
            {
                tabCtrl.TabPages.Add(_relatedTabPage);
                _tabControl = tabCtrl;
            }
        }

        /// <summary>
        /// Appends to the tab control's shared ImageList and points the page at the new last entry:
        /// with 3 images present, the image lands at index 3 and ImageIndex becomes 4 - 1 = 3. Each
        /// call appends again, and nothing happens before a tab control is bound.
        /// </summary>
        public void SetTabImage(Image image)
        {
            if (_tabControl != null)
            {
                _tabControl.ImageList.Images.Add(image);
                _relatedTabPage.ImageIndex = _tabControl.ImageList.Images.Count - 1;
            }
        }
        public void SetTabImage(Icon icon)
        {
            if (_tabControl != null)
            {
                _tabControl.ImageList.Images.Add(icon);
                _relatedTabPage.ImageIndex = _tabControl.ImageList.Images.Count - 1;
            }
        }
        public virtual void ActivateTabPage()
        {
            if (_tabControl != null)
            {
                // Re-reads the tab control from the page's parent, since the page may have moved;
                // this cast throws if the parent is not a LanlalorTabControl.
                _tabControl = (LanlalorTabControl)_relatedTabPage.Parent;
                if (!_tabControl.Visible)
                {
                    _tabControl.Visible = true;
                }
                _tabControl.SelectedTab = _relatedTabPage;
            }
        }
        /// <summary>
        /// Only direct children of the inner panel are recolored; nested controls keep their
        /// colors, and buttons get a gradient instead of a flat BackColor.
        /// </summary>
        public virtual void SetColor(Color foreColor, Color backColor)
        {
            foreach (Control c in panel.Controls)
            {
                if (c is LanlalorButton)
                {
                    LanlalorButton btn = (LanlalorButton)c;
                    SetButtonColor(btn, foreColor, backColor);
                }
                else
                {
                    c.ForeColor = foreColor;
                    c.BackColor = backColor;
                }
            }
        }
        /// <param name="btn"></param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        protected void SetButtonColor(LanlalorButton btn, Color foreColor, Color backColor)
        {
            Color light = ControlPaint.Light(backColor, 0.01f);
            Color dark = ControlPaint.Dark(backColor, 0.0001f);
            btn.ForeColor = foreColor;
            btn.StartColor = light;
            btn.EndColor = dark;
        }
        #endregion
    }
    public class ClipBoardPreviewPanel : TabPanel
    {
        public ClipBoardListView clipBoardListView;

        private ContextMenu contextClipBoard;
        private LanlalorImageMenuItem mnClipBoardDelete;
        private LanlalorImageMenuItem mnClipBoardClear;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The base constructor runs first and creates the inner panel that this
        /// InitializeComponent fills, and observation starts only once the list view exists.
        /// </summary>
        public ClipBoardPreviewPanel()
        {
            InitializeComponent();
            clipBoardListView.StartObservation();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region "RX|[lg"
        private void InitializeComponent()
        {
            this.clipBoardListView = new ClipBoardListView();
            this.contextClipBoard = new System.Windows.Forms.ContextMenu();
            this.mnClipBoardDelete = new LanlalorImageMenuItem();
            this.mnClipBoardClear = new LanlalorImageMenuItem();
            this.panel.SuspendLayout();
            this.SuspendLayout();

            // panel
            // 
            this.panel.Controls.Add(this.clipBoardListView);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(773, 480);
            // 
            // clipBoardListView
            // 
            this.clipBoardListView.AllowDrop = true;
            this.clipBoardListView.BackColor = System.Drawing.Color.Pink;
            this.clipBoardListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clipBoardListView.ContextMenu = this.contextClipBoard;
            this.clipBoardListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clipBoardListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.clipBoardListView.HideSelection = false;
            this.clipBoardListView.LabelWrap = false;
            this.clipBoardListView.Location = new System.Drawing.Point(0, 0);
            this.clipBoardListView.Name = "clipBoardListView";
            this.clipBoardListView.Size = new System.Drawing.Size(773, 480);
            this.clipBoardListView.TabIndex = 2;
            this.clipBoardListView.View = System.Windows.Forms.View.Details;
            this.clipBoardListView.Visible = false;
            this.clipBoardListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clipBoardListView_KeyDown);
            // 
            // contextClipBoard
            // 
            this.contextClipBoard.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.mnClipBoardDelete, this.mnClipBoardClear});
            this.contextClipBoard.Popup += new System.EventHandler(this.contextClipBoard_Popup);
            // 
            // mnClipBoardDelete
            //
            this.mnClipBoardDelete.Icon =null;
            this.mnClipBoardDelete.Image =null;
            this.mnClipBoardDelete.Index = 0;
            this.mnClipBoardDelete.OwnerDraw = true;
            this.mnClipBoardDelete.ShortCutKey = "Del";
            this.mnClipBoardDelete.Tag =null;
            this.mnClipBoardDelete.Text = "クリップボードから削除(&L)";
            this.mnClipBoardDelete.TopLevel = false;
            this.mnClipBoardDelete.Click += new System.EventHandler(this.mnClipBoardDelete_Click);
            // 
            // mnClipBoardClear
            // 
            this.mnClipBoardClear.Icon =null;
            this.mnClipBoardClear.Image =null;
            this.mnClipBoardClear.Index = 1;
            this.mnClipBoardClear.OwnerDraw = true;
            this.mnClipBoardClear.ShortCutKey = "Ctrl+Del";
            this.mnClipBoardClear.Tag =null;
            this.mnClipBoardClear.Text = "クリップボードからすべて削除(&A)";
            this.mnClipBoardClear.TopLevel = false;
            this.mnClipBoardClear.Click += new System.EventHandler(this.mnClipBoardClear_Click);
            // 
            // ClipBoardPreviewPanel
            // 
            this.Name = "ClipBoardPreviewPanel";
            this.Size = new System.Drawing.Size(773, 480);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Runs from the RelatedTabPage setter after the page is assigned, setting this tab's fixed
        /// caption and image index.
        /// </summary>
        public override void BindTabInfo()
        {
            RelatedTabPage.Text = "クリップボードプレビュー";
            RelatedTabPage.ImageIndex = 7;
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnClipBoardDelete_Click(object sender, System.EventArgs e)
        {
            clipBoardListView.DeleteSelectItems();
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnClipBoardClear_Click(object sender, System.EventArgs e)
        {
            // Clearing is select-all followed by the same delete used for a selection, so both
            // menu items share one deletion path.
            clipBoardListView.SelectAllItems();
            clipBoardListView.DeleteSelectItems();
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextClipBoard_Popup(object sender, System.EventArgs e)
        {
            // Recomputed each time the menu opens: clear needs at least one item, delete at least
            // one selected item.
            mnClipBoardClear.Enabled = clipBoardListView.Items.Count > 0;
            mnClipBoardDelete.Enabled = clipBoardListView.SelectedItems.Count > 0;
        }

        private void clipBoardListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+Delete is tested first because the plain Delete test would also match it; both
            // keys use PerformClick so they reach the menu's Click handlers.
            if (e.Control && e.KeyCode == Keys.Delete)
            {
                mnClipBoardClear.PerformClick();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                mnClipBoardDelete.PerformClick();
            }
        }

    }
}
