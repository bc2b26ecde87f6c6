namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteCommandBase の概要の説明です。
	/// </summary>
	public abstract class FavoriteCommandBase
	{
		#region Field

		/// <summary>
		/// Favorite
		/// </summary>
		protected Favorite _favorite;
		protected FileController _controller;
		protected MainForm _mainForm;

		#endregion

		#region Constructor

		/// <summary>
		/// The favorite is kept by reference, not copied. The controller and main form are read
		/// once, here, in the same way as the mouse commands.
		/// </summary>
		public FavoriteCommandBase(Favorite favorite)
		{
			this._favorite = favorite;
			this._controller = FileController.GetInstance();
			this._mainForm = _controller.MainForm;
		}

		#endregion

		#region Property

		/// <summary>
		/// Favoriteモデル
		/// </summary>
		public Favorite Favorite
		{
			set
			{
				_favorite = value;
			}
			get
			{
				return _favorite;
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// コマンドを実行します
		/// </summary>
		public abstract void Execute();

		#endregion

	} //end of Class
} //end of NameSpace
