using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListPasteHereCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListPasteHereCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListPasteHereCommand()
		{
			_displayName = "ここに貼り付け";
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
			// Goes through the form's menu item so the action behaves the same as choosing Paste
			// Here from that menu.
			form.mnPasteHere.PerformClick();
		}

		#endregion
	}
}
