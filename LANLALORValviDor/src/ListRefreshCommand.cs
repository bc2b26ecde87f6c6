namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListRefreshCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListRefreshCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListRefreshCommand()
		{
			_displayName = "最新の情報に更新";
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
			// Args is the list view form the gesture happened on, not necessarily the active one.
			form.RefreshView();
		}

		#endregion
	}
}
