/*
 * Runs queued FileTask objects one at a time in the background. A polling thread started by the
 * constructor checks the queue every 300 ms. It dequeues a task, starts its Invoke on a separate
 * thread and blocks until the task raises OnEnd or OnAbort, whose handlers clear _isWorking and
 * release the wait. Remove only marks a queued task, which is discarded when its turn comes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// ファイルタスク
	/// </summary>
	public class FileTaskService
	{
		private Queue _fileTaskQueue;

		private Thread _thread;
		/// <summary>
		/// Tasks marked by Remove, checked and cleared when they are dequeued.
		/// </summary>
		private ArrayList _removeList;

		/// <summary>
		/// Written by the task's event handlers on the task's thread, and read by the polling loop
		/// and IsRemain.
		/// </summary>
		private volatile bool _isWorking = false;
		private LanlalorLogger _log = LanlalorLogger.GetInstance();

		private ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

		public FileTaskService()
		{
			_fileTaskQueue = new Queue();
			_removeList = new ArrayList();
			_thread = new System.Threading.Thread(new ThreadStart(this.Process));
			_thread.Name = "FileTaskServiceProcess";
			_thread.IsBackground = true;
			_thread.ApartmentState = System.Threading.ApartmentState.STA;
			_thread.Start();
		}

		public int QueueingCount
		{
			get 
			{
				lock (_fileTaskQueue.SyncRoot)
				{
					return _fileTaskQueue.Count;
				}
			}
		}

		public bool IsRemain
		{
			get 
			{ 
				// True while a task waits in the queue or one is running.
				return (this.QueueingCount > 0 || _isWorking);
			}
		}

		public void Add(FileTask fileTask)
		{
			// 排他制御
			lock (_fileTaskQueue.SyncRoot)
			{
				_fileTaskQueue.Enqueue(fileTask);
			}
		}

		/// <summary>
		/// Returns false once the task has left the queue, so a running or finished task is not
		/// affected.
		/// </summary>
		public bool Remove(FileTask fileTask)
		{
			// 排他制御
			lock (_fileTaskQueue.SyncRoot)
			{
				if (_fileTaskQueue.Contains(fileTask))
				{
					_removeList.Add(fileTask);
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// A second call finds _thread null; the resulting exception is caught, so the call does
		/// nothing.
		/// </summary>
		public void Stop()
		{
			try
			{
				_thread.Abort();
				_thread.Join();
			}
			catch
			{
				// do nothing
			}
			finally
			{
				_thread = null;
			}
		}

		private FileTask GetFileTask()
		{
			lock (_fileTaskQueue.SyncRoot)
			{
				return _fileTaskQueue.Dequeue() as FileTask;
			}
		}

		private delegate void FileTaskExeuteHandler();

		private void Process()
		{
			while(true)
			{
				if (_fileTaskQueue.Count >  0 && !_isWorking)
				{
					// The event is reset before the child starts, and the handlers are attached
					// before Start, so a signal from the previous task cannot end this wait early.
					_manualResetEvent.Reset();
					FileTask item = this.GetFileTask();

					if (_removeList.Contains(item))
					{
						_removeList.Remove(item);
					}
					else
					{
						_isWorking = true;

						item.OnEnd += new EventHandler(this.fileTask_OnEnd);
						item.OnAbort += new EventHandler(this.fileTask_OnAbort);

						Thread childThread = new Thread(new ThreadStart(item.Invoke));
						childThread.Name = "FileTaskInvoke";
						childThread.IsBackground = true;
						childThread.Start();

						_manualResetEvent.WaitOne();
					}
				}

				DateTimeUtility.WaitTime(300);
			}
		}

		private void fileTask_OnEnd(object sender, EventArgs e)
		{
			_isWorking = false;
			_manualResetEvent.Set();
		}

		private void fileTask_OnAbort(object sender, EventArgs e)
		{
			_isWorking = false;
			_manualResetEvent.Set();
		}
	}
}
