namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListCloseCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListCloseCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListCloseCommand()
		{
			_displayName = "閉じる";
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
			// Args is the list view form the gesture happened on; closing it also closes its tab.
			form.Close();
		}

		#endregion
	}
}
