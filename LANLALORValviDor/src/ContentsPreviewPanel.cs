/*
 * Shows a preview of the selected item either as an image with a caption label along its bottom,
 * or as read-only multiline text. The image box and text box both fill the inherited panel, and
 * SetPreviewMode shows one and hides the other. Resizing or double-clicking the image reaches back
 * to the main form's active list-view child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ContentsPreviewPanel の概要の説明です。
	/// </summary>
	public class ContentsPreviewPanel : TabPanel
	{
		public PictureBox picPreview;
		public Label lblPreviewImage;
		public TextBox txtPreview;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ContentsPreviewPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.lblPreviewImage = new System.Windows.Forms.Label();
			this.txtPreview = new System.Windows.Forms.TextBox();
			this.panel.SuspendLayout();
			this.picPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 

			this.panel.Controls.Add(this.picPreview);
			this.panel.Controls.Add(this.txtPreview);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(460, 164);

			// 
			// picPreview
			// 
			this.picPreview.BackColor = System.Drawing.Color.Transparent;
			this.picPreview.Controls.Add(this.lblPreviewImage);
			this.picPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picPreview.Location = new System.Drawing.Point(0, 0);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(460, 164);
			this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picPreview.TabIndex = 1;
			this.picPreview.TabStop = false;
			this.picPreview.DoubleClick += new System.EventHandler(this.picPreview_DoubleClick);
			this.picPreview.Resize += new System.EventHandler(this.picPreview_Resize);
			// 
			// lblPreviewImage
			// 
			this.lblPreviewImage.BackColor = System.Drawing.Color.Transparent;
			this.lblPreviewImage.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblPreviewImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPreviewImage.Location = new System.Drawing.Point(0, 141);
			this.lblPreviewImage.Name = "lblPreviewImage";
			this.lblPreviewImage.Size = new System.Drawing.Size(460, 23);
			this.lblPreviewImage.TabIndex = 1;
			this.lblPreviewImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPreview
			// 
			this.txtPreview.AllowDrop = true;
			this.txtPreview.BackColor = System.Drawing.Color.FromArgb(255,192,203);
			this.txtPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtPreview.Font = new System.Drawing.Font("ＭＳ ゴシック", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPreview.Location = new System.Drawing.Point(0, 0);
			this.txtPreview.Multiline = true;
			this.txtPreview.Name = "txtPreview";
			this.txtPreview.ReadOnly = true;
			this.txtPreview.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPreview.Size = new System.Drawing.Size(460, 164);
			this.txtPreview.TabIndex = 2;
			this.txtPreview.Text = "";
			this.txtPreview.WordWrap = false;
			// 
			// ContentsPreviewPanel
			// 
			this.Name = "ContentsPreviewPanel";
			this.Size = new System.Drawing.Size(460, 164);
			this.panel.ResumeLayout(false);
			this.picPreview.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		public override void BindTabInfo()
		{
			this.RelatedTabPage.Text = "コンテンツプレビュー";
			this.RelatedTabPage.ImageIndex = 6;
		}
		
		/// <summary>
		/// Only Image and Text are accepted; any other value throws ArgumentException and leaves
		/// visibility unchanged.
		/// </summary>
		public void SetPreviewMode(ListViewForm.PreviewModeEnum mode)
		{
			if(mode == ListViewForm.PreviewModeEnum.Image)
			{
				picPreview.Visible = true;
				
				this.txtPreview.Visible = false;
				this.lblPreviewImage.Visible = true;
			}
			else if(mode == ListViewForm.PreviewModeEnum.Text)
			{
				picPreview.Visible = false;
				
				this.txtPreview.Visible = true;
				this.lblPreviewImage.Visible = false;
				
				GC.Collect();
			}
			else
			{
				throw new ArgumentException();
			}
		}
		
		private void picPreview_Resize(object sender, System.EventArgs e)
		{
			if(this.MainForm != null && this.MainForm.IsHandleCreated && picPreview.Visible){
				// The active MDI child must be a ListViewForm, or the cast throws.
				ListViewForm activeForm = (ListViewForm)this.MainForm.ActiveMdiChild;
				
				if(activeForm != null){
					activeForm.SelectItemsChange(true);
					
					// Keeps the label pinned to the image box's bottom edge: a height of 164 with
					// a 23-pixel label gives a Top of 141.
					this.lblPreviewImage.Top = this.picPreview.Height - this.lblPreviewImage.Height;
				}
			}
		}
		
		private void picPreview_DoubleClick(object sender, System.EventArgs e)
		{
			if(picPreview.Visible && picPreview.Image != null){
				ListViewForm activeForm = (ListViewForm)this.MainForm.ActiveMdiChild;
				
				// The viewer opens only when exactly one item is selected; with zero or several
				// selected, nothing happens.
				if(activeForm != null && activeForm.listView.SelectedItems.Count == 1){
					ViewerHelper.OpenViewer(activeForm.listView.SelectedFileItems[0].Path);
				}
			}
		}
	}
}
