namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListCreateBatchFolderCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListCreateBatchFolderCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListCreateBatchFolderCommand()
		{
			_displayName = "連番フォルダの作成";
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
			// Args is the list view form the gesture happened on; it opens the dialog for numbered
			// folders.
			form.ShowNewFolderEx();
		}

		#endregion
	}
}
