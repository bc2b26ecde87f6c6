/*
 * Shared contracts for the explorer UI: event and callback delegates, command interfaces, option
 * enums, and Win32 list-view interop types and message constants. The struct field orders and enum
 * values mirror the native list-view API, so they must stay in step with it.
 */
using System;
using System.Runtime.InteropServices;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{

	public delegate void LanlalorFileInfoEventHandler(object sender, LanlalorFileInfo fileInfo);

    public interface IFolderFavoriteCommand
    {
        void Execute(ListViewType viewType);
    }

    /// <summary>
    /// Field order matters because C# structs default to sequential layout, which must match the
    /// native background-image structure when marshaled; reordering would misplace every field
    /// after the change.
    /// </summary>
    public struct LVBKIMAGE
    {
        public uint ulFlags;
        public IntPtr hbm;
        public string pszImage;
        public uint cchImageMax;
        public int xOffsetPercent;
        public int yOffsetPercent;
    }

    /// <summary>
    /// Bit values for the LV_ITEM mask, which tells the control which fields are valid; for example
    /// TEXT|STATE is 9.
    /// </summary>
    public enum LVIF
    {
        LVIF_TEXT = 1,
        LVIF_IMAGE = 2,
        LVIF_PARAM = 4,
        LVIF_STATE = 8,
        LVIF_INDENT = 16,
        LVIF_NORECOMPUTE = 2048
    }

    public enum LVIS
    {
        LVIS_FOCUSED = 1,
        LVIS_SELECTED = 2,
        LVIS_CUT = 4,
        LVIS_DROPHILITED = 8,
        LVIS_ACTIVATING = 32,
        /// <summary>
        /// 0x0F00 and 0xF000 are multi-bit fields, not single flags: a state-image index sits in
        /// bits 12–15, so index 1 is 0x1000 (4096).
        /// </summary>
        LVIS_OVERLAYMASK = 3840,
        LVIS_STATEIMAGEMASK = 61440
    }

    /// <summary>
    /// Message IDs are offsets from LVM_FIRST (4096); for example LVM_SETCOLUMNWIDTH is 4096 + 30 =
    /// 4126.
    /// </summary>
    public enum LVM
	{
		LVM_FIRST = 4096,
		LVM_SETITEM = 4102,
        LVM_GETCOLUMNWIDTH = 4125,
        LVM_SETCOLUMNWIDTH = 4126,
        LVM_GETHEADER = 4127,
        LVM_SETTEXTBKCOLOR = 4134,
        LVM_SETEXTENDEDLISTVIEWSTYLE = 4150,
        LVM_GETEXTENDEDLISTVIEWSTYLE = 4151,
		LVM_SETBKIMAGE = 4164,
        LVM_SETSELECTEDCOLUMN = 4236
	}

    /// <summary>
    /// Single-bit extended styles, combined with OR and sent with LVM_SETEXTENDEDLISTVIEWSTYLE;
    /// GRIDLINES|FULLROWSELECT gives 33.
    /// </summary>
    public enum LVS_EX
    {
        LVS_EX_GRIDLINES = 1,
        LVS_EX_SUBITEMIMAGES = 2,
        LVS_EX_CHECKBOXES = 4,
        LVS_EX_TRACKSELECT = 8,
        LVS_EX_HEADERDRAGDROP = 16,
        LVS_EX_FULLROWSELECT = 32,
        LVS_EX_ONECLICKACTIVATE = 64,
        LVS_EX_TWOCLICKACTIVATE = 128,
        LVS_EX_FLATSB = 256,
        LVS_EX_REGIONAL = 512,
        LVS_EX_INFOTIP = 1024,
        LVS_EX_UNDERLINEHOT = 2048,
        LVS_EX_UNDERLINECOLD = 4096,
        LVS_EX_MULTIWORKAREAS = 8192,
        LVS_EX_LABELTIP = 0x4000,
        LVS_EX_BORDERSELECT = 0x8000,
        LVS_EX_DOUBLEBUFFER = 65536,
        LVS_EX_HIDELABELS = 131072,
        LVS_EX_SINGLEROW = 262144,
        LVS_EX_SNAPTOGRID = 524288,
        LVS_EX_SIMPLESELECT = 1048576
    }


    /// <summary>
    /// Sequential layout mirrors the native item structure; mask selects which of the later fields
    /// the control reads.
    /// </summary>
    public struct LV_ITEM
    {
        public uint mask;
        public int iItem;
        public int iSubItem;
        public uint state;
        public uint stateMask;
        public string pszText;
        public int cchTextMax;
        public int iImage;
        public IntPtr lParam;
    }

    /// <summary>
    /// The byte backing limits this enum to 256 values, as with the other byte-backed enums here.
    /// </summary>
    public enum ListViewContentsTypeEnum : byte
    {
        Directory,
        DirectoryCombine,
        SearchResult
    }

    public delegate void ListViewItemExecutor(string currentDir, System.Collections.IList itemList);


    public enum ListViewType
    {
        LargeIcon,
        List,
        Details,
        Thumbnail,
        Rename
    }

	public delegate void LoadCShItemHandler(LANLALOR.ExplorerControls.CShItem cshItem);
	public delegate void MarkNodeHandler(System.Windows.Forms.TreeNode treeNode,string dirPath);
	public delegate void RefrectItemInvoker(bool isSort);


    public delegate void SearchEventHandler(object sender, LanlalorFileInfo fileInfo);

    public enum SearchSizeType
    {
        Larger,
        Smaller
    }

    public enum RenameMode : byte
    {
        WildCard,
        RegExpression,
        String,
        ToNarrow,
        ToWide,
        ToUpper,
        ToLower
    }       

    public enum ShellItemType
    {
        FileSystemFolder,
        File,
        SpecialFolder
    }

	public enum ShellMenuType : byte
	{
        FastCopy,
        FastMove,
        MoveRecycle,
        Kill,
        PathCopy,
        FileNameCopy,
        OpenNewWindow,
        Paste,
        KillContents,
        OpenCommandPrompt,
        Search,
        AddFavorite,
        OpenEditor,
        OpenImageViewr,
        Rename,
        Custom
	}


	public delegate void SortListViewHandler(int columnNo,bool changeOrder);

    /// <summary>
    /// Values match the GDI stretch-blt modes; HALFTONE (4) averages source pixels instead of
    /// dropping scan lines.
    /// </summary>
    public enum StretchMode {
        STRETCH_ANDSCANS = 1,
        STRETCH_ORSCANS = 2,
        STRETCH_DELETESCANS = 3,
        STRETCH_HALFTONE = 4
    }


    public enum SusieRecognizeType
    {
        Auto,
        SameApplication,
        Custom
    }

    public enum TabAddStyleEnum : byte
    {
        Adjust,
        Multiline,
    }

    public enum TabPanelLayoutType
    {
        LeftTop,
        LeftBottom,
        BottomLeft,
        BottomRight
    }


    public interface ILanlalorCommand
	{
		string DisplayName { get; set; }
		string CommandName{ get; }
		object Tag { get; set; }

		/// <summary>
		/// args is marked optional, so an implementation can be invoked without passing an
		/// argument.
		/// </summary>
		void Execute([Optional]object args);
	}

	public delegate void TreeViewSyncInvoker(TreeViewSyncRequest request);

	/// <summary>
	/// Layout choices for how open views are arranged: tabbed, as separate windows, or split
	/// vertically or horizontally.
	/// </summary>
	public enum WindowDivideStateEnum
	{
		Tab,
		Windows,
		UpDown,
		LeftRight
	}
}
