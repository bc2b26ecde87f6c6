/*
 * A tree node that carries a Favorite and a system flag. IsFolder reads through Favorite, so a
 * node made with the text-only constructor needs Favorite set before IsFolder is read.
 */
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	public class FavoriteTreeNode : TreeNode
	{
		private Favorite _favorite;
		/// <summary>
		/// Set only through IsSystem; neither constructor sets it.
		/// </summary>
		private bool _isSystem = false;


		public FavoriteTreeNode(string text) : base(text)
		{
		}

		public FavoriteTreeNode(string text, int imageIndex, int selImageIndex, Favorite favorite) : base(text, imageIndex, selImageIndex)
		{
			this.Favorite = favorite;
		}

		#region Properties
		public Favorite Favorite
		{
			get
			{
				return _favorite;
			}
			set
			{
				_favorite = value;
			}
		}

		public bool IsFolder
		{
			get
			{
				return this.Favorite.IsFolder;
			}
		}

		public bool IsSystem
		{
			get
			{
				return _isSystem;
			}
			set
			{
				_isSystem = value;
			}
		}
		#endregion
	}

}
