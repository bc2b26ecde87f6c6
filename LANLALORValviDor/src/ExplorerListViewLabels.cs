/*
 * Holds the Japanese column header texts for the name, type, size and date-modified columns as
 * string constants.
 */
namespace LANLALOR.ValviDor
{
	internal class ExplorerListViewLabels
	{
        public const string NameColumn = "名前";
        public const string TypenameColumn = "種類";
        public const string SizeColumn = "サイズ";
        public const string DateModifiedColumn = "更新日時";

		public ExplorerListViewLabels()
		{
		}
	}
}
