/*
 * Holds one favorites entry. It is either a folder that groups child entries, or a leaf whose
 * command type, Path and Option are read by the matching FavoriteCommand class. Children live in
 * one ArrayList exposed two ways: ChildList for code, and the Children array for XML
 * serialization. ChildList and IsFileOperation are excluded from serialization by XmlIgnore.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace LANLALOR.ValviDor
{
	[Serializable()]
	/// <summary>
	/// Favorite モデルクラスです
	/// </summary>
	public class Favorite
	{
		#region Field

		public Favorite()
		{
		}

		public Favorite(string name)
		{
			this._name = name;
		}

		public Favorite(string name, string path, string option, FavoriteCommandTypeEnum commandType) : this(name)
		{
			this._path = path;
			this._option = option;
			this._commandType = commandType;
		}

		/// <summary>
		/// Folder entries get only a name; Path, Option and command type keep their defaults.
		/// </summary>
		public static Favorite GetFolderFavorite(string name)
		{
			Favorite fav = new Favorite(name);
			fav.IsFolder = true;
			return fav;
		}

		/// <summary>
		/// クローンします
		/// Children には設定しません。ChildListのみ
		/// </summary>
		/// <returns></returns>
		public Favorite Clone()
		{
			Favorite fav = new Favorite(this._name, this._path, this._option, this._commandType);
			fav.IsFolder = this._isFolder;
			// ArrayList.Clone copies the list but not its elements, so the clone shares the same
			// child Favorite objects. An empty child list is not copied, and the clone keeps its
			// own new empty list.
			if(this._children.Count>0)fav.ChildList = (ArrayList)this._children.Clone();
			return fav;
		}

		//コマンド名
		private FavoriteCommandTypeEnum _commandType;
		//表示名
		private string _name = String.Empty;
		//フォルダ
		private bool _isFolder = false;
		//パス
		private string _path = String.Empty;
		//Option
		private string _option = String.Empty;
		//子ノード
		private ArrayList _children = new ArrayList();

		#endregion

		#region Property

		/// <summary>
		/// 表示名を取得または設定します
		/// </summary>
		public string Name
		{
			set
			{
				_name = value;
			}
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// フォルダであるかどうか
		/// </summary>
		public bool IsFolder
		{
			set
			{
				_isFolder = value;
			}
			get
			{
				return _isFolder;
			}
		}

		/// <summary>
		/// パス
		/// </summary>
		public string Path
		{
			set
			{
				_path = value;
			}
			get
			{
				return _path;
			}
		}

		/// <summary>
		/// Option
		/// </summary>
		public string Option
		{
			set
			{
				_option = value;
			}
			get
			{
				return _option;
			}
		}

		/// <summary>
		/// CommandType
		/// </summary>
		public FavoriteCommandTypeEnum CommandType
		{
			set
			{
				_commandType = value;
			}
			get
			{
				return _commandType;
			}
		}

		/// <summary>
		/// シリアライズを無視するフラグ用プロパティ
		/// </summary>
		[XmlIgnore()]
		public ArrayList ChildList
		{
			set
			{
				_children = value;
			}
			get
			{
				return _children;
			}
		}

		public Favorite[] Children
		{
			set
			{
				// Clears and refills the existing list rather than replacing it, so a reference
				// taken earlier from ChildList sees the new contents.
				_children.Clear();
				_children.AddRange(value);
			}
			get
			{
				// Throws InvalidCastException if ChildList was given an element that is not a
				// Favorite.
				return (Favorite[])_children.ToArray(typeof(Favorite));
			}
		}

		/// <summary>
		/// ファイル操作を行うかどうか
		/// </summary>
		[XmlIgnore()]
		public bool IsFileOperation
		{
			get
			{
				// True only for Copy, Move, Delete and Kill; every other command type gives false.
				return _commandType == FavoriteCommandTypeEnum.Copy ||
						_commandType == FavoriteCommandTypeEnum.Move ||
						_commandType == FavoriteCommandTypeEnum.Delete ||
						_commandType == FavoriteCommandTypeEnum.Kill;
			}
		}

		#endregion
	}
}
