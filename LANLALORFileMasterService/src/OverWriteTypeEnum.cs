/*
 * Lists overwrite choices; Diff, declared first, is the default value.
 */
namespace LANLALOR.FileMasterService
{
	public enum OverWriteTypeEnum
	{
		Diff,
		Force,
		NoOverwrite,
		Rename
	}
}
