/*
 * Opens a new tab by clicking the main form's new-tab menu item; the mouse arguments are not used.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabCreateNewCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabCreateNewCommand : ILanlalorCommandBase
	{
		public TabCreateNewCommand()
		{
			_displayName = "タブの新規作成";
		}

		#region ILanlalorCommand メンバ

		public override void Execute(object args)
		{
			_mainForm.mnTabWindowsNew.PerformClick();
		}

		#endregion
	}
}
