using System.Windows.Forms;

using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TreeNodeを指すフォルダツリーの子要素をリライトするデリゲートです。
	/// </summary>
	/// <param name="parentTn">親TreeNode</param>
	/// <param name="targetTn">対象TreeNode</param>
	/// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate void AddNotFoundFolderHandler(TreeNode parentTn, TreeNode targetTn);

	/// <summary>
	/// フォルダツリーにネットワークマシンを追加するデリゲートです。
    /// </summary>
	/// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate void AddNetworkMachineHandler(CShItem folder,TreeNode tn);

	/// <summary>
	/// ExplorerListViewItemのアイコンをデフォルトから更新するデリゲートです。
    /// </summary>
    /// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate void BindIconInvoker(ExplorerListViewItem item);

	/// <summary>
	/// ExplorerListViewItemのアイコンをデフォルトから更新するデリゲートです。
    /// </summary>
    /// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate void BindIconInvoker2(ExplorerListViewItem item,bool isFile);

	/// <summary>
	/// ExplorerListViewItemのアイコンをデフォルトから更新するデリゲートです。
    /// </summary>
    /// <remarks>MethodInvokerに型が無いのでやむなく定義</remarks>
	public delegate void BindIconInvoker3(ExplorerListViewItem item,int overlayIndex);

	/// <summary>
	/// EventArgsにCShItem型を持つイベントデリゲートです。
	/// </summary>
	/// <param name="sender">イベント発生元オブジェクト</param>
	/// <param name="cshItem">イベントハンドラに渡すCShItem</param>
	public delegate void CShItemEventHandler( object sender, CShItem cshItem );

	/// <summary>
	/// CShItem型を持つメソッドのデリゲートです。
	/// </summary>
	/// <param name="cshItem">CShItem</param>
	public delegate void CShItemInvoker( CShItem cshItem );
}
