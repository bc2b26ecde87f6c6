/*
 * Declares a delegate taking a sender and a LanlalorFileEventArgs.
 */
using System.Windows.Forms;
using LANLALOR.Utility;

namespace LANLALOR.FileMasterService{
	public delegate void LanlalorFileEventHandler(object sender, LanlalorFileEventArgs e);
}
