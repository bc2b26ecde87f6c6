namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListSelectAllFolderCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListSelectAllFolderCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListSelectAllFolderCommand()
		{
			_displayName = "フォルダをすべて選択";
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
			// Args is the list view form the gesture happened on; only the folder items in that
			// form are selected.
			ListViewHelper.SelectAllFolder(form);
		}

		#endregion
	}
}
