namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 拡張コンテキストメニューの1項目を表す構造体です。
	/// </summary>
	public struct CustomContext
	{
		/// <summary>メニュー名称</summary>
		public string Name;
		/// <summary>実行コマンド</summary>
		public string Command;
	}
}
