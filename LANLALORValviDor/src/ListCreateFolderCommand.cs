namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListCreateFolderCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListCreateFolderCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListCreateFolderCommand()
		{
			_displayName = "フォルダの作成";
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
			// Args is the list view form the gesture happened on; the new folder is created in
			// that form's folder.
			form.CreateNewFolder();
		}

		#endregion
	}
}
