using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Pane with a title bar and a LanlalorTabControl. The title shows the text of the selected
	/// page; the close button of the title bar raises OnCloseButtonClick with the container as
	/// sender.
	/// </summary>
	public class TabContainer : UserControl
	{
		#region "Events"

		/// <summary>Raised when the close button of the title bar is clicked.</summary>
		public event EventHandler OnCloseButtonClick;

		#endregion
		#region "Member variables"

		/// <summary>The tab control of the pane.</summary>
		public LanlalorTabControl tabCtrl;
		private Panel pnTitle;
		private Label lblTitle;
		private LanlalorButton btnClose;

		#endregion
		#region "Constructors"

		public TabContainer()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.tabCtrl = new LanlalorTabControl();
			this.pnTitle = new Panel();
			this.lblTitle = new Label();
			this.btnClose = new LanlalorButton();
			this.pnTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabCtrl
			// 
			this.tabCtrl.AllowDrop = true;
			this.tabCtrl.CanTabExchange = true;
			this.tabCtrl.Dock = DockStyle.Fill;
			this.tabCtrl.ItemSize = new Size(60, 20);
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.SelectedIndexChanged += new EventHandler(this.tabCtrl_Changed);
			this.tabCtrl.ControlAdded += new ControlEventHandler(this.tabCtrl_ControlChanged);
			this.tabCtrl.ControlRemoved += new ControlEventHandler(this.tabCtrl_ControlChanged);
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = DockStyle.Fill;
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
			this.lblTitle.UseMnemonic = false;
			// 
			// btnClose
			// 
			this.btnClose.Dock = DockStyle.Right;
			this.btnClose.EnabledOverColor = true;
			this.btnClose.IsClose = true;
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(18, 18);
			this.btnClose.TabStop = false;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// pnTitle
			// 
			this.pnTitle.Controls.Add(this.lblTitle);
			this.pnTitle.Controls.Add(this.btnClose);
			this.pnTitle.Dock = DockStyle.Top;
			this.pnTitle.Name = "pnTitle";
			this.pnTitle.Size = new Size(150, 18);
			// 
			// TabContainer
			// 
			this.Controls.Add(this.tabCtrl);
			this.Controls.Add(this.pnTitle);
			this.Name = "TabContainer";
			this.Size = new Size(150, 150);
			this.pnTitle.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		#region "Properties"

		/// <summary>Name of the tab control, by which the pane is told apart.</summary>
		public string TabName
		{
			get
			{
				return this.tabCtrl.Name;
			}
			set
			{
				this.tabCtrl.Name = value;
			}
		}

		/// <summary>Group of the tab control: panes of the same group take each other's pages.</summary>
		public string TabGroupName
		{
			get
			{
				return this.tabCtrl.TabGroupName;
			}
			set
			{
				this.tabCtrl.TabGroupName = value;
			}
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Colours the title bar, its close button and the tabs.
		/// </summary>
		public void SetColor(Color foreColor, Color backColor)
		{
			this.ForeColor = foreColor;
			this.BackColor = backColor;
			this.pnTitle.ForeColor = foreColor;
			this.pnTitle.BackColor = Blend(backColor, foreColor, 15);
			this.lblTitle.ForeColor = foreColor;
			this.lblTitle.BackColor = this.pnTitle.BackColor;
			this.btnClose.ForeColor = foreColor;
			this.btnClose.StartColor = ControlPaint.Light(backColor, 0.5F);
			this.btnClose.EndColor = backColor;
			this.tabCtrl.SelectForeColor = foreColor;
			this.tabCtrl.SelectBackColor = backColor;
			this.tabCtrl.NoSelectForeColor = foreColor;
			this.tabCtrl.NoSelectBackColor = Blend(backColor, Color.White, 40);
		}

		/// <summary>
		/// Mixes percent parts of the second colour into the first.
		/// </summary>
		private static Color Blend(Color color, Color other, int percent)
		{
			return Color.FromArgb(
				(color.R * (100 - percent) + other.R * percent) / 100,
				(color.G * (100 - percent) + other.G * percent) / 100,
				(color.B * (100 - percent) + other.B * percent) / 100);
		}

		private void UpdateTitle()
		{
			TabPage page = this.tabCtrl.SelectedTab;
			this.lblTitle.Text = (page == null) ? String.Empty : page.Text;
		}

		private void tabCtrl_Changed(object sender, EventArgs e)
		{
			UpdateTitle();
		}

		private void tabCtrl_ControlChanged(object sender, ControlEventArgs e)
		{
			UpdateTitle();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			if(OnCloseButtonClick != null)
			{
				OnCloseButtonClick(this, e);
			}
		}

		#endregion
	}
}
