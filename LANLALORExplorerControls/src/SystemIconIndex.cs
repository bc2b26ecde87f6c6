using System;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// システムイメージリストでのアイコンとオーバーレイの位置です。
	/// </summary>
	public class SystemIconIndex
	{
		private int _iconIndex;
		private int _overlayIndex;

		internal SystemIconIndex(int iconIndex, int overlayIndex)
		{
			_iconIndex = iconIndex;
			_overlayIndex = overlayIndex;
		}

		/// <summary>アイコンの位置。見つからなければ -1 です。</summary>
		public int IconIndex
		{
			get { return _iconIndex; }
		}

		/// <summary>オーバーレイの番号 (0 はなし、2 はショートカットの矢印)</summary>
		public int OverlayIndex
		{
			get { return _overlayIndex; }
		}
	}
}
