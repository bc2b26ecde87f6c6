/*
 * Holds the state of one file copy between steps: both paths, the native handles of both files,
 * total and remaining size, and the source's attributes and three timestamps as raw numbers. It
 * only stores values; nothing here opens or closes the handles.
 */
using System;
using System.Text;
using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// LanlalorFileContext の概要の説明です。
	/// </summary>
	public class LanlalorFileContext
	{
		private bool _noUseBufferDest = true;		// 読み込みバッファを使わない(ファイルのコピー方法)
		private long _sourceSize = 0;
		private long _remainSize = 0;
		private string _sourceFile = string.Empty;
		private string _destFile = string.Empty;
		/// <summary>
		/// Stays IntPtr.Zero until a caller stores an opened handle.
		/// </summary>
		private IntPtr _hFileSource = IntPtr.Zero;
		private IntPtr _hFileDest = IntPtr.Zero;
		private int _sourceAttributes = 0;

		public LanlalorFileContext()
		{
		}

		public bool NoUseBufferDest
		{
			set { _noUseBufferDest = value; }
			get	{ return _noUseBufferDest; }
		}

		public long SourceSize
		{
			set	{ _sourceSize = value; }
			get	{ return _sourceSize; }
		}

		public long RemainSize
		{
			set	{ _remainSize = value; }
			get	{ return _remainSize; }
		}

		public string SourceFile
		{
			set	{ _sourceFile = value; }
			get	{ return _sourceFile; }
		}

		public string DestFile
		{
			set	{ _destFile = value; }
			get	{ return _destFile; }
		}

		public IntPtr HFileSource
		{
			set	{ _hFileSource = value; }
			get	{ return _hFileSource; }
		}

		public IntPtr HFileDest
		{
			set	{ _hFileDest = value; }
			get	{ return _hFileDest; }
		}


		public int SourceAttributes
		{
			set	{ _sourceAttributes = value; }
			get	{ return _sourceAttributes; }
		}

		private long _sourceCreateTime = 0;
		public long SourceCreateTime
		{
			set	{ _sourceCreateTime = value; }
			get	{ return _sourceCreateTime; }
		}

		private long _sourceLastAccessTime = 0;
		public long SourceLastAccessTime
		{
			set	{ _sourceLastAccessTime = value; }
			get	{ return _sourceLastAccessTime; }
		}

		private long _sourceLastWriteTime = 0;
		public long SourceLastWriteTime
		{
			set	{ _sourceLastWriteTime = value; }
			get	{ return _sourceLastWriteTime; }
		}

		/// <summary>
		/// Builds multi-line diagnostic text from the paths, handles, buffer flag and sizes. The
		/// available physical memory is queried anew each time this is read, and attributes and
		/// timestamps are left out.
		/// </summary>
		public string Information
		{
			get 
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("+++ Context Information +++\r\n");
				sb.AppendFormat("SourceFile->{0}\r\n", _sourceFile);
				sb.AppendFormat("DestFile->{0}\r\n", _destFile);
				sb.AppendFormat("HFileSource->{0}\r\n", _hFileSource);
				sb.AppendFormat("HFileDest->{0}\r\n", _hFileDest);
				sb.AppendFormat("NoUseBufferDest->{0}\r\n", _noUseBufferDest);
				sb.AppendFormat("SourceSize->{0}\r\n", _sourceSize);
				sb.AppendFormat("RemainSize->{0}\r\n", _remainSize);
				sb.AppendFormat("AvailMemorySize->{0}\r\n", Win32.GetAvailPhysicalMemorySize());
				return sb.ToString(); 
			}
		}

	}
}
