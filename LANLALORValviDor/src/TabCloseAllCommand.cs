/*
 * Closes all tabs by clicking the main form's close-all menu item, reusing that item's handler.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// TabCloseAllCommand の概要の説明です。
	/// </summary>
	[LanlalorCommand(CommandCategoryType.MainTabMouseAction)]
	public class TabCloseAllCommand : ILanlalorCommandBase
	{
		public TabCloseAllCommand()
		{
			_displayName = "全て閉じる";
		}

		#region ILanlalorCommand メンバ

		public override void Execute(object args)
		{
			// args is not read, so the mouse position has no effect.
			_mainForm.mnTabWindowsCloseAll.PerformClick();
		}

		#endregion
	}
}
