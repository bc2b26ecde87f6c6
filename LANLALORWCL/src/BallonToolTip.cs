using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// Tool tip shown as a balloon.
	/// </summary>
	public class BallonToolTip : ToolTip
	{
		public BallonToolTip()
		{
			this.IsBalloon = true;
		}

		public BallonToolTip(IContainer container) : base(container)
		{
			this.IsBalloon = true;
		}
	}
}
