using System.Collections;

namespace LANLALOR.Utility
{
	/// <summary>
	/// マウスジェスチャーのストロークが増えたときに、それまでのストロークの一覧を受け取ります。
	/// </summary>
	public delegate void MouseGestureChangeHandler(object sender, IList gestureList);
}
