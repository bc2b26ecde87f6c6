/*
 * Cycles a list view through its view types on each call, wrapping from Thumbnail back to
 * LargeIcon.
 */
namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListViewChangeCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListViewChangeCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListViewChangeCommand()
		{
			_displayName = "表示の変更";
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
			if(form.ViewType == ListViewType.Thumbnail)
			{
				form.ViewType = ListViewType.LargeIcon;
			}else
			{
				// Steps to the next enum value, which relies on the view types from LargeIcon to
				// Thumbnail being declared in consecutive order. Column widths are reset after
				// every step except the wrap.
				form.ViewType = form.ViewType + 1;
				form.SetDetailViewColumnWidth();
			}
		}

		#endregion
	}
}
