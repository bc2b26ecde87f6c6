/*
 * Describes what one list view shows: one shell folder, several folders merged into one listing,
 * or the results of a search. The constructor used sets ContentsType. A single folder keeps the
 * default Directory, an array gives DirectoryCombine, and a SearchInfo gives SearchResult. Folder
 * is a view onto the first slot of the Folders array, so both properties share one store.
 */
using LANLALOR.ExplorerControls;

namespace LANLALOR.ValviDor
{
	public class FSListViewInfo
	{
		
		/// <summary>
		/// Sets only the folder through the Folder setter, so ContentsType stays at its default
		/// Directory.
		/// </summary>
		public FSListViewInfo(CShItem folder)
		{
            Folder = folder;
        }

        public FSListViewInfo(CShItem[] folders)
        {
            Folders = folders;

            //ディレクトリは結合する
            ContentsType = ListViewContentsTypeEnum.DirectoryCombine;
        }

        /// <summary>
        /// Leaves the folder array null, so Folder returns null for a search result.
        /// </summary>
        public FSListViewInfo(SearchInfo searchInfo)
        {
            this.SearchInfo = searchInfo;

            ContentsType = ListViewContentsTypeEnum.SearchResult;
		}

        /// <summary>
        /// リストビューの表示しているものがDirectoryか
        /// </summary>
        private ListViewContentsTypeEnum _contentsType = ListViewContentsTypeEnum.Directory;

        /// <summary>
        /// 検索情報
        /// </summary>
        private SearchInfo _searchInfo = null;

        private CShItem[] _folders;
        
        public CShItem[] Folders
        {
            get
            {
                return this._folders;
            }
            set
            {
                this._folders = value;
            }
        }

        /// <summary>
        /// Reads and writes element 0 of _folders, so a non-empty array is expected once Folders
        /// has been set.
        /// </summary>
        public CShItem Folder
        {
            get
            {
                if (this._folders == null)
                {
                    return null;
                }
                else
                {
                    return this._folders[0];
                }
            }
            // Allocates a one-slot array only when none exists; otherwise it overwrites element 0
            // and keeps any further folders of a combined array.
            set
            {
                if (this._folders == null)
                {
                    this._folders = new CShItem[1];
                }
                this._folders[0] = value;
            }
        }

        public ListViewContentsTypeEnum ContentsType
        {
            get
            {
                return this._contentsType;
            }
            set
            {
                this._contentsType = value;
            }
        }

        public SearchInfo SearchInfo
        {
            get
            {
                return this._searchInfo;
            }
            set
            {
                this._searchInfo = value;
            }
        }
	}
}
