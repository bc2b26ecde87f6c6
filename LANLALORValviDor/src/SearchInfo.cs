/*
 * Holds the options of one search as read by SearchExecutor: the start folder, a name filter,
 * whether to descend into subfolders, and optional date and size limits. Subfolders are searched
 * by default, and the date and size limits stay off until their Enabled flags are set.
 */
using System;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// SearchInfo の概要の説明です。
	/// </summary>
	public class SearchInfo
	{
		//メンバ変数 /////////////////////
		private string _searchTargetDir;
		public string SearchTargetDir
		{
			get { return _searchTargetDir;}
			set { _searchTargetDir = value;}
		}

		/// <summary>
		/// Matched against each entry's name by FilterUtil.IsMatchFilterExp.
		/// </summary>
		private string _filter;
		public string Filter
		{
			get { return _filter;}
			set { _filter = value;}
		}

		private bool _containsSubDir = true;
		public bool ContainsSubDir
		{
			get { return _containsSubDir;}
			set { _containsSubDir = value;}
		}

		private bool _enabledDateTime = false;
		public bool EnabledDateTime
		{
			get { return _enabledDateTime;}
			set { _enabledDateTime = value;}
		}

		/// <summary>
		/// Used only when EnabledDateTime is set. Both ends are inclusive and are compared with the
		/// timestamp that FileDateTimeType selects.
		/// </summary>
		private DateTime _fromDate;
		public DateTime FromDate
		{
			get { return _fromDate;}
			set { _fromDate = value;}
		}

		private DateTime _toDate;
		public DateTime ToDate
		{
			get { return _toDate;}
			set { _toDate = value;}
		}

		/// <summary>
		/// CreationTime and LastWriteTime select those timestamps, and any other value makes the
		/// search use the last access time.
		/// </summary>
		private FileDateTimeType _fileDateTimeType;
		public FileDateTimeType FileDateTimeType
		{
			get { return _fileDateTimeType;}
			set { _fileDateTimeType = value;}
		}

		private bool _enabledSize = false;
		public bool EnabledSize
		{
			get { return _enabledSize;}
			set { _enabledSize = value;}
		}
	
		/// <summary>
		/// A byte count compared with file sizes only when EnabledSize is set. Larger keeps files
		/// at or above it, and any other SearchSizeType keeps files at or below it.
		/// </summary>
		private long _size;
		public long Size
		{
			get { return _size;}
			set { _size = value;}
		}

		private SearchSizeType _searchSizeType;
		public SearchSizeType SearchSizeType
		{
			get { return _searchSizeType;}
			set { _searchSizeType = value;}
		}

		//コンストラクタ //////////////////////////
		public SearchInfo()
		{
		}

		/// <summary>
		/// Leaves the date and size limits at their defaults, so both stay off.
		/// </summary>
		public SearchInfo(string searchTargetDir, string filter, bool containsSubDir)
		{
			_searchTargetDir = searchTargetDir;
			_filter = filter;
			_containsSubDir = containsSubDir;
		}
	}
}
