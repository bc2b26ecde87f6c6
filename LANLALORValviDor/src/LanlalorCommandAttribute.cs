/*
 * Marks a command class with the mouse-action category it belongs to. CommandManager uses that
 * category to build each category's list, and it adds commands marked All to every list. The usage
 * allows one attribute per class and is inherited, so a subclass of a marked command falls into
 * the same category unless it carries its own.
 */
using System;

namespace LANLALOR.ValviDor
{
    /// <summary>
    /// LanlalorCommandの属性です。このコマンドが持つ属性を指定します。
    /// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class LanlalorCommandAttribute : Attribute 
	{
		#region Field

		/// <summary>
		/// カテゴリタイプ
		/// </summary>
		private CommandCategoryType _categoryType = CommandCategoryType.All;

		#endregion

		#region Constructor

        /// <summary>
        /// LanlalorCommandAttributeクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="categoryType">カテゴリタイプ</param>
		public LanlalorCommandAttribute(CommandCategoryType categoryType)
		{
			// Goes through the property and replaces the All default set by the field initializer.
			this.CategoryType = categoryType;
		}
		
		#endregion
		
		#region Property

        /// <summary>
        /// カテゴリタイプを取得または設定します。
        /// </summary>
		public CommandCategoryType CategoryType
		{
			get
			{
				return _categoryType;
			}
			set
			{
				_categoryType = value;
			}
		}

		#endregion
	}
}
