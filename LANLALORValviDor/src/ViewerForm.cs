/*
 * An image viewer window that shows one file at a time from the image files in that file's parent
 * directory. Stepping forward or back wraps around at either end. Input can come from the toolbar,
 * the keys, the mouse wheel with a button held, the mouse side buttons, or a background slideshow
 * thread. Each of these updates FilePath and the position label, then calls BindImage, which
 * reloads the file at the chosen zoom and rotation and centers it. The zoom and rotation menus set
 * the shared selections, and _isResizeLock stops OnResize from reloading while the code resizes
 * the form itself.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.ExplorerControls;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	public class ViewerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// {0} receives the full path of the file being shown.
		/// </summary>
		private const string TITLE = "画像ビューア [{0}]";
		/// <summary>
		/// {0} and {1} come from the size that ViewerHelper.GetImage returns through its out
		/// parameter, and {2} is the formatted file size.
		/// </summary>
		private const string INFO = "画像サイズ：{0}×{1} ファイルサイズ:{2}";
		/// <summary>
		/// Indexed by cbSlideShowSpan.SelectedIndex, whose three items are in the same order. The
		/// constructor selects index 1, so the starting span matches the _slideShowSpan default of
		/// 4000. Each value is passed to DateTimeUtility.WaitTime between slideshow steps.
		/// </summary>
		private static readonly int[] SLIDE_SHOW_SPAN = new int[] { 8000, 4000, 1000 };
		/// <summary>
		/// ZoomMenu_Click stores the clicked item's Text, so these strings serve both as menu
		/// captions and as the parse input in BindImage. Entry 0 means fit to the panel, and the
		/// rest have "%" stripped before int.Parse, so "150%" becomes 150.
		/// </summary>
		private static readonly string[] ZOOM_RATE = new string[] { "自動", "200%", "150%", "100%", "80%", "50%", "25%" };

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picImage;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private LANLALOR.WCL.LanlalorFlatComboBox cbSlideShowSpan;
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.Label label1;
		private WheelScrollPanel pnImage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblLoading;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ContextMenu contextZoom;
		private System.Windows.Forms.ContextMenu contextRoling;
		private LANLALOR.WCL.LanlalorImageMenuItem menuItem6;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRolingRight90;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRoling180;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRolingLeft90;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRolingFlipX;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRolingFlipY;
		private LANLALOR.WCL.LanlalorImageMenuItem mnRolingNone;

		private string _filePath = string.Empty;
		private int _slideShowSpan = 4000;
		private Thread _slideShowThread = null;
		private bool _isFullScreen = false;
		private Point _normalLocation = Point.Empty;
		private Size _normalSize = Size.Empty;
		private bool _isLoaded = false;
		/// <summary>
		/// Set while this form resizes itself, so that OnResize skips its reload.
		/// picImage_MouseDown also uses it as a guard against toggling full screen twice.
		/// </summary>
		private volatile bool _isResizeLock = false;
		private string _selectZoomText = ZOOM_RATE[0];
		private RotateFlipType _selectRolingType = RotateFlipType.RotateNoneFlipNone;

		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		private string Directory
		{
			// Re-evaluated on every access from the current _filePath rather than cached, so each
			// navigation step asks ViewerHelper for the list again.
			get { return FileUtility.GetParentDir(_filePath); }
		}

		private IList CurrentImageFiles
		{
			get { return ViewerHelper.GetImageFiles(Directory); }
		}

		public int SlideShowSpan
		{
			get { return _slideShowSpan; }
			set { _slideShowSpan = value; }
		}

		public bool IsFullScreen
		{
			get { return _isFullScreen; }
			set
			{
				_isFullScreen = value;
				// Raised before the border, size and location changes below, so that each resize
				// they cause returns early in OnResize. BindImage is then called once explicitly
				// instead.
				_isResizeLock = true;
				// フルスクリーンの場合
				if(value)
				{
					// The normal bounds are saved only when entering full screen, and leaving full
					// screen restores them.
					_normalSize = this.Size;
					_normalLocation = this.Location;
					// A maximized form is set back to normal first so that the explicit Size and
					// Location below take effect.
					if(this.WindowState == FormWindowState.Maximized)
						this.WindowState = FormWindowState.Normal;
					this.FormBorderStyle = FormBorderStyle.None;
					// Covers the bounds of the primary screen whichever screen the form is on.
					this.Size = Screen.PrimaryScreen.Bounds.Size;
					this.Location = new Point(0, 0);
					BindImage();
				}
				else
				{
					this.FormBorderStyle = FormBorderStyle.Sizable;
					this.Location = _normalLocation;
					this.Size = _normalSize;
					BindImage();
				}
				this.TopMost = value;
				_isResizeLock = false;
			}
		}

		//---------------------------------------------------------------

		public ViewerForm()
		{
			InitializeComponent();

			// スライドショーの速度の初期化
			cbSlideShowSpan.SelectedIndex = 1;

			// The wheel handler is attached to both the picture and the form, so the wheel works
			// whichever of them has focus.
			picImage.MouseWheel += new MouseEventHandler(picImage_MouseWheel);
			this.MouseWheel += new MouseEventHandler(picImage_MouseWheel);

			LanlalorImageMenuItem mnItem;
			// Builds the zoom menu at run time with one radio item per ZOOM_RATE entry, all
			// sharing ZoomMenu_Click. Item 0 is checked in ViewerForm_Load.
			foreach(string s in ZOOM_RATE)
			{
				mnItem = new LanlalorImageMenuItem(s);
				mnItem.RadioCheck = true;
				mnItem.Click += new EventHandler(ZoomMenu_Click);
				this.contextZoom.MenuItems.Add(mnItem);
			}
		}

		/// <summary>
		/// リソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// スライドショーを止める
			if(_slideShowThread != null)
				StopSlideShow();
			// 画像をクリア
			if(picImage != null && picImage.Image != null)
				picImage.Image.Dispose();
			// ゴミ回収
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();

			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//---------------------------------------------------------------

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewerForm));
			this.picImage = new System.Windows.Forms.PictureBox();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.cbSlideShowSpan = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lblNumber = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pnImage = new WheelScrollPanel();
			this.lblLoading = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.contextZoom = new System.Windows.Forms.ContextMenu();
			this.contextRoling = new System.Windows.Forms.ContextMenu();
			this.mnRolingNone = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRolingRight90 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRoling180 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRolingLeft90 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem6 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRolingFlipX = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRolingFlipY = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.pnImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// picImage
			// 
			this.picImage.BackColor = System.Drawing.Color.Transparent;
			this.picImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picImage.Location = new System.Drawing.Point(0, 0);
			this.picImage.Name = "picImage";
			this.picImage.Size = new System.Drawing.Size(496, 310);
			this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picImage.TabIndex = 0;
			this.picImage.TabStop = false;
			this.picImage.Click += new System.EventHandler(this.picImage_Click);
			this.picImage.Resize += new System.EventHandler(this.picImage_Resize);
			this.picImage.DoubleClick += new System.EventHandler(this.picImage_DoubleClick);
			this.picImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picImage_MouseDown);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.toolBarButton1,
																					  this.toolBarButton2,
																					  this.toolBarButton3,
																					  this.toolBarButton4,
																					  this.toolBarButton5,
																					  this.toolBarButton6,
																					  this.toolBarButton7});
			this.toolBar.ButtonSize = new System.Drawing.Size(50, 24);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 310);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(496, 30);
			this.toolBar.TabIndex = 1;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "前へ";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "次へ";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 2;
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton4.ToolTipText = "スライドショー";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 3;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton5.ToolTipText = "フルスクリーン";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 4;
			this.toolBarButton6.ToolTipText = "ズーム";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 5;
			this.toolBarButton7.ToolTipText = "回転";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(18, 18);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cbSlideShowSpan
			// 
			this.cbSlideShowSpan.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cbSlideShowSpan.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)(LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY 
				| LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLMRU));
			this.cbSlideShowSpan.BackColor = System.Drawing.Color.Black;
			this.cbSlideShowSpan.DropDownButtonBackColor = System.Drawing.Color.Black;
			this.cbSlideShowSpan.DropDownButtonForeColor = System.Drawing.Color.White;
			this.cbSlideShowSpan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSlideShowSpan.EnabledAutoComplete = false;
			this.cbSlideShowSpan.EnabledGradient = true;
			this.cbSlideShowSpan.EnabledHoverPaint = true;
			this.cbSlideShowSpan.ForeColor = System.Drawing.Color.Yellow;
			this.cbSlideShowSpan.Items.AddRange(new object[] {
																 "遅い",
																 "普通",
																 "速い"});
			this.cbSlideShowSpan.Location = new System.Drawing.Point(264, 316);
			this.cbSlideShowSpan.Name = "cbSlideShowSpan";
			this.cbSlideShowSpan.Size = new System.Drawing.Size(80, 20);
			this.cbSlideShowSpan.TabIndex = 2;
			this.cbSlideShowSpan.TabStop = false;
			this.cbSlideShowSpan.SelectedIndexChanged += new System.EventHandler(this.cbSlideShowSpan_SelectedIndexChanged);
			// 
			// lblNumber
			// 
			this.lblNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.lblNumber.BackColor = System.Drawing.Color.Transparent;
			this.lblNumber.Location = new System.Drawing.Point(416, 317);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(80, 23);
			this.lblNumber.TabIndex = 3;
			this.lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(160, 316);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "スライドショーの速度";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pnImage
			// 
			this.pnImage.AutoScroll = true;
			this.pnImage.Controls.Add(this.picImage);
			this.pnImage.Controls.Add(this.lblLoading);
			this.pnImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnImage.Location = new System.Drawing.Point(0, 0);
			this.pnImage.Name = "pnImage";
			this.pnImage.Size = new System.Drawing.Size(496, 310);
			this.pnImage.TabIndex = 6;
			// 
			// lblLoading
			// 
			this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLoading.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblLoading.Location = new System.Drawing.Point(0, 0);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(496, 310);
			this.lblLoading.TabIndex = 1;
			this.lblLoading.Text = "Now Loading...";
			this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblLoading.Visible = false;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label2.Location = new System.Drawing.Point(0, 340);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(496, 2);
			this.label2.TabIndex = 7;
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblStatus.Location = new System.Drawing.Point(0, 342);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(496, 23);
			this.lblStatus.TabIndex = 8;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextRoling
			// 
			this.contextRoling.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnRolingNone,
																						  this.mnRolingRight90,
																						  this.mnRoling180,
																						  this.mnRolingLeft90,
																						  this.menuItem6,
																						  this.mnRolingFlipX,
																						  this.mnRolingFlipY});
			// 
			// mnRolingNone
			// 
			this.mnRolingNone.Icon = null;
			this.mnRolingNone.Image = null;
			this.mnRolingNone.Index = 0;
			this.mnRolingNone.OwnerDraw = true;
			this.mnRolingNone.RadioCheck = true;
			this.mnRolingNone.ShortCutKey = "";
			this.mnRolingNone.Tag = null;
			this.mnRolingNone.Text = "回転なし(&N)";
			this.mnRolingNone.TopLevel = false;
			this.mnRolingNone.Click += new System.EventHandler(this.mnRolingNone_Click);
			// 
			// mnRolingRight90
			// 
			this.mnRolingRight90.Icon = null;
			this.mnRolingRight90.Image = null;
			this.mnRolingRight90.Index = 1;
			this.mnRolingRight90.OwnerDraw = true;
			this.mnRolingRight90.RadioCheck = true;
			this.mnRolingRight90.ShortCutKey = "";
			this.mnRolingRight90.Tag = null;
			this.mnRolingRight90.Text = "右に90度回転(&R)";
			this.mnRolingRight90.TopLevel = false;
			this.mnRolingRight90.Click += new System.EventHandler(this.mnRolingRight90_Click);
			// 
			// mnRoling180
			// 
			this.mnRoling180.Icon = null;
			this.mnRoling180.Image = null;
			this.mnRoling180.Index = 2;
			this.mnRoling180.OwnerDraw = true;
			this.mnRoling180.RadioCheck = true;
			this.mnRoling180.ShortCutKey = "";
			this.mnRoling180.Tag = null;
			this.mnRoling180.Text = "180度回転(&H)";
			this.mnRoling180.TopLevel = false;
			this.mnRoling180.Click += new System.EventHandler(this.mnRoling180_Click);
			// 
			// mnRolingLeft90
			// 
			this.mnRolingLeft90.Icon = null;
			this.mnRolingLeft90.Image = null;
			this.mnRolingLeft90.Index = 3;
			this.mnRolingLeft90.OwnerDraw = true;
			this.mnRolingLeft90.RadioCheck = true;
			this.mnRolingLeft90.ShortCutKey = "";
			this.mnRolingLeft90.Tag = null;
			this.mnRolingLeft90.Text = "左に90度回転(&L)";
			this.mnRolingLeft90.TopLevel = false;
			this.mnRolingLeft90.Click += new System.EventHandler(this.mnRolingLeft90_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Icon = null;
			this.menuItem6.Image = null;
			this.menuItem6.Index = 4;
			this.menuItem6.OwnerDraw = true;
			this.menuItem6.ShortCutKey = "";
			this.menuItem6.Tag = null;
			this.menuItem6.Text = "-";
			this.menuItem6.TopLevel = false;
			// 
			// mnRolingFlipX
			// 
			this.mnRolingFlipX.Icon = null;
			this.mnRolingFlipX.Image = null;
			this.mnRolingFlipX.Index = 5;
			this.mnRolingFlipX.OwnerDraw = true;
			this.mnRolingFlipX.RadioCheck = true;
			this.mnRolingFlipX.ShortCutKey = "";
			this.mnRolingFlipX.Tag = null;
			this.mnRolingFlipX.Text = "左右反転(&S)";
			this.mnRolingFlipX.TopLevel = false;
			this.mnRolingFlipX.Click += new System.EventHandler(this.mnRolingFlipX_Click);
			// 
			// mnRolingFlipY
			// 
			this.mnRolingFlipY.Icon = null;
			this.mnRolingFlipY.Image = null;
			this.mnRolingFlipY.Index = 6;
			this.mnRolingFlipY.OwnerDraw = true;
			this.mnRolingFlipY.RadioCheck = true;
			this.mnRolingFlipY.ShortCutKey = "";
			this.mnRolingFlipY.Tag = null;
			this.mnRolingFlipY.Text = "上下反転(&W)";
			this.mnRolingFlipY.TopLevel = false;
			this.mnRolingFlipY.Click += new System.EventHandler(this.mnRolingFlipY_Click);
			// 
			// ViewerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(496, 365);
			this.Controls.Add(this.pnImage);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblNumber);
			this.Controls.Add(this.cbSlideShowSpan);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblStatus);
			this.ForeColor = System.Drawing.Color.White;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "ViewerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "画像ビューア";
			this.Load += new System.EventHandler(this.ViewerForm_Load);
			this.pnImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 表示する画像の初期化処理

		/// <summary>
		/// Checks the first item of each menu to match the starting selections, which are no
		/// rotation and automatic zoom.
		/// </summary>
		private void ViewerForm_Load(object sender, System.EventArgs e)
		{
			this.contextRoling.MenuItems[0].Checked = true;
			this.contextZoom.MenuItems[0].Checked = true;
			_isLoaded = true;
			// The first image load is deferred until the message queue goes idle, after the form
			// has been shown and laid out, so the automatic zoom fits the final panel size.
			Application.Idle += new EventHandler(Application_Idle);
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			// Application.Idle fires repeatedly, so the handler removes itself first to make
			// Initialize run only once.
			Application.Idle -= new EventHandler(Application_Idle);
			Initialize();
		}

		/// <summary>
		/// Shows the starting file and its position. With the files [a, b, c] and FilePath b,
		/// IndexOf gives 1 and the label reads "2/3". If FilePath is not in the list, the first
		/// file is used. An empty directory leaves the form blank.
		/// </summary>
		public void Initialize()
		{
			// 初期化
			IList files = CurrentImageFiles;
			if(files.Count == 0)
				return;

			int index = files.IndexOf(this.FilePath);
			if(index < 0)
			{
				index = 0;
				this.FilePath = (string)files[0];
			}
			BindImage();
			this.lblNumber.Text = (index + 1) + "/" + files.Count;
		}

		#endregion

		#region ツールバーのボタンクリック処理

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Indexes follow the Buttons order. Index 2 is the separator and has no case.
			int index = toolBar.Buttons.IndexOf(e.Button);
			// ボタンの処理
			switch(index)
			{
				case 0:		// 前へ
					ReadPrevImage();
					break;
				case 1:		// 次へ
					ReadNextImage();
					break;
				case 3:		// スライドショー
					// Passes false because the toggle button has already changed its own pushed
					// state.
					ExecuteSlideShow(false);
					break;
				case 4:		// 全画面表示
					IsFullScreen = !IsFullScreen;
					break;
				case 5:		// ズーム
					toolBar.ContextMenu = contextZoom;
					// Opens the menu at the clicked button's left edge, at the toolbar's bottom
					// edge.
					contextZoom.Show(this.toolBar, new Point(e.Button.Rectangle.Left, toolBar.Height));
					toolBar.ContextMenu = null;
					break;
				case 6:		// 回転
					toolBar.ContextMenu = contextRoling;
					contextRoling.Show(this.toolBar, new Point(e.Button.Rectangle.Left, toolBar.Height));
					toolBar.ContextMenu = null;
					break;
			}
		}

		#endregion

		#region 他のコントロールのイベント処理

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Skipped while the code itself is resizing the form, which prevents a reload inside a
			// reload.
			if(_isResizeLock)	return;

			// 最小化でない場合
			if( !_isLoaded || WindowState != FormWindowState.Minimized)
			{
				// ズームが自動の場合
				if(_selectZoomText == ZOOM_RATE[0])
				{
					_isResizeLock = true;
					BindImage();
					_isResizeLock = false;
				}
				else
					SetCenterPosition();
			}
		}

		private void picImage_Resize(object sender, System.EventArgs e)
		{
		}

		// スライドショーの速度が変更された場合
		private void cbSlideShowSpan_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Maps the combo box selection to a span. StartSlideShow reads the field on each pass,
			// so the new speed applies from the next wait.
			this.SlideShowSpan = SLIDE_SHOW_SPAN[cbSlideShowSpan.SelectedIndex];
			lblNumber.Focus();
		}

		// ズーム率が変更された場合
		private void cbZoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_isLoaded)
			{
				this.BindImage();
				lblNumber.Focus();
			}
		}

		// 画像がクリックされた場合
		private void picImage_Click(object sender, System.EventArgs e)
		{

		}

		// 画像がダブルクリックされた場合
		private void picImage_DoubleClick(object sender, System.EventArgs e)
		{
		}		

		// マウスホイールが回転された場合
		private void picImage_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// マウスボタンが押されていない場合はスクロール
			if(Control.MouseButtons == MouseButtons.None)
			{
				// With no mouse button held, the wheel scrolls the panel instead of changing the
				// image.
				this.pnImage.RaiseMouseWheel(e);
				return;
			}

			// ホイールで回した量を計算
			int value = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
			if(Math.Abs(value) > 0)
			{
				// 次へ
				if(value < 0)
					ReadNextImage();
				// 前へ
				else
					ReadPrevImage();
			}
		}

		private void picImage_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch(e.Button)
			{
				// 左クリック
				case MouseButtons.Left:
					// A double left click toggles full screen. Buttons[4] is the full-screen
					// toggle, so its pushed state is synced here because the change did not come
					// from the toolbar.
					if(e.Clicks > 1)
					{
						// 二重処理を防ぐ
						if(!_isResizeLock)
						{
							_isResizeLock = true;
							IsFullScreen = !IsFullScreen;
							this.toolBar.Buttons[4].Pushed = IsFullScreen;
							_isResizeLock = false;
						}
					}
					break;
				// 右クリック
				case MouseButtons.Right:
					// Shows the shell context menu for the current file at the cursor's screen
					// position. Any exception from building or showing the menu is swallowed.
					try
					{
						FileController ctrl = FileController.GetInstance();
						CShItem srcItem = new CShItem(FilePath);
						Point p = picImage.PointToScreen(new Point(e.X, e.Y));
						ctrl.GetExplorerContextMenu(srcItem, null, this.Handle, p.X, p.Y);
					}
					catch
					{
					}
					break;
				// サイド1ボタン
				case MouseButtons.XButton1:
					ReadPrevImage();
					break;
				// サイド2ボタン
				case MouseButtons.XButton2:
					ReadNextImage();
					break;
			}
		}

		private void ZoomMenu_Click(object sender, EventArgs e)
		{
			LanlalorImageMenuItem menuItem = (LanlalorImageMenuItem)sender;
			// Stores the caption so that BindImage and OnResize can compare it with ZOOM_RATE[0]
			// or parse it.
			_selectZoomText = menuItem.Text;
			ClearCheckMark(contextZoom);
			menuItem.Checked = true;
			// ロード
			BindImage();
		}

		#endregion

		#region スライドショーの処理
		/// <summary>
		/// Toggles the slideshow on whether the thread field is null. Keyboard callers pass true so
		/// that the toolbar's slideshow button, Buttons[3], mirrors the state. The thread is a
		/// background thread, so it does not keep the process alive.
		/// </summary>
		private void ExecuteSlideShow(bool buttonChange)
		{
			// スレッドがnullの場合はスライドショーを開始
			if(null == _slideShowThread)
			{
				_slideShowThread = new Thread(new ThreadStart(StartSlideShow));
				_slideShowThread.Name = "StartSlideShow";
				_slideShowThread.IsBackground = true;
				_slideShowThread.Start();
				if(buttonChange)
					this.toolBar.Buttons[3].Pushed = true;
			}
			// スレッドがnullでない場合は終了
			else
			{
				StopSlideShow();
				if(buttonChange)
					this.toolBar.Buttons[3].Pushed = false;
			}
		}

		// スライドショーの開始
		private void StartSlideShow()
		{
			// The loop advances before it waits, so the image changes as soon as the slideshow
			// starts. It ends only when StopSlideShow aborts the thread.
			while(true)
			{
				this.ReadNextImage();
				DateTimeUtility.WaitTime(this._slideShowSpan);
			}
		}

		// スライドショーの停止
		private void StopSlideShow()
		{
			// Aborts the thread and clears the field, so the next ExecuteSlideShow starts a new
			// thread. Exceptions from Abort are ignored.
			lock(_slideShowThread)
			{
				try
				{
					if(_slideShowThread != null)
						_slideShowThread.Abort();
				}
				catch
				{}
				finally
				{
					_slideShowThread = null;
				}
			}
		}
		#endregion

		#region 画像のバインディング処理

		public void BindImage()
		{
			// When called from the slideshow thread, the work is marshalled to the UI thread, and
			// Invoke blocks until the load finishes.
			if(this.InvokeRequired)
			{
				MethodInvoker invoker = new MethodInvoker(BindImage);
				this.Invoke(invoker);
				return;
			}

			if(FilePath == string.Empty)
				return;

			try
			{
				// 元の画像を開放
				if(null != picImage.Image)
				{
					// The old image is released before the new one is read. The loading label is
					// shown only when there was a previous image, so the first load skips it.
					picImage.Image.Dispose();
					picImage.Image = null;
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
					this.picImage.Visible = false;
					this.lblLoading.Visible = true;
				}
				this.lblStatus.Text = "画像の読込中...";
				// 取り敢えずタイトルバーの情報はセット
				this.Text = string.Format(TITLE, this.FilePath);

				// 画像の読込
				Image img = null;
				Size size;
				// Automatic zoom passes the panel's client size to GetImage, while the other
				// entries pass the percentage.
				if(this._selectZoomText == ZOOM_RATE[0])
				{
					img = ViewerHelper.GetImage(FilePath, pnImage.ClientSize, out size);
				}
				else
				{
					int rate = int.Parse(this._selectZoomText.Replace("%", string.Empty));
					img = ViewerHelper.GetImage(FilePath, rate, out size);
				}
				// 回転＆反転処理
				if(this._selectRolingType != RotateFlipType.RotateNoneFlipNone)
				{
					// Rotation is applied after the image has been sized, so the 90 and 270
					// choices swap the displayed width and height.
					img.RotateFlip(this._selectRolingType);
				}
				Size s = img.Size;

				// 画像を表示
				this.lblLoading.Visible = false;
				// An animated image keeps Normal mode with its size set by hand, and other images
				// use AutoSize. Both are undocked so that SetCenterPosition can place them.
				if(ImageAnimator.CanAnimate(img))
				{
					this.picImage.Dock = DockStyle.None;
					this.picImage.SizeMode = PictureBoxSizeMode.Normal;
					this.picImage.Width = img.Width;
					this.picImage.Height = img.Height;
					this.picImage.Image = img;
				}
				else
				{
					this.picImage.Image = img;
					this.picImage.Dock = DockStyle.None;
					this.picImage.SizeMode = PictureBoxSizeMode.AutoSize;
				}
				
				// 中央配置
				SetCenterPosition();

				this.picImage.Visible = true;
				this.lblStatus.Text = "画像の展開完了";

				// Replaces the completion text set just above with the image dimensions and the
				// file size.
				lblStatus.Text = string.Format(INFO, size.Width, size.Height, FileUtility.GetTotalSizeString(new LanlalorFileInfo(FilePath).FileSize));
			}
			catch(Exception ex)
			{
				// Load errors are shown in a message box, and the finally block still refreshes
				// the picture.
				MsgBoxManager.ShowError(Application.ProductName, ex.Message);
			}
			finally
			{
				picImage.Refresh();
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
			}
		}

		/// <summary>
		/// Centers the image in the form area above the toolbar and status label, using the form's
		/// client size. With a client area of 496x365, an image of 200x100, a toolbar of 30 and a
		/// status label of 23, left = (496-200)/2-5 = 143 and top = (365-30-23-100)/2-5 = 101.
		/// Negative results are clamped to 0 so that the panel can scroll oversized images from the
		/// top-left corner.
		/// </summary>
		private void SetCenterPosition()
		{
			if(picImage.Image == null)
				return;
			// 中央に配置
			Size size = picImage.Image.Size;
			// 横位置
			int left = (this.ClientSize.Width - size.Width) /2 - 5; // -5はピクチャボックスのオフセット
			if(left > 0)
				picImage.Left = left;
			else
				picImage.Left = 0;
			// 縦位置
			int top = (this.ClientSize.Height - toolBar.Height - lblStatus.Height - size.Height) /2 - 5; // ちょっとオフセット
			if(top > 0)
				picImage.Top = top;
			else
				picImage.Top = 0;
		}

		// 次の画像を読込む
		private void ReadNextImage()
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(ReadNextImage));
				return;
			}
			IList files = CurrentImageFiles;
			if(files.Count == 0)	return;

			int index = files.IndexOf(FilePath);
			// Wraps past the last file. With 3 files at index 2 it moves to 0 and the label reads
			// "1/3". A FilePath that is not in the list gives -1, which moves to index 0.
			if(index + 1 > (files.Count - 1))	index = 0;
			else								index++;
			FilePath = files[index].ToString();
			lblNumber.Text = (index + 1) + "/" + files.Count;
			BindImage();
		}

		// 前の画像を読込む
		private void ReadPrevImage()
		{
			IList files = CurrentImageFiles;
			if(files.Count == 0)	return;

			int index = files.IndexOf(FilePath);
			// Index 0 wraps to the last file. A FilePath that is not in the list also gives -1
			// here, which moves to the last file.
			if(index <= 0)
				index = files.Count - 1;
			else
				index--;
			FilePath = files[index].ToString();
			lblNumber.Text = (index + 1) + "/" + files.Count;
			BindImage();
		}
		#endregion

		// キーが押された場合の処理
		protected override void  OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so these keys reach the form before the
			// focused control. The handled keys do not call the base method, and all other keys
			// do. Left and Right change the image only when Alt is held.
			switch(e.KeyCode)
			{
				case Keys.Space:
					ExecuteSlideShow(true);
					break;
				case Keys.Back:
				case Keys.PageUp:
				case Keys.BrowserBack:
					ReadPrevImage();
					break;
				case Keys.Left:
					if(e.Alt)
						ReadPrevImage();
					break;
				case Keys.Right:
					if(e.Alt)
						ReadNextImage();
					break;
				case Keys.PageDown:
				case Keys.BrowserForward:
					ReadNextImage();
					break;
				case Keys.Escape:
					Close();
					break;
				default:
					base.OnKeyDown (e);
					break;
			}
		}

		#region ローリング処理

		// 回転なし
		private void mnRolingNone_Click(object sender, System.EventArgs e)
		{
			// Each rotation handler follows the same pattern: it clears the radio checks, checks
			// the clicked item, stores the transform and reloads the image.
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			this._selectRolingType = RotateFlipType.RotateNoneFlipNone;
			BindImage();
		}

		// 右に90度
		private void mnRolingRight90_Click(object sender, System.EventArgs e)
		{
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			this._selectRolingType = RotateFlipType.Rotate90FlipNone;
			BindImage();
		}

		// 180度
		private void mnRoling180_Click(object sender, System.EventArgs e)
		{
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			this._selectRolingType = RotateFlipType.Rotate180FlipNone;
			BindImage();
		}

		// 左に90度
		private void mnRolingLeft90_Click(object sender, System.EventArgs e)
		{
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			// Rotate270FlipNone turns the image 270 degrees clockwise, which is the same as 90
			// degrees to the left.
			this._selectRolingType = RotateFlipType.Rotate270FlipNone;
			BindImage();
		}

		// 左右反転
		private void mnRolingFlipX_Click(object sender, System.EventArgs e)
		{
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			this._selectRolingType = RotateFlipType.RotateNoneFlipX;
			BindImage();
		}

		// 上下反転
		private void mnRolingFlipY_Click(object sender, System.EventArgs e)
		{
			ClearCheckMark(this.contextRoling);
			LanlalorImageMenuItem mnItem = (LanlalorImageMenuItem)sender;
			mnItem.Checked = true;
			this._selectRolingType = RotateFlipType.RotateNoneFlipY;
			BindImage();
		}

		private void ClearCheckMark(ContextMenu contextMenu)
		{
			foreach(MenuItem mnItem in contextMenu.MenuItems)
			{
				mnItem.Checked = false;
			}
		}

		#endregion
	}
}
