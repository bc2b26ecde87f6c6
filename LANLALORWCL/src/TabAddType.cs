using System;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Where LanlalorTabControl.AddTabPage puts a new page.
	/// </summary>
	public enum TabAddType : int
	{
		/// <summary>Always first.</summary>
		Left = 0,
		/// <summary>Always last.</summary>
		Right = 1,
		/// <summary>Before the selected page.</summary>
		BeforeActive = 2,
		/// <summary>After the selected page.</summary>
		AfterActive = 3,
	}
}
