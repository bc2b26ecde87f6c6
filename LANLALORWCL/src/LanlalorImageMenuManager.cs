using System;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Holds the colours of the LanlalorImageMenuItems. Changes made to MenuColors reach the
	/// menus only when NotifyChangeColors is called, so no menu is drawn with a half-changed set.
	/// </summary>
	public class LanlalorImageMenuManager
	{
		#region "Member variables"

		private static LanlalorImageMenuManager _instance = new LanlalorImageMenuManager();

		private LanlalorImageMenuColors _menuColors = new LanlalorImageMenuColors();
		private LanlalorImageMenuColors _drawColors = new LanlalorImageMenuColors();

		#endregion
		#region "Constructors"

		private LanlalorImageMenuManager()
		{
		}

		public static LanlalorImageMenuManager GetInstance()
		{
			return _instance;
		}

		#endregion
		#region "Properties"

		/// <summary>The colours to edit; applied by NotifyChangeColors.</summary>
		public LanlalorImageMenuColors MenuColors
		{
			get
			{
				return _menuColors;
			}
		}

		/// <summary>The colours the menu items are drawn in.</summary>
		internal LanlalorImageMenuColors DrawColors
		{
			get
			{
				return _drawColors;
			}
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Applies the edited MenuColors to the menus; items are drawn in them from now on.
		/// </summary>
		public void NotifyChangeColors()
		{
			_drawColors.CopyFrom(_menuColors);
		}

		#endregion
	}
}
