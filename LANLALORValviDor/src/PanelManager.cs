/*
 * Owns one instance of each side panel and places them into the main form's four tab controls. The
 * constructor collects all eight panels into _panelList and gives each its own TabPage. The
 * layout, color, image-list and main-form operations iterate that list. The MainForm setter must
 * run before LayoutDefault, SetLayout or SaveLayout, because those read the form's tab controls.
 * Saved layouts refer to panels by type name, which GetTabPanel maps back to the instance.
 */
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// PanelManagerの概要?T~Jです?B
	/// </summary>
	public class PanelManager {
		/// <summary>
		/// Created when the class loads, so every panel below is constructed once, together with
		/// the manager.
		/// </summary>
		private static PanelManager _instance = new PanelManager();
		/// <summary>
		/// フォルダービュー~Jです?B
		/// </summary>
		private TreeViewPanel _treeViewPanel = new TreeViewPanel();
		/// <summary>
		/// お気に入りフォルダービュー~Jです?B
		/// </summary>
		private FavoriteTreePanel _favTreePanel = new FavoriteTreePanel();
		/// <summary>
		/// 検索ビュー~Jです?B
		/// </summary>
		private SearchPanel _searchPanel = new SearchPanel();

		/// <summary>
		/// プロパティビュー~Jです?B
		/// </summary>
		private PropertyPanel _propertyPanel = new PropertyPanel();
		/// <summary>
		/// ファイルタスクビュー~Jです?B
		/// </summary>
		private FileTaskPanel _fileTaskPanel = new FileTaskPanel();
		/// <summary>
		/// クリップポーチビュー~Jです?B
		/// </summary>
		private ClipPorchPanel _clipPorchPanel = new ClipPorchPanel();
		/// <summary>
		/// クリックしたファイルの内容を表示するビュー~Jです?B
		/// </summary>
		private ContentsPreviewPanel _contentsPreviewPanel = new ContentsPreviewPanel();
		/// <summary>
		/// クリップボードの内容を表示するビュー~Jです?B
		/// </summary>
		private ClipBoardPreviewPanel _clipBoardPreviewPanel = new ClipBoardPreviewPanel();
		/// <summary>
		/// Stays null until the MainForm setter runs. Layout methods used before that point have no
		/// form to read.
		/// </summary>
		private MainForm _mainForm = null;

		/// <summary>
		/// パネルマネージャが持つ全パネルのリスト
		/// </summary>
		private ArrayList _panelList = new ArrayList();

		/// <summary>
		/// _panelList is filled only here. A panel missing from this array is skipped by SetLayout
		/// lookup, SetColor, SaveLayout-independent loops and the MainForm setter.
		/// </summary>
		private PanelManager() {
			//パネルの追加はここだけ
			_panelList.AddRange(new TabPanel[] { _treeViewPanel, 
												 _favTreePanel, 
												 _searchPanel, 
												 _propertyPanel,
												 _fileTaskPanel,
												 _clipPorchPanel,
												 _contentsPreviewPanel,
												 _clipBoardPreviewPanel
			});

			// Each panel is given its own bordered TabPage once, through RelatedTabPage. The same
			// page object stays with the panel for its lifetime.
			foreach (TabPanel panel in _panelList) {
				TabPage tmpTp = new TabPage();
				tmpTp.BorderStyle = BorderStyle.FixedSingle;

				panel.RelatedTabPage = tmpTp;
			}
		}

		public static PanelManager GetInstance() {
			return _instance;
		}

		/// <summary>
		/// パネルの初~@~X~~^~E次~D~T貼Dを?O動
		/// </summary>
		public void LayoutDefault() {
			// Default placement: tree, favorites and search go to the left-top control; property,
			// file task and clip porch go to the left-bottom control. The contents preview goes
			// bottom-left and the clipboard preview goes bottom-right.
			_treeViewPanel.BindTabControl(this.MainForm.tcLeftTop.tabCtrl);
			_favTreePanel.BindTabControl(this.MainForm.tcLeftTop.tabCtrl);
			_searchPanel.BindTabControl(this.MainForm.tcLeftTop.tabCtrl);

			_propertyPanel.BindTabControl(this.MainForm.tcLeftBottom.tabCtrl);
			_fileTaskPanel.BindTabControl(this.MainForm.tcLeftBottom.tabCtrl);
			_clipPorchPanel.BindTabControl(this.MainForm.tcLeftBottom.tabCtrl);

			_contentsPreviewPanel.BindTabControl(this.MainForm.tcBottomLeft.tabCtrl);

			_clipBoardPreviewPanel.BindTabControl(this.MainForm.tcBottomRight.tabCtrl);

			// イメージリストをセット
			foreach (TabPanel tabPanel in _panelList) {
				// The image list is assigned after binding, for every panel in the list.
				tabPanel.TabImageList = this.MainForm.generalImageList;
			}
		}

		/// <summary>
		/// TabPanelのレイアウトをセット
		/// </summary>
		/// <param name="layout">新しいレイアウト</param>
		public void SetLayout(TabPanelLayout layout) {
			// The four name lists are walked in a fixed order. The target control for each panel
			// still comes from layout.GetTabPanelLayout, not from the list the name appeared in.
			string[][] nameLists = new string[][] {
				layout.LeftTopPanels,
				layout.LeftBottomPanels,
				layout.BottomLeftPanels,
				layout.BottomRightPanels
			};

			foreach (string[] nameList in nameLists) {
				foreach (string name in nameList) {
					// パネルに当てはめて
					TabPanel tabPanel = GetTabPanel(name);

					// Names that match no panel type are skipped silently.
					if (tabPanel != null) {
						// レイアウトに合わせた対象のタブコントロールを取ってきて
						TabPanelLayoutType type = layout.GetTabPanelLayout(tabPanel);
						// Left-top is the fallback: any layout type other than the three checked
						// below binds here.
						TabControl newTabCtrl = this.MainForm.tcLeftTop.tabCtrl;

						if (type == TabPanelLayoutType.LeftBottom) {
							newTabCtrl = this.MainForm.tcLeftBottom.tabCtrl;
						}
						else if (type == TabPanelLayoutType.BottomLeft) {
							newTabCtrl = this.MainForm.tcBottomLeft.tabCtrl;
						}
						else if (type == TabPanelLayoutType.BottomRight) {
							newTabCtrl = this.MainForm.tcBottomRight.tabCtrl;
						}

						// タブコントロールを設定
						tabPanel.BindTabControl(newTabCtrl);
						tabPanel.TabImageList = this.MainForm.generalImageList;
					}
				}
			}
		}

		/// <summary>
		/// 名前文字列から対象の TabPanel を返す
		/// </summary>
		/// <param name="name"></param>
		/// <returns>対象の TabPanel オブジェクト</returns>
		private TabPanel GetTabPanel(string name) {
			// パネルに当てはめて
			foreach (TabPanel panel in _panelList) {
				// Matching uses the runtime class name only; for example, "SearchPanel" returns
				// _searchPanel. The first match in _panelList wins.
				if (panel.GetType().Name == name) {
					return panel;
				}
			}

			return null;
		}

		/// <summary>
		/// TabPanelのレイアウトを保存
		/// </summary>
		/// <param name="layout">格納先のレイアウト</param>
		public void SaveLayout(TabPanelLayout layout) {
			layout.Clear();

			TabControl[] tabCtrlList = new TabControl[] {
															this.MainForm.tcLeftTop.tabCtrl,
															this.MainForm.tcLeftBottom.tabCtrl,
															this.MainForm.tcBottomLeft.tabCtrl,
															this.MainForm.tcBottomRight.tabCtrl
														};
			// count is the index of the tab control and is cast to TabPanelLayoutType, so this
			// array must follow the enum's numeric order. Each page's Tag must hold its TabPanel
			// for the cast to succeed.
			int count = 0;
			foreach (TabControl tabCtrl in tabCtrlList) {
				foreach (TabPage tp in tabCtrl.TabPages) {
					TabPanel tabPanel = (TabPanel)tp.Tag;
					layout.SetTabPanel(tabPanel, (TabPanelLayoutType)count);
				}
				count++;
			}
		}

		/// <summary>
		/// パネルの色を設定する
		/// </summary>
		/// <param name="foreColor">設定する前景色</param>
		/// <param name="backColor">設定する背景色</param>
		public void SetColor(Color foreColor, Color backColor) {
			// パネルに当てはめて
			foreach (TabPanel panel in _panelList) {
				// Colors are applied to every panel in _panelList, whether or not it is currently
				// bound to a tab control.
				panel.SetColor(foreColor, backColor);
			}
		}

		/// <summary>
		/// メインフォーム~J
		/// </summary>
		public MainForm MainForm {
			get {
				return _mainForm;
			}
			set {
				// Every panel in _panelList receives the same form reference in this setter, so
				// replacing the form re-points all panels at once.
				_mainForm = value;

				foreach (TabPanel panel in _panelList) {
					panel.MainForm = value;
				}
			}
		}

		/// <summary>
		/// フォルダービュー~J
		/// </summary>
		public TreeViewPanel TreeViewPanel {
			get {
				return _treeViewPanel;
			}
			set {
				// These setters replace only the field. _panelList and the panel's TabPage keep
				// the instance created in the constructor, so layout, color and MainForm updates
				// still reach that original panel.
				_treeViewPanel = value;
			}
		}

		/// <summary>
		/// お気に入りフォルダービュー~J
		/// </summary>
		public FavoriteTreePanel FavTreePanel {
			get {
				return _favTreePanel;
			}
			set {
				_favTreePanel = value;
			}
		}

		/// <summary>
		/// 検索ビュー~J
		/// </summary>
		public SearchPanel SearchPanel {
			get {
				return _searchPanel;
			}
			set {
				_searchPanel = value;
			}
		}

		/// <summary>
		/// プロパティビュー~J
		/// </summary>
		public PropertyPanel PropertyPanel {
			get {
				return _propertyPanel;
			}
			set {
				_propertyPanel = value;
			}
		}

		/// <summary>
		/// ファイルタスクビュー~J
		/// </summary>
		public FileTaskPanel FileTaskPanel {
			get {
				return _fileTaskPanel;
			}
			set {
				_fileTaskPanel = value;
			}
		}

		/// <summary>
		/// クリップポーチビュー~J
		/// </summary>
		public ClipPorchPanel ClipPorchPanel {
			get {
				return _clipPorchPanel;
			}
			set {
				_clipPorchPanel = value;
			}
		}

		/// <summary>
		/// コンテンツ~vレビュー~Jです?B
		/// </summary>
		public ContentsPreviewPanel ContentsPreviewPanel {
			get {
				return _contentsPreviewPanel;
			}
			set {
				_contentsPreviewPanel = value;
			}
		}
	}
}
