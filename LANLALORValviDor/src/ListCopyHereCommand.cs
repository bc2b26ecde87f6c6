using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListCopyHereCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListCopyHereCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListCopyHereCommand()
		{
			_displayName = "ここにコピー";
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
			// Goes through the form's menu item so the action behaves the same as choosing Copy
			// Here from that menu.
			form.mnCopyHere.PerformClick();
		}

		#endregion
	}
}
