/*
 * Starts the program or document named in a favorite's Path, passing Option as its command-line
 * arguments.
 */
using System;
using System.Diagnostics;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandLauncher の概要の説明です。
	/// </summary>
	public class FavoriteCommandLauncher : FavoriteCommandBase
	{
		#region Constructor

		public FavoriteCommandLauncher(Favorite favorite) : base(favorite)
		{
		}

		#endregion

		#region Override

		public override void Execute()
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(_favorite.Path, _favorite.Option);
				// The working directory is the parent of Path, so relative paths used by the
				// started program resolve beside it.
				psi.WorkingDirectory = LANLALOR.Utility.FileUtility.GetParentDir(_favorite.Path);
				Process.Start(psi);
			}catch(Exception e)
			{
				// Start failures are passed on to the caller.
				throw e;
			}
		}

		#endregion
	}
}
