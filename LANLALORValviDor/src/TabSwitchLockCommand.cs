/*
 * Toggles the main form's navigation lock. The mouse arguments are ignored, so the result does not
 * depend on which tab was clicked.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabSwitchLockCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabSwitchLockCommand : ILanlalorCommandBase
	{
		public TabSwitchLockCommand()
		{
			_displayName = "ロック切替";
		}
		#region ILanlalorCommand メンバ

		public override void Execute(object args)
		{
			_mainForm.SwitchNavigateLock();
		}

		#endregion
	}
}
