namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 分割位置を示す列挙体です。
	/// </summary>
	public enum DivideLocationEnum
	{
		/// <summary>上/左[上/左]</summary>
		UpOrLeft = 0,

		/// <summary>下/右[下/右]</summary>
		DownOrRight = 1
	}

	/// <summary>
	/// ファイルの日付比較型を示す列挙体です。
	/// </summary>
	public enum FileDateTimeType
	{
		/// <summary>作成日[作成日]</summary>
		CreationTime = 0,
		/// <summary>更新日[更新日]</summary>
		LastWriteTime = 1,
		/// <summary>アクセス日[アクセス日]</summary>
		LastAccessTime = 2

	}

	/// <summary>
	/// キャラクタアニメーションコマンドを示す列挙体です。
	/// </summary>
	public enum CharaActionEnum : byte
	{
		/// <summary>通常[0]</summary>
		Normal = 0x00,
		/// <summary>睡眠[1]</summary>
		Sleep = 0x01,
		/// <summary>コピー[2]</summary>
		Copy = 0x02,
		/// <summary>移動[3]</summary>
		Move = 0x03,
		/// <summary>強制終了[4]</summary>
		Kill = 0x04,
		/// <summary>検索[5]</summary>
		Search = 0x05,
		/// <summary>完了[100]</summary>
		TaskComplete = 0x64,
		/// <summary>開始[101]</summary>
		Hello = 0x65,
		/// <summary>エラー[255]</summary>
		Error = 0xff

	}
}
