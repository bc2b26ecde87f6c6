/*
 * Closes a tab by clicking the main form's close menu item.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabCloseCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabCloseCommand : ILanlalorCommandBase
	{
		public TabCloseCommand()
		{
			_displayName = "閉じる";
		}

		#region ILanlalorCommand メンバ

		public override void Execute(object args)
		{
			// The mouse position in args is ignored; the menu item's handler decides which tab
			// closes.
			_mainForm.mnTabWindowsClose.PerformClick();
		}

		#endregion
	}
}
