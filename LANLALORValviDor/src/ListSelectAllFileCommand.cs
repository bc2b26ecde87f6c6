namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListSelectAllFileCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListSelectAllFileCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListSelectAllFileCommand()
		{
			_displayName = "ファイルをすべて選択";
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
			// Args is the list view form the gesture happened on; only the file items in that form
			// are selected.
			ListViewHelper.SelectAllFile(form);
		}

		#endregion
	}
}
