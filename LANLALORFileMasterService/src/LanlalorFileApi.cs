/*
 * Tracks how much memory has been taken through VirtualAlloc and given back through VirtualFree,
 * and checks that running total against FileApi.MAX. It also defines the data carried through a
 * copy. FileCopyInfo pairs a source and destination path with a LanlalorFileContext filled from
 * the source file's info. WriteRequest holds a context, a raw buffer pointer and sizing for one
 * write. LanlalorFileRequest holds the options of a copy or move request, LanlalorFileEventArgs
 * carries progress and error details, and LanlalorFileAbortException is a distinct exception type.
 */
using System;
using System.IO;

namespace LANLALOR.FileMasterService {
  public class AllocMemories {
    #region フィールド
    /// <summary>
    /// 現在の割り当て済みメモリサイズを取得する
    /// </summary>
    public uint AllocatedMemorySize {
      get { return _allocatedMemorySize; }
    }
    /// <summary>
    /// Running total in bytes. AllocateMemory raises it and ReleaseMemory lowers it by the size its
    /// caller passes, so each release must pass the same size that was allocated.
    /// </summary>
    private volatile uint _allocatedMemorySize = 0;
    #endregion

    public AllocMemories() {

    }

    #region メモリ操作
    /// <summary>
    /// 指定した容量を確保すると安全マージン以下になるかをチェックする
    /// </summary>
    public bool IsOverMaxMemorySize(uint memorySize) {
      // Example: with 100 MB held and 50 MB requested, this returns true only if 150 MB is above
      // FileApi.MAX. A sum exactly equal to MAX returns false.
      var tmp = _allocatedMemorySize + memorySize;

      return tmp > FileApi.MAX;
    }

    /// <summary>
    /// 安全マージンを超えているかをチェックする
    /// </summary>
    public bool IsOverMaxMemorySize() {
      // A requested size of 0 compares the current total alone.
      return IsOverMaxMemorySize(0);
    }


    /// <summary>
    /// ファイル操作のための読み込みと書き込みに用いる大きなメモリを確保する。
    /// </summary>
    public unsafe byte* AllocateMemory(uint allocSize) {
      // The range is reserved first and then committed in a second call. A null pointer from
      // either call raises the exception.
      var mptr = (byte*)FileApi.VirtualAlloc(null, allocSize,
                                             FileApi.MEM_RESERVE,
                                             FileApi.PAGE_READWRITE);
      // A failed reservation leaves nothing to free. The message shows the size in whole
      // megabytes, so 5.5 MB prints as 5.
      if (mptr == null)
        throw new ApplicationException((allocSize / 1024 / 1024).ToString() + "MBのメモリの割り当て時にエラーが発生しました。\r\nE詳細" + Utility.Win32.GetWin32ErrorMessage());
      // Commits the whole range reserved above, at the same base address.
      if ((byte*)FileApi.VirtualAlloc(mptr, allocSize, FileApi.MEM_COMMIT, FileApi.PAGE_READWRITE) == null) {
        // The error text is read before VirtualFree, because that call could replace the last
        // Win32 error.
        var errorMessage = Utility.Win32.GetWin32ErrorMessage();
        // Releasing the reservation means a failed commit leaves no reserved range behind and the
        // total unchanged.
        FileApi.VirtualFree(mptr, 0, FileApi.MEM_RELEASE);
        throw new ApplicationException((allocSize / 1024 / 1024).ToString() + "MBのメモリの割り当て時にエラーが発生しました。\r\nE詳細" + errorMessage);
      }

      // The total grows only after both the reserve and the commit have succeeded.
      _allocatedMemorySize += allocSize;

      return mptr;
    }
    /// <summary>
    /// メモリを解放する
    /// </summary>
    public unsafe void ReleaseMemory(byte* buffer, uint memorySize) {
      // With size 0 and MEM_RELEASE, VirtualFree frees the whole region, so buffer must be the
      // base pointer that AllocateMemory returned. A failure is logged rather than thrown.
      if (!FileApi.VirtualFree(buffer, 0, FileApi.MEM_RELEASE))
        Utility.LanlalorLogger.GetInstance().FileWrite("ReleaseMemory メモリ領域解放失敗:" +
                                                      Utility.Win32.GetWin32ErrorMessage());

      // The total is lowered even when the release failed.
      _allocatedMemorySize -= memorySize;
    }
    private static Boolean Initialized;
    #endregion
  }

  /// <summary>
  /// ファイルコピーの転送時に利用する構造体
  /// </summary>
  public struct FileCopyInfo {
    /// <summary>転送元のファイルパス</summary>
    public string SourceFilePath;
    /// <summary>転送先のファイルパス</summary>
    public string DestFilePath;
    /// <summary>ハンドルなどのファイル操作で使用する情報を含んだコンテキストクラス</summary>
    public LanlalorFileContext Context;
    private Utility.LanlalorLogger _log;

    /// <summary>
    /// Builds the context at once from srcInfo, so the struct is ready to use after construction.
    /// </summary>
    public FileCopyInfo(Utility.LanlalorFileInfo srcInfo, string dest) {
      this.SourceFilePath = srcInfo.Path;
      this.DestFilePath = dest;

      this.Context = new LanlalorFileContext();
      _log = Utility.LanlalorLogger.GetInstance();

      CreateContext(srcInfo);
    }

    private void CreateContext(Utility.LanlalorFileInfo srcInfo) {
      Context.SourceFile = SourceFilePath;
      Context.DestFile = DestFilePath;

      Context.SourceAttributes = srcInfo.Attribute;

      // With an empty destination only the paths and attributes are set. Size, remaining size and
      // times keep their default values.
      if (this.DestFilePath == string.Empty)
        return;

      Context.SourceSize = srcInfo.FileSize;
      // The remaining byte count starts at the full source size.
      Context.RemainSize = Context.SourceSize;

      // The three times are stored as Windows file time values.
      Context.SourceCreateTime = srcInfo.CreateTime.ToFileTime();
      Context.SourceLastAccessTime = srcInfo.LastAccessTime.ToFileTime();
      Context.SourceLastWriteTime = srcInfo.LastWriteTime.ToFileTime();
    }
  }

  /// <summary>
  /// Describes one write: the context of the target file, the buffer to write from and the write
  /// unit, along with flags about closing and opening.
  /// </summary>
  public class WriteRequest {
    /// <summary>ハンドルなどのファイル操作で使用する情報を含んだコンテキストクラス</summary>
    public LanlalorFileContext Context;
    /// <summary>EndWriteの書き込み単位</summary>
    public uint WriteSize;
    public long RemainSize;
    public bool RequiredClose;

    public bool RequiredUseBufferOpen;

    public unsafe byte* Buffer;

    /// <summary>
    /// Builds a text dump for logging that includes only WriteSize, RequiredClose and
    /// RequiredUseBufferOpen. The context, the buffer, RemainSize and WriteCount are left out.
    /// </summary>
    public string Information {
      get {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("+++ WriteRequest Information +++\r\n");
        sb.AppendFormat("WriteSize->{0}\r\n", WriteSize);
        sb.AppendFormat("RequiredClose->{0}\r\n", RequiredClose);
        sb.AppendFormat("RequiredUseBufferOpen->{0}\r\n", RequiredUseBufferOpen);

        return sb.ToString();
      }
    }
    public int WriteCount;
  }

  /// <summary>
  /// Property bag for one file request. Strings start empty and flags start false.
  /// </summary>
  public class LanlalorFileRequest {
    private string _source = string.Empty;
    private string _dest = string.Empty;
    private bool _isCopyRoot = false;
    private bool _isFile = false;

    private bool _isSwitchDest = false;

    //コピー(名前をつけて構成)の時
    private bool _isAppendCopyPrefix = false;
    private string _undoDestPath = string.Empty;

    //上書きの動作
    private OverWriteTypeEnum _overWriteType;

    //フィルター
    private string _filter = string.Empty;
    #region プロパティ
    public string Source {
      get { return _source; }
      set { _source = value; }
    }

    public string Dest {
      get { return _dest; }
      set { _dest = value; }
    }

    public bool IsCopyRoot {
      get { return _isCopyRoot; }
      set { _isCopyRoot = value; }
    }

    public bool IsFile {
      get { return _isFile; }
      set { _isFile = value; }
    }

    public bool IsSwitchDest {
      get { return _isSwitchDest; }
      set { _isSwitchDest = value; }
    }
    public bool IsAppendCopyPrefix {
      get { return _isAppendCopyPrefix; }
      set { _isAppendCopyPrefix = value; }
    }

    /// <summary>
    /// 重複時にPrefixが付けられるかのチェックパス
    /// </summary>
    public string UndoDestPath {
      get { return _undoDestPath; }
      set { _undoDestPath = value; }
    }

    /// <summary>
    /// Until this is set it holds the enum's default value.
    /// </summary>
    public OverWriteTypeEnum OverWriteType {
      get { return _overWriteType; }
      set { _overWriteType = value; }
    }

    /// <summary>
    /// ファイル移動時のフィルター
    /// </summary>
    public string Filter {
      get { return _filter; }
      set { _filter = value; }
    }
    #endregion

  }

  /// <summary>
  /// FileApiサービスでのイベント時のイベントクラス
  /// </summary>
  public class LanlalorFileEventArgs : EventArgs {
    private Exception _exception = null;
    private string _source = string.Empty;
    private string _dest = string.Empty;
    private string _statusString = string.Empty;

    private int _statusValue = 0;
    private int _statusValueAll = 0;

    private int _allFileCount = 0;
    private int _processedFileCount = 0;

    private int _skipFileCount = 0;
    #region プロパティ
    /// <summary>
    /// 例外
    /// </summary>
    public Exception Exception {
      get { return _exception; }
      set { _exception = value; }
    }

    /// <summary>
    /// 論理ソースファイルパス
    /// </summary>
    public string Source {
      get { return _source; }
      set { _source = value; }
    }

    /// <summary>
    /// 物理デストファイルパス
    /// </summary>
    public string Dest {
      get { return _dest; }
      set { _dest = value; }
    }

    public string StatusString {
      get { return _statusString; }
      set { _statusString = value; }
    }

    /// <summary>
    /// Derived from Exception alone: assigning any exception marks the event as an error, and no
    /// separate flag is kept.
    /// </summary>
    public bool HasError {
      get { return (_exception != null); }
    }

    public int StatusValue {
      get { return _statusValue; }
      set { _statusValue = value; }
    }

    public int StatusValueAll {
      get { return _statusValueAll; }
      set { _statusValueAll = value; }
    }

    public int AllFileCount {
      get { return _allFileCount; }
      set { _allFileCount = value; }
    }

    public int ProcessedFileCount {
      get { return _processedFileCount; }
      set { _processedFileCount = value; }
    }

    public int SkipFileCount {
      get { return _skipFileCount; }
      set { _skipFileCount = value; }
    }
    #endregion

    public LanlalorFileEventArgs() {
    }
    /// <summary>
    /// Sets only the paths. The counts and status values stay at 0, and the status string stays
    /// empty.
    /// </summary>
    public LanlalorFileEventArgs(string source, string dest) {
      _source = source;
      _dest = dest;
    }

  }
  /// <summary>
  /// Gives callers a separate exception type they can catch apart from other ApplicationException
  /// errors.
  /// </summary>
  public class LanlalorFileAbortException : ApplicationException {
    public LanlalorFileAbortException(string message)
      : base(message) {
    }

  }
}
