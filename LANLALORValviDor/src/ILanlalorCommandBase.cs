/*
 * Shared base for the mouse-action commands that CommandManager builds by reflection. Each gets a
 * display name, a Tag for caller context, and handles to the FileController and its MainForm.
 */
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ILanlalorCommandBase の概要の説明です。
	/// </summary>
	public abstract class ILanlalorCommandBase : ILanlalorCommand
	{
		protected string _displayName = string.Empty;
		private object _tag = null;
		protected FileController _controller;
		protected MainForm _mainForm;

		public ILanlalorCommandBase()
		{
			_controller = FileController.GetInstance();
			// Read at construction, so FileController's MainForm must be set before any command is
			// created.
			_mainForm = _controller.MainForm;
		}

		#region ILanlalorCommand メンバ

		public string CommandName
		{
			get
			{
				// Returns the runtime class name, such as "ListCloseCommand", which GetCommand
				// accepts back.
				return GetType().Name;
			}
		}

		public string DisplayName
		{
			set
			{
				_displayName = value;
			}
			get
			{
				return _displayName;
			}
		}

		public object Tag
		{
			set
			{
				_tag = value;
			}
			get
			{
				return _tag;
			}
		}

		public abstract void Execute(object args);

		#endregion
	}
}
