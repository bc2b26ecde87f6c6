/*
 * Turns a Copy favorite into a file task and queues it on the shared FileController.
 */
using System;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandCopy の概要の説明です。
	/// </summary>
	public class FavoriteCommandCopy : FavoriteCommandBase
	{
		#region Constructor

		public FavoriteCommandCopy(Favorite favorite) : base(favorite)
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
			// Path must hold the source and destination joined by '>', as in "C:\a>D:\b"; only the
			// first two parts are used.
			string[] paths = path.Split(new char[]{'>'});
			string src = paths[0];
			string dest = paths[1];
			FileTask ft = new FileTask(src, dest, LanlalorFileCommandTypeEnum.Copy);
			try
			{
				string option = this._favorite.Option;
				// Option "1|*.txt|*.doc" gives overwrite type 1 and filter "*.txt|*.doc". An empty
				// or non-numeric first part makes int.Parse throw. That is caught, so the task
				// keeps its default overwrite type and filter and is still queued.
				string[] options = option.Split(new char[]{'|'});
				if(options.Length > 0)ft.OverWriteType = (OverWriteTypeEnum)int.Parse(options[0]);
				if(options.Length > 1)ft.Filter = string.Join("|", options, 1, options.Length - 1);
			}catch{}
			_controller.AddFileTask(ft);
		}

		#endregion
	}
}
