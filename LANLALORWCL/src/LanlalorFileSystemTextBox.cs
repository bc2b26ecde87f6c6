using System;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Text box for a path. A double click raises OnBeforeClick, then opens the OpenFileDialog or
	/// the FolderBrowserDialog and puts the chosen path into the text.
	/// </summary>
	public class LanlalorFileSystemTextBox : TextBox
	{
		#region "Events"

		/// <summary>Raised before a dialog opens, so that it can be set up.</summary>
		public event EventHandler OnBeforeClick;

		#endregion
		#region "Member variables"

		private bool _enabledOpenFileDialog = false;
		private bool _enabledOpenFolderDialog = false;
		private OpenFileDialog _openFileDialog = null;
		private FolderBrowserDialog _folderBrowserDialog = null;

		#endregion
		#region "Properties"

		/// <summary>A double click opens the OpenFileDialog.</summary>
		public bool EnabledOpenFileDialog
		{
			get
			{
				return _enabledOpenFileDialog;
			}
			set
			{
				_enabledOpenFileDialog = value;
			}
		}

		/// <summary>A double click opens the FolderBrowserDialog.</summary>
		public bool EnabledOpenFolderDialog
		{
			get
			{
				return _enabledOpenFolderDialog;
			}
			set
			{
				_enabledOpenFolderDialog = value;
			}
		}

		public OpenFileDialog OpenFileDialog
		{
			get
			{
				return _openFileDialog;
			}
			set
			{
				_openFileDialog = value;
			}
		}

		public FolderBrowserDialog FolderBrowserDialog
		{
			get
			{
				return _folderBrowserDialog;
			}
			set
			{
				_folderBrowserDialog = value;
			}
		}

		#endregion
		#region "Methods"

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || e.Clicks != 2)
			{
				return;
			}
			bool openFile = _enabledOpenFileDialog && _openFileDialog != null;
			bool openFolder = _enabledOpenFolderDialog && _folderBrowserDialog != null;
			if(!openFile && !openFolder)
			{
				return;
			}
			if(OnBeforeClick != null)
			{
				OnBeforeClick(this, EventArgs.Empty);
			}

			if(openFile)
			{
				_openFileDialog.FileName = this.Text;
				if(_openFileDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					this.Text = _openFileDialog.FileName;
				}
			}
			else
			{
				_folderBrowserDialog.SelectedPath = this.Text;
				if(_folderBrowserDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					this.Text = _folderBrowserDialog.SelectedPath;
				}
			}
		}

		#endregion
	}
}
