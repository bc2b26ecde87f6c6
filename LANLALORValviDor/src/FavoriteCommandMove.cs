/*
 * Turns a Move favorite into a file task and queues it on the shared FileController, parsing Path
 * and Option the same way as the copy command.
 */
using System;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandMove の概要の説明です。
	/// </summary>
	public class FavoriteCommandMove : FavoriteCommandBase
	{
		#region Constructor

		public FavoriteCommandMove(Favorite favorite) : base(favorite)
		{
		}

		#endregion

		#region Override

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public override void Execute()
		{
			string path = this._favorite.Path;
			// Path must join the source and destination with '>', as in "C:\a>D:\b"; parts after
			// the second are ignored.
			string[] paths = path.Split(new char[]{'>'});
			string src = paths[0];
			string dest = paths[1];
			FileTask ft = new FileTask(src, dest, LanlalorFileCommandTypeEnum.Move);
			try
			{
				string option = this._favorite.Option;
				// With "2|*.log" the overwrite type becomes 2 and the filter "*.log". If int.Parse
				// fails on the first part, the exception is swallowed, neither value is set, and
				// the task is still queued with its defaults.
				string[] options = option.Split(new char[]{'|'});
				if(options.Length > 0)ft.OverWriteType = (OverWriteTypeEnum)int.Parse(options[0]);
				if(options.Length > 1)ft.Filter = string.Join("|", options, 1, options.Length - 1);
			}catch{}
			_controller.AddFileTask(ft);
		}

		#endregion
	}
}
