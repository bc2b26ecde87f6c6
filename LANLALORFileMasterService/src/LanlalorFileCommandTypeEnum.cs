/*
 * Lists file command kinds; None, declared first, is the default.
 */
namespace LANLALOR.FileMasterService{
	/// <summary>
	/// ファイルタスコマンド締めo管理列挙型
	/// </summary>
	public enum LanlalorFileCommandTypeEnum
	{
		None,
		Copy,
		Move,
		Delete,
		Kill,
		CopyFolderTree
	}
}
