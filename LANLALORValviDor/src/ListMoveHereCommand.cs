using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListMoveHereCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListMoveHereCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListMoveHereCommand()
		{
			_displayName = "ここに移動";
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
			// Goes through the form's menu item so the action behaves the same as choosing Move
			// Here from that menu.
			form.mnMoveHere.PerformClick();
		}

		#endregion
	}
}
