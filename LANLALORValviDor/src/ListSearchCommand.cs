namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListSearchCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListSearchCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListSearchCommand()
		{
			_displayName = "検索";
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
			// The form is activated first so it becomes the current view before the search
			// location is set.
			form.Activate();
			MainViewHelper.SetSearchLocation();
		}

		#endregion
	}
}
