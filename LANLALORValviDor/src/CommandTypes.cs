namespace LANLALOR.ValviDor
{
	/// <summary>
	/// お気に入りコマンドの種別を示す列挙型です。
	/// </summary>
	public enum FavoriteCommandTypeEnum
	{
		/// <summary>
		/// お気に入りフォルダ[0]
		/// </summary>
		FavoriteFolder,

		/// <summary>
		/// フォルダ結合[1]
		/// </summary>
		FolderCombine,

		/// <summary>
		/// ランチャー[2]
		/// </summary>
		Launcher,

		/// <summary>
		/// コピー[3]
		/// </summary>
		Copy,

		/// <summary>
		/// 移動[4]
		/// </summary>
		Move,

		/// <summary>
		/// ごみ箱へ移動[5]
		/// </summary>
		Delete,

		/// <summary>
		/// プロセス強制終了[6]
		/// </summary>
		Kill
	}


	/// <summary>
	/// マウスジェスチャーコマンドの種別を示す列挙型です。
	/// </summary>
	public enum CommandCategoryType
	{
		/// <summary>
		/// 全て [0]
		/// </summary>
		All = 0,
		/// <summary>
		/// メインタブ上のマウスアクション [1]
		/// </summary>
		MainTabMouseAction,
		/// <summary>
		/// リストビュー上のマウスアクション [2]
		/// </summary>
		ListViewMouseAction,
		/// <summary>
		/// ツリービュー上のマウスアクション [3]
		/// </summary>
		TreeViewMouseAction

	}
}
