using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 移動履歴一個分のクラス。
	/// </summary>
	public class MoveHistory
	{
		/// <summary>
		/// 移動先のパス
		/// </summary>
		private string _path;

		/// <summary>
		/// 配列での位置
		/// </summary>
		private int _index;

		/// <summary>
		/// 移動先のパス。
		/// </summary>
		public string Path
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value; 
			}
		}

		/// <summary>
		/// 配列での位置。
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				// Rewritten by the holder's Get methods to the entry's position in the history
				// list.
				_index = value; 
			}
		}

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="path">移動先のパス</param>
		/// <param name="index">配列での位置</param>
		public MoveHistory(string path, int index)
		{
			_path = path;
			_index = index;
		}
	}
}
