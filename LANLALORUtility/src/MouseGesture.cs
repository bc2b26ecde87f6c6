/*
 * Turns cursor movement into a list of direction strokes while a gesture is active. StartGesture
 * resets the shared state and starts a thread-pool timer. Each tick runs Observe, which calls
 * Track under the lock and raises events afterwards. FinishGesture does a last Track, stops the
 * timer and hands back the list. The stroke list, last point, still time and working flag are
 * shared between the caller's thread and the timer thread and are touched only inside _lockObject.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// マウスジェスチャーを認識します。StartGesture から FinishGesture までの間、ObserveSpan ミリ秒ごとに
	/// マウスカーソルの位置を調べ、一定の距離を動いた向きをストローク（"←" "→" "↑" "↓"）にします。
	/// 向きが変わるとストロークを加えて ChangeGesture を起こします。ストロークのあとカーソルが
	/// CANCEL_SPAN ミリ秒止まるとジェスチャーを取り消し、CancelGesuture を起こします。
	/// イベントはタイマーのスレッドで起きます。
	/// </summary>
	public class MouseGesture : IDisposable
	{
		/// <summary>ストロークとみなす移動距離（ピクセル）</summary>
		private const int STROKE_DISTANCE = 20;
		/// <summary>取り消しとみなす停止時間（ミリ秒）</summary>
		private const int CANCEL_SPAN = 1500;

		public event MouseGestureChangeHandler ChangeGesture;
		public event EventHandler CancelGesuture;

		/// <summary>カーソル位置を調べる間隔（ミリ秒）</summary>
		public int ObserveSpan
		{
			set { _observeSpan = value; }
		}
		private int _observeSpan = 100;

		private System.Threading.Timer _timer;
		private object _lockObject = new object();
		private ArrayList _gestureList = new ArrayList();
		private Point _lastPoint;
		private int _stillTime;
		private bool _working;

		public MouseGesture()
		{
			// Created stopped; nothing is sampled until StartGesture sets the period.
			_timer = new System.Threading.Timer(new TimerCallback(Observe), null, Timeout.Infinite, Timeout.Infinite);
		}

		/// <summary>
		/// 現在のカーソル位置からジェスチャーの認識を始めます。
		/// </summary>
		public void StartGesture()
		{
			lock(_lockObject)
			{
				_gestureList = new ArrayList();
				_lastPoint = Cursor.Position;
				_stillTime = 0;
				_working = true;
				// ObserveSpan is read here, so a new value takes effect only at the next
				// StartGesture.
				_timer.Change(_observeSpan, _observeSpan);
			}
		}

		/// <summary>
		/// 認識を終え、それまでのストロークの一覧を返します（取り消されていれば空です）。
		/// </summary>
		public IList FinishGesture()
		{
			lock(_lockObject)
			{
				if(_working)
				{
					bool cancel;
					// Catches movement made since the last tick; a cancel found here raises no
					// event.
					Track(out cancel);
				}
				_working = false;
				_timer.Change(Timeout.Infinite, Timeout.Infinite);
				// Returns the live list rather than a copy. It is empty after a cancel, because
				// Track replaced it.
				return _gestureList;
			}
		}

		private void Observe(object state)
		{
			IList changedList = null;
			bool cancel = false;
			lock(_lockObject)
			{
				// A tick already queued when the timer was stopped can still arrive; it is ignored
				// once _working is false.
				if(!_working)
				{
					return;
				}
				changedList = Track(out cancel);
			}
			// Events are raised after the lock is released, so handlers never run while the
			// gesture state is locked.
			if(changedList != null && ChangeGesture != null)
			{
				ChangeGesture(this, changedList);
			}
			if(cancel && CancelGesuture != null)
			{
				CancelGesuture(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// カーソルの移動をストロークにします。ストロークが増えたらその一覧の写しを返します。
		/// </summary>
		private IList Track(out bool cancel)
		{
			cancel = false;
			Point point = Cursor.Position;
			int dx = point.X - _lastPoint.X;
			int dy = point.Y - _lastPoint.Y;
			// Distances are measured from the point of the last stroke, not the last tick. Slow
			// drift therefore builds up until it reaches 20 pixels on one axis, and until then the
			// cursor counts as still. With the default 100 ms span, 15 such ticks after at least
			// one stroke reach 1500 ms and cancel.
			if(Math.Abs(dx) < STROKE_DISTANCE && Math.Abs(dy) < STROKE_DISTANCE)
			{
				_stillTime += _observeSpan;
				if(_gestureList.Count > 0 && _stillTime >= CANCEL_SPAN)
				{
					_gestureList = new ArrayList();
					_working = false;
					_timer.Change(Timeout.Infinite, Timeout.Infinite);
					cancel = true;
				}
				return null;
			}
			string stroke;
			// The larger axis wins, and a tie counts as horizontal. Moving from (100,100) to
			// (130,110) gives "→"; then moving on to (125,140) gives "↓".
			if(Math.Abs(dx) >= Math.Abs(dy))
			{
				stroke = (dx < 0) ? "←" : "→";
			}
			else
			{
				stroke = (dy < 0) ? "↑" : "↓";
			}
			_lastPoint = point;
			_stillTime = 0;
			// A repeated direction only extends the current stroke, so the same arrow is never
			// recorded twice in a row and no event is raised.
			if(_gestureList.Count > 0 && (string)_gestureList[_gestureList.Count - 1] == stroke)
			{
				return null;
			}
			_gestureList.Add(stroke);
			// Handlers receive this copy, so later strokes do not change a list they have kept.
			return (IList)_gestureList.Clone();
		}

		public void Dispose()
		{
			_timer.Dispose();
		}
	}
}
