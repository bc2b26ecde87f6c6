namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListMoveParentCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListMoveParentCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListMoveParentCommand()
		{
			_displayName = "上のフォルダへ移動";
		}

		#endregion

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
			ListViewForm form = (ListViewForm)args;
			// Args is the list view form the gesture happened on; that form moves to its parent
			// folder.
			MainViewHelper.SetParentDirectory(form);
		}

		#endregion
	}
}
