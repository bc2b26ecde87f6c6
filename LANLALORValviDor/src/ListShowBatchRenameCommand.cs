namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListShowBatchRenameCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListShowBatchRenameCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListShowBatchRenameCommand()
		{
			_displayName = "一括リネーム";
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
			// Args is the list view form the gesture happened on; the batch rename dialog is
			// opened for that form.
			form.ShowBatchRenameForm();
		}

		#endregion
	}
}
