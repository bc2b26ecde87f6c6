using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListShowPropertyCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.ListViewMouseAction)]
	public class ListShowPropertyCommand : ILanlalorCommandBase
	{
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ListShowPropertyCommand()
		{
			_displayName = "プロパティの表示";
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
			// Goes through the form's menu item so the properties shown are the same as those from
			// that menu.
			form.mnProperty.PerformClick();
		}

		#endregion
	}
}
