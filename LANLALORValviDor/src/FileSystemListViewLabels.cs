/*
 * Adds the parent-folder type label and the KB size suffix to the inherited column labels.
 */
namespace LANLALOR.ValviDor
{
	class FileSystemListViewLabels : ExplorerListViewLabels
	{
		public const string ParentFolderTypename = "親ディレクトリ";
		public const string SizeInKB = "KB";

		public FileSystemListViewLabels()
		{
		}
	}
}
