using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Icon in the notification area (NotifyIcon itself is sealed). A left click raises Click, a
	/// right click opens the ContextMenu; the icon goes away with Remove or with its ParentControl.
	/// </summary>
	public class LanlalorNotifyIcon : Component
	{
		#region "Events"

		/// <summary>Raised when the icon is clicked with the left button.</summary>
		public event EventHandler Click;

		#endregion
		#region "Member variables"

		private NotifyIcon _notifyIcon = new NotifyIcon();
		private Control _parentControl = null;

		#endregion
		#region "Constructors"

		public LanlalorNotifyIcon()
		{
			_notifyIcon.MouseClick += new MouseEventHandler(this.notifyIcon_MouseClick);
		}

		#endregion
		#region "Properties"

		/// <summary>Tool tip text of the icon.</summary>
		public string Text
		{
			get
			{
				return _notifyIcon.Text;
			}
			set
			{
				_notifyIcon.Text = value;
			}
		}

		public Icon Icon
		{
			get
			{
				return _notifyIcon.Icon;
			}
			set
			{
				_notifyIcon.Icon = value;
			}
		}

		/// <summary>Menu opened by a right click on the icon.</summary>
		public ContextMenu ContextMenu
		{
			get
			{
				return _notifyIcon.ContextMenu;
			}
			set
			{
				_notifyIcon.ContextMenu = value;
			}
		}

		public bool Visible
		{
			get
			{
				return _notifyIcon.Visible;
			}
			set
			{
				_notifyIcon.Visible = value;
			}
		}

		/// <summary>Control the icon belongs to: when it is disposed, the icon is removed.</summary>
		public Control ParentControl
		{
			get
			{
				return _parentControl;
			}
			set
			{
				if(_parentControl != null)
				{
					_parentControl.Disposed -= new EventHandler(this.parentControl_Disposed);
				}
				_parentControl = value;
				if(_parentControl != null)
				{
					_parentControl.Disposed += new EventHandler(this.parentControl_Disposed);
				}
			}
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Takes the icon out of the notification area.
		/// </summary>
		public void Remove()
		{
			this.ParentControl = null;
			_notifyIcon.Visible = false;
			_notifyIcon.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				Remove();
			}
			base.Dispose(disposing);
		}

		private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left && Click != null)
			{
				Click(this, EventArgs.Empty);
			}
		}

		private void parentControl_Disposed(object sender, EventArgs e)
		{
			Remove();
		}

		#endregion
	}
}
