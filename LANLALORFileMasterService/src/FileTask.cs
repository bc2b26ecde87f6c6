/*
 * Describes one file operation over a list of sources and one destination, checks it, runs it, and
 * builds the task that reverses it. ValidateFileTask throws with a user message on bad paths and
 * may ask about overwrites. For a move on one drive, it may move the items itself and report the
 * task complete. Invoke turns each source into a LanlalorFileRequest, runs them through one
 * LanlalorFile whose events it relays, adds its counts to the totals and keeps it.
 * CreateUndoFileTask reads the kept requests, so it needs a finished Invoke or shell move first.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// FileTask の概要の説明です。
	/// </summary>
	public class FileTask
	{
		/// <summary>
		/// When true, ValidateOverwrite asks about each source whose target already exists; when
		/// false, no prompt is shown and every source takes the task's overwrite type.
		/// </summary>
		public static bool IsOverWriteConfirm = true;

		public event LanlalorFileRenameHandler OnRename;
		/// <summary>
		/// Invoke raises OnStart before any request is built and OnEnd after the run, failed or
		/// aborted runs included. FileTaskService waits for OnEnd or OnAbort before it starts its
		/// next task.
		/// </summary>
		public event EventHandler OnStart;
		public event EventHandler OnEnd;
		public event EventHandler OnAbort;
		public event LanlalorFileEventHandler StatusChange;
		public event LanlalorFileEventHandler OnError;
		/// <summary>
		/// Separates several source paths packed into one string for the string constructors, e.g.
		/// "C:\a.txt|C:\b" gives two sources.
		/// </summary>
		public const char SEPARATOR = '|'; 

		// private
		private string[] _sourceArray = null;
		private string _dest = string.Empty;
		/// <summary>
		/// Holds one overwrite type per kept source, filled by ValidateOverwrite and read by Invoke
		/// at the same index. It is null until validation runs, and requests then keep their
		/// default type.
		/// </summary>
		private OverWriteTypeEnum[] _overWriteTypeArray = null;
		private LanlalorFileCommandTypeEnum _cmdType = LanlalorFileCommandTypeEnum.Copy;
		private OverWriteTypeEnum _overWriteType = OverWriteTypeEnum.Diff;

		private DateTime _startTime = DateTime.MinValue;
		private DateTime _endTime = DateTime.MinValue;


		/// <summary>
		/// Set while Invoke's LanlalorFile runs so Abort can reach it. It is cleared after the run
		/// or when that file reports an error.
		/// </summary>
		LanlalorFile _executingLanlalorFile = null;
		/// <summary>
		/// Set by Abort so that Invoke can tell an aborted run from a failed one when
		/// LanlalorFile.Invoke returns false.
		/// </summary>
		private bool _isAbort = false;

		/// <summary>
		/// Each LanlalorFile that ran, or that a shell move recorded, is kept here;
		/// CreateUndoFileTask reads their requests.
		/// </summary>
		private IList _lanlalorFileList = new ArrayList();

		/// <summary>
		/// The counts are added to on each Invoke, so running a task twice sums both runs.
		/// </summary>
		private int _allFileCount = 0;
		private int _processedFileCount = 0;
		private int _skipFileCount = 0;

		private bool _confirmSameDriveMove = false;

		/// <summary>
		/// Invoke sets this when the sources do not all share one parent folder; the undo of a move
		/// then sends each item back on its own.
		/// </summary>
		private bool _isMultiSource = false;
		/// <summary>
		/// Set after ValidateFileTask carried out a same-drive move itself; GetCommandTypeName then
		/// adds a shell marker to the name.
		/// </summary>
		private bool _isShellOpration = false;

		private string _filter = string.Empty;

		/// <summary>
		/// Maps a source path to a full destination path chosen in the overwrite dialog;
		/// StringDictionary keys are case-insensitive.
		/// </summary>
		private StringDictionary _renameMap = new StringDictionary();

		private string _applicationName;

		// 定数
		public const string MSG_CONTINUE = "{0}中にエラーが発生しました。";

		/// <summary>
		/// Prefix for a copy made into the source's own folder; the second form carries a number
		/// for repeated copies.
		/// </summary>
		public const string COPY_PREFIX = "コピー ～ ";
		public const string COPY_PREFIX_FILTER = "コピー ({0}) ～ ";


		public FileTask(string[] sourceArray, string dest, LanlalorFileCommandTypeEnum cmdType)
		{
			_sourceArray = sourceArray;
			_dest = dest;
			_cmdType = cmdType;
			_applicationName = ServiceManager.GetInstance().ApplicationName;
		}
	
		public FileTask(string source, string dest, LanlalorFileCommandTypeEnum cmdType)
		{
			// Splitting an empty string gives one empty source rather than none.
			_sourceArray = source.Split(SEPARATOR);
				
			_dest = dest;
			_cmdType = cmdType;
			_applicationName = ServiceManager.GetInstance().ApplicationName;
		}
	

		/// <summary>
		/// Runs the string constructor first, then sets the type that ValidateOverwrite copies to
		/// every source.
		/// </summary>
		public FileTask(string source, string dest, LanlalorFileCommandTypeEnum cmdType, OverWriteTypeEnum overWriteType) : this(source, dest, cmdType)
		{
			this._overWriteType = overWriteType;
		}

		public string[] SourceArray
		{
			set { _sourceArray = value; }
			get { return _sourceArray; }
		}

		public string Dest
		{
			set { _dest = value; }
			get { return _dest; }
		}

		public LanlalorFileCommandTypeEnum CmdType
		{
			set { _cmdType = value; }
			get { return _cmdType; }
		}

		public OverWriteTypeEnum OverWriteType
		{
			set { _overWriteType = value; }
			get { return _overWriteType; }
		}

		public TimeSpan TotalTime
		{
			// Both times stay DateTime.MinValue until Invoke sets them. The result is zero before
			// a run and negative while a run is in progress.
			get { return _endTime - _startTime; }
		}

		public IList LanlalorFileList
		{
			get { return _lanlalorFileList; }
		}

		public int AllFileCount
		{
			set { _allFileCount = value; }
			get { return _allFileCount; }
		}

		public int ProcessedFileCount
		{
			set { _processedFileCount = value; }
			get { return _processedFileCount; }
		}

		public int SkipFileCount
		{
			set { _skipFileCount = value; }
			get { return _skipFileCount; }
		}

		public bool ConfirmSameDriveMove
		{
			set { _confirmSameDriveMove = value; }
			get { return _confirmSameDriveMove; }
		}

		public bool IsShellOpration
		{
			get { return _isShellOpration; }
		}

		public DateTime StartTime
		{
			get { return _startTime; }
		}

		public string StartTimeString
		{
			get 
			{
				// Empty before Invoke starts; the hour in the formatted text has no leading zero.
				if (_startTime == DateTime.MinValue)
				{
					return string.Empty;
				}
				else
				{
					return _startTime.ToString("yyyy/MM/dd H:mm:ss");
				}
			}
		}

		public DateTime EndTime
		{
			get { return _endTime; }
		}

		public string EndTimeString
		{
			get 
			{
				if (_endTime == DateTime.MinValue)
				{
					return string.Empty;
				}
				else
				{
					return _endTime.ToString("yyyy/MM/dd H:mm:ss");
				}
			}
		}

		public string Filter
		{
			set { _filter = value; }
			get { return _filter; }
		}

		public StringDictionary RenameMap
		{
			set { _renameMap = value; }
			get { return _renameMap; }
		}

		/// <summary>
		/// Runs the task on the calling thread and blocks until the LanlalorFile finishes. A
		/// failure or an abort is shown as a warning box rather than thrown, and OnEnd is raised
		/// once the run returns.
		/// </summary>
		public void Invoke()
		{
			
			_startTime = DateTime.Now;

			// イベントを発生させる
			if (OnStart != null)
			{
				OnStart(this, EventArgs.Empty);
			}


			string firstSourceParent = string.Empty;

			// One request per current source; after ValidateOverwrite, these are only the sources
			// that were kept.
			LanlalorFileRequest[] requestArray = new LanlalorFileRequest[_sourceArray.Length];

			// 初期化
			for (int i=0; i<requestArray.Length; i++)
			{
				string source = _sourceArray[i];
				requestArray[i] = new LanlalorFileRequest();

				requestArray[i].Source = GetCorrectPath(source);
				requestArray[i].Dest = _dest;
				requestArray[i].IsCopyRoot = this.IsCopyRootSource(source);
				requestArray[i].Filter = this.Filter;
				
				// The array exists only after ValidateOverwrite. It is never shorter than
				// _sourceArray, because dropped sources shorten only the latter.
				if (_overWriteTypeArray != null)
				{
					requestArray[i].OverWriteType = _overWriteTypeArray[i];
				}

				// The copy prefix is applied first, so a RenameMap entry for the same source
				// overrides the prefixed destination.
				AppendCopyPrefix(ref requestArray[i]);
				SwitchDestPath(ref requestArray[i]);

				// Compares each source's parent with the first one. For example, "C:\a\x.txt" and
				// "C:\b\y.txt" set _isMultiSource, while two files in "C:\a" do not.
				if (firstSourceParent == string.Empty)
				{
					firstSourceParent = FileUtility.GetParentDir(source);
				}
				else
				{
					if (firstSourceParent != FileUtility.GetParentDir(source))
					{
						_isMultiSource = true;
					}
				}
			}

			// One LanlalorFile does the actual work on all requests, and its events are relayed
			// through the handlers at the end of this class.
			LanlalorFile file = new LanlalorFile(requestArray, _dest, _cmdType);
			file.OnError += new LanlalorFileEventHandler(lanlalorFile_OnError);
			file.OnRename += new LanlalorFileRenameHandler(lanlalorFile_OnRename);
			file.StatusChange += new LanlalorFileEventHandler(lanlalorFile_StatusChange);
			// Abort can reach the running file only from here until the run ends.
			_executingLanlalorFile = file;

			// 実行結果 ファイルタスク成功 or 失敗
			if (file.Invoke() == false)
			{	
				// 中止
				if (_isAbort)
				{
					MsgBoxManager.ShowWarning(_applicationName, "ファイルタスクを中止しました。");
				}
				else
				{
					// エラー
					MsgBoxManager.ShowWarning(_applicationName, string.Format(MSG_CONTINUE, GetCommandTypeName()));
				}
			}

			// 移動の場合、移動前と移動後のカウント数が足し算されてしまう。
			// よって、便宜してカウント数を1/2にする
			if (_cmdType == LanlalorFileCommandTypeEnum.Move)
			{
				// Example: moving 10 files reports AllFileCount 20 and adds 10, while the
				// processed count is taken as reported.
				_allFileCount += file.LanlalorFileEventArgs.AllFileCount / 2;
				_processedFileCount += file.LanlalorFileEventArgs.ProcessedFileCount;
				_skipFileCount += file.LanlalorFileEventArgs.SkipFileCount / 2;
			}
			else
			{
				_allFileCount += file.LanlalorFileEventArgs.AllFileCount;
				_processedFileCount += file.LanlalorFileEventArgs.ProcessedFileCount;
				_skipFileCount += file.LanlalorFileEventArgs.SkipFileCount;
			}

			// Kept for CreateUndoFileTask whether the run succeeded or not.
			_lanlalorFileList.Add(file);

			_endTime = DateTime.Now;
			
			_executingLanlalorFile = null;

			// イベントを発生させる
			if (OnEnd != null)
			{
				OnEnd(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns false when no LanlalorFile is running, which includes after it reported an
		/// error. Otherwise it stops the run and sets _isAbort, so Invoke shows the abort message,
		/// and it raises OnAbort at once.
		/// </summary>
		public bool Abort()
		{
			if (_executingLanlalorFile == null)
			{
				return false;
			}

			// 抜ける
			_executingLanlalorFile.Abort();
			_isAbort = true;

			if (OnAbort != null)
			{
				OnAbort(this, EventArgs.Empty);
			}
		
			return true;
		}

		public string GetCommandTypeName()
		{
			string msg = string.Empty;
			// A command without a case here gives an empty name. The shell suffix is added after a
			// same-drive move done in ValidateFileTask.
			switch(_cmdType)
			{
				case LanlalorFileCommandTypeEnum.Copy:
					msg = "コピー";
					break;
				case LanlalorFileCommandTypeEnum.Move:
					msg = "移動";
					break;
				case LanlalorFileCommandTypeEnum.Delete:
					msg = "削除";
					break;
				case LanlalorFileCommandTypeEnum.Kill:
					msg = "完全削除";
					break;
				case LanlalorFileCommandTypeEnum.CopyFolderTree:
					msg = "フォルダ構造コピー";
					break;
			}

			if (_isShellOpration)
			{
				msg += "(シェル)";
			}

			return msg;
		}

		/// <summary>
		/// バリデートチェック
		/// </summary>
		/// <returns></returns>
		public FileTaskValidResult ValidateFileTask()
		{
			// Invalid paths throw ApplicationException with a message for the user. ValidSuccess
			// false in the result means the user cancelled or no source was left. IsTaskComplete
			// true means the move was already done here.
			FileTaskValidResult result = new FileTaskValidResult();
			result.IsTaskComplete = false;
			result.ValidSuccess = true;

			bool isBigFileToFatDestinanion = false;
			// File sizes are checked only when the destination is not NTFS, and checking stops
			// once one oversized file is found; folders are not measured.
			bool isFatDestinanion = !LanlalorFile.IsNtfsFileType(_dest);
			foreach (string source in _sourceArray)
			{
				// 存在チェック
				if (!LanlalorDirectory.ExistsFileOrDir(GetCorrectPath(source)))
				{
					throw new ApplicationException(string.Format("コピー元「{0}」はすでに存在しません。", GetCorrectPath(source)));
				}

				// FAT32に4GBを超えるファイルチェック
				if (isFatDestinanion)
				{
					if (!isBigFileToFatDestinanion && LanlalorDirectory.ExistsFile(source))
					{
						long sourceFileSize = LanlalorFile.GetFileSize(source);
						// 4294967296 bytes is 4 GiB; the test is strict, so a file of exactly that
						// size passes.
						if (sourceFileSize > 4294967296L)
						{
							isBigFileToFatDestinanion = true;
						}
					}
				}
			}

			////////////////////////
			// バリデート
			switch (_cmdType)
			{
				// コピー
				case LanlalorFileCommandTypeEnum.Copy :

					// FAT32に4GBを超えるファイルがあった 
					if (isBigFileToFatDestinanion)
					{
						throw new ApplicationException("FAT32ドライブに4GB超ファイルをコピーすることはできません。");
					}

					// コピー先 が コピー元 の下(子どもにすること)はできない
					foreach (string source in _sourceArray)
					{
						// The comparison is case-insensitive and prefix-based, so copying a folder
						// into itself or into any of its subfolders is rejected. The folder is
						// looked up under its own name, as the file system may tell case apart.
						string correctSource = FormatUtility.ToUpper(GetCorrectPath(source));
						if (LanlalorDirectory.ExistsDir(GetCorrectPath(source)) &&
							FormatUtility.ToUpper(_dest).StartsWith(correctSource))
						{
							throw new ApplicationException("ここにコピーすることはできません。");
						}
					}

					// コピー先が存在しない場合はエラー
					if (!LanlalorDirectory.ExistsDir(_dest) && !LanlalorDirectory.ExistsDir(FileUtility.GetParentDir(_dest)))
					{
						// Reached only when neither the destination nor its parent exists, so a
						// new folder one level under an existing one is accepted.
						throw new ApplicationException("コピー先が不正です。");
					}

					// Overwrite questions come only after every path check has passed, so no
					// dialog appears for a task that is then rejected.
					result = this.ValidateOverwrite();
					break;

				// 移動
				case LanlalorFileCommandTypeEnum.Move :
					
					// FAT32に4GBを超えるファイルがあった 
					if (isBigFileToFatDestinanion)
					{
						throw new ApplicationException("FAT32ドライブに4GB超ファイルをコピーすることはできません。");
					}

					// Set when any source shares the destination's drive root. All sources then go
					// through the direct move below, including those on other drives.
					string destRoot = FileUtility.GetPathRoot(this._dest);
					bool containsSameRoot = false;
					foreach(string source in _sourceArray)
					{
						string sourceCorrect = GetCorrectPath(source);
						string sourceRoot = FileUtility.GetPathRoot(sourceCorrect);

						// ドライブの移動はできない
						if (sourceCorrect == sourceRoot)
						{
							// Example: a source of "D:\" equals its own root and is rejected.
							throw new ApplicationException(sourceCorrect + "ドライブを移動することはできません。");
						}

						// sourceParent serves both the nested-folder test and the same-folder
						// tests below.
						string sourceParent = FileUtility.GetParentDir(sourceCorrect);
						if (LanlalorDirectory.ExistsFile(sourceCorrect))
						{
							// コピー先とコピー元が同じ
							if (FormatUtility.ToUpper(FileUtility.GetParentDir(sourceCorrect)) == FormatUtility.ToUpper(this._dest))
							{
								throw new ApplicationException("移動元と移動先が同じです。");
							}
						}
						else if (LanlalorDirectory.ExistsDir(sourceCorrect))
						{
							// コピー先とコピー元が同じ
							if (FormatUtility.ToUpper(FileUtility.GetParentDir(sourceCorrect)) == FormatUtility.ToUpper(this._dest)
								|| FormatUtility.ToUpper(sourceCorrect) == FormatUtility.ToUpper(this._dest))
							{
								throw new ApplicationException("移動元と移動先が同じです。");
							}

							// コピー先がコピー元の下
							if (this._dest.StartsWith(sourceCorrect) 
								&& FileUtility.GetParentDir(this._dest) != sourceParent)
							{
								// Reached when the destination starts with a source folder
								// (case-sensitive) and the two parents differ. Source "C:\a" with
								// destination "C:\a\b" is rejected; with "C:\ab" both parents are
								// the same, so it passes.
								throw new ApplicationException("ここに移動することはできません。");
							}
						}

						// コピー先とコピー元が同じ
						if (FormatUtility.ToUpper(sourceParent) == FormatUtility.ToUpper(this._dest))
						{
							throw new ApplicationException("移動元と移動先が同じです。");
						}

						// コピー先が存在しない場合はエラー
						if (!LanlalorDirectory.ExistsDir(this._dest) && !LanlalorDirectory.ExistsDir(FileUtility.GetParentDir(this._dest)))
						{
							throw new ApplicationException("移動先が不正です。");
						}

						if (sourceRoot == destRoot)
						{
							containsSameRoot = true;
						}
					}

					result = this.ValidateOverwrite();
					// A cancelled overwrite dialog, or a list with every source declined, ends
					// validation before any move is tried.
					if (result.IsTaskComplete == false && result.ValidSuccess == false)
					{
						return result;
					}

					// 移動元と移動先が同じパーティション
					if (containsSameRoot)
					{
						// With confirmation off, the direct move is taken. No in the dialog keeps
						// the result from ValidateOverwrite, so the regular Invoke path does the
						// move.
						DialogResult dr = DialogResult.Yes; // 同じパーティションの移動

						if (_confirmSameDriveMove)
						{
							dr = MsgBoxManager.ShowQuestionAllowCancel(System.Windows.Forms.Application.ProductName,
								"同一ドライブ間の移動はエクスプローラーの移動のほうが高速です。\nシェルの移動処理を実行しますか？\n\n[はい] 　　　-> エクスプローラーの移動処理\n[いいえ]　　 -> ValviDorの移動処理\n[キャンセル] -> 移動を中止する");
						}
	
						if (dr == DialogResult.Yes)
						{
							// 移動する
							bool moveSuccess = false;
							// With renames, each source gets its own destination, either its
							// renamed full path or the common folder. Otherwise one destination
							// serves all sources. Lookups use the sources as stored, "\*.*"
							// included.
							if (this.RenameMap.Count > 0)
							{
								string[] destArray = new string[_sourceArray.Length];
								for (int i = 0; i < destArray.Length; i++)
								{
									if (RenameMap.ContainsKey(_sourceArray[i]))
									{
										destArray[i] = RenameMap[_sourceArray[i]];
									}
									else
									{
										destArray[i] = _dest;
									}
								}
								moveSuccess = LanlalorFile.Move(GetCorrectPathArray(_sourceArray), destArray);
							}
							else
							{
								moveSuccess = LanlalorFile.Move(GetCorrectPathArray(_sourceArray), new string[] {_dest});
							}

							// 成功
							if (moveSuccess)
							{
								// No LanlalorFile ran for this move, so its undo data is recorded
								// here, and IsTaskComplete tells the caller the move is already
								// done.
								SetShellMoveUndoInformation();
								_isShellOpration = true;
								result.ValidSuccess = true;
								result.IsTaskComplete = true;
							}
							// 失敗
							else
							{
								result.ValidSuccess = false;
								result.IsTaskComplete = false;
							}
						}
						else if (dr == 	DialogResult.Cancel)
						{
							result.ValidSuccess = false;
							result.IsTaskComplete = false;
						}
					}

					break;

				// 完全削除
				case LanlalorFileCommandTypeEnum.Kill :

					foreach (string source in _sourceArray)
					{
						// Drive roots ("C:\", and "/" here) cannot be wiped, nor their contents given
						// as "C:\*.*", which GetCorrectPath turns into "C:".
						if (GetCorrectPath(source).EndsWith(@":\") || GetCorrectPath(source).EndsWith(":") || GetCorrectPath(source) == "/")
						{
							throw new ApplicationException(GetCorrectPath(source) + "ドライブを削除することはできません。");
						}
					}
					break;

				// フォルダ構造コピー
				// フォルダ以外のもを含んではいけない
				case LanlalorFileCommandTypeEnum.CopyFolderTree :

					foreach (string source in _sourceArray)
					{
						if (LanlalorDirectory.ExistsFile(GetCorrectPath(source)) || 
							!LanlalorDirectory.ExistsDir(GetCorrectPath(source)))
						{
							throw new ApplicationException(GetCorrectPath(source) + "は有効なフォルダではありません。");
						}
					}
					break;
			}
			// Delete, and any command without a case, returns the default valid result after only
			// the checks before the switch.
			return result;
		}

		
		/// <summary>
		/// 上書きチェック
		/// </summary>
		/// <returns></returns>
		private FileTaskValidResult ValidateOverwrite()
		{

			// Sets every source to the task's overwrite type, then, if confirmation is on, asks
			// about each source whose target already exists. Because _overWriteType itself
			// changes, the answer for one source also becomes the type for all later sources.
			FileTaskValidResult result = new FileTaskValidResult();
			result.IsTaskComplete = false;
			result.ValidSuccess = true;

			_overWriteTypeArray = new OverWriteTypeEnum[_sourceArray.Length];
			for (int i=0; i<_overWriteTypeArray.Length; i++)
			{
				_overWriteTypeArray[i] = _overWriteType;
			}

			// 上書き確認
			if (IsOverWriteConfirm)
			{
				StringCollection colStr = new StringCollection();
				bool isDoAllOverWrite = false;
				int index = 0;
				foreach (string source in _sourceArray)
				{
					// Drive roots are never asked about, and after OK no more dialogs appear.
					if (IsOverWriteConfirm && !isDoAllOverWrite && !source.EndsWith(@":\"))
					{
						// Example: "C:\a\b.txt" into "D:\x" gives "D:\x\b.txt". "C:\a\*.*" gives
						// "D:\x\*.*" and, with the wildcard removed, "D:\x" itself, which exists
						// whenever the destination does.
						string dest = Path.Combine(_dest, Path.GetFileName(source));
						dest = dest.Replace(@"\*.*", string.Empty);

						if (source != dest && LanlalorDirectory.ExistsFileOrDir(dest))
						{
							// ダイアログ表示
							ConfirmForm cform = new ConfirmForm(dest, source, this._filter, _cmdType, _overWriteType);
							DialogResult dresult = cform.ShowDialog();
							// No drops the source by skipping both the add and the index step
							// below, so kept sources and their overwrite types stay aligned.
							if (dresult == DialogResult.No)
							{	
								continue;
							}
							else if (dresult == DialogResult.Cancel)
							{	
								// Cancel stops the loop and marks the task invalid; only the
								// sources before this one are kept.
								result.IsTaskComplete = false;
								result.ValidSuccess = false;
								break;
							}
							else if (dresult == DialogResult.OK)
							{
								// 残りは確認しない
								isDoAllOverWrite = true;
								_overWriteType = cform.OverWriteType;
							}
							else if (dresult == DialogResult.Retry)
							{
								// Retry stores a new full destination for this source, which
								// Invoke applies through SwitchDestPath.
								this.RenameMap[source] = cform.RenamedDest;
								_overWriteType = cform.OverWriteType;
							}
							else
							{
								_overWriteType = cform.OverWriteType;
							}
						}
					}
					// 常に有効
					colStr.Add(source);

					// 上書きタイプを記憶
					_overWriteTypeArray[index] = _overWriteType;
					index++;
				}

				// If every source was declined, there is nothing to do and the result is invalid.
				// Otherwise the kept sources replace _sourceArray.
				if (colStr.Count == 0)
				{
					result.IsTaskComplete = false;
					result.ValidSuccess = false;
				}
				else
				{
					_sourceArray = new string[colStr.Count];
					colStr.CopyTo(_sourceArray, 0);
				}
			}

			return result;
		}


		/// <summary>
		/// 元に戻すファイルタスクを作る
		/// </summary>
		/// <returns></returns>
		public FileTask[] CreateUndoFileTask()
		{
			// Builds tasks that reverse the runs kept in _lanlalorFileList. A copy is undone by
			// wiping what was written, and a move by moving each item back. Kill cannot be undone,
			// and the other commands throw as not implemented.
			FileTask[] undoFileTaskArray = null;

			if (_cmdType == LanlalorFileCommandTypeEnum.Copy || _cmdType == LanlalorFileCommandTypeEnum.CopyFolderTree)
			{
				// コピーしたファイルを元に戻す
				StringCollection colStr = new StringCollection();
				foreach (LanlalorFile file in this._lanlalorFileList)
				{
					foreach (LanlalorFileRequest request in file.Requests)
					{
						string undoDestPath = request.UndoDestPath;
						// Folder contents copied into an existing folder are wiped as "\*.*", so
						// the target folder survives. A prefixed copy has IsCopyRoot forced on but
						// is removed whole.
						if (!request.IsFile && !request.IsAppendCopyPrefix && request.IsCopyRoot)
						{
							undoDestPath += @"\*.*";
						}

						colStr.Add(undoDestPath);
					}
				}

				string[] sourceArray = new string[colStr.Count];
				colStr.CopyTo(sourceArray, 0);

				// The undo wipe has no destination and carries over the same filter.
				FileTask undoFileTask = new FileTask(sourceArray, string.Empty, LanlalorFileCommandTypeEnum.Kill);
				undoFileTask.Filter = this.Filter;

				undoFileTaskArray = new FileTask[] {undoFileTask};
			}
			else if (_cmdType == LanlalorFileCommandTypeEnum.Move)
			{
				// 移動したファイルを元に戻す
				ArrayList colStrList = new ArrayList();
				string source = string.Empty;

				foreach (LanlalorFile file in this._lanlalorFileList)
				{
					foreach (LanlalorFileRequest request in file.Requests)
					{
						string undoDestPath = request.UndoDestPath;
						// As in the copy case, folder contents moved into an existing folder go back
						// as "\*.*", into the folder they came from, so the target folder stays.
						if (!request.IsFile && !request.IsAppendCopyPrefix && request.IsCopyRoot)
						{
							undoDestPath += @"\*.*";
						}

						// Without multi-source or renames, every source goes back to the same folder
						// (its parent, or itself for contents), so the last one seen is a valid target
						// for the single undo move.
						source = request.IsCopyRoot ? request.Source : FileUtility.GetParentDir(request.Source);
						// When the sources came from different folders or were renamed, each item
						// gets its own undo move back to its own folder, and a renamed item maps
						// back to its original path.
						if (_isMultiSource || this.RenameMap.Count > 0)
						{
							FileTask undoFileTask = new FileTask(new string[] {undoDestPath}, source, LanlalorFileCommandTypeEnum.Move);
							undoFileTask.Filter = this.Filter;
							if (request.IsSwitchDest)
							{
								undoFileTask.RenameMap[undoDestPath] = request.Source;
							}
							colStrList.Add(undoFileTask);
						}
						else
						{
							colStrList.Add(undoDestPath);
						}
					}
				}

				if (_isMultiSource || this.RenameMap.Count > 0)
				{
					undoFileTaskArray = (FileTask[])colStrList.ToArray(typeof(FileTask));
				}
				else
				{
					string[] sourceArray = (string[])colStrList.ToArray(typeof(string));
				
					// With no kept requests, source stays empty and the undo task has no sources.
					FileTask undoFileTask = new FileTask(sourceArray, source, LanlalorFileCommandTypeEnum.Move);
					undoFileTask.Filter = this.Filter;

					undoFileTaskArray = new FileTask[] {undoFileTask};
				}
			}
			else if (_cmdType == LanlalorFileCommandTypeEnum.Kill)
			{
				throw new ApplicationException("このタスクを元に戻すことはできません。");
			}
			else
			{
				throw new NotImplementedException("まだ実装してません。");
			}

			return undoFileTaskArray;
		}


		/// <summary>
		/// 書き込み先がコピー元の親ディレクトリのとき
		/// </summary>
		/// <param name="request"> </param>
		private void AppendCopyPrefix(ref LanlalorFileRequest request)
		{
			// 書き込み先がコピー元の親ディレクトリのときのみ
			if (_cmdType == LanlalorFileCommandTypeEnum.Copy
				&& LanlalorDirectory.ExistsFileOrDir(GetCorrectPath(request.Source)) 
				&&  FileUtility.GetParentDir(GetCorrectPath(request.Source)).ToUpper() == _dest.ToUpper())
			{
				// ファイル名のみ取得する
				string fileName = Path.GetFileName(GetCorrectPath(request.Source));

				// コピー先のディレクトリを記憶する
				string dest = request.Dest;

				// コピー先を宛先ディレクトリに付け替え、先頭に「コピー～」文字列を連結する
				request.Dest = Path.Combine(dest, COPY_PREFIX + fileName);

				// コピーフォルダーを強制的に有効にする
				request.IsCopyRoot = true;

				// コピー接頭辞をつける (ただし、プリセットコピー Tで使用する逆変換用フラグ)
				request.IsAppendCopyPrefix = true;

				// Reached only for a copy into the source's own folder, compared
				// case-insensitively. The plain prefix is tried first, then numbers from 1 upward
				// until a free path is found. If the plain name and number 1 are both taken, the
				// copy gets number 2.
				int count = 1;
				while(true)
				{
					// すでに「コピー～」は存在している
					if (LanlalorDirectory.ExistsFileOrDir(request.Dest))
					{
						// (n)を付ける
						request.Dest = Path.Combine(dest, string.Format(COPY_PREFIX_FILTER, count) + fileName);
						count++;
					}
					else
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Looks up the source after its "\*.*" is stripped. A match replaces the destination with
		/// the full renamed path and flags the request so the undo move can map it back.
		/// </summary>
		private void SwitchDestPath(ref LanlalorFileRequest request)
		{
			if (this.RenameMap.ContainsKey(request.Source))
			{
				request.Dest = this.RenameMap[request.Source];
				request.IsSwitchDest = true;
			}
		}

		/// <summary>
		/// Records a direct move in the same shape as an Invoke run. Each undo path is the source's
		/// renamed path, or the destination folder plus the source's name. The LanlalorFile built
		/// here is not run; it is only kept for CreateUndoFileTask.
		/// </summary>
		private void SetShellMoveUndoInformation()
		{
			LanlalorFileRequest[] requestArray = new LanlalorFileRequest[_sourceArray.Length];

			// 初期化
			for (int i=0; i<requestArray.Length; i++)
			{
				string source = _sourceArray[i];

				bool isSwitch = this.RenameMap.ContainsKey(source);

				requestArray[i] = new LanlalorFileRequest();
				requestArray[i].Source = GetCorrectPath(source);
				requestArray[i].IsCopyRoot = this.IsCopyRootSource(source);
				requestArray[i].UndoDestPath = isSwitch ? 
					RenameMap[source] : 	// Renameの場合
					Path.Combine(_dest, Path.GetFileName(GetCorrectPath(source)));
				requestArray[i].IsSwitchDest = isSwitch;
			}

			LanlalorFile file = new LanlalorFile(requestArray, _dest, _cmdType);
			_lanlalorFileList.Add(file);
		}

		/// <summary>
		/// True for a folder's contents ("\*.*") or for a drive root.
		/// </summary>
		private bool IsCopyRootSource(string source)
		{
			bool result = false;
			if (source.EndsWith(@"\*.*") || source.EndsWith(":\\"))
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// パスを正しい形に変換する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private string GetCorrectPath(string path)
		{
			// Strips a trailing "\*.*" so that a contents request names its folder, e.g.
			// "C:\a\*.*" gives "C:\a"; other paths are returned as given.
			string correctPath = path;
			if (path.EndsWith(@"\*.*"))
			{
				correctPath = correctPath.Substring(0, correctPath.Length-4);
			}

			return correctPath;
		}

		private string[] GetCorrectPathArray(string[] pathArray)
		{
			string[] correctPathArray = new string[pathArray.Length];
			for (int i=0; i<pathArray.Length; i++)
			{
				correctPathArray[i] = GetCorrectPath(pathArray[i]);
			}

			return correctPathArray;
		}

		/// <summary>
		/// 書き込み先がコピー元の親ディレクトリのとき
		/// </summary>
		/// <param name="source"> </param>
		/// <param name="dest"> </param>
		private bool IsRequiredCopyPrefix(string source, string dest)
		{
			// Same folder test as AppendCopyPrefix but without the command check, returned instead
			// of applied.
			bool result = false;

			// 書き込み先がコピー元の親ディレクトリのときのみ
			if (LanlalorDirectory.ExistsFileOrDir(GetCorrectPath(source)) 
				&&  FileUtility.GetParentDir(GetCorrectPath(source)).ToUpper() == dest.ToUpper())
			{
				result = true;
			}

			return result;
		}

		//////////////////////////////////////////////////////////////
		// ハンドラ
		private void lanlalorFile_OnError(object sender, LanlalorFileEventArgs e)
		{
			// イベントを発生させる
			if (OnError != null)
			{
				OnError(this, e);
			}
			// The error is relayed with this task as sender, and clearing the running file makes a
			// later Abort return false.
			_executingLanlalorFile = null;
		}

		private void lanlalorFile_StatusChange(object sender, LanlalorFileEventArgs e)
		{
			// イベントを発生させる
			if (StatusChange != null)
			{
				// The inner LanlalorFile is passed on as the sender, not this task.
				StatusChange(sender, e);
			}
		}

		/// <summary>
		/// Relays a rename reported during the run, with the inner file as sender.
		/// </summary>
		private void lanlalorFile_OnRename(object sender, string source, string dest)
		{
			// イベントを発生させる
			if (OnRename != null)
			{
				OnRename(sender, source, dest);
			}
		}
	}
}
