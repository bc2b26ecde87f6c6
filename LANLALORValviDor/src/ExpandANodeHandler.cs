using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// フォルダツリーの該当ノードを展開するデリゲートです。
	/// </summary>
	/// <param name="item">展開するフォルダ</param>
	/// <returns>ノードが見つかった場合はtrue</returns>
	/// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate bool ExpandANodeHandler(CShItem item);
}
