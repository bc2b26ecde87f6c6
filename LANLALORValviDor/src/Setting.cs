/*
 * Holds user preferences and the remembered window layout as private fields with built-in
 * defaults, exposed through public get/set properties so a serializer can save and restore them.
 * Colors are kept as color names. Each color has a Color property marked XmlIgnore for use in
 * code, and a string twin that is persisted; both read and write the same field. Setting
 * ConfirmOverwrite also updates a static flag on FileTask, so restoring settings changes that flag
 * at once. Panel placement lives in a TabPanelLayout, which keeps a Hashtable of four per-area
 * name lists and shows them to serialization as string arrays whose setters append into the empty
 * lists a new instance starts with.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;

using LANLALOR.Utility;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// User settings kept between runs; the field defaults apply until saved values are loaded.
	/// </summary>
	[Serializable]
	public class Setting
	{
		/// <summary>
		/// 前回のメインウインドウの位置
		/// </summary>
		private Point _lastMainWindowLocation;
		/// <summary>
		/// 前回のキャラウインドウの位置
		/// </summary>
		private Point _lastCharaLocation;
		/// <summary>
		/// 前回のメインウインドウのサイズ
		/// </summary>
		private Size _lastMainWindowSize = new Size(800, 600);
		/// <summary>
		/// 前回のメイン左側パネルの幅
		/// </summary>
		private int _lastMainLeftWidth = 280;
		/// <summary>
		/// 前回のメイン左側ボトムパネルの高さ
		/// </summary>
		private int _lastMainLeftBottomHeight = 272;
		/// <summary>
		/// 前回のメインボトムパネルの高さ
		/// </summary>
		private int _lastMainBottomHeight = 120;
		/// <summary>
		/// 前回のアドレス右側パネルの幅
		/// </summary>
		private int _lastAddressRightWidth = 240;
		/// <summary>
		/// 前回のクリップボードプレビューパネルの幅
		/// </summary>
		private int _lastClipBoardPreviewWidth = 248;
		/// <summary>
		/// 前回のメインフォームの状態
		/// </summary>
		private FormWindowState _lastParentWindowState;
		/// <summary>
		/// デフォルトのリストビューの形式
		/// </summary>
		private ListViewType _defaultListViewType = ListViewType.Details;
		/// <summary>
		/// 前回起動時の状態を使用する
		/// </summary>
		private bool _enabledLastOpenAddess = true;
		/// <summary>
		/// 前回開いていたアドレス
		/// </summary>
		private ArrayList _lastOpenAddressList = new ArrayList();
		/// <summary>
		/// フィルッタリストリスト
		/// </summary>
		private ArrayList _filterList = new ArrayList();
		/// <summary>
		/// リネーム変更検索リスト
		/// </summary>
		private ArrayList _renameSearchList = new ArrayList();
		/// <summary>
		/// リネーム置換リスト
		/// </summary>
		private ArrayList _renameReplaceList = new ArrayList();
		/// <summary>
		/// 最近閉じたタブリスト
		/// </summary>
		private ArrayList _recentCloseTabList = new ArrayList();
		/// <summary>
		/// 削除リネームリスト
		/// </summary>
		private ArrayList _renameTrimList = new ArrayList();
		/// <summary>
		/// ツールバーの表示
		/// </summary>
		private bool _visibledToolBar = true;
		/// <summary>
		/// アドレスバーの表示
		/// </summary>
		private bool _visibledAddressBar = true;
		/// <summary>
		/// ステータスバーの表示
		/// </summary>
		private bool _visibledStatusBar = true;
        /// <summary>
        /// 検索パネルの表示
        /// </summary>
        private bool _visibledSearchBar = true;
        /// <summary>
        /// コマンドパネルの表示
        /// </summary>
        private bool _visibledCommandBar = true;
        /// <summary>
		/// フォルダパネルの表示
		/// </summary>
		private bool _visibledFolder = true;
		/// <summary>
		/// プロパティパネルの表示
		/// </summary>
		private bool _visibledProperty = true;
		/// <summary>
		/// コンテンツプレビューの表示
		/// </summary>
		private bool _visibledContentsPreview = true;
		/// <summary>
		/// クリップボードプレビューの表示
		/// </summary>
		private bool _visibledClipboardPreview = true;
		/// <summary>
		/// フォルダのサムネイルを作成しないかどうか
		/// </summary>
		private bool _noCreateFolderThumbnail;
		/// <summary>
		/// 編集用エディタパス
		/// </summary>
		private string _editorPath = string.Empty;
		/// <summary>
		/// サムネイルサイズ
		/// </summary>
		private Size _thumbnailSize = ViewConst.THUMBNAIL_SIZE[2];
		/// <summary>
		/// ファイルタスクのタブがアクティブになるかどうか
		/// </summary>
		private bool _enabledFileTaskTabActive;
		/// <summary>
		/// マウスジェスチャを利用するかどうか。
		/// </summary>
		private bool _enabledGesture = true;
		/// <summary>
		/// デフォルト上書きタイプ
		/// </summary>
		private OverWriteTypeEnum _defaultOverWriteType;
		/// <summary>
		/// TreeViewの前景色
		/// </summary>
		private string _treeViewForeColor = "Black";
		/// <summary>
		/// TreeViewの背景色
		/// </summary>
		private string _treeViewBackColor = "White";
		/// <summary>
		/// ListViewBgImagePath
		/// </summary>
		private string _listViewBgImagePath;
		/// <summary>
		/// ListViewの背景色
		/// </summary>
		private string _listViewBackColor = "White";
		/// <summary>
		/// ListViewの普通のファイルの前景色
		/// </summary>
		private string _listViewNormalForeColor = "Black";
		/// <summary>
		/// ListViewの圧縮ファイルの前景色
		/// </summary>
		private string _listViewCompressForeColor = "Blue";
		/// <summary>
		/// ListViewの暗号化ファイルの前景色
		/// </summary>
		private string _listViewEncryptForeColor = "Green";
		/// <summary>
		/// HolePageのフォアカラー
		/// </summary>
		private string _holeForeColor = "Blue";
		/// <summary>
		/// HolePageのバックカラー
		/// </summary>
		private string _holeBackColor = "Pink";
		/// <summary>
		/// 通常時の不透過度
		/// </summary>
		private int _charaOpacity = 100;
        /// <summary>
        /// 同ドライブ移動時に確認メッセージを出すか
        /// </summary>
        private bool _confirmSameDriveMove;
        /// <summary>
        /// キャラウインドウを常に最前面に置く
        /// </summary>
        private bool _charaFormTopMost;
        /// <summary>
        /// 詳細リストビューの列幅配列
        /// </summary>
        private int[] _detailColWidthArray;
        /// <summary>
        /// 親ディレクトリを表示するかどうか
        /// </summary>
        private bool _allowParentItem;
        /// <summary>
        /// 常に上書き確認を行うかどうか。
        /// </summary>
        private bool _confirmOverwrite;
        /// <summary>
        /// 画像ビューワを使用するかどうか。
        /// </summary>
        private bool _enabledImageViewer;
        /// <summary>
        /// リネームにプロパティのバインドを使うかどうか。
        /// </summary>
        private bool _renameUseProperty;
        /// <summary>
        /// 同タブをひらくかどうか
        /// </summary>
        private bool _allowRepeatTab;
        /// <summary>
        /// 新規作成タブをアクティブにするかどうか
        /// </summary>
        private bool _activeNewTab;
        /// <summary>
        /// 新規作成ナビロックタブをアクティブにするかどうか
        /// </summary>
        private bool _activeNaviLockTab;
        /// <summary>
        /// 新規作成フォルダロックタブをアクティブにするかどうか
        /// </summary>
        private bool _activeFolderLockTab;
        /// <summary>
        /// ホイールジェスチャタブ移動するボタン
        /// </summary>
        private MouseButtons _wheelGesTabChangeButtonType;
        /// <summary>
        /// タブのアクティブ時の切り替えタイプ
        /// </summary>
        private TabAddStyleEnum _tabAddStyle;
        /// <summary>
        /// Susiプラグイン認識タイプ
        /// </summary>
        private SusieRecognizeType _susieRecognizeType;
        /// <summary>
        /// Susiプラグイン格納ディレクトリ名
        /// </summary>
        private string _susiePluginDir;
        /// <summary>
        /// Susiプラグインをコンテンツプレビューに利用するかどうか
        /// </summary>
        private bool _susiePluginUseContentsPreview;
        /// <summary>
        /// Susiプラグインをサムネイルに利用するかどうか
        /// </summary>
        private bool _susiePluginUseThumbnail;
        /// <summary>
        /// ウインドウを閉じた時にタスクトレイに格納する機能
        /// </summary>
        private bool _onCloseTaskTray;
        /// <summary>
        /// 各パネルのレイアウトを保存する
        /// </summary>
        private TabPanelLayout _tabPanelLayout;
        /// <summary>
        /// 前回クリップボードにコピーを行ったフォルダパス
        /// </summary>
        private string _lastPasteFolderPath;
        /// <summary>
        /// タブの中クリックのアクションの種類
        /// </summary>
        private string _tabMiddleClickAction = "NoneCommand";
        /// <summary>
        /// タブの右クリックのアクションの種類
        /// </summary>
        private string _tabRightClickAction = "TabPopupMenuCommand";
        /// <summary>
        /// タブのダブルクリックのアクション
        /// </summary>
        private string _tabDblClickAction = "NoneCommand";
        /// <summary>
        /// ツリービューの中クリックのアクションの種類
        /// </summary>
        private string _treeViewMiddleClickAction = "NoneCommand";
        /// <summary>
        /// リストビューの中クリックのアクションの種類。
        /// </summary>
        private string _listViewMiddleClickAction = "NoneCommand";
        /// <summary>
        /// リストビューのダブルクリックアクションの種類
        /// </summary>
        private string _listViewDblClickAction = "NoneCommand";
        /// <summary>
        /// 格納タイプ
        /// </summary>
        private WindowDivideStateEnum _divideState;
        /// <summary>
        /// タブ追加ボタンの動作タイプ
        /// </summary>
        private LANLALOR.WCL.TabAddType _tabAddType;

        /// <summary>
        /// These five fields have no summary; only _isTabAlignmentTop starts true, and the other
        /// four keep the C# default of false until a saved value is assigned.
        /// </summary>
        private bool _isTabAlignmentTop = true;
        private bool _enabledShellXpSorting;
        private bool _enabledImageViewerSingleton;
        private bool _enabledIncrementalSearchMark;
        private bool _enabledIncrementalSearchKeySearch;

		/// <summary>
		/// Point is a struct, so with nothing saved this returns (0,0) rather than null; a caller
		/// cannot tell an unsaved location from a real one at the origin.
		/// </summary>
		public Point LastMainWindowLocation
		{
			get
			{
				return this._lastMainWindowLocation;
			}
			set
			{
				this._lastMainWindowLocation = value;
			}
		}
		
		/// <summary>
		/// Starts at 800 by 600; the setter takes any Size, including zero or negative sizes,
		/// without a check.
		/// </summary>
		public Size LastMainWindowSize
		{
			get
			{
				return this._lastMainWindowSize;
			}
			set
			{
				this._lastMainWindowSize = value;
			}
		}
		
		/// <summary>
		/// This width and the heights and widths that follow are plain pixel integers with defaults
		/// 280, 272, 120, 240 and 248, and no range checks, so a stored value comes back exactly as
		/// it was saved.
		/// </summary>
		public int LastMainLeftWidth
		{
			get
			{
				return this._lastMainLeftWidth;
			}
			set
			{
				this._lastMainLeftWidth = value;
			}
		}
		public int LastMainLeftBottomHeight
		{
			get
			{
				return this._lastMainLeftBottomHeight;
			}
			set
			{
				this._lastMainLeftBottomHeight = value;
			}
		}
		public int LastMainBottomHeight
		{
			get
			{
				return this._lastMainBottomHeight;
			}
			set
			{
				this._lastMainBottomHeight = value;
			}
		}
		
		public int LastAddressRightWidth
		{
			get
			{
				return this._lastAddressRightWidth;
			}
			set
			{
				this._lastAddressRightWidth = value;
			}
		}
		
		/// <summary>
		/// With no initializer the field holds enum value 0, which is FormWindowState.Normal, until
		/// a saved state is assigned.
		/// </summary>
		public FormWindowState LastParentWindowState
		{
			get
			{
				return this._lastParentWindowState;
			}
			set
			{
				this._lastParentWindowState = value;
			}
		}
		/// <summary>
		/// A fresh Setting starts with Details; any ListViewType value is accepted.
		/// </summary>
		public ListViewType DefaultListViewType
		{
			get
			{
				return this._defaultListViewType;
			}
			set
			{
				this._defaultListViewType = value;
			}
		}
		
		/// <summary>
		/// Starts true; the flag is stored apart from LastOpenAddressList, and changing it does not
		/// clear or touch that list.
		/// </summary>
		public bool EnabledLastOpenAddess
		{
			get
			{
				return this._enabledLastOpenAddess;
			}
			set
			{
				this._enabledLastOpenAddess = value;
			}
		}
		
		/// <summary>
		/// The getter hands out the stored ArrayList itself, not a copy, so adding or removing
		/// through it changes the setting directly; the setter accepts null, after which the getter
		/// returns null.
		/// </summary>
		public ArrayList LastOpenAddressList
		{
			get
			{
				return this._lastOpenAddressList;
			}
			set
			{
				this._lastOpenAddressList = value;
			}
		}

		/// <summary>
		/// Like the other ArrayList settings, this starts as an empty list, and every read returns
		/// the same live instance until the setter replaces it.
		/// </summary>
		public ArrayList FilterList
		{
			get
			{
				return this._filterList;
			}
			set
			{
				this._filterList = value;
			}
		}

		public ArrayList RenameSearchList
		{
			get
			{
				return this._renameSearchList;
			}
			set
			{
				this._renameSearchList = value;
			}
		}
		
		public ArrayList RenameReplaceList
		{
			get
			{
				return this._renameReplaceList;
			}
			set
			{
				this._renameReplaceList = value;
			}
		}

		/// <summary>
		/// The class puts no limit on how many entries this list holds; callers that add closed
		/// tabs decide how long it grows.
		/// </summary>
		public ArrayList RecentCloseTabList
		{
			get
			{
				return this._recentCloseTabList;
			}
			set
			{
				this._recentCloseTabList = value;
			}
		}

		public ArrayList RenameTrimList
		{
			get
			{
				return this._renameTrimList;
			}
			set
			{
				this._renameTrimList = value;
			}
		}

		/// <summary>
		/// The visibility flags from here on, together with VisibledSearchBar and
		/// VisibledCommandBar further down, all start true, so a fresh Setting has every bar and
		/// panel flag switched on.
		/// </summary>
		public bool VisibledToolBar
		{
			get
			{
				return this._visibledToolBar;
			}
			set
			{
				this._visibledToolBar = value;
			}
		}
		
		public bool VisibledAddressBar
		{
			get
			{
				return this._visibledAddressBar;
			}
			set
			{
				this._visibledAddressBar = value;
			}
		}
		
		public bool VisibledStatusBar
		{
			get
			{
				return this._visibledStatusBar;
			}
			set
			{
				this._visibledStatusBar = value;
			}
		}
		
		public bool VisibledFolder
		{
			get
			{
				return this._visibledFolder;
			}
			set
			{
				this._visibledFolder = value;
			}
		}
		
		public bool VisibledProperty
		{
			get
			{
				return this._visibledProperty;
			}
			set
			{
				this._visibledProperty = value;
			}
		}
		
		public bool VisibledContentsPreview
		{
			get
			{
				return this._visibledContentsPreview;
			}
			set
			{
				this._visibledContentsPreview = value;
			}
		}
		
		public bool VisibledClipboardPreview
		{
			get
			{
				return this._visibledClipboardPreview;
			}
			set
			{
				this._visibledClipboardPreview = value;
			}
		}
		
		/// <summary>
		/// Phrased as a negative, so its default of false means the option to skip folder
		/// thumbnails is off.
		/// </summary>
		public bool NoCreateFolderThumbnail
		{
			get
			{
				return this._noCreateFolderThumbnail;
			}
			set
			{
				this._noCreateFolderThumbnail = value;
			}
		}
		
		/// <summary>
		/// Starts as an empty string rather than null, unlike ListViewBgImagePath, SusiePluginDir
		/// and LastPasteFolderPath, which stay null until set.
		/// </summary>
		public string EditorPath
		{
			get
			{
				return this._editorPath;
			}
			set
			{
				this._editorPath = value;
			}
		}
		
		/// <summary>
		/// The default is the third entry of ViewConst.THUMBNAIL_SIZE, read once when the Setting
		/// is constructed; a later change to that table does not affect an existing Setting.
		/// </summary>
		public Size ThumbnailSize
		{
			get
			{
				return this._thumbnailSize;
			}
			set
			{
				this._thumbnailSize = value;
			}
		}

		public bool EnabledFileTaskTabActive
		{
			get
			{
				return this._enabledFileTaskTabActive;
			}
			set
			{
				this._enabledFileTaskTabActive = value;
			}
		}
		
		/// <summary>
		/// Starts true, while the neighbouring EnabledFileTaskTabActive flag starts false.
		/// </summary>
		public bool EnabledGesture
		{
			get
			{
				return this._enabledGesture;
			}
			set
			{
				this._enabledGesture = value;
			}
		}

		/// <summary>
		/// Colors are stored as names; this property is skipped by XmlSerializer and the String
		/// property below is what gets saved.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color TreeViewForeColor
		{
			get
			{
				// FromName does not throw on an unknown name, and a null name is passed as empty;
				// it returns a color that is not a known color and has zero ARGB.
				return System.Drawing.Color.FromName(this._treeViewForeColor ?? string.Empty);
			}
			set
			{
				// Color.Name gives a hex string for colors without a known name, and FromName
				// cannot read that back, so such colors do not round-trip.
				this._treeViewForeColor = value.Name;
			}
		}
		
		/// <summary>
		/// XmlSerializer writes this string form for the tree view foreground; the value is stored
		/// verbatim, so an unknown name only shows up when the Color property turns it into a
		/// zero-ARGB color.
		/// </summary>
		public string TreeViewForeColorString
		{
			get
			{
				return this._treeViewForeColor;
			}
			set
			{
				this._treeViewForeColor = value;
			}
		}
		
		/// <summary>
		/// Same name-based pairing as TreeViewForeColor; the default name "White" reads back as
		/// Color.White.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color TreeViewBackColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._treeViewBackColor ?? string.Empty);
			}
			set
			{
				this._treeViewBackColor = value.Name;
			}
		}
		
		/// <summary>
		/// Persisted twin of TreeViewBackColor; both properties share one field, so writing either
		/// one replaces what the other returns.
		/// </summary>
		public string TreeViewBackColorString
		{
			get
			{
				return this._treeViewBackColor;
			}
			set
			{
				this._treeViewBackColor = value;
			}
		}
		
		/// <summary>
		/// No initializer, so it is null until set; unlike the colors it is kept as a plain path
		/// with no conversion.
		/// </summary>
		public string ListViewBgImagePath
		{
			get
			{
				return this._listViewBgImagePath;
			}
			set
			{
				this._listViewBgImagePath = value;
			}
		}

		/// <summary>
		/// Same pairing as the tree view colors, backed by _listViewBackColor, whose default is
		/// "White".
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color ListViewBackColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._listViewBackColor ?? string.Empty);
			}
			set
			{
				this._listViewBackColor = value.Name;
			}
		}
		
		public string ListViewBackColorString
		{
			get
			{
				return this._listViewBackColor;
			}
			set
			{
				this._listViewBackColor = value;
			}
		}

		/// <summary>
		/// Backed by _listViewNormalForeColor with default "Black"; the compressed and encrypted
		/// file colors below follow the same pattern with "Blue" and "Green".
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color ListViewNormalForeColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._listViewNormalForeColor ?? string.Empty);
			}
			set
			{
				this._listViewNormalForeColor = value.Name;
			}
		}
		
		public string ListViewNormalForeColorString
		{
			get
			{
				return this._listViewNormalForeColor;
			}
			set
			{
				this._listViewNormalForeColor = value;
			}
		}
		
		/// <summary>
		/// A Color assigned here is saved by its Name, so only named colors come back unchanged
		/// through ListViewCompressForeColorString.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color ListViewCompressForeColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._listViewCompressForeColor ?? string.Empty);
			}
			set
			{
				this._listViewCompressForeColor = value.Name;
			}
		}
		
		public string ListViewCompressForeColorString
		{
			get
			{
				return this._listViewCompressForeColor;
			}
			set
			{
				this._listViewCompressForeColor = value;
			}
		}
		
		/// <summary>
		/// Reads and writes _listViewEncryptForeColor, the same field that
		/// ListViewEncryptForeColorString persists.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color ListViewEncryptForeColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._listViewEncryptForeColor ?? string.Empty);
			}
			set
			{
				this._listViewEncryptForeColor = value.Name;
			}
		}
		
		public string ListViewEncryptForeColorString
		{
			get
			{
				return this._listViewEncryptForeColor;
			}
			set
			{
				this._listViewEncryptForeColor = value;
			}
		}
		
		/// <summary>
		/// The hole page colors default to "Blue" for the foreground and "Pink" for the background,
		/// both known color names that FromName resolves.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color HoleForeColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._holeForeColor ?? string.Empty);
			}
			set
			{
				this._holeForeColor = value.Name;
			}
		}
		
		public string HoleForeColorString
		{
			get
			{
				return this._holeForeColor;
			}
			set
			{
				this._holeForeColor = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color HoleBackColor
		{
			get
			{
				return System.Drawing.Color.FromName(this._holeBackColor ?? string.Empty);
			}
			set
			{
				this._holeBackColor = value.Name;
			}
		}
		
		public string HoleBackColorString
		{
			get
			{
				return this._holeBackColor;
			}
			set
			{
				this._holeBackColor = value;
			}
		}

		/// <summary>
		/// Holds enum value 0 until assigned, since the field has no initializer.
		/// </summary>
		public OverWriteTypeEnum DefaultOverWriteType
		{
			get
			{
				return this._defaultOverWriteType;
			}
			set
			{
				this._defaultOverWriteType = value;
			}
		}
		
		/// <summary>
		/// Starts at 100; the setter stores any integer without a range check.
		/// </summary>
		public int CharaOpacity
		{
			get
			{
				return this._charaOpacity;
			}
			set
			{
				this._charaOpacity = value;
			}
		}

        public bool ConfirmSameDriveMove
        {
            get
            {
                return this._confirmSameDriveMove;
            }
            set
            {
                this._confirmSameDriveMove = value;
            }
        }

        public int LastClipBoardPreviewWidth
        {
            get
            {
                return this._lastClipBoardPreviewWidth;
            }
            set
            {
                this._lastClipBoardPreviewWidth = value;
            }
        }

        public Point LastCharaLocation
        {
            get
            {
                return this._lastCharaLocation;
            }
            set
            {
                this._lastCharaLocation = value;
            }
        }

        public bool CharaFormTopMost
        {
            get
            {
                return this._charaFormTopMost;
            }
            set
            {
                this._charaFormTopMost = value;
            }
        }

        /// <summary>
        /// Null until assigned, and the same array instance is stored and returned, so writing into
        /// one of its elements changes the setting without calling the setter.
        /// </summary>
        public int[] DetailColWidthArray
        {
            get
            {
                return this._detailColWidthArray;
            }
            set
            {
                this._detailColWidthArray = value;
            }
        }

        public bool AllowParentItem
        {
            get
            {
                return this._allowParentItem;
            }
            set
            {
                this._allowParentItem = value;
            }
        }

        public bool ConfirmOverwrite
        {
            get
            {
                // Returns this object's own copy of the flag; a change made directly to
                // FileTask.IsOverWriteConfirm elsewhere is not reflected here.
                return this._confirmOverwrite;
            }
            // Also pushes the value into FileTask's static flag, so loading saved settings also
            // sets the overwrite confirmation used by file operations.
            set
            {
                this._confirmOverwrite = value;
                //ファイルマスターにも渡す
                FileTask.IsOverWriteConfirm = value;
            }
        }

        public bool EnabledImageViewer
        {
            get
            {
                return this._enabledImageViewer;
            }
            set
            {
                this._enabledImageViewer = value;
            }
        }

        public bool VisibledSearchBar
        {
            get
            {
                return this._visibledSearchBar;
            }
            set
            {
                this._visibledSearchBar = value;
            }
        }

        public bool VisibledCommandBar
        {
            get
            {
                return this._visibledCommandBar;
            }
            set
            {
                this._visibledCommandBar = value;
            }
        }

        public bool RenameUseProperty
        {
            get
            {
                return this._renameUseProperty;
            }
            set
            {
                this._renameUseProperty = value;
            }
        }

        public bool AllowRepeatTab
        {
            get
            {
                return this._allowRepeatTab;
            }
            set
            {
                this._allowRepeatTab = value;
            }
        }

        public bool ActiveNewTab
        {
            get
            {
                return this._activeNewTab;
            }
            set
            {
                this._activeNewTab = value;
            }
        }

        public bool ActiveNaviLockTab
        {
            get
            {
                return this._activeNaviLockTab;
            }
            set
            {
                this._activeNaviLockTab = value;
            }
        }

        public bool ActiveFolderLockTab
        {
            get
            {
                return this._activeFolderLockTab;
            }
            set
            {
                this._activeFolderLockTab = value;
            }
        }

        /// <summary>
        /// With no initializer this is MouseButtons.None, value 0, until a saved button is
        /// assigned.
        /// </summary>
        public MouseButtons WheelGesTabChangeButtonType
        {
            get
            {
                return this._wheelGesTabChangeButtonType;
            }
            set
            {
                this._wheelGesTabChangeButtonType = value;
            }
        }

        public TabAddStyleEnum TabAddStyle
        {
            get
            {
                return this._tabAddStyle;
            }
            set
            {
                this._tabAddStyle = value;
            }
        }

        /// <summary>
        /// The Susie settings all start unset: recognition type at enum value 0, both usage flags
        /// false and the plugin directory null.
        /// </summary>
        public SusieRecognizeType SusieRecognizeType
        {
            get
            {
                return this._susieRecognizeType;
            }
            set
            {
                this._susieRecognizeType = value;
            }
        }

        /// <summary>
        /// Null until assigned; no path check or normalisation happens here.
        /// </summary>
        public string SusiePluginDir
        {
            get
            {
                return this._susiePluginDir;
            }
            set
            {
                this._susiePluginDir = value;
            }
        }

        public bool SusiePluginUseContentsPreview
        {
            get
            {
                return this._susiePluginUseContentsPreview;
            }
            set
            {
                this._susiePluginUseContentsPreview = value;
            }
        }

        public bool SusiePluginUseThumbnail
        {
            get
            {
                return this._susiePluginUseThumbnail;
            }
            set
            {
                this._susiePluginUseThumbnail = value;
            }
        }

        public bool OnCloseTaskTray
        {
            get
            {
                return this._onCloseTaskTray;
            }
            set
            {
                this._onCloseTaskTray = value;
            }
        }

        /// <summary>
        /// Created on first read, so callers never get null even when no layout was saved.
        /// </summary>
        public TabPanelLayout TabPanelLayout
        {
            get
            {
                if (_tabPanelLayout == null)
                {
                    // The new instance is kept in the field, so changes made through the returned
                    // layout stay with this Setting and are included when it is saved.
                    _tabPanelLayout = new TabPanelLayout();
                }
                return this._tabPanelLayout;
            }
            set
            {
                this._tabPanelLayout = value;
            }
        }

        /// <summary>
        /// Null until the first assignment; the setter stores any string as given.
        /// </summary>
        public string LastPasteFolderPath
        {
            get
            {
                return this._lastPasteFolderPath;
            }
            set
            {
                this._lastPasteFolderPath = value;
            }
        }

        /// <summary>
        /// The click-action settings hold command names as plain strings; the setters accept any
        /// text, and every default is "NoneCommand" except TabRightClickAction, which starts as
        /// "TabPopupMenuCommand".
        /// </summary>
        public string TabMiddleClickAction
        {
            get
            {
                return this._tabMiddleClickAction;
            }
            set
            {
                this._tabMiddleClickAction = value;
            }
        }

        public string TabRightClickAction
        {
            get
            {
                return this._tabRightClickAction;
            }
            set
            {
                this._tabRightClickAction = value;
            }
        }

        public string TabDblClickAction
        {
            get
            {
                return this._tabDblClickAction;
            }
            set
            {
                this._tabDblClickAction = value;
            }
        }

        public string TreeViewMiddleClickAction
        {
            get
            {
                return this._treeViewMiddleClickAction;
            }
            set
            {
                this._treeViewMiddleClickAction = value;
            }
        }

        public string ListViewMiddleClickAction
        {
            get
            {
                return this._listViewMiddleClickAction;
            }
            set
            {
                this._listViewMiddleClickAction = value;
            }
        }

        public string ListViewDblClickAction
        {
            get
            {
                return this._listViewDblClickAction;
            }
            set
            {
                this._listViewDblClickAction = value;
            }
        }

        /// <summary>
        /// Holds enum value 0 until assigned, as does TabAddType below.
        /// </summary>
        public WindowDivideStateEnum DivideState
        {
            get
            {
                return this._divideState;
            }
            set
            {
                this._divideState = value;
            }
        }

        public LANLALOR.WCL.TabAddType TabAddType
        {
            get
            {
                return this._tabAddType;
            }
            set
            {
                this._tabAddType = value;
            }
        }

        /// <summary>
        /// Starts true, unlike the four flags that follow it.
        /// </summary>
        public bool IsTabAlignmentTop
        {
            get
            {
                return this._isTabAlignmentTop;
            }
            set
            {
                this._isTabAlignmentTop = value;
            }
        }

        public bool EnabledShellXpSorting
        {
            get
            {
                return this._enabledShellXpSorting;
            }
            set
            {
                this._enabledShellXpSorting = value;
            }
        }

        public bool EnabledImageViewerSingleton
        {
            get
            {
                return this._enabledImageViewerSingleton;
            }
            set
            {
                this._enabledImageViewerSingleton = value;
            }
        }

        public bool EnabledIncrementalSearchMark
        {
            get
            {
                return this._enabledIncrementalSearchMark;
            }
            set
            {
                this._enabledIncrementalSearchMark = value;
            }
        }

        public bool EnabledIncrementalSearchKeySearch
        {
            get
            {
                return this._enabledIncrementalSearchKeySearch;
            }
            set
            {
                this._enabledIncrementalSearchKeySearch = value;
            }
        }
    }
    /// <summary>
    /// Remembers which tab panels sit in each of the four layout areas, keyed by panel type name.
    /// </summary>
    [Serializable]
    public class TabPanelLayout
    {
        /// <summary>
        /// A parameterless constructor that fills all four areas, so any new instance, including
        /// one a serializer creates, starts with no panels and has lists ready for the array
        /// setters to append to.
        /// </summary>
        public TabPanelLayout()
        {
            // Keys are TabPanelLayoutType values boxed as objects; Hashtable compares them by
            // value, so any boxed copy of the same member finds the same list.
            _panelMap = new Hashtable();
            Initialize();
        }
        /// <summary>
        /// Every area gets an empty list, which GetPanelList and the setters rely on to avoid a
        /// null cast.
        /// </summary>
        public void Initialize()
        {
            // Assigning through the indexer replaces any list already stored under the key, so
            // calling Initialize on a filled layout empties every area.
            _panelMap[TabPanelLayoutType.LeftTop] = new System.Collections.ArrayList();
            _panelMap[TabPanelLayoutType.LeftBottom] = new System.Collections.ArrayList();
            _panelMap[TabPanelLayoutType.BottomLeft] = new System.Collections.ArrayList();
            _panelMap[TabPanelLayoutType.BottomRight] = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Clearing alone would drop the area keys; Initialize puts back an empty list for each
        /// area.
        /// </summary>
        public void Clear()
        {
            _panelMap.Clear();
            Initialize();
        }
        /// <summary>
        /// Returns the first area whose list holds the panel's type name, and falls back to LeftTop
        /// when the panel is not found.
        /// </summary>
        public TabPanelLayoutType GetTabPanelLayout(TabPanel tabPanel)
        {
            // Only the short type name is stored and compared, so two panel classes with the same
            // name in different namespaces map to the same entry.
            string name = tabPanel.GetType().Name;
            // Enum.GetValues returns members sorted by underlying value, so when a name appears in
            // several areas, the area with the lowest value is returned.
            TabPanelLayoutType[] panelTypes = (TabPanelLayoutType[])Enum.GetValues(typeof(TabPanelLayoutType));
            foreach (TabPanelLayoutType type in panelTypes)
            {
                ArrayList list = GetPanelList(type);
                // ArrayList.Contains uses string equality here, so the match is exact and
                // case-sensitive.
                if (list.Contains(name))
                {
                    return type;
                }
            }
            return TabPanelLayoutType.LeftTop;
        }
        /// <summary>
        /// No check for duplicates: adding the same panel twice keeps two entries.
        /// </summary>
        public void SetTabPanel(TabPanel tabPanel, TabPanelLayoutType layoutType)
        {
            ((ArrayList)_panelMap[layoutType]).Add(tabPanel.GetType().Name);
        }
        private ArrayList GetPanelList(TabPanelLayoutType layoutType)
        {
            // Returns the stored list itself rather than a copy, or null for a key that Initialize
            // did not add.
            return (ArrayList)_panelMap[layoutType];
        }

        /// <summary>
        /// True when any area holds at least one panel, that is, when a saved layout exists.
        /// </summary>
        public bool IsSettingLayout
        {
            get
            {
                // Hashtable key order is unspecified, but the result depends only on whether some
                // list is non-empty; as a get-only property it is not written by XmlSerializer.
                foreach (TabPanelLayoutType type in _panelMap.Keys)
                {
                    ArrayList list = GetPanelList(type);
                    if (list.Count > 0)
                    {
                        return true;
                    }
                }
                // Reached on a fresh layout or after Clear, when all four lists are empty.
                return false;
            }
        }

        public string[] LeftTopPanels
        {
            get
            {
                ArrayList list = GetPanelList(TabPanelLayoutType.LeftTop);
                // ToArray builds a new string array, so changing the returned array leaves the
                // layout unchanged; an empty area gives an empty array.
                return (string[])list.ToArray(typeof(string));
            }
            // These setters append to the existing list rather than replace it, so assigning twice
            // without Clear doubles the entries; a null value throws.
            set
            {
                foreach (string str in value)
                {
                    ((ArrayList)_panelMap[TabPanelLayoutType.LeftTop]).Add(str);
                }
            }
        }

        public string[] LeftBottomPanels
        {
            get
            {
                ArrayList list = GetPanelList(TabPanelLayoutType.LeftBottom);
                return (string[])list.ToArray(typeof(string));
            }
            set
            {
                // Same append-only behaviour as LeftTopPanels, for the LeftBottom list.
                foreach (string str in value)
                {
                    ((ArrayList)_panelMap[TabPanelLayoutType.LeftBottom]).Add(str);
                }
            }
        }

        public string[] BottomLeftPanels
        {
            get
            {
                ArrayList list = GetPanelList(TabPanelLayoutType.BottomLeft);
                return (string[])list.ToArray(typeof(string));
            }
            set
            {
                // Appends into the BottomLeft list; the area keeps any entries it already had.
                foreach (string str in value)
                {
                    ((ArrayList)_panelMap[TabPanelLayoutType.BottomLeft]).Add(str);
                }
            }
        }

        public string[] BottomRightPanels
        {
            get
            {
                ArrayList list = GetPanelList(TabPanelLayoutType.BottomRight);
                return (string[])list.ToArray(typeof(string));
            }
            set
            {
                // Appends into the BottomRight list; a null value throws before anything is added.
                foreach (string str in value)
                {
                    ((ArrayList)_panelMap[TabPanelLayoutType.BottomRight]).Add(str);
                }
            }
        }
        /// <summary>
        /// Private, so XmlSerializer does not write it; in XML the layout travels only through the
        /// four panel-array properties.
        /// </summary>
        private Hashtable _panelMap;
    }
}
