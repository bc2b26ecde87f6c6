using System;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Base of a form whose menu is made of LanlalorImageMenuItems: the top-level items draw the
	/// menu bar flat in the colours of LanlalorImageMenuManager.
	/// </summary>
	public class LanlalorFlatMenuForm : Form
	{
	}
}
