/*
 * Maps a Favorite to its command object by a naming convention instead of a switch.
 */
using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandBase を作成するファクトリクラスです
	/// </summary>
	public class FavoriteCommandFactory
	{
		private FavoriteCommandFactory()
		{
		}

		/// <summary>
		/// お気に入りクラスから、コマンドを作成する
		/// </summary>
		/// <param name="favorite"></param>
		/// <returns></returns>
		public static FavoriteCommandBase GetFavoriteCommand(Favorite favorite)
		{
			// The class name is the Favorite's namespace, then "FavoriteCommand", then the enum
			// name; Copy gives LANLALOR.ValviDor.FavoriteCommandCopy. The class needs a public
			// constructor taking one Favorite.
			Type t = Type.GetType(favorite.GetType().Namespace + ".FavoriteCommand" + favorite.CommandType.ToString(), false);
			FavoriteCommandBase cmd = (FavoriteCommandBase)System.Activator.CreateInstance(t, new object[]{favorite});
			return cmd;
		}
	}
}
