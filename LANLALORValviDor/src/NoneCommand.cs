namespace LANLALOR.ValviDor
{
	/// <summary>
	/// Category All puts this do-nothing command into every mouse-action list, so each gesture can
	/// be set to no action.
	/// </summary>
	[LanlalorCommand(CommandCategoryType.All)]
	public class NoneCommand : ILanlalorCommandBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoneCommand()
		{
			_displayName = "何もしない";
		}

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		/// <param name="args"></param>
		public override void Execute(object args)
		{
		}
	}
}
