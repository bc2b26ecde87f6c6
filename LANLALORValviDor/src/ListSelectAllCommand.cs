namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListSelectAllCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListSelectAllCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListSelectAllCommand()
		{
			_displayName = "すべて選択";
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
			// Args is the list view form the gesture happened on; every item in that form is
			// selected.
			ListViewHelper.SelectAll(form);
		}

		#endregion
	}
}
