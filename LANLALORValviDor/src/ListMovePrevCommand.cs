namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListMovePrevCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListMovePrevCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListMovePrevCommand()
		{
			_displayName = "戻る";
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
			// Args is the list view form the gesture happened on; the history step applies to that
			// form.
			MainViewHelper.SetPrevHistory(form);
		}

		#endregion
	}
}
