using System;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ごみ箱の変動を観測のためのクラスです。
	/// </summary>
	public class RecycleBoxWatcher
	{
		/// <summary>
		/// 待機する時間（ミリ秒）
		/// </summary>
		public int ObserveSpan
		{
			get
			{
				return _observeSpan;
			}
			set
			{
				_observeSpan = value;
			}
		}
		/// <summary>
		/// Default poll interval of 2000 ms between recycle-bin checks.
		/// </summary>
		private int _observeSpan = 2000;

		/// <summary>
		/// ごみ箱の変化が起こった時に発生するイベント
		/// </summary>
		public event EventHandler OnRecycleBoxChange;

		/// <summary>
		/// ごみ箱の情報
		/// </summary>
		private Win32.LPSHQUERYRBINFO _info;

		/// <summary>
		/// 監視のオンオフ
		/// </summary>
		private bool _enabledEvent = true;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public RecycleBoxWatcher()
		{
			_info = Win32.GetRecycleInfoAll();
		}

		/// <summary>
		/// ごみ箱を監視します
		/// </summary>
		public void StartObservation()
		{
			// Blocks the calling thread until StopObservation clears the flag, so it must not run
			// on the UI thread.
			_enabledEvent = true;

			while(_enabledEvent)
			{
				bool isChange = IsChangeRecycleBox();
				if (isChange && OnRecycleBoxChange != null)
				{
					// Raised on the polling thread; handlers that touch controls must marshal to
					// the UI thread.
					OnRecycleBoxChange(this, EventArgs.Empty);
				}
				DateTimeUtility.WaitTime(ObserveSpan);
			}
		}

		/// <summary>
		/// ごみ箱の監視を停止します
		/// </summary>
		public void StopObservation()
		{
			_enabledEvent = false;
		}

		/// <summary>
		/// ごみ箱が変化したかどうか
		/// </summary>
		/// <returns></returns>
		private bool IsChangeRecycleBox()
		{
			Win32.LPSHQUERYRBINFO prevInfo = _info;
			_info = Win32.GetRecycleInfoAll();
			// A change is any difference in item count or total size from the previous poll; a
			// change that restores both values between polls goes unseen.
			return (prevInfo.i64NumItems != _info.i64NumItems || prevInfo.i64Size != _info.i64Size);
		}
	}

}
