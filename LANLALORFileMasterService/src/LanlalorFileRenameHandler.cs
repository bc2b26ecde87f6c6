/*
 * Declares a delegate passing a sender with source and dest strings.
 */
namespace LANLALOR.FileMasterService{
	public delegate void LanlalorFileRenameHandler(object sender, string source, string dest);
}
