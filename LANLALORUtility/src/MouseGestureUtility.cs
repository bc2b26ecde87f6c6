/*
 * Joins stroke entries into one string by appending each element's text in order. An empty list
 * gives an empty string, and a null element adds nothing.
 */
using System.Collections;
using System.Text;

namespace LANLALOR.Utility
{
	/// <summary>
	/// マウスジェスチャーのユーティリティです。
	/// </summary>
	public class MouseGestureUtility
	{
		private MouseGestureUtility()
		{
		}

		/// <summary>
		/// ストローク（"←" "→" "↑" "↓"）の一覧を "↓→" のような一つの文字列にします。
		/// </summary>
		public static string ConvertGestureString(IList gestureList)
		{
			StringBuilder sb = new StringBuilder();
			foreach(object stroke in gestureList)
			{
				sb.Append(stroke);
			}
			return sb.ToString();
		}
	}
}
