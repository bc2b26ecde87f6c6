/*
 * Copies, moves, deletes and wipes files and folder trees through raw Win32 handles, with progress
 * reported through events that all share one LanlalorFileEventArgs object. Invoke dispatches on
 * the command type and then polls until a stage sets _completed, or until an exception appears in
 * the shared args. For copy and move, LoadFileEntry walks the requests on the calling thread. It
 * creates destination folders and fills a standby queue with FileCopyInfo entries. A read thread
 * then turns each file into chunked WriteRequests that carry unmanaged buffers, and a write thread
 * writes those chunks and restores times and attributes. Move then runs the same loading in
 * loadOnly mode, and a kill thread truncates and deletes every queued source file before removing
 * folders. The threads coordinate only through the synchronized queues and unlocked flag and
 * counter fields.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO;
using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// LanlalorFile に関する説明です。
	/// </summary>
	public class LanlalorFile{

		/// <summary>
		/// Backing delegate for StatusChange. It is raised from the loading thread, the read
		/// thread, the write thread and the kill thread, and every call passes the same args
		/// object, so a handler can see fields that another thread has just overwritten.
		/// </summary>
		private LanlalorFileEventHandler _statusChangeHandler;
		/// <summary>
		/// Backing delegate for OnError, invoked only from the catch block in Invoke. With no
		/// subscriber, Invoke returns false and neither binds the counters nor stores the exception
		/// there.
		/// </summary>
		private LanlalorFileEventHandler _errorHandler;
		/// <summary>
		/// Backing delegate for OnRename. In Rename overwrite mode it is called with the existing
		/// destination path and its backup path just before the existing file is renamed.
		/// </summary>
		private LanlalorFileRenameHandler _renameHandler;

		/// <summary>
		/// Explicit accessors over private delegate fields; the += and -= combine steps are not
		/// guarded, so subscribing while Invoke runs may race with the worker threads that read
		/// these fields.
		/// </summary>
		public event LanlalorFileEventHandler StatusChange{
			add{
				_statusChangeHandler += value;
			}
			remove{
				_statusChangeHandler -= value;
			}
		}
		public event LanlalorFileEventHandler OnError{
			add{
				_errorHandler += value;
			}
			remove{
				_errorHandler -= value;
			}
		}
		public event LanlalorFileRenameHandler OnRename{
			add{
				_renameHandler += value;
			}
			remove{
				_renameHandler -= value;
			}
		}

		///ステータスイベント用引数
		#region ステータスイベント引数
		private LanlalorFileEventArgs _lanlalorFileEventArgs;
		#endregion

		/// <summary>
		/// コマンド実行リクエスト配列
		/// </summary>
		#region requests プロパティ
		LanlalorFileRequest[] _requests = null;
		/// <summary>
		/// Each request supplies source, destination, overwrite type, filter and the IsCopyRoot and
		/// IsSwitchDest switches. LoadFileEntry writes IsFile and UndoDestPath back into these same
		/// objects, and Delete and the kill pass enumerate the array again, so it must stay
		/// unchanged during Invoke.
		/// </summary>
		public LanlalorFileRequest[] Requests{
			set{
				_requests = value;
			}
			get{
				return _requests;
			}
		}
		#endregion

		/// <summary>
		/// コピー元ファイル・ディレクトリパス
		/// </summary>
		#region sourcePath プロパティ
		string _sourcePath = string.Empty;
		/// <summary>
		/// Overwritten by LoadFileEntry for each request, so a value set before Invoke is replaced.
		/// LoadFiles strips the current value from each file's parent path to rebuild the relative
		/// destination.
		/// </summary>
		public string SourcePath{
			set{
				_sourcePath = value;
			}
			get{
				return _sourcePath;
			}
		}
		#endregion

		/// <summary>
		/// コピー先ファイル・ディレクトリパス
		/// </summary>
		#region destPath プロパティ
		string _destPath = string.Empty;
		/// <summary>
		/// Set by the constructor, but LoadFileEntry replaces it with each request's Dest before
		/// anything is written.
		/// </summary>
		public string DestPath{
			set{
				_destPath = value;
			}
			get{
				return _destPath;
			}
		}
		#endregion

		/// <summary>
		/// ファイルコマンドタイプ
		/// </summary>
		#region fileCmdType プロパティ
		LanlalorFileCommandTypeEnum _fileCmdType = LanlalorFileCommandTypeEnum.None;
		/// <summary>
		/// Selects the branch in Invoke. Any value outside the five handled ones, including the
		/// default None, throws ArgumentException inside Invoke, which is then reported through
		/// OnError.
		/// </summary>
		public LanlalorFileCommandTypeEnum FileCommandType{
			set{
				_fileCmdType = value;
			}
			get{
				return _fileCmdType;
			}
		}
		#endregion

		/// <summary>
		/// コピーリタイプ
		/// </summary>
		#region isCopyRoot プロパティ
		bool _isCopyRoot = false;
		public bool IsCopyRoot{
			set{
				_isCopyRoot = value;
			}
			get{
				return _isCopyRoot;
			}
		}
		#endregion

		/// <summary>
		/// 上書きタイプ
		/// </summary>
		#region overWriteType プロパティ
		OverWriteTypeEnum _overWriteType = OverWriteTypeEnum.Diff;
		/// <summary>
		/// Defaults to Diff and is replaced per request. EntryFileCopyInfo reads it to choose
		/// between renaming the existing file to a backup, skipping an unchanged file, or skipping
		/// any existing file.
		/// </summary>
		public OverWriteTypeEnum OverWriteType{
			set{
				_overWriteType = value;
			}
			get{
				return _overWriteType;
			}
		}
		#endregion

		#region statusAllPercent プロパティ
		/// <summary>
		/// Built from counters that several threads change without locks, so each reading is only a
		/// snapshot.
		/// </summary>
		int StatusAllPercent{
			get{
				// Overall percent of finished files, e.g. 3 of 8 gives 37, capped at 100.
				int prog = _allFileCount == 0 ? 0 : 
					(int)((double)_finishedFileCount / (double)_allFileCount * 100);
				if(prog > 100)prog = 100;
				return prog;
			}
		}
		#endregion
#region lanlalorFileEventArgs プロパティ
		/// <summary>
		/// This single object carries both the progress data and the cross-thread stop signal in
		/// its Exception field. Every worker loop checks that field, so replacing the object during
		/// a run would hide a stored error or abort from threads that still hold the old one.
		/// </summary>
		public LanlalorFileEventArgs LanlalorFileEventArgs{
			set{
				_lanlalorFileEventArgs = value;
			}
			get{
				return _lanlalorFileEventArgs;
			}
		}
		#endregion

#region isAppendCopyPrefix プロパティ
		bool _isAppendCopyPrefix = false;
		public bool IsAppendCopyPrefix{
			set{
				_isAppendCopyPrefix = value;
			}
			get{
				return _isAppendCopyPrefix;
			}
		}
		#endregion

		LanlalorLogger _log = LanlalorLogger.GetInstance();
		/// <summary>
		/// Set at the end of LoadFileEntry, or early when CopyFolderTree meets a single file. The
		/// read and kill loops exit only once this is true, queuing has started and the standby
		/// queue is empty.
		/// </summary>
		bool _finishedLoad = false;
		/// <summary>
		/// Set by whichever stage finishes last: the write thread, the kill thread, Delete or
		/// CopyFolderTreeProcess. Invoke polls it, and in Move the write thread also polls it while
		/// it waits for the kill pass.
		/// </summary>
		bool _completed = false;
		/// <summary>
		/// Tells the workers that the standby queue has been fed at least once, or that a folder
		/// request turned out empty. Without it, a worker that starts before any entry is queued
		/// could mistake the empty queue for the end of the work.
		/// </summary>
		bool _isQuingStarted = false;
		/// <summary>
		/// Set only when the read thread leaves its loop normally. The write thread requires it, so
		/// it does not stop while the reader can still queue chunks of a file.
		/// </summary>
		bool _isReadFinished = false;
		/// <summary>
		/// True when the destination volume is not NTFS. ReadProcess then skips pre-sizing the
		/// destination file and opens it directly in its final buffering mode.
		/// </summary>
		bool _noReservedFileSize = false;
		/// <summary>
		/// First of the three conditions for unbuffered IO. The other two are a file size above
		/// 131072 bytes and a drive that is not remote.
		/// </summary>
		bool _isStandardSectorSize = false;
		/// <summary>
		/// _allFileCount counts the files found. _finishedFileCount counts the files written,
		/// deleted or skipped, and _skipFileCount counts only the skipped ones. Several threads
		/// update them without locks.
		/// </summary>
		int _allFileCount = 0;
		int _finishedFileCount = 0;
		int _skipFileCount = 0;
		int _allDirCount = 0;
		int _finishedDirCount = 0;
		bool _isFile = true;
#region isFile プロパティ
		public bool IsFile{
			get{
				return _isFile;
			}
		}
		#endregion

#region undoDestFilePath プロパティ
		string _undoDestPath = string.Empty;

		public string UndoDestFilePath{
			set{
				_undoDestPath = value;
			}
			get{
				return _undoDestPath;
			}
		}
		#endregion

		/// <summary>
		/// Owns the unmanaged chunk buffers. The read thread allocates them and the write thread
		/// releases each one after it is written, and the total allocated size is what throttles
		/// reading.
		/// </summary>
		AllocMemories _allocMemories;
		/// <summary>
		/// Collects the files found by LoadDirectories across the whole tree of one request.
		/// LoadFiles drains it and clears it afterwards.
		/// </summary>
		ArrayList _fileInfoList = new ArrayList();
		/// <summary>
		/// FileCopyInfo entries waiting for the read thread during copy or move, or for the kill
		/// thread during a delete pass.
		/// </summary>
		Queue _copyStandbyFileQueue;
		/// <summary>
		/// Chunks handed from the reader to the writer. All chunks of one file share one context,
		/// and with it one destination handle.
		/// </summary>
		Queue _writeRequestQueue;
		Thread _readThread;
		Thread _writeThread;
		/// <summary>
		/// Maps a destination folder path to whether LoadDirectories created it and copied its
		/// metadata. LoadFiles casts each lookup straight to bool, so every folder it computes must
		/// have been registered here under the same string.
		/// </summary>
		HybridDictionary _createDestDirMap = new HybridDictionary();
		/// <summary>
		/// Sources left alone in NoOverwrite mode because the destination already existed. The kill
		/// pass does not queue them, so their source is kept, and any entry here also stops the
		/// folder removal at the end of the pass.
		/// </summary>
		HybridDictionary _skippedSourceMap = new HybridDictionary();

		/// <summary>
		/// Static cache of bytes per sector, keyed by drive root and shared by all instances and
		/// threads.
		/// </summary>
		static HybridDictionary sectorSizeMap = new HybridDictionary();
		/// <summary>
		/// Regular expression of the current request. An empty string means no filter.
		/// </summary>
		string _currentFilter = string.Empty;

		private delegate void LoadEntryHandler(bool loadOnly);
		/// <summary>
		/// True when the source and destination roots differ, ignoring case. When false, same-drive
		/// interleaving applies to large files and memory waits are longer.
		/// </summary>
		bool _isAnotherDisk = false;
		/// <summary>
		/// Volatile because the read thread sets it and the write thread spins on it. While it is
		/// true, WriteProcess waits before writing.
		/// </summary>
		volatile bool _sameDriveWriteLock = false;
		/// <summary>
		/// Drive types of the current source and destination roots. A remote drive on either side
		/// forces buffered IO on that side.
		/// </summary>
		DriveType _sourceDriveType = DriveType.DRIVE_FIXED;
		DriveType _destDriveType = DriveType.DRIVE_FIXED;

		//メッセージ定義
		const string MSG_ABORT_FILE_TASK = "ファイルタスクを中止しました。";
		const string MSG_NOTIFY_MEMORY_CLEAN = "空きメモリが64MB未満のため、メモリクリーニングを実行します。";
		const string MSG_FILTER_COMPLETE_MEMORY_CLEAN = "メモリクリーニング完了:空きメモリ->{0}MB";
		string MSG_LOADING_FOLDER = "フォルダのロード中...";
		const string MSG_INVALID_COPY_SOURCE = "コピー元が不正です。";
		const string MSG_FILTER_SKIP_COPY = "{0}のコピーをスキップ";
		const string MSG_FILTER_COMPLETE_TASK = "{0}/{1}ファイル完了";
		const string MSG_COMPLETE_DIR_STRUCTURE_COPY = "フォルダ構造コピー完了";
		const string MSG_DELETING_FOLDER = "フォルダの削除中...\r\n";
		const string MSG_COMPLETE_KILL = "完全削除完了";

		/// <summary>
		/// Both queues are wrapped with Queue.Synchronized because the loading thread enqueues
		/// while the worker threads dequeue.
		/// </summary>
		public LanlalorFile(){
			this.LanlalorFileEventArgs = new LanlalorFileEventArgs();
			_allocMemories = new AllocMemories();
			_copyStandbyFileQueue = Queue.Synchronized(new Queue());
			_writeRequestQueue = Queue.Synchronized(new Queue());
		}

		/// <summary>
		/// 引数付きのコンストラクタ
		/// </summary>
		public LanlalorFile(LanlalorFileRequest[] requests, string destPath, LanlalorFileCommandTypeEnum fileCmdType)
			:this(){
			// These become defaults only: LoadFileEntry overwrites _destPath from each request
			// before any file is handled.
			Requests = requests;
			_destPath = destPath;
			_fileCmdType = fileCmdType;
		}

		#region invoke メソッド
		/// <summary>
		/// Blocks the calling thread until the command finishes. It returns true on success, and
		/// false after any failure or Abort, reporting the exception through OnError. Delete and
		/// CopyFolderTree do their work on this thread, so for them the polling loop ends at its
		/// first check.
		/// </summary>
		public bool Invoke(){
			try{
				switch(_fileCmdType){
					case LanlalorFileCommandTypeEnum.Copy:
					case LanlalorFileCommandTypeEnum.Move:
						CopyMoveProcessStart();
						break;
					case LanlalorFileCommandTypeEnum.Delete:
						Delete();
						break;
					case LanlalorFileCommandTypeEnum.Kill:
						Kill();
						break;
					case LanlalorFileCommandTypeEnum.CopyFolderTree:
						CopyFolderTreeProcess();
						break;
					default:
						throw new ArgumentException();
				}
				// Polls until a worker sets _completed; an exception stored by any worker or by
				// Abort is rethrown here and reported through OnError.
				while(!_completed){
					DateTimeUtility.WaitTime(30);
					if(this.LanlalorFileEventArgs.Exception != null)throw this.LanlalorFileEventArgs.Exception;
				}
				// Copies the final counters into the args, so the caller can read totals after a
				// successful return.
				BindProcessCounters();
				return true;
			}catch(Exception ex){
				if(_errorHandler != null){	
					// The counters are bound before the error is stored, so the error report still
					// says how many files were processed and skipped.
					BindProcessCounters();
					this.LanlalorFileEventArgs.Exception = ex;
					_errorHandler( this, this.LanlalorFileEventArgs );
				}
				return false;
			}
		}
		#endregion

		#region abort メソッド
		/// <summary>
		/// Abort only records an exception; the worker loops and Invoke see it at their next check
		/// and stop.
		/// </summary>
		public void Abort(){
			this.LanlalorFileEventArgs.Exception = new LanlalorFileAbortException(MSG_ABORT_FILE_TASK);
		}
		#endregion

		#region copyMoveProcessStart メソッド
		private void CopyMoveProcessStart(){
			try{
				// Frees memory first, because the read thread soon begins allocating chunk buffers
				// up to the FileApi.MAX limit.
				PreparedMemory();
				_readThread = new Thread(new ThreadStart(ReadProcessThread));
				_writeThread = new Thread(new ThreadStart(WriteProcessThread));
				_readThread.Name = "ReadProcessThread";
				_writeThread.Name = "WriteProcessThread";
				_readThread.IsBackground = true;
				_writeThread.IsBackground = true;
				// Entries are loaded before the threads start, but the threads run until loading
				// has finished and the queues are empty, so order is kept by _finishedLoad and
				// _isQuingStarted.
				LoadFileEntry(false);
				_readThread.Start();
				_writeThread.Start();
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region preparedMemory メソッド
		/// <summary>
		/// Compares the available physical memory with FileApi.MAX. When it is lower, the method
		/// reports this, calls Win32.CleanMemory with twice FileApi.MAX, and reports the new free
		/// size in MB by dividing bytes by 1048576. ReadProcess also calls it every third chunk.
		/// </summary>
		void PreparedMemory(){
			if(Win32.GetAvailPhysicalMemorySize() < FileApi.MAX){
				if(_statusChangeHandler != null){
					this.LanlalorFileEventArgs.StatusString = MSG_NOTIFY_MEMORY_CLEAN;
					_statusChangeHandler( this, this.LanlalorFileEventArgs );
				}
				CleanMemory(FileApi.MAX * 2);
				if(_statusChangeHandler != null){
					this.LanlalorFileEventArgs.StatusString = string.Format(MSG_FILTER_COMPLETE_MEMORY_CLEAN, Win32.GetAvailPhysicalMemorySize() / 1048576);
					_statusChangeHandler( this, this.LanlalorFileEventArgs );
				}
			}
		}
		#endregion

		#region loadFileEntry メソッド
		/// <summary>
		/// Walks every request. With loadOnly false it creates destination folders, records undo
		/// paths, probes the drives, and queues files for copying. With loadOnly true, used by the
		/// kill pass, it writes nothing at the destination, passes empty destination paths, and
		/// only queues source files. A source that is neither a folder nor a file throws
		/// ApplicationException.
		/// </summary>
		void LoadFileEntry(bool loadOnly){
			try{
				string destEntryDir;
				string destDir;
				string destFile;
				foreach(LanlalorFileRequest request in Requests){
					_sourcePath = request.Source;
					_destPath = request.Dest;
					_overWriteType = request.OverWriteType;
					_currentFilter = request.Filter;
					// The drive probes and the undo path matter only when data will be written, so
					// the kill pass skips them.
					if(!loadOnly){
						request.UndoDestPath = _destPath;
						_isStandardSectorSize = IsStandardSectorSize(_sourcePath, _destPath);
						_isAnotherDisk = IsAnotherDisk(_sourcePath, _destPath);
						_sourceDriveType = FileApi.GetDriveType(FileUtility.GetPathRoot(_sourcePath));
						_destDriveType = FileApi.GetDriveType(FileUtility.GetPathRoot(_destPath));
						_noReservedFileSize = !IsNtfsFileType(_destPath);
					}
					// Folder request: the whole tree is read first, then its files are queued.
					if(LanlalorDirectory.ExistsDir(request.Source)){//ディレクトリの場合
						request.IsFile = false;
						if(_statusChangeHandler != null){
							this.LanlalorFileEventArgs.StatusString = MSG_LOADING_FOLDER;
							_statusChangeHandler( this, this.LanlalorFileEventArgs );
						}
						// Not a root copy: the folder itself is placed under the destination, e.g.
						// source C:\a with dest D:\x gives D:\x\a. With IsSwitchDest, Dest is
						// taken as the folder's own target instead.
						if(!request.IsCopyRoot){
							destEntryDir = _destPath;
							if(!loadOnly && !LanlalorDirectory.ExistsDir(destEntryDir)){
								LanlalorDirectory.Create(destEntryDir);
							}
							if(!request.IsSwitchDest){
								destEntryDir = loadOnly ? string.Empty : Path.Combine(destEntryDir, Path.GetFileName(request.Source));
							}
							if(!loadOnly){
								request.UndoDestPath = destEntryDir;
							}
							LoadDirectories(request.Source, destEntryDir, loadOnly);
							LoadFiles(destEntryDir, loadOnly);
						}else{
							// Root copy: the folder's contents go directly into the destination,
							// e.g. C:\a\b.txt goes to D:\x\b.txt.
							LoadDirectories(request.Source, _destPath, loadOnly);
							LoadFiles(_destPath, loadOnly);
						}
						// Marks queuing as started even for an empty folder, so the workers' exit
						// condition can be met when nothing is queued.
						if(_allFileCount == 0 || !_isQuingStarted){
							_isQuingStarted = true;
						}
					}else if(LanlalorDirectory.ExistsFile(request.Source)){//ファイルの場合
						// File request: a single file is queued directly, with no walk of a folder
						// tree.
						request.IsFile = true;
						// A single file has no structure to copy; loading stops here and later
						// requests are not read.
						if(_fileCmdType == LanlalorFileCommandTypeEnum.CopyFolderTree){
							_finishedLoad = true;
							return;
						}
						// Not a root copy: the target is dest\filename, or request.Dest as given
						// when IsSwitchDest is set.
						if(!request.IsCopyRoot){//ルート直下ではない場合
							if(request.IsSwitchDest){
								destFile = request.Dest;
							}else{
								if(!LanlalorDirectory.ExistsDir(_destPath) && !loadOnly){
									LanlalorDirectory.Create(_destPath);
								}
								destFile = loadOnly ? string.Empty : Path.Combine(_destPath, Path.GetFileName(request.Source));
							}
							if(!loadOnly){
								request.UndoDestPath = destFile;
							}
							EntryFileCopyInfo(request.Source, destFile, loadOnly);
						}else{//ルート直下の場合
							// Root copy: _destPath is passed on as the file's full destination
							// path, so only its parent folder is created.
							destDir = _destPath;
							if(!loadOnly){
								if(request.IsSwitchDest){
									destDir = request.Dest;
									if(!loadOnly){
										request.UndoDestPath = destDir;
									}
								}else{
									string destParentDir = FileUtility.GetParentDir(_destPath);
									if(!LanlalorDirectory.ExistsDir(destParentDir)){
										LanlalorDirectory.Create(destParentDir);
									}
								}
							}
							EntryFileCopyInfo(request.Source, loadOnly ? string.Empty : destDir, loadOnly);
						}
						// A single file is counted only after EntryFileCopyInfo has run. When the
						// filter excludes it, the decrement there and this increment cancel out,
						// e.g. 0 becomes -1 and then 0 again. Files inside folders are counted
						// earlier, by LoadDirectories.
						_allFileCount ++;
					}else{//不正なソースの場合
						// This propagates to Invoke, which reports it. Requests handled before
						// this one keep their created folders and queued files.
						throw new ApplicationException(MSG_INVALID_COPY_SOURCE);
					}
					if(_allFileCount > 0){
						_isQuingStarted = true;
					}
				}

				// Publishes the totals before the workers run, so the first status events already
				// carry the file count.
				BindProcessCounters();

				_finishedLoad = true;
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region bindProcessCounters メソッド
		/// <summary>
		/// Copies the counters into the shared args. For example, 10 found and 7 finished with 2 of
		/// them skipped gives AllFileCount 10, ProcessedFileCount 5 and SkipFileCount 2.
		/// </summary>
		public void BindProcessCounters(){
			this.LanlalorFileEventArgs.AllFileCount = _allFileCount;
			// Processed count leaves out skipped files, which are also counted as finished.
			this.LanlalorFileEventArgs.ProcessedFileCount = _finishedFileCount - _skipFileCount;
			this.LanlalorFileEventArgs.SkipFileCount = _skipFileCount;
		}
		#endregion

		#region loadDirectories メソッド
		/// <summary>
		/// Walks the tree depth-first. Each folder is counted, its files are added to _fileInfoList
		/// and to the total, and the method recurses into each subfolder with that subfolder's name
		/// appended to the destination. It returns quietly once an exception has been stored.
		/// </summary>
		void LoadDirectories(string sourcedir, string destDir, bool loadOnly){
			try{
				if(_lanlalorFileEventArgs.Exception != null)return;
				bool createDir = false;

				// The attributes are read before the listing so they can be applied to the new
				// destination folder.
				int attr = FileApi.GetFileAttributes(sourcedir);
				LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileInfoEntries(sourcedir);

				_allDirCount ++;
				// With a filter set, folders are not created here; EntryFileCopyInfo creates only
				// the folders that hold a matching file.
				if(!loadOnly && _currentFilter == string.Empty && !LanlalorDirectory.ExistsDir(destDir)){
					LanlalorDirectory.Create(destDir);
					IntPtr hFile = IntPtr.Zero;
					try{
						FileApi.SetFileAttributes(destDir, attr);
						long[] times = GetDirectoryTimes(sourcedir);
						hFile = GetDirectoryHandle(destDir, true);
						if(hFile.ToInt32() != -1){
							FileApi.SetFileTime(hFile, ref times[0], ref times[1], ref times[2]); 
						}
						createDir = true;
					}catch(Exception ex){
						_log.FileWrite("LoadDirectories->フォルダ作成時のメタ情報コピー中にエラーが発生しました。", ex);
					}finally{
						if(hFile != IntPtr.Zero){
							FileApi.CloseHandle(hFile);
						}
					}
				}else{
					// In delete mode read-only folders are cleared so they can be removed later.
					if(loadOnly && (attr & (int)FileAttributes.ReadOnly) != 0){
						FileApi.SetFileAttributes(sourcedir, (int)FileAttributes.Normal);
					}
				}
				_fileInfoList.AddRange(entry.Files);
				// Records whether this folder was newly created with its metadata; LoadFiles uses
				// it to choose the queuing path.
				_createDestDirMap[destDir] = createDir;
				// The count includes files that the filter will drop later; EntryFileCopyInfo
				// subtracts those again.
				_allFileCount += entry.Files.Count;
				string nextDestDir;
				foreach(LanlalorFileInfo info in entry.Directories){
					// In loadOnly mode destDir is empty, so these keys are relative names that
					// serve only as lookup keys in _createDestDirMap.
					nextDestDir = Path.Combine(destDir, info.Name);
					//サブフォルダのエントリ読み込み
					LoadDirectories(info.Path, nextDestDir, loadOnly);
				}
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region loadFiles メソッド
		/// <summary>
		/// For every file gathered for the current request, builds its destination and either
		/// queues it directly or passes it through EntryFileCopyInfo. A folder just created here
		/// holds no existing files, so the overwrite checks can be skipped for it. CopyFolderTree
		/// queues no files, so the method returns at once.
		/// </summary>
		void LoadFiles(string destRootPath, bool loadOnly){
			if(_fileCmdType == LanlalorFileCommandTypeEnum.CopyFolderTree)return;
			string srcEntryPath, destEntryDir, destEntryPath;
			foreach(LanlalorFileInfo srcInfo in _fileInfoList){
				if(_lanlalorFileEventArgs.Exception != null)return;
				srcEntryPath = srcInfo.Path;
				// Rebuilds the destination folder by removing the source root from the file's
				// parent path, e.g. source C:\a, file C:\a\b\c.txt, root D:\x gives D:\x\b.
				// Both separators are trimmed, so that Combine does not take "/b" as a root.
				destEntryDir = Path.Combine(destRootPath, FileUtility.GetParentDir(srcEntryPath).Replace(_sourcePath, string.Empty).TrimStart('\\', '/'));
				// The kill pass needs only the source, so the destination stays empty there.
				destEntryPath = loadOnly ? string.Empty : Path.Combine(destEntryDir, Path.GetFileName(srcEntryPath));
				//フォルダの作成ができていないときは、フォルダの作成もメタ情報のコピーもできていない
				if((bool)_createDestDirMap[destEntryDir] && _currentFilter == string.Empty){
					//日付アクセスを伴わないのでワーカースレッドに対応できる
					EnqueueCopyInfo(srcInfo, destEntryPath);
				}else{
					//日付アクセスが必要なので、フォルダのメタ情報に影響するのでメインスレッドで行う
					EntryFileCopyInfo(srcInfo, destEntryPath, loadOnly);
				}
			}
			// Cleared so the next request's walk starts with an empty list.
			_fileInfoList.Clear();
		}
		#endregion

		#region entryFileCopyInfo メソッド
		/// <summary>
		/// ファイルコピー情報をキューに登録します。
		/// </summary>
		void EntryFileCopyInfo(string source, string dest, bool loadOnly){
			// Builds file info from a bare path. It reads the attributes through the extended path
			// and the times and size through a read handle. If that handle cannot be opened, the
			// times stay DateTime.MinValue and the size stays 0.
			LanlalorFileInfo info = new LanlalorFileInfo();
			info.Path = source;
			info.Name = Path.GetFileName(source);
			info.Attribute = FileApi.GetFileAttributes(GetExtendPath(source));
			DateTime creationTime = DateTime.MinValue;
			DateTime lastAccessTime = DateTime.MinValue;
			DateTime lastWriteTime = DateTime.MinValue;
			long fileSize = 0;
			GetFileSizeTimeInfo(source, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref fileSize);
			info.CreateTime = creationTime;
			info.LastAccessTime = lastAccessTime;
			info.LastWriteTime = lastWriteTime;
			info.FileSize = fileSize;
			EntryFileCopyInfo(info, dest, loadOnly);
		}

		/// <summary>
		/// Applies, in order, the filter, then the overwrite rule, then either counts the file as
		/// skipped and reports it, or queues it. It runs on the loading thread, so destination
		/// folders and renames are in place before the read thread opens any file.
		/// </summary>
		void EntryFileCopyInfo(LanlalorFileInfo srcInfo, string dest, bool loadOnly){
			//フィルタ
			bool exceptThisFile = false;
			string srcPath = srcInfo.Path;
			// In the kill pass, a source kept back in NoOverwrite mode is not queued, so it is not
			// deleted.
			if(loadOnly && _skippedSourceMap.Contains(srcPath))return;
			if(_currentFilter != string.Empty){
				// Only the file name is tested, not its folder path.
				exceptThisFile = !IsMatchFilterExp(srcInfo.Name, _currentFilter);
				if(!exceptThisFile){//フィルタにマッチしていて、キューに入る（フォルダもここで）ファイル
					if(!loadOnly){
						// With a filter, destination folders are created here on demand, so
						// folders without a matching file never appear. Their attributes and times
						// are copied from the source parent folder.
						string destDir = FileUtility.GetParentDir(dest);
						string srcDirPath = srcInfo.ParentPath;
						if(!LanlalorDirectory.ExistsDir(destDir)){
							LanlalorDirectory.Create(destDir);
							IntPtr hFile = IntPtr.Zero;
							try{
								int attr = FileApi.GetFileAttributes(srcDirPath);
								FileApi.SetFileAttributes(destDir, attr);
								long[] times = GetDirectoryTimes(srcDirPath);
								hFile = GetDirectoryHandle(destDir, true);
								if(hFile.ToInt32() != -1){
									FileApi.SetFileTime(hFile, ref times[0], ref times[1], ref times[2]); 
								}
							}catch(Exception ex2){
								_log.FileWrite("LoadDirectories->フォルダ作成時のメタ情報コピー中にエラーが発生しました。", ex2);
							}finally{
								if(hFile != IntPtr.Zero){
									FileApi.CloseHandle(hFile);
								}
							}
						}
					}
				}else{//無視対象ファイルの場合ここに入る
					// A filtered-out file was already counted in _allFileCount by LoadDirectories,
					// so it is taken back out here instead of being reported as skipped.
					_allFileCount --;
					return;
				}
			}

			if(!exceptThisFile){
				// GetRenameBackupPath returns dest unchanged when nothing exists there, so an
				// unchanged result means there is nothing to move aside.
				if(_overWriteType == OverWriteTypeEnum.Rename){//リネームモードで、同名ファイルが存在した場合はリネーム
					string backupPath = GetRenameBackupPath(dest);
					if(backupPath != dest){
						if(_renameHandler != null){
							_renameHandler(this, dest, backupPath);
						}
						Rename(dest, backupPath);
					}
				}else if(_overWriteType == OverWriteTypeEnum.Diff){
					// In Diff mode a file is skipped only when the destination exists with the
					// same size and a last-write time not older than the source.
					if(!CanOverWriteWithLastWriteTime(srcInfo, dest)){//既存ファイルの方がサイズ・最終更新日がコピー元より新しい場合はスキップ
						exceptThisFile = true;
					}
				}else if(_overWriteType == OverWriteTypeEnum.NoOverwrite){//上書き禁止モードで、同名ファイルが存在した場合はここではじいておく
					// Skipping here, before queuing, means the write thread never opens the
					// existing file.
					if(LanlalorDirectory.ExistsFile(dest)){//キューイング前にはじくのは、フォルダの作成がイニシアティブを取りにくくなるからです
						exceptThisFile = true;
						_skippedSourceMap[srcPath] = true;
					}
				}
			}
			// A skipped file counts as finished, so overall progress still reaches its total.
			if(exceptThisFile){
				_finishedFileCount ++;
				_skipFileCount ++;
				if(_statusChangeHandler != null){
					StringBuilder builder = new StringBuilder();
					builder.AppendFormat(MSG_FILTER_SKIP_COPY, Path.GetFileName(srcPath));
					builder.Append(Environment.NewLine);
					builder.AppendFormat(MSG_FILTER_COMPLETE_TASK, _finishedFileCount, _allFileCount);
					this.LanlalorFileEventArgs.StatusString = builder.ToString();
					// The per-file value is 0 because nothing of this file was written.
					this.LanlalorFileEventArgs.StatusValue = 0;
					this.LanlalorFileEventArgs.StatusValueAll = StatusAllPercent;
					_statusChangeHandler( this, this.LanlalorFileEventArgs );
				}
			}else if(!exceptThisFile || loadOnly){//実際に処理するならここにはいる
				EnqueueCopyInfo(srcInfo, dest);
			}
		}
		#endregion

		#region enqueueCopyInfo メソッド
		/// <summary>
		/// Wraps the source info and destination into one entry. Setting _isQuingStarted lets the
		/// workers treat an empty queue as the end of the work once loading has finished.
		/// </summary>
		private void EnqueueCopyInfo(LanlalorFileInfo srcInfo, string dest){
			FileCopyInfo info = new FileCopyInfo(srcInfo, dest);
			_copyStandbyFileQueue.Enqueue(info);
			_isQuingStarted = true;
		}
		#endregion

		#region copyFolderTreeProcess メソッド
		/// <summary>
		/// Runs on the caller's thread. LoadFileEntry creates the destination folders with their
		/// metadata, while LoadFiles returns early, so no files are queued and no worker threads
		/// are needed.
		/// </summary>
		private void CopyFolderTreeProcess(){
			LoadFileEntry(false);
			_completed = true;
			if(_statusChangeHandler != null){
				this.LanlalorFileEventArgs.StatusString = MSG_COMPLETE_DIR_STRUCTURE_COPY;
				_statusChangeHandler( this, this.LanlalorFileEventArgs );
			}
		}
		#endregion

		#region delete メソッド
		/// <summary>
		/// Deletes synchronously with the .NET File and Directory APIs; folders are removed
		/// recursively. The first missing path throws, and paths deleted before it stay deleted.
		/// </summary>
		private void Delete(){
			try{
				string path;
				foreach(LanlalorFileRequest request in Requests){
					path = request.Source;
					if(LanlalorDirectory.ExistsFile(path)){
						File.Delete(path);
					}else if(LanlalorDirectory.ExistsDir(path)){
						Directory.Delete(path, true);
					}else{
						throw new ApplicationException("削除対象が存在しません。");
					}
				}
				_completed = true;
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region kill メソッド
		/// <summary>
		/// Starts the consumer thread before loading, so files are deleted while the tree is still
		/// being read. LoadFileEntry(true) runs on the current thread, which is the caller for a
		/// Kill command and the write thread during Move.
		/// </summary>
		private void Kill(){
			try{
				Thread killThread = new Thread(new ThreadStart(FileKillDriveProcess));
				killThread.Name = "FileKillDriveProcess";
				killThread.IsBackground = true;
				killThread.Start();
				LoadFileEntry(true);
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region fileKillDriveProcess メソッド
		/// <summary>
		/// Drains the standby queue and deletes each file. Once loading is done and the queue is
		/// empty, it removes folders, reports completion and sets _completed. On an error it stores
		/// the exception and returns without setting _completed, so Invoke ends through its
		/// exception check.
		/// </summary>
		private void FileKillDriveProcess(){
			//ドライブルートの場合はフォルダ削除をしない
			int waitLimit = 0;
			FileCopyInfo fi;
			while(true){
				if(_copyStandbyFileQueue.Count > 0){
					// During a kill pass only this thread dequeues, so the Count check above still
					// holds when Dequeue runs.
					lock(_copyStandbyFileQueue.SyncRoot){
						fi = (FileCopyInfo)_copyStandbyFileQueue.Dequeue();
					}
					try{
						// In Move the write thread already counted each file, so the kill pass
						// does not count it again.
						if(_fileCmdType != LanlalorFileCommandTypeEnum.Move){
							// The file is counted before deletion so its status message includes
							// it, and the count is taken back if the deletion throws.
							_finishedFileCount ++;
						}
						FileKillProcess(fi);
					}catch(Exception ex){
						if(_fileCmdType != LanlalorFileCommandTypeEnum.Move){
							_finishedFileCount --;
						}
						this.LanlalorFileEventArgs.Exception = ex;
						return;
					}
					if(this.LanlalorFileEventArgs.Exception != null)return;
					// waitLimit is never changed, so this short wait runs after every file.
					if(waitLimit % 7 == 0){
						DateTimeUtility.WaitTime(10);
					}
				}else{
					DateTimeUtility.WaitTime(10);
					if(this.LanlalorFileEventArgs.Exception != null)return;
					if(_finishedLoad && _isQuingStarted && _copyStandbyFileQueue.Count == 0){
						break;
					}
				}
			}
			// With a filter only matching files are removed; folders stay because they may still
			// hold other files.
			if(_currentFilter == string.Empty && _skippedSourceMap.Count == 0){//フィルタ操作の場合はフォルダの操作はしない
				try{
					foreach(LanlalorFileRequest request in Requests){
						if(LanlalorDirectory.ExistsDir(request.Source)){
							if(_statusChangeHandler != null){
								this.LanlalorFileEventArgs.StatusString = request.Source + MSG_DELETING_FOLDER;
								_statusChangeHandler( this, this.LanlalorFileEventArgs );
							}
							// For a root copy only the subfolders are removed, leaving the source
							// root folder itself.
							if(!request.IsCopyRoot){
								RemoveDirectory(request.Source);
							}else{
								LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileEntries(request.Source);
								foreach(string path in entry.Directories){
									RemoveDirectory(path);
								}
							}
						}
					}
				}catch(Exception ex){
					this.LanlalorFileEventArgs.Exception = ex;
					return;
				}
			}
			if(_statusChangeHandler != null){
				this.LanlalorFileEventArgs.StatusString = MSG_COMPLETE_KILL;
				BindProcessCounters();
				this.LanlalorFileEventArgs.StatusValue = 100;
				this.LanlalorFileEventArgs.StatusValueAll = 100;
				_statusChangeHandler( this, this.LanlalorFileEventArgs );
			}

			_completed = true;
		}
		#endregion

		#region fileKillProcess メソッド
		/// <summary>
		/// Clears read-only, then opens the file with TRUNCATE_EXISTING and
		/// FILE_FLAG_DELETE_ON_CLOSE. The content is cut to zero length, and the file is removed
		/// when the handle closes in finally. Failures are stored in the shared exception instead
		/// of being thrown, and the caller checks that field after each file.
		/// </summary>
		private void FileKillProcess(FileCopyInfo fileCopyInfo){
			IntPtr kf = IntPtr.Zero;
			string srcPath = fileCopyInfo.SourceFilePath;
			try{
				//属性の解除
				if((fileCopyInfo.Context.SourceAttributes & (int)FileAttributes.ReadOnly) != 0){
					if(!FileApi.SetFileAttributes(GetExtendPath(srcPath), (int)FileAttributes.Normal)){
						_log.FileWrite("FileKillProcess->属性ノーマル変更失敗：" + Win32.GetWin32ErrorMessage());
					}
				}
				//削除用ハンドルオープン
				kf = CreateKillFile(srcPath);

				// CreateFile returns -1 as its invalid-handle value when the file cannot be
				// opened.
				if(kf.ToInt32() != -1){
					if(_statusChangeHandler != null){
						string msg = Path.GetFileName(srcPath) + "を完全削除\r\n";
						if(_fileCmdType != LanlalorFileCommandTypeEnum.Move)msg += _finishedFileCount + "/" + _allFileCount + "ファイル削除\r\n";
						this.LanlalorFileEventArgs.StatusString = msg;
						// The per-file value just cycles 0–100 as a sign of activity, since
						// deletion has no byte progress.
						if(this.LanlalorFileEventArgs.StatusValue < 100){
							this.LanlalorFileEventArgs.StatusValue +=1;
						}else{
							this.LanlalorFileEventArgs.StatusValue = 0;
						}
						this.LanlalorFileEventArgs.StatusValueAll = StatusAllPercent;
						_statusChangeHandler( this, this.LanlalorFileEventArgs );
					}
				}else{
					string msg = "ファイル削除失敗:" + Win32.GetWin32ErrorMessage() + "\r\n" + srcPath;
					_log.FileWrite(msg);
					// Stored before the throw, so the stop signal is set even though the catch
					// below stores it again.
					this.LanlalorFileEventArgs.Exception = new Exception(msg);
					throw this.LanlalorFileEventArgs.Exception;
				}
			}catch(Exception ex){
				this.LanlalorFileEventArgs.Exception = ex;
			}finally{
				if(kf.ToInt32() != -1){
					FileApi.CloseHandle(kf);
				}
				kf = IntPtr.Zero;
			}
		}
		#endregion

		#region readProcessThread メソッド
		/// <summary>
		/// Handles one file at a time from the standby queue, pausing 20 ms before the 1st, 31st,
		/// 61st file and so on. After an error it returns without setting _isReadFinished, and the
		/// writer then stops through its exception check.
		/// </summary>
		private void ReadProcessThread(){
			FileCopyInfo fileCopyInfo;
			int counter = 0;
			while(true){
				if(_copyStandbyFileQueue.Count > 0){
					// No lock is needed because only this thread dequeues the standby queue during
					// a copy.
					fileCopyInfo = (FileCopyInfo)_copyStandbyFileQueue.Dequeue();
					try{
						ReadProcess(fileCopyInfo.Context);
					}catch(Exception ex){
						this.LanlalorFileEventArgs.Exception = ex;
						_log.FileWrite("ReadProcessThread->" + fileCopyInfo.Context.Information, ex);
						return;
					}
					if(this.LanlalorFileEventArgs.Exception != null)return;
					if(counter % 30 == 0){
						DateTimeUtility.WaitTime(20);
					}
					counter ++;
				}else{
					DateTimeUtility.WaitTime(10);
					if(this.LanlalorFileEventArgs.Exception != null)return;
					if(_finishedLoad && _isQuingStarted && _copyStandbyFileQueue.Count == 0){
						break;
					}
				}
			}
			_isReadFinished = true;
		}
		#endregion

		#region writeProcessThread メソッド
		/// <summary>
		/// Writes chunks in queue order. That is the order in which the single reader produced
		/// them, so each file's chunks arrive in sequence at its destination handle. After the
		/// loop, Move runs the kill pass on this thread, and then the final status is reported and
		/// _completed is set.
		/// </summary>
		private void WriteProcessThread(){
			WriteRequest writeRequest;
			int counter = 0;
			while(true){
				DateTimeUtility.WaitTime(5);
				if(_writeRequestQueue.Count > 0){
					writeRequest = (WriteRequest)_writeRequestQueue.Dequeue();
					try{
						WriteProcess(writeRequest);
					}catch(Exception ex){
						// On failure the current destination handle and all queued ones are closed
						// so no file stays locked.
						FileApi.CloseHandle(writeRequest.Context.HFileDest);
						CleanWriteRequestQueue();
						this.LanlalorFileEventArgs.Exception = ex;
						_log.FileWrite("WriteProcessThread->" + writeRequest.Context.Information, ex);
						break;
					}
					if(this.LanlalorFileEventArgs.Exception != null){
						FileApi.CloseHandle(writeRequest.Context.HFileDest);
						CleanWriteRequestQueue();
						break;
					}
					writeRequest = null;
					if(counter % 5 == 0){
						DateTimeUtility.WaitTime(20);
					}
					counter ++;
				}else{//キューの中身がカラのとき
					DateTimeUtility.WaitTime(60);
					if(this.LanlalorFileEventArgs.Exception != null)break;
					// All four conditions are needed: loading over, queuing begun, reader finished
					// and nothing pending. Without _isReadFinished, a pause between two chunks
					// could end writing early.
					if(_finishedLoad && _isQuingStarted && _isReadFinished && _writeRequestQueue.Count == 0){
						break;
					}
				}
			}
			if(this.LanlalorFileEventArgs.Exception != null)return;
			//リードの終了と共に処理の終了が分かれるには移動のみ
			if(_fileCmdType == LanlalorFileCommandTypeEnum.Move){
				if(_statusChangeHandler != null){
					this.LanlalorFileEventArgs.StatusString = "移動元の完全削除開始";
					this.LanlalorFileEventArgs.StatusValue =  0;
					_statusChangeHandler( this, this.LanlalorFileEventArgs );
				}
				//削除スレッドを稼動させ、ここで待つことにする
				try{
					// Reset so the kill thread waits for LoadFileEntry(true) to queue source files
					// again before it can exit.
					_isQuingStarted = false;
					_finishedLoad = false;
					// Move is copy followed by wiping the source; Kill reloads the same requests
					// and this thread waits for it to finish.
					Kill();
					while(!_completed){
						DateTimeUtility.WaitTime(50);
					}
				}catch(Exception ex){
					this.LanlalorFileEventArgs.Exception = ex;
					return;
				}
			}
			if(_statusChangeHandler != null){
				string msg = _fileCmdType == LanlalorFileCommandTypeEnum.Move ? "移動" : "コピー";
				msg += "完了";
				this.LanlalorFileEventArgs.StatusString = msg;
				this.LanlalorFileEventArgs.StatusValue =  100;
				this.LanlalorFileEventArgs.StatusValueAll =  100;
				_statusChangeHandler( this, this.LanlalorFileEventArgs );
			}
			_completed = true;
		}
		#endregion

		/// <summary>
		/// Empties the write queue, closing the destination handle of each pending request.
		/// </summary>
		private void CleanWriteRequestQueue(){
			while(_writeRequestQueue.Count > 0){
				WriteRequest wr = (WriteRequest)_writeRequestQueue.Dequeue();
				FileApi.CloseHandle(wr.Context.HFileDest);
			}
		}


		#region readProcess メソッド
		/// <summary>
		/// Copies one file. It opens the source, prepares the destination, then reads chunks of up
		/// to IO_SIZE into new buffers and queues one WriteRequest per chunk, the last one flagged
		/// to close the file. With RemainSize at zero on entry, ioSize is 0, so a single request
		/// with no buffer is queued, and the writer only sets the times and closes.
		/// </summary>
		unsafe private void ReadProcess(LanlalorFileContext context){
			int lpNewFilePointerLow = 0;//スコープ合わせるだけ
			uint hasRead = 0;
			bool forceOver4GBSupport = false;
			int counter = 0;
			// Same-drive interleaving is only applied to files of at least one IO chunk.
			bool isSameDriveCopy = !_isAnotherDisk && context.SourceSize >= FileApi.IO_SIZE;
			_sameDriveWriteLock = isSameDriveCopy;
			bool useBufferSource = true;
			try{
				//コピー元 ファイルアクセスモードを決定
				useBufferSource = _isStandardSectorSize && context.SourceSize > 131072 && _sourceDriveType != DriveType.DRIVE_REMOTE;//コピー元のバッファを利用しない場合にはtrue
				context.NoUseBufferDest = _isStandardSectorSize && context.SourceSize > 131072 && _destDriveType != DriveType.DRIVE_REMOTE;//コピー先のバッファを利用しない場合にはtrue
				context.HFileSource = CreateReadFile(context.SourceFile, useBufferSource);
				if(LanlalorDirectory.ExistsFile(context.DestFile)){//Readonly解除
					LanlalorFileInfo destInfo = new LanlalorFileInfo(context.DestFile);
					// Read-only or hidden destinations are cleared so CREATE_ALWAYS can open them.
					if((destInfo.Attribute & (int)FileAttributes.ReadOnly) != 0 || (destInfo.Attribute & (int)FileAttributes.Hidden) != 0){
						FileApi.SetFileAttributes(context.DestFile, (int)FileAttributes.Normal);
					}
				}
				// On non-NTFS destinations the file is not pre-sized and is written straight
				// through.
				if(_noReservedFileSize){
					context.HFileDest = CreateNewWriteFile(context.DestFile, context.NoUseBufferDest);
				}else{
					if(context.SourceSize > 131072){
						//先に必要な大きさに整形しておく
						context.HFileDest = CreateNewWriteFile(context.DestFile, false);
						lpNewFilePointerLow = 0;
						// Moves the pointer to the full source size so SetEndOfFile below reserves
						// the whole length before any data is written; a non-zero high part is
						// treated as failure.
						FileApi.SetFilePointer(context.HFileDest, context.SourceSize, SeekOrigin.Begin, context.SourceSize, out lpNewFilePointerLow);
						if(lpNewFilePointerLow != 0){
							_log.FileWrite("ReadProcess コピー先ファイルポインタ領域確保失敗 CODE:" + lpNewFilePointerLow + "\r\n" + context.Information);
							throw new IOException("ファイルのコピーに失敗しました。ファイルは使用中の可能性があります。");
						}
						FileApi.SetEndOfFile(context.HFileDest);
						// The pre-sizing handle is buffered, so it is swapped for one opened in
						// the destination's final buffering mode. OPEN_ALWAYS keeps the reserved
						// length, and the old handle is closed only after the new one has opened.
						IntPtr hTempFile = context.HFileDest;
						context.HFileDest = IntPtr.Zero;
						//再度開きなおす
						context.HFileDest = CreateWriteFile(context.DestFile, context.NoUseBufferDest);
						if(!FileApi.CloseHandle(hTempFile)){
							throw new IOException("クローズ失敗");
						}
					}else{
						context.HFileDest = CreateNewWriteFile(context.DestFile, context.NoUseBufferDest);
					}
				}
				//読み込み ~ 書き出しスレッドに投げる
				do{
					// Each chunk is at most FileApi.IO_SIZE; only the last, shorter chunk of a
					// file can need sector alignment.
					uint ioSize = context.RemainSize > FileApi.IO_SIZE ? (uint)FileApi.IO_SIZE : (uint)context.RemainSize;
					// With unbuffered reads the read length must be a whole number of sectors, so
					// a short tail is cut down to the nearest sector multiple.
					if(useBufferSource && ioSize != FileApi.IO_SIZE){
						// Example with sectors 512 and 4096 and a 10000-byte tail: 8192 bytes are
						// read unbuffered and RemainSize becomes 1808. On the next pass the
						// adjusted size is 0, so the source is reopened buffered, seeked to
						// SourceSize minus 1808, and those 1808 bytes are read, with the forced
						// flag ending the loop.
						uint adjustIoSize = GetNoUseBufferIoSize(context, ioSize);
						//コピー元か先のファイルのセクタサイズ境界にあっていない場合は match しない
						if(adjustIoSize != 0){
							ioSize = adjustIoSize;
						}else{
							if(!FileApi.CloseHandle(context.HFileSource)){
								throw new IOException("クローズ失敗");
							}
							context.HFileSource = CreateReadFile(context.SourceFile, false);//コピー元のバッファを利用する
							//終端 ioSize 分ずらす
							FileApi.SetFilePointer(context.HFileSource, context.SourceSize - ioSize, SeekOrigin.Begin, context.SourceSize, out lpNewFilePointerLow);
							if(lpNewFilePointerLow != 0){
								throw new IOException("ReadProcess コピー元ファイルポインタ移動失敗 CODE:" + lpNewFilePointerLow + "\r\n" + context.Information);
							}
							forceOver4GBSupport = true;
						}
					}
					// Memory is checked on the 1st, 4th, 7th and later chunks, not on every read.
					if(counter % 3 == 0){
						PreparedMemory();
					}
					//メモリ確保
					while(_allocMemories.IsOverMaxMemorySize(ioSize) && this.LanlalorFileEventArgs.Exception == null){
						if(isSameDriveCopy){
							_sameDriveWriteLock = false;
						}
						DateTimeUtility.WaitTime(30);
						if(context.RemainSize > 0){
							// Waits until allocated memory falls below a quarter of FileApi.MAX
							// before reading more; the wait is shorter when source and destination
							// are on different disks.
							while(_allocMemories.AllocatedMemorySize >= FileApi.MAX/4 && this.LanlalorFileEventArgs.Exception == null){
								DateTimeUtility.WaitTime(_isAnotherDisk ? 50 : 100);
							}
						}
					}
					// The lock is taken again for the read that follows, so the writer pauses
					// while the disk is being read.
					if(isSameDriveCopy){
						_sameDriveWriteLock = true;
					}
					if(this.LanlalorFileEventArgs.Exception != null){
						FileApi.CloseHandle(context.HFileDest);
						FileApi.CloseHandle(context.HFileSource);
						context.HFileSource = IntPtr.Zero;
						return;//スレッドの中断
					}
						
					byte* lpBuffer = null;
					if(ioSize > 0){
						lpBuffer = _allocMemories.AllocateMemory(ioSize);
						if(lpBuffer == (byte*)0){
							_log.FileWrite("ReadProcess メモリ確保失敗:" + Win32.GetWin32ErrorMessage());
						}
						// RemainSize is reduced before the read, and the request below copies this
						// value, so the writer can tell which chunk is the last.
						context.RemainSize -= ioSize;
						counter ++;

						//読み込み-書き出し処理前にウェイトを入れる
						if(isSameDriveCopy && _writeRequestQueue.Count > 0){
							DateTimeUtility.WaitTime(30);
						}
						if(!FileApi.ReadFile(context.HFileSource, lpBuffer, ioSize, ref hasRead, IntPtr.Zero)){
							throw new IOException("ReadProcess ReadFile失敗:" + Win32.GetWin32ErrorMessage() + "\r\n" + context.Information);
						}
						if(_statusChangeHandler != null){
							// Percent of the file read so far, e.g. 3 MB of 8 MB gives 37.
							int prog = (int)((double)(context.SourceSize - context.RemainSize) / context.SourceSize * 100);
							prog = Math.Max(prog, 0);
							this.LanlalorFileEventArgs.StatusString = Path.GetFileName(context.SourceFile) + " ->" + prog.ToString() + "%読込完了\r\n" + 
								_finishedFileCount + "/" + _allFileCount + "ファイル完了";
							_statusChangeHandler( this, this.LanlalorFileEventArgs );
						}
					}

					WriteRequest writeRequest = new WriteRequest();
					writeRequest.Context = context;
					// The last chunk, at RemainSize 0, tells the writer to restore the times and
					// attributes and to close the handle. RemainSize is also what the writer uses
					// for its percent and for the buffered reopen.
					writeRequest.RequiredClose = context.RemainSize == 0;
					writeRequest.RequiredUseBufferOpen = forceOver4GBSupport;
					writeRequest.WriteSize = ioSize;
					writeRequest.Buffer = lpBuffer;
					writeRequest.WriteCount = counter;
					writeRequest.RemainSize = context.RemainSize;
					// forceOver4GBSupport ends the loop after this request even if RemainSize is
					// still above zero.
					_writeRequestQueue.Enqueue(writeRequest);
				}while(context.RemainSize > 0 && !forceOver4GBSupport);
			}catch(Exception ex){
				// Only the destination is closed here; the source handle is closed in finally.
				FileApi.CloseHandle(context.HFileDest);
				throw ex;
			}finally{
				// Released on every exit, so the writer is never left waiting for a reader that
				// has stopped.
				_sameDriveWriteLock = false;
				//書き込みスレッドにBufferを渡したから解放しない
				if(context.HFileSource != IntPtr.Zero && !FileApi.CloseHandle(context.HFileSource)){
					throw new IOException("クローズ失敗");
				}
			}
		}
		#endregion

		#region writeProcess メソッド
		/// <summary>
		/// Writes one chunk at the destination handle's current position, so consecutive chunks
		/// land back to back. For a flagged chunk it first reopens the file buffered and seeks to
		/// SourceSize minus WriteSize, so an unaligned tail goes at the end. After the last chunk
		/// it restores the times and attributes and counts the file as finished.
		/// </summary>
		unsafe private void WriteProcess(WriteRequest writeRequest){
			uint hasWritten = 0;
			// On a same-drive copy the reader holds this flag while it reads, so writes wait and
			// the disk is not read and written at once.
			while(_sameDriveWriteLock){
				DateTimeUtility.WaitTime(30);
			}
			try{
				//コピー先ファイルポインタ位置調整
				if(writeRequest.RequiredUseBufferOpen || (writeRequest.Context.NoUseBufferDest && writeRequest.RemainSize == 0)){
					IntPtr hFileTemp = writeRequest.Context.HFileDest;
					writeRequest.Context.HFileDest = IntPtr.Zero;
					int lpNewFilePointerLow = 0;
					writeRequest.Context.HFileDest = CreateWriteFile(writeRequest.Context.DestFile, false);
					FileApi.SetFilePointer(writeRequest.Context.HFileDest, writeRequest.Context.SourceSize - (long)writeRequest.WriteSize, SeekOrigin.Begin, writeRequest.Context.SourceSize, out lpNewFilePointerLow);
					if(lpNewFilePointerLow != 0){
						throw new IOException("WriteProcess コピー先ファイルポインタ移動失敗 CODE:" + lpNewFilePointerLow + "\r\n" + writeRequest.Context.Information);
					}
					if(!FileApi.CloseHandle(hFileTemp)){
						throw new IOException("クローズ失敗");
					}
				}

				//読み込んできたデータをファイルに書き出す
				if(writeRequest.WriteSize > 0){
					if(!FileApi.WriteFile(
						writeRequest.Context.HFileDest,
						writeRequest.Buffer,
						writeRequest.WriteSize,
						ref hasWritten,
						IntPtr.Zero))
					{
						string emsg = string.Empty;
						emsg += "WriteProcess WriteFile失敗:" + Win32.GetWin32ErrorMessage() +
							"\r\n" + writeRequest.Context.Information +
							"\r\n" + writeRequest.Information + 
							"\r\nコピー先ドライブセクタサイズ->" + GetSectorSize(writeRequest.Context.DestFile);
						throw new IOException(emsg);
					}
					// Buffers are released only after a successful write; on failure the buffer
					// stays allocated.
					_allocMemories.ReleaseMemory(writeRequest.Buffer, writeRequest.WriteSize);
				}
				//ファイルクローズ・コピー元情報表記
				if(writeRequest.RequiredClose){
					// Times are set after the final write, because writing through the handle
					// would otherwise change the last-write time.
					long[] times = new long[3];
					times[0] = writeRequest.Context.SourceCreateTime;
					times[1] = writeRequest.Context.SourceLastAccessTime;
					times[2] = writeRequest.Context.SourceLastWriteTime;

					if(!FileApi.SetFileTime(
						writeRequest.Context.HFileDest,
						ref times[0],
						ref times[1],
						ref times[2]))
					{ 
						_log.FileWrite("WriteProcess 日付コピー失敗：" + Win32.GetWin32ErrorMessage());
					}
					if(!FileApi.CloseHandle(writeRequest.Context.HFileDest)){
						throw new IOException("クローズ失敗");
					}
					// Attributes are applied after the handle is closed, so a read-only attribute
					// cannot interfere with the writes or with setting the times.
					if(writeRequest.Context.SourceAttributes != (int)FileAttributes.Normal){
						if(!FileApi.SetFileAttributes(GetExtendPath(writeRequest.Context.DestFile), writeRequest.Context.SourceAttributes)){
							_log.FileWrite("WriteProcess 属性コピー失敗：" + Win32.GetWin32ErrorMessage());
						}
					}
					// A file counts as finished only when its last chunk is written, not when it
					// is read.
					_finishedFileCount ++;
				}
				if(this.LanlalorFileEventArgs.Exception != null){
					FileApi.CloseHandle(writeRequest.Context.HFileDest);
					return;//スレッドの中断
				}
				//ステータスイベント送信
				if(_statusChangeHandler != null){
					// Based on the RemainSize recorded with this chunk, so the percent follows the
					// chunk just written, not how far the reader has got.
					int writePercent = (int)((double)(writeRequest.Context.SourceSize - writeRequest.RemainSize) / writeRequest.Context.SourceSize * 100);
					writePercent = Math.Max(writePercent, 0);
					int allPercent = StatusAllPercent;
					this.LanlalorFileEventArgs.StatusString = Path.GetFileName(writeRequest.Context.SourceFile) + "->" + writePercent.ToString() + "%書込完了\r\n" +
						_finishedFileCount + "/" + _allFileCount + "ファイル完了";
					this.LanlalorFileEventArgs.StatusValue = writePercent;
					this.LanlalorFileEventArgs.StatusValueAll = allPercent;
					_statusChangeHandler( this, this.LanlalorFileEventArgs );
				}
			}catch(Exception ex){
				FileApi.CloseHandle(writeRequest.Context.HFileDest);
				throw ex;
			}
		}
#endregion

		#region isStandardSectorSize メソッド
		/// <summary>
		/// True only if both drives' sector sizes are multiples of FileApi.STANDARD_SECTOR_SIZE;
		/// unbuffered IO is used only then.
		/// </summary>
		public static bool IsStandardSectorSize(string source, string dest){
			string sourceDrive = FileUtility.GetPathRoot(source);
			string destDrive = FileUtility.GetPathRoot(dest);
			uint sectorSourceSize = 0;
			uint sectorDestSize = 0;
			// GetDiskFreeSpace fills in bytes per sector. If the call fails, the value stays 0,
			// and since 0 modulo any size is 0, such a drive counts as standard.
			FileApi.GetDiskFreeSpace(sourceDrive, 0, ref sectorSourceSize, 0, 0);
			FileApi.GetDiskFreeSpace(destDrive, 0, ref sectorDestSize, 0, 0);
			bool isSourceSectorSizeValid = sectorSourceSize % FileApi.STANDARD_SECTOR_SIZE == 0;
			bool isDestSectorSizeValid = sectorDestSize % FileApi.STANDARD_SECTOR_SIZE == 0;
			return isSourceSectorSizeValid & isDestSectorSizeValid;
		}
		#endregion

		#region getNoUseBufferIoSize メソッド
		//context = コピー元情報
		//size = 読み込み・書き込みバイトサイズリクエスト量
		public static uint GetNoUseBufferIoSize(LanlalorFileContext context, uint lpSize){
			//コピー元、コピー先ドライブのセクタサイズを求める
			uint sectorSourceSize = GetSectorSize(context.SourceFile);
			// Both lookups go through the per-drive cache, so repeated tail adjustments do not
			// query the disk again.
			uint sectorDestSize = GetSectorSize(context.DestFile);
			// If a drive's sector size is cached as 0, smallBytes is 0 and the modulo below throws
			// DivideByZeroException.
			uint bigBytes = Math.Max(sectorSourceSize, sectorDestSize);
			uint smallBytes = Math.Min(sectorSourceSize, sectorDestSize);
			// When neither sector size divides the other, 4096 is used as the alignment unit.
			if(bigBytes % smallBytes != 0){
				bigBytes = 4096;//決め打ち
			}
			// Rounds down to a multiple of the larger sector size, e.g. sectors 512 and 4096 with
			// lpSize 10000 give 4096 * 2 = 8192; a tail below one sector gives 0, which the caller
			// treats as "switch to buffered".
			uint adjustIoSize = bigBytes * (lpSize / bigBytes);
			return adjustIoSize;
		}
		#endregion


		#region getSectorSize メソッド
		/// <summary>
		/// A failed query also caches 0, and that value is returned for the drive from then on.
		/// </summary>
		public static uint GetSectorSize(string path){
			string driveRoot = FileUtility.GetPathRoot(path);
			// Sector sizes are cached per drive root in a static map shared by all instances.
			if(sectorSizeMap.Contains(driveRoot)){
				return (uint)sectorSizeMap[driveRoot];
			}
			uint byteSize = 0;
			string target = driveRoot;
			// A UNC root needs a trailing backslash for GetDiskFreeSpace.
			if(target.StartsWith(@"\\")){
				target += @"\";
			}
			FileApi.GetDiskFreeSpace(target, 0, ref byteSize, 0, 0);
			sectorSizeMap[driveRoot] = byteSize;
			return byteSize;
		}
		#endregion

		#region isNtfsFileType メソッド
		/// <summary>
		/// Reads the file-system name into a buffer of 256 characters. Any name not starting with
		/// NTFS gives false, including an empty name when the call fails.
		/// </summary>
		public static bool IsNtfsFileType(string path){
			string driveRoot = FileUtility.GetPathRoot(path);
			StringBuilder sbVolumeName = new StringBuilder(256);
			StringBuilder sbFsType = new StringBuilder(256);
			uint serialNumber;
			uint maxFileNameLength;
			uint flags;
			FileApi.GetVolumeInformation(driveRoot, sbVolumeName, sbVolumeName.Capacity, out serialNumber, out maxFileNameLength, out flags, sbFsType, sbFsType.Capacity);
			string fs = sbFsType.ToString();
			return fs.StartsWith("NTFS");
		}
		#endregion

		#region isAnotherDisk メソッド
		/// <summary>
		/// Compares the path roots after ToUpper, so c:\ and C:\ count as the same disk.
		/// </summary>
		public static bool IsAnotherDisk(string source, string dest){
			return !(FileUtility.GetPathRoot(source).ToUpper() == FileUtility.GetPathRoot(dest).ToUpper());
		}
		#endregion

		#region createReadFile メソッド
		/// <summary>
		/// The handle shares read and write, so other processes that have the file open for writing
		/// do not block the copy. The caller must close the handle, and failure returns -1.
		/// </summary>
		public static IntPtr CreateReadFile(string path, bool noUseBuffer){
			return FileApi.CreateFile(//ファイルを開く（CopyFileと同じ）
				GetExtendPath(path),
				FileApi.GENERIC_READ,
				FileApi.FILE_SHARE_READ | FileApi.FILE_SHARE_WRITE,
				IntPtr.Zero,
				FileApi.OPEN_EXISTING,
				noUseBuffer ? FileApi.FILE_FLAG_NO_BUFFERING : 0,
				IntPtr.Zero);
		}
		#endregion

		#region createWriteFile メソッド
		/// <summary>
		/// OPEN_ALWAYS keeps existing content, which is what the reopen of a pre-sized destination
		/// needs.
		/// </summary>
		public static IntPtr CreateWriteFile(string path, bool noUseBuffer){
			return CreateWriteFile(path, noUseBuffer, FileApi.OPEN_ALWAYS);
		}
		#endregion

		#region createNewWriteFile メソッド
		/// <summary>
		/// CREATE_ALWAYS truncates any existing file. On failure one retry is made after the
		/// attributes are reset to Normal.
		/// </summary>
		public static IntPtr CreateNewWriteFile(string path, bool noUseBuffer){
			IntPtr destFile = CreateWriteFile(path, noUseBuffer, FileApi.CREATE_ALWAYS);
			if(destFile.ToInt32() == -1){
				LanlalorLogger.GetInstance().FileWrite("CreateNewWriteFile失敗：リトライ->" + path);
				FileApi.SetFileAttributes(GetExtendPath(path), (int)FileAttributes.Normal);
				// The retry clears attributes and opens buffered, so a failed unbuffered open
				// still gets a usable handle.
				destFile = CreateWriteFile(path, false, FileApi.CREATE_ALWAYS); 
				if(destFile.ToInt32() == -1){
					LanlalorLogger.GetInstance().FileWrite("コピー先ファイルオープン失敗:" + Win32.GetWin32ErrorMessage());
					throw new IOException("ファイルのコピーに失敗しました。ファイルは使用中の可能性があります。");
				}
			}
			return destFile;
		}
		#endregion

		#region createWriteFile メソッド
		/// <summary>
		/// useBuffer true actually adds FILE_FLAG_NO_BUFFERING; callers pass their "no buffer" flag
		/// here.
		/// </summary>
		private static IntPtr CreateWriteFile(string path, bool useBuffer, uint openMode){
			uint noBuf = 0;
			if(useBuffer){
				noBuf = FileApi.FILE_FLAG_NO_BUFFERING;
			}
			// Sharing only write access lets the second write handle used during a reopen open
			// while the first is still open, but blocks readers until the copy closes the file.
			return FileApi.CreateFile(//コピー先ファイルオープン
				GetExtendPath(path),
				FileApi.GENERIC_WRITE,
				FileApi.FILE_SHARE_WRITE,
				IntPtr.Zero,
				openMode,
				noBuf,
				IntPtr.Zero);
		}
		#endregion

		#region createKillFile メソッド
		/// <summary>
		/// Only delete sharing is allowed, so no other handle can read or write the file between
		/// truncation and removal.
		/// </summary>
		public static IntPtr CreateKillFile(string path){
			return FileApi.CreateFile(//削除用ファイルオープン（クローズ時に削除）
				GetExtendPath(path),
				FileApi.GENERIC_WRITE,
				FileApi.FILE_SHARE_DELETE,
				IntPtr.Zero,
				FileApi.TRUNCATE_EXISTING,
				FileApi.FILE_FLAG_DELETE_ON_CLOSE,
				IntPtr.Zero);
		}
		#endregion

		#region getDirectoryHandle メソッド
		/// <summary>
		/// FILE_FLAG_BACKUP_SEMANTICS is what lets CreateFile open a folder. The share mode 0 gives
		/// exclusive access while the times are read or set.
		/// </summary>
		public static IntPtr GetDirectoryHandle(string path, bool isWrite){
			return FileApi.CreateFile(//ディレクトリのハンドル取得
				GetExtendPath(path),
				isWrite ? FileApi.GENERIC_WRITE : FileApi.GENERIC_READ,
				0,
				IntPtr.Zero,
				FileApi.OPEN_ALWAYS,
				FileApi.FILE_FLAG_BACKUP_SEMANTICS,
				IntPtr.Zero);
		}
		#endregion

		#region canOverWriteWithLastWriteTime メソッド
		/// <summary>
		/// If the destination's details cannot be read, its time stays DateTime.MinValue and its
		/// size 0, so any source newer than that minimum, or of a different size, is copied.
		/// </summary>
		public static bool CanOverWriteWithLastWriteTime(LanlalorFileInfo srcInfo, string dest){
			if(!LanlalorDirectory.ExistsFile(dest)){
				return true;
			}
			//コピー元のサイズかタイムスタンプが違ったら上書きする
			DateTime srcTime = srcInfo.LastWriteTime;
			long srcSize = srcInfo.FileSize;
			DateTime destTime = DateTime.MinValue;
			long destSize = 0;
			GetFileSizeTimeInfo(dest, ref destTime, ref destSize);
			// Overwrite when the source is newer or the sizes differ; an older source of a
			// different size is still copied.
			return (srcTime > destTime || srcSize != destSize);
		}
		#endregion

		#region getFileSizeTimeInfo メソッド
		/// <summary>
		/// Used by CanOverWriteWithLastWriteTime. It returns true even when reading failed, leaving
		/// the caller's defaults in place.
		/// </summary>
		private static bool GetFileSizeTimeInfo(string path, ref DateTime lastWriteTime, ref long fileSize){
			long[] times = new long[3];
			IntPtr hFile = IntPtr.Zero;
			try{
				hFile = CreateReadFile(path, false);
				if(hFile == IntPtr.Zero)return false;
				FileApi.GetFileTime(hFile, ref times[0], ref times[1], ref times[2]);
				lastWriteTime = DateTime.FromFileTime(times[2]);
				if(!FileApi.GetFileSizeEx(hFile, ref fileSize)){
					LanlalorLogger.GetInstance().FileWrite("ファイルサイズ取得失敗:" + Win32.GetWin32ErrorMessage());
				}
			}catch{
			}finally{
				if(hFile != IntPtr.Zero){
					FileApi.CloseHandle(hFile);
				}
			}
			return true;
		}
		#endregion

		#region getFileSizeTimeInfo メソッド
		/// <summary>
		/// Returns false when the read handle cannot be opened, and leaves the ref values unchanged
		/// in that case.
		/// </summary>
		public static bool GetFileSizeTimeInfo(string path, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long fileSize){
			long[] times = new long[3];
			IntPtr hFile = IntPtr.Zero;
			try{
				hFile = CreateReadFile(path, false);
				if(hFile == IntPtr.Zero || hFile.ToInt32() == -1)return false;
				FileApi.GetFileTime(hFile, ref times[0], ref times[1], ref times[2]);
				creationTime = DateTime.FromFileTime(times[0]);
				lastAccessTime = DateTime.FromFileTime(times[1]);
				lastWriteTime = DateTime.FromFileTime(times[2]);
				if(!FileApi.GetFileSizeEx(hFile, ref fileSize)){
					LanlalorLogger.GetInstance().FileWrite("ファイルサイズ取得失敗:" + Win32.GetWin32ErrorMessage());
				}
			}catch{
			}finally{
				if(hFile != IntPtr.Zero){
					FileApi.CloseHandle(hFile);
				}
			}
			return true;
		}
		#endregion

		#region getDirectoryTimes メソッド
		/// <summary>
		/// Returns the raw file times in the order creation, last access, last write, which is the
		/// order that SetFileTime takes them in its callers. Returns null when the lookup throws.
		/// </summary>
		public static long[] GetDirectoryTimes(string path){
			long[] times = new long[3];
			IntPtr hFile = IntPtr.Zero;
			try{
				hFile = GetDirectoryHandle(path, false);
				if(hFile == IntPtr.Zero){
					return null;
				}
				FileApi.GetFileTime(hFile, ref times[0], ref times[1], ref times[2]);
			}catch{
				return null;
			}finally{
				if(hFile != IntPtr.Zero){
					FileApi.CloseHandle(hFile);
				}
			}
			return times;
		}
		#endregion

		#region getFileSize メソッド
		/// <summary>
		/// Returns 0 when the file cannot be opened or its size cannot be read.
		/// </summary>
		public static long GetFileSize(string path){
			long fileSize = 0;
			IntPtr hFile = IntPtr.Zero;
			try{
				hFile = CreateReadFile(path, false);
				if(!FileApi.GetFileSizeEx(hFile, ref fileSize)){
					LanlalorLogger.GetInstance().FileWrite("ファイルサイズ取得失敗:" + Win32.GetWin32ErrorMessage());
				}
			}catch{
			}finally{
				if(hFile != IntPtr.Zero){
					FileApi.CloseHandle(hFile);
				}
			}
			return fileSize;
		}
		#endregion

		#region cleanMemory メソッド
		public static void CleanMemory(uint memSize){
			Win32.CleanMemory(memSize);
		}
		#endregion

		#region removeDirectory メソッド
		/// <summary>
		/// Without FOF_ALLOWUNDO the shell deletes the folder permanently, with no confirmation and
		/// no progress window. A non-zero result from SHFileOperation is logged and thrown.
		/// </summary>
		public static void RemoveDirectory(string rootPath){
			FileApi.SHFILEOPSTRUCT _fileOp = new FileApi.SHFILEOPSTRUCT();
			_fileOp.hwnd = IntPtr.Zero;
			_fileOp.wFunc = FileApi.FO_DELETE;
			// SHFileOperation needs the path list ended by two null characters.
			_fileOp.pFrom = GetExtendPath(rootPath) + '\0' + '\0';
			_fileOp.pTo = null;
			_fileOp.fFlags = FileApi.FOF_NOCONFIRMATION | FileApi.FOF_SILENT;
			if(FileApi.SHFileOperation(ref _fileOp)){
				LanlalorLogger.GetInstance().FileWrite("フォルダ削除失敗:" + Win32.GetWin32ErrorMessage());
				throw new IOException("フォルダの削除に失敗しました。他のプロセスが使用中の可能性があります。");
			}
		}
		#endregion

		#region rename メソッド
		/// <summary>
		/// Refuses a missing source, and a destination that already exists with the same leaf name.
		/// It trims trailing characters that cannot end a file name, e.g. "D:\x\bak_a.txt." becomes
		/// "D:\x\bak_a.txt", renames through the shell with undo allowed, and returns the trimmed
		/// path.
		/// </summary>
		public static string Rename(string sourcePath, string destPath){
			if(!LanlalorDirectory.ExistsFileOrDir(sourcePath)){
				throw new IOException("ファイルもしくはフォルダが存在しません。");
			}
			string sourcePathLeaf = Path.GetFileName(sourcePath);
			string destPathLeaf = Path.GetFileName(destPath);
			if(LanlalorDirectory.ExistsDir(destPath) && sourcePathLeaf == destPathLeaf){
				throw new IOException("指定したフォルダ名はすでに存在します。");
			}else if(LanlalorDirectory.ExistsFile(destPath) && sourcePathLeaf == destPathLeaf){
				throw new IOException("指定したファイル名はすでに存在します。");
			}
			try{
				//フォルダだったこともあるので、ファイルの場合は調整する
				string destFilePath = destPath.TrimEnd(' ', '\u3000', '.', '\\', '/', ':', '*', '?', '"', '<', '>', '|');
				if(destFilePath == string.Empty){
					throw new IOException("不正なファイル名です。");
				}
				FileApi.SHFILEOPSTRUCT _fileOp = new FileApi.SHFILEOPSTRUCT();
				_fileOp.hwnd = IntPtr.Zero;
				_fileOp.wFunc = FileApi.FO_RENAME;
				_fileOp.pFrom = sourcePath + "\0\0";
				_fileOp.pTo = destFilePath + "\0\0";
				_fileOp.fFlags = FileApi.FOF_ALLOWUNDO | FileApi.FOF_SILENT | FileApi.FOF_NOERRORUI;
				if(FileApi.SHFileOperation(ref _fileOp)){
					throw new IOException(
						"ファイル名変更中にエラーが発生しました。" + 
						"\nすでに存在する名前か、ファイルがロックされている可能性があります。");
				}else{
					return destFilePath;
				}
			}catch(Exception ex){
				throw ex;
			}
		}
		#endregion

		#region getRenameBackupPath メソッド
		/// <summary>
		/// Returns the path unchanged when no file exists there, e.g. for C:\d\a.txt it returns
		/// C:\d\a.txt when that file is missing, and C:\d\bak_a.txt when it exists.
		/// </summary>
		public static string GetRenameBackupPath(string sourcePath){
			if(!LanlalorDirectory.ExistsFile(sourcePath)){
				return sourcePath;
			}
			// The first candidate is "bak_" plus the name, then "bak1_", "bak2_" and so on up to
			// "bak4999_"; if all exist an exception is thrown.
			string destPath = FileUtility.GetParentDir(sourcePath) + string.Format("\\bak{0}_", string.Empty) + Path.GetFileName(sourcePath);
			for(int i = 1; i < 5000; i ++){//同名に調整できない場合は例外
				if(!LanlalorDirectory.ExistsFile(destPath)){
					return destPath;
				}
				destPath = FileUtility.GetParentDir(sourcePath) + string.Format("\\bak{0}_", i) + Path.GetFileName(sourcePath);
			}
			throw new ApplicationException(sourcePath + "の\nリネームに失敗しました。");
		}
		#endregion

		#region moveRecycleBox メソッド
		/// <summary>
		/// ファイル・フォルダをショートカットを含めゴミ箱に移動させます。
		/// </summary>
		public static bool MoveRecycleBox(string filePath){
			// Wraps the single path in an array for the overload below.
			string[] arr = new string[1];
			arr[0] = filePath;
			return MoveRecycleBox(arr);
		}

		/// <summary>
		/// ファイル・フォルダ群をショートカットを含めゴミ箱に移動させます。
		/// </summary>
		public static bool MoveRecycleBox(string[] filePathArray){
			// FOF_ALLOWUNDO sends the items to the Recycle Bin instead of deleting them. The
			// method returns true whenever no exception is thrown, whatever SHFileOperation
			// reports.
			try{
				FileApi.SHFILEOPSTRUCT _fileOp = new FileApi.SHFILEOPSTRUCT();
				_fileOp.hwnd = IntPtr.Zero;
				//pFromにファイルパス指定
				_fileOp.wFunc = FileApi.FO_DELETE;
				if(filePathArray.Length == 1){
					_fileOp.pFrom = filePathArray[0] + '\0' + '\0';
				}else{
					_fileOp.pFrom = string.Join("\0", filePathArray) + '\0' + '\0';
					_fileOp.fFlags = FileApi.FOF_MULTIDESTFILES;
				}
				//pTo...NULL
				_fileOp.pTo = null;
				//FOF_ALLOWUNDO ... Undo可能にする
				_fileOp.fFlags = FileApi.FOF_ALLOWUNDO;
				FileApi.SHFileOperation(ref _fileOp);
				return true;
			}catch(Exception){
				return false;
			}
		}
		#endregion

		#region move メソッド
		/// <summary>
		/// dest holds either one target for all sources or one target per source; with several
		/// targets FOF_MULTIDESTFILES pairs them by position. The lists are joined with null
		/// characters and end with two.
		/// </summary>
		public static bool Move(string[] sourceArray, params string[] dest){
			try{
				FileApi.SHFILEOPSTRUCT _fileOp = new FileApi.SHFILEOPSTRUCT();
				_fileOp.hwnd = IntPtr.Zero;
				//pFromにファイルパス指定
				_fileOp.wFunc = FileApi.FO_MOVE;
				if(sourceArray.Length == 1){
					_fileOp.pFrom = sourceArray[0] + '\0' + '\0';
				}else{
					_fileOp.pFrom = string.Join("\0", sourceArray) + '\0' + '\0';
				}
				//pTo...
				if(dest.Length == 1){
					_fileOp.pTo = dest[0] + '\0' + '\0'; //ファイル名まで指定する
				}else{
					_fileOp.pTo = string.Join("\0", dest) + '\0' + '\0';
					_fileOp.fFlags |= FileApi.FOF_MULTIDESTFILES;
				}
				_fileOp.fFlags |= FileApi.FOF_NOCONFIRMATION;
				// SHFileOperation returns non-zero on failure, so success is when it returns
				// false.
				bool ret = (FileApi.SHFileOperation(ref _fileOp) == false);
				return ret;
			}catch(Exception){
				return false;
			}
		}
		#endregion

		#region getExtendPath メソッド
		/// <summary>
		/// The \\?\ prefix lifts the MAX_PATH limit; UNC paths take the \\?\UNC\ form with their
		/// leading two backslashes removed.
		/// </summary>
		public static string GetExtendPath(string path){
			// Example: \\srv\share\a becomes \\?\UNC\srv\share\a, and C:\a becomes \\?\C:\a.
			if(path.StartsWith(@"\\")){
				return @"\\?\UNC\" + path.Substring(2, path.Length - 2);
			}else{
				return @"\\?\" + path;
			}
		}
		#endregion

		#region isMatchFilterExp メソッド
		static bool IsMatchFilterExp(string input, string pattern){
			// An empty filter matches everything; otherwise the filter is a case-insensitive
			// regular expression tested against the file name only.
			if(pattern == string.Empty)return true;
			// The pattern is not anchored, so "txt" matches any name that contains it. Singleline
			// lets "." also match a newline.
			return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}
		#endregion
	}
}
