/*
 * Shows a borderless, half-transparent window that follows the mouse during a drag, drawing a
 * bitmap or icon with the dragged item names below it. Setting Visible to true shows it and starts
 * a 10 ms timer that moves it beside the cursor. The timer hides it once no mouse button is held,
 * and Escape also hides it. Hiding disposes the picture, clears the text and restores MultiSelect
 * on the stored list view. The picture should be set before the names, because the picture setters
 * overwrite the size while the name setters only enlarge it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	public class DragImageForm : System.Windows.Forms.Form
	{
		private System.Drawing.Image _image = null;
		private System.Drawing.Icon _icon = null;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Timer observeTimer;
		private System.Drawing.StringFormat _stringFormat;
		private bool _isShow = false;
		private FileController _controller = null;

		public System.Drawing.Image PicImage
		{
			get
			{
				return this._image;
			}
			set
			{
				this._icon = null;
				this._image = value;
				if (value != null)
				{
					//検索画面が見切れないように大きめのサイズで表示する
					this.Width = this._image.Width * 2;
					// The extra 15 pixels leave room for text, so a 32x32 image gives a 64x47
					// window.
					this.Height = this._image.Height + 15;
					// Paint draws the names starting at this y position, so the text sits just
					// below the picture.
					this._imageHeight = this._image.Height;
				}
				else
				{
					this.Size = new System.Drawing.Size(100, 50);
					this._imageHeight = 50;
				}
			}
		}
		public System.Drawing.Icon PicIcon
		{
			get
			{
				return this._icon;
			}
			set
			{
				this._image = null;
				this._icon = value;
				if (value != null)
				{
					//検索画面が見切れないように大きめのサイズで表示する
					this.Width = this._icon.Width * 2;
					this.Height = this._icon.Height + 15;
					this._imageHeight = this._icon.Height;
				}
				else
				{
					this.Size = new System.Drawing.Size(100, 50);
					this._imageHeight = 50;
				}
			}
		}

		/// <summary>
		/// This property hides Form.Visible, so only calls made through this type toggle the timer
		/// and dispose resources. _isShow records the last value set.
		/// </summary>
		public bool Visible
		{
			get
			{
				return this._isShow;
			}

			set
			{
				this.observeTimer.Enabled = value;
				if (value)
				{
					Show();
					this.Opacity = 0.5D;
				}
				else
				{
					this.Hide();
					this.Opacity = 0D;
					this.TargetName = string.Empty;
					if (this._image != null)
					{
						this._image.Dispose();
						this._image = null;
					}
					if (this._icon != null)
					{
						this._icon.Dispose();
						this._icon = null;
					}
					// Restores multi-selection on the list view that started the drag, then drops
					// the reference.
					if (this._dragListView != null)
					{
						this._dragListView.MultiSelect = true;
						this._dragListView = null;
					}
				}
				this._isShow = value;
			}
		}

		private System.Windows.Forms.ListView _dragListView = null;
		public System.Windows.Forms.ListView DragListView
		{
			get { return this._dragListView; }
			set { this._dragListView = value; }
		}

		private string _targetName = string.Empty;
		public string TargetName
		{
			get { return this._targetName; }
			set
			{
				this._targetName = value;
				// The width only ever grows to fit the text and is never reduced here.
				this._stringWidth = (int)this.CreateGraphics().MeasureString(
					this.TargetName, this.Font).Width;
				if (this.Width < this._stringWidth)
				{
					this.Width = _stringWidth;
				}
			}
		}
		private int _stringWidth = 0;
		private int _imageHeight = 0;

		public string[] TargetPathArray
		{
			set
			{
				int count = 0;
				_targetName = string.Empty;
				// Lists at most five names numbered from 1, one per line, so three paths give
				// three lines labelled 1 to 3.
				foreach (string targetPath in value)
				{
					string target = (count + 1) + "." + Path.GetFileName(targetPath);
					this._targetName += target + "\n";
					count++;
					if (count >= 5)
					{
						break;
					}
				}
				// With five or more paths a total line follows, so seven paths show five names
				// plus the count 7.
				if (value.Length >= 5)
				{
					this._targetName += "#全" + value.Length + "アイテム";
				}
				int stringWidth = (int)this.CreateGraphics().MeasureString(
					this._targetName, this.Font).Width;
				if (this.Width < stringWidth)
				{
					this.Width = stringWidth;
				}
				int stringHeight = (int)this.CreateGraphics().MeasureString(
					this._targetName, this.Font).Height;
				// The height grows to the picture height plus the text height so both fit.
				if (this.Height < this._imageHeight + stringHeight)
				{
					this.Height = this._imageHeight + stringHeight;
				}
			}
		}

		public DragImageForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//

			InitializeComponent();

			this._controller = FileController.GetInstance();
			this._stringFormat = new System.Drawing.StringFormat();
			this._stringFormat.LineAlignment = StringAlignment.Near;
			// The pink background equals the TransparencyKey, so background pixels are
			// see-through. This overrides the white set in InitializeComponent.
			this.BackColor = Color.Pink;
			TransparencyKey = BackColor;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.observeTimer = new System.Windows.Forms.Timer(this.components);
			this.observeTimer.Interval = 10;
			this.observeTimer.Tick += new System.EventHandler(observeTimer_Tick);
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DragImageForm";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.White;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DragImageForm_Paint);
		}

		#endregion

		public void SetImage(object image)
		{
			if (image == null)
			{
				this.PicIcon = null;
				this.PicImage = null;
				return;
			}
			try
			{
				// The type must match exactly, so other Image types such as metafiles are
				// rejected.
				if (image.GetType() == typeof(System.Drawing.Bitmap))
				{
					this.PicImage = (System.Drawing.Image)image;
				}
				else if (image.GetType() == typeof(System.Drawing.Icon))
				{
					this.PicIcon = (System.Drawing.Icon)image;
				}
				else
				{
					// This is caught below and only logged, so the caller sees no error and the
					// picture is left unchanged.
					throw new ArgumentException("引数が不正です。");
				}
			}
			catch (Exception ex)
			{
				LanlalorLogger.GetInstance().FileWrite("SetImage失敗", ex);
			}
		}

		private void DragImageForm_Paint(object sender, PaintEventArgs e)
		{
			if (this._image != null)
			{
				e.Graphics.DrawImage(this._image, 0, 0, _image.Width, _image.Height);
			}
			else if (this._icon != null)
			{
				e.Graphics.DrawIcon(this._icon, 0, 0);
			}
			// The names are drawn in blue at the left edge, starting at the picture's height.
			e.Graphics.DrawString(TargetName,
				this.Font,
				System.Drawing.Brushes.Blue,
				(float)0.0,
				(float)_imageHeight);
		}
		private void observeTimer_Tick(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				// Keeps the window 15 pixels right of and 25 pixels above the cursor.
				this.Left = Control.MousePosition.X + 15;
				this.Top = Control.MousePosition.Y - 25;
			}

			// Buttons are polled on every tick, and releasing them ends the drag display.
			if (Control.MouseButtons == MouseButtons.None)
			{
				this.Visible = false;
			}
		}
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.Visible = false;
			}
		}

	}
}
