/*
 * Shows file tasks as rows of a details list, with each row's Tag holding its FileTask, and
 * follows each task through its states by the text in the row's status column. AddItem subscribes
 * to the task's events. Start, end and error events raised off the UI thread are posted to it, and
 * there they recolour the row, set its status and trigger an action on the mascot form. The status
 * strings are the shared state that undo, the finished check and the cleanup all test. A change of
 * selection rebuilds a tooltip that summarises the chosen task.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FileTaskListView の概要の説明です。
	/// </summary>
	[ToolboxBitmap(typeof(ListView))]
	public class FileTaskListView : ListView
	{		
		public event EventHandler TaskComplete;
		public event LanlalorFileEventHandler StatusChange;
		public event LanlalorFileEventHandler OnError;

		/// <summary>
		/// Set when a task starts and cleared when that same task ends; volatile so a read from
		/// another thread sees the latest write.
		/// </summary>
		private volatile FileTask _executingFileTask = null;
		public FileTask ExecutingFileTask
		{
			get { return _executingFileTask; }
		}
		public FileTask SelectedFileTask
		{
			get
			{				
				// With MultiSelect off, index 0 is the only selected row.
				if(this.SelectedItems.Count > 0)
				{
					return (FileTask)this.SelectedItems[0].Tag;
				}
				else
				{
					return null;
				}
			}
		}
		
		#region UIプロパティ
		/// <summary>
		/// Undoが可能か
		/// </summary>
		public bool CanUndoSelectedItem
		{
			// Column 3 holds the status text, and only a row showing "完了" counts as done.
			get
			{
				// 選択しているアイテム === 成功し、かつ、Kill以外
				return (this.SelectedItems.Count > 0
					&& this.SelectedItems[0].SubItems[3].Text == "完了"
					&& !(this.SelectedFileTask.CmdType == LanlalorFileCommandTypeEnum.Delete));
			}
		}
		/// <summary>
		/// 選択しているタスクが実行された場合true。（リピート機能で使用）
		/// </summary>
		public bool IsSelectedItemExecuting
		{
			get
			{				
				// A reference comparison, so it is true only for the very task object now running.
				return (this.SelectedItems.Count > 0 && this.SelectedFileTask == this.ExecutingFileTask);
			}
		}

		/// <summary>
		/// すべてListのリストが完了したらtrue
		/// </summary>
		public bool FinishedTask
		{
			get
			{
				// A row at "スタンバイ" or "実行中" makes this false; an empty list returns true.
				foreach(ListViewItem i in this.Items)
				{
					if(i.SubItems[3].Text != "完了"
						&& i.SubItems[3].Text != "エラー")
					{
						return false;
					}
				}
				return true;
			}
		}
		#endregion

		public FileTaskListView()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			// UI
			this.MultiSelect = false;
			this.FullRowSelect = true;
			this.View = View.Details;		
			this.SmallImageList = imageList;
			this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;


			
			// Column order is fixed: 0 source, 1 target, 2 type, 3 status, 4 total time. Every
			// SubItems index in this class relies on it.
			this.Columns.Add("ソース",100,HorizontalAlignment.Left);
			this.Columns.Add("ターゲット",100,HorizontalAlignment.Left);
			this.Columns.Add("タイプ",50,HorizontalAlignment.Left);
			this.Columns.Add("ステータス",65,HorizontalAlignment.Left);
			this.Columns.Add("Total Time",80,HorizontalAlignment.Right);
			// The window is made here, on the UI thread, so a task's end seen on its own thread is
			// handed to the UI thread even while the file task tab has never been shown.
			this.CreateHandle();
		}

		#region コンポーネント デザイナで生成されたコード 
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Windows フォーム デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileTaskListView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 100;
			this.toolTip.AutoPopDelay = 6000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 20;

		}
		#endregion
		
		/// <summary>
		/// FileTaskを追加する。
		/// </summary>
		/// <param name="fileTask"></param>
		public void AddItem(FileTask fileTask)
		{
			// These subscriptions are how the row learns of the task's progress; GetListViewItem
			// later finds the row again through Tag.
			fileTask.OnStart += new EventHandler(fileTask_OnStart);
			fileTask.OnEnd += new EventHandler(fileTask_OnEnd);
			fileTask.OnError += new LanlalorFileEventHandler(fileTask_OnError);
			fileTask.OnRename += new LanlalorFileRenameHandler(fileTask_OnRename);
			fileTask.StatusChange += new LanlalorFileEventHandler(fileTask_StatusChange);

			// Several sources are joined into one cell, for example "a.txt, b.txt". The row starts
			// at "スタンバイ" with an empty time cell.
			string[] str = new string[5] 
							{
								String.Join(", ", fileTask.SourceArray), 
								fileTask.Dest, 
								fileTask.GetCommandTypeName(),
								"スタンバイ",
								String.Empty
							};
			// The icon index is the command type's enum value minus one, so a value of 1 selects
			// the first image.
			this.Items.Add(new ListViewItem(str,(int)fileTask.CmdType - 1){Tag = fileTask});

			this.Refresh();
		}

		/// <summary>
		/// シェル操作の完了したアイテムを表示する
		/// </summary>
		/// <param name="fileTask"></param>
		public void AddCompleteShellOperationItem(FileTask fileTask)
		{
			// AddItem has just added this task's row, so the lookup finds it. The row is then
			// marked done at once, with no elapsed time.
			AddItem(fileTask);
			ListViewItem record = GetListViewItem(fileTask);

			record.SubItems[2].Text += "(シェル)"; // タスク種別にシェルを付与
			record.ForeColor = Color.Green;
			record.SubItems[3].Text = "完了";

			record.EnsureVisible();
		}

		/// <summary>
		/// 完了したり、エラー状態のアイテムを削除する
		/// </summary>
		public void RemoveFinishedItem()
		{
			// Items are removed while walking a copy of the rows (Mono walks the live collection and
			// would skip the row after each removed one); the remove condition depends on the exact
			// status text, so any change to these strings must match every place that sets or tests them.
			foreach(ListViewItem i in new System.Collections.ArrayList(this.Items))
			{
				if(i.SubItems[3].Text == "完了"
					|| i.SubItems[3].Text == "エラー")
				{
					i.Tag = null;		//念のため Taskへの参照を破棄
					i.Remove();
				}					
			}
		}

		/// <summary>
		/// 選択しているアイテムを削除する（FileTaskの解放も行う）
		/// </summary>
		public void RemoveSelectedItem()
		{
			if(this.SelectedItems.Count > 0)
			{
				// The task is removed from the FileTaskService before its row and Tag link are
				// dropped.
				FileTask task = (FileTask)this.SelectedItems[0].Tag;				
				ServiceManager.GetInstance().FileTaskService.Remove(task);
				this.SelectedItems[0].Tag = null;
				this.SelectedItems[0].Remove();
			}
		}

		/// <summary>
		/// 選択しているアイテムでもう一度タスクを実行する
		/// </summary>
		public void RepeatSelectedItem()
		{
			if(this.SelectedItems.Count > 0)
			{
				FileTask task = (FileTask)this.SelectedItems[0].Tag;

				// The repeat builds a fresh task from the same sources, target and command type.
				// It is not the finished object run again.
				FileTask newTask = new FileTask(task.SourceArray,task.Dest,task.CmdType);
				// スキップと重複処理だけは引き継ぐ
				newTask.OverWriteType = task.OverWriteType;
				newTask.Filter = task.Filter;
				FileController.GetInstance().AddFileTask(newTask);
			
			}

		}

		/// <summary>
		/// 選択しているアイテムのターゲットを取得
		/// </summary>
		/// <returns></returns>
		public string GetSelectedTargetPath()
		{
			// Empty when nothing is selected or when the selected task is a Delete.
			string target = string.Empty;

			if(this.SelectedItems.Count > 0)
			{
				FileTask task = (FileTask)this.SelectedItems[0].Tag;

				// Killはターゲットは存在しない。
				if(task.CmdType != LanlalorFileCommandTypeEnum.Delete)
				{
					target = task.Dest;
				}
				
			}
			return target;
		
		}
	

		private ListViewItem GetListViewItem(FileTask fileTask)
		{
			// A linear search by reference; returns null when no row holds this task.
			foreach(ListViewItem i in this.Items)
			{
				FileTask task = (FileTask)i.Tag;
				if(task == fileTask)
				{
					return i;
				}				
			}
			return null;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			if(this.SelectedItems.Count > 0)
			{
				FileTask task = (FileTask)this.SelectedItems[0].Tag;
				string tipString = 
					"ソース　　: {0}\n" +
					"フィルタ  : {1}\n\n" +
					"ターゲット: {2}\n\n" +
					"タイプ　　: {3}\n" +
					"ステータス: {4}\n" +
					"総ファイル数　　　:{5}\n" +
					"処理ファイル数　 :{6}\n" +
					"スキップファイル数:{7}\n" +
					"処理開始:{8}\n" + 
					"処理終了:{9}\n";

				// 表示プロパティ作成
				string sourceList;
				// Lists longer than 20 are cut. For 25 sources, 20 lines are shown, then "...
				// 全25ファイル".
				if(task.SourceArray.Length > 20)
				{
					string[] bufArray = new string[20];
					System.Array.Copy(task.SourceArray,bufArray,20);
					sourceList = string.Join("\n　　　　　　", bufArray);
					sourceList += string.Format("\n... 全{0}ファイル",task.SourceArray.Length);

				}
				else
				{
					sourceList = string.Join("\n　　　　　　", task.SourceArray);
				}
				
				// The status comes from the row's column 3 and not from the task, so it matches
				// what the list shows.
				tipString = string.Format(tipString
					,sourceList
					,task.Filter
					,task.Dest
					,task.GetCommandTypeName()
					,this.SelectedItems[0].SubItems[3].Text
					,task.AllFileCount
					,task.ProcessedFileCount
					,task.SkipFileCount
					,task.StartTimeString
					,task.EndTimeString);

				// One tooltip covers the whole control and is replaced on each selection change.
				this.toolTip.SetToolTip(this, tipString);
				
			}
			else
			{
				this.toolTip.RemoveAll();
			}

		}

		/// <summary>
		/// ファイルタスクが開始したとき
		/// </summary>
		private void fileTask_OnStart(object sender, EventArgs e)
		{
			// Raised on the task's thread: the row is changed on the UI thread, as on OnEnd.
			if(this.InvokeRequired)
			{
				// The call re-enters this handler on the UI thread with the same arguments.
				this.BeginInvoke(new EventHandler(fileTask_OnStart),new object[]{sender,e});
				return;
			}
			if(this.Items.Count > 0)
			{
				_executingFileTask = (FileTask)sender;
				ListViewItem record = GetListViewItem(this.ExecutingFileTask);
				record.ForeColor = Color.Blue;
				record.SubItems[3].Text = "実行中";

				record.EnsureVisible();

				// Command types other than Copy, Move and Delete leave the action at Normal.
				CharaActionEnum charaAction = CharaActionEnum.Normal;
				// UIタスクのため直接マスコットキャラにアクセスしても良し
				if(_executingFileTask.CmdType == LanlalorFileCommandTypeEnum.Copy)
				{
					charaAction = CharaActionEnum.Copy;
				}
				else if(_executingFileTask.CmdType == LanlalorFileCommandTypeEnum.Move)
				{
					charaAction = CharaActionEnum.Move;					
				}
				else if(_executingFileTask.CmdType == LanlalorFileCommandTypeEnum.Delete)
				{
					charaAction = CharaActionEnum.Kill;
				}
				FileController.GetInstance().CharaForm.PerformAction(charaAction);
			}
		}
		/// <summary>
		/// ファイルタスクが終了したとき 
		/// </summary>
		private void fileTask_OnEnd(object sender, EventArgs e)
		{
			if(this.InvokeRequired)
			{
				// The end is posted to OnFileTaskEnd on the UI thread as a typed delegate carrying
				// only the task.
				this.BeginInvoke((FileTaskEventHandler)OnFileTaskEnd,new object[]{(sender as FileTask)});
			}


		}
		private void OnFileTaskEnd(FileTask fileTask)
		{
			try
			{
				if(this.Items.Count > 0)
				{
					ListViewItem record = GetListViewItem(fileTask);
					if(record != null)
					{
						// A row already at "エラー" keeps its red colour and status, gets no total
						// time, and does not trigger the completion action.
						if(record.SubItems[3].Text != "エラー") // エラー状態の時は、最後のステータス表示消さない。
						{
							record.ForeColor = Color.Green;
							record.SubItems[3].Text = "完了";
							// Seconds rounded to two places, for example 3.14159 becomes "3.14秒".
							record.SubItems[4].Text = Math.Round(fileTask.TotalTime.TotalSeconds,2) + "秒";
							record.EnsureVisible();

							FileController.GetInstance().CharaForm.PerformAction(CharaActionEnum.TaskComplete);
						}
					}

					this.Refresh();				
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged rather than rethrown, so the finally block still runs.
				LanlalorLogger.GetInstance().FileWrite("FileTaskListView:fileTask_OnEndでエラー発生",ex);
			}
			finally
			{
				// The executing task is cleared only when it is this task, so the end of one task
				// does not clear a different running task.
				if(_executingFileTask == fileTask)
				{
					_executingFileTask = null;
				}

				// TaskComplete is raised whether or not the row was found or an exception was
				// logged, with the finished task as sender.
				if(this.TaskComplete != null)
				{
					this.TaskComplete(fileTask,EventArgs.Empty);
				}
			}
			
		}
		/// <summary>
		/// ファイルタスク処理中にエラーが起きたとき
		/// </summary>
		private void fileTask_OnError(object sender, LanlalorFileEventArgs e)
		{
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new LanlalorFileEventHandler(fileTask_OnError),new object[]{sender,e});
				return;
			}
			if(this.Items.Count > 0)
			{
				// The row is set to "エラー" here, which is what later stops OnFileTaskEnd from
				// overwriting it.
				ListViewItem record = GetListViewItem((FileTask)sender);
				record.ForeColor = Color.Red;
				record.SubItems[3].Text = "エラー";
				FileController.GetInstance().CharaForm.PerformAction(CharaActionEnum.Error);
								
				this.Refresh();				
			}
			// Listeners are notified even when the list has no rows.
			if(this.OnError != null)
			{
				this.OnError(sender, e);
			}
		}

		private void fileTask_StatusChange(object sender, LanlalorFileEventArgs e)
		{
			// Not moved to the UI thread, so subscribers run on whichever thread the task raised
			// the event.
			if(this.StatusChange != null)
			{
				this.StatusChange(sender, e);
			}
		}

		/// <summary>
		/// ファイルタスクでrename操作が起きた時に、
		/// Undoの為の履歴を作成する。
		/// </summary>
		private void fileTask_OnRename(object sender, string source, string dest)
		{
			// Each rename is recorded as a source/dest pair in the shared history, on the thread
			// that raised it.
			FileController.GetInstance().RenameHistoryHolder.AddHistory(source,dest);
		}
	}
}
