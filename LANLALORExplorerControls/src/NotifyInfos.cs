using System;

namespace LANLALOR.ExplorerControls
{
	/// <summary>
	/// シェルの変更通知の内容です。
	/// </summary>
	public class NotifyInfos
	{
		private int _notification;
		private string _item1;

		internal NotifyInfos(int notification, string item1)
		{
			_notification = notification;
			_item1 = item1;
		}

		/// <summary>イベントの種類 (SHCNE_*)</summary>
		public int Notification
		{
			get { return _notification; }
		}

		/// <summary>変わったアイテムのパス (名前の変更では元のパス)</summary>
		public string Item1
		{
			get { return _item1; }
		}
	}
}
