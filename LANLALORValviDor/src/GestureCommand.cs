using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ジェスチャーコマンドの選択肢を表すクラスです。
	/// </summary>
	/// <remarks>コンボボックスの DisplayMember / ValueMember に使うためプロパティで公開します。</remarks>
	public class GestureCommand
	{
		/// <summary>コマンドの種類</summary>
		private GestureCommandType _commandType;

		/// <summary>表示名</summary>
		private string _displayName = string.Empty;

		/// <summary>
		/// コマンドの種類。
		/// </summary>
		public GestureCommandType CommandType
		{
			get
			{
				return this._commandType;
			}
			set
			{
				this._commandType = value;
			}
		}

		/// <summary>
		/// 表示名。
		/// </summary>
		public string DisplayName
		{
			get
			{
				return this._displayName;
			}
			set
			{
				this._displayName = value;
			}
		}
	}
}
