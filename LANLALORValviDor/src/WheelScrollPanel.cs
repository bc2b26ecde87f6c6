/*
 * A Panel whose protected OnMouseWheel is exposed, so other controls can pass wheel input on to
 * it.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	public class WheelScrollPanel : Panel
	{
        /// <summary>
        /// マウスホイールイベントを通知を発生させる
        /// </summary>
        /// <param name="e"></param>
        public void RaiseMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
	}
}
