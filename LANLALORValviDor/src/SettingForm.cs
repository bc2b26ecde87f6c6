/*
 * Backs the application's settings dialog. It holds the controls of its tabbed pages, the working
 * state for editing mouse gestures, and properties for options that live outside the application's
 * own settings. The constructor builds the controls, then fetches the FileController instance,
 * then recolours the form. The shortcut, shell and association properties recompute their answer
 * on every read instead of caching it. A getter therefore shows what is really present at that
 * moment, and a setter changes the system at once: it creates or removes shortcut files, or
 * registers or unregisters the shell extension and folder association.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ValviDor.ShellExt;
using Application = System.Windows.Forms.Application;
using LANLALOR.LanlalorMediaSkinEditor;

namespace LANLALOR.ValviDor
{
	public partial class SettingForm : Form
	{
		private LanlalorTabControl tabCtrl;
		private LanlalorButton btnOk;
		private LanlalorButton btnCancel;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.CheckBox chkEnabledLastOpenAddress;
		private System.Windows.Forms.TabPage tpCustomContext;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.OpenFileDialog openDlg;
		private System.Windows.Forms.ListView lvContext;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private LanlalorButton btnContextRegist;
		private System.Windows.Forms.GroupBox groupBox1;
		private LanlalorButton btnContextDown;
		private LanlalorButton btnContextUp;
		private System.Windows.Forms.Button btnContextHelp;
		private System.Windows.Forms.TextBox txtContextName;
		private System.Windows.Forms.TextBox txtContextCommand;
		private LanlalorButton btnContextDelete;
		private System.Windows.Forms.ContextMenu contextCmdHelp;
		private LanlalorImageMenuItem menuItem3;
		private LanlalorImageMenuItem mnContextFileOpen;
		private LanlalorImageMenuItem mnContextInsFile;
		private LanlalorImageMenuItem mnContextInsDir;
		private System.Windows.Forms.TabPage tpView;
		private LanlalorFlatComboBox cbDefaultView;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkNoFolderThumbnail;
		private System.Windows.Forms.Label label5;
		private LanlalorFlatComboBox cbThumbnailSize;
		private System.Windows.Forms.TabPage tpGesture;
		private System.Windows.Forms.ListView lvGesture;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.GroupBox gpGesture;
		private System.Windows.Forms.CheckBox chkEnabledGesture;
		private System.Windows.Forms.TextBox txtGesture;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private LanlalorFlatComboBox cbGestureCommand;
		private LanlalorButton btnGestureUp;
		private LanlalorButton btnGestureDown;
		private LanlalorButton btnGestureRight;
		private LanlalorButton btnGestureLeft;
		private LanlalorButton btnGestureClear;
		private LanlalorButton btnGestureBS;
		private LanlalorButton btnGestureRegist;
		private LanlalorButton btnGestureDelete;
		/// <summary>
		/// Set once in the constructor from FileController.GetInstance(); nothing in this code
		/// reassigns it.
		/// </summary>
		private FileController _controller;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.TabPage tpAppearance;
		private LanlalorFileSystemTextBox txtEditorPath;
		private LanlalorFileSystemTextBox txtLvBgImage;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private ColorComboBox cbTvBackColor;
		private ColorComboBox cbTvForeColor;
		private ColorComboBox cbLvBackColor;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private ColorComboBox cbLvNormalForeColor;
		private ColorComboBox cbLvCompressForeColor;
		private ColorComboBox cbLvEncryptForeColor;
		private System.Windows.Forms.CheckBox chkFileTaskTabActive;
		private System.Windows.Forms.TabPage tpFileOperation;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private ColorComboBox cbHoleBackColor;
		private ColorComboBox cbHoleForeColor;
		private LanlalorButton btnApply;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private LanlalorFlatComboBox cbFileOpeOverwrite;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TrackBar tbCharaOpacity;
		private System.Windows.Forms.Label lblCharaOpacity;
		private System.Windows.Forms.CheckBox chkConfirmSameDriveMove;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox chkShortcutDesktop;
		private System.Windows.Forms.CheckBox chkShortcutQuicklaunch;
		private System.Windows.Forms.CheckBox chkContextMenuOpen;
		private System.Windows.Forms.CheckBox chkAllowParentItem;
		private System.Windows.Forms.CheckBox chkConfirmOverwrite;
		private System.Windows.Forms.CheckBox chkAssociateFolder;
		private LanlalorButton btnContextEdit;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.CheckBox chkRenameUseProperty;
		private System.Windows.Forms.TabPage tpTab;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.CheckBox chkAllowRepeatTab;
		private System.Windows.Forms.CheckBox chkActiveNaviLockTab;
		private System.Windows.Forms.CheckBox chkActiveFolderLockTab;
		private System.Windows.Forms.CheckBox chkActiveNewTab;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Label label20;
		private LanlalorFlatComboBox cbTabAddStyle;
		private System.Windows.Forms.Label label21;
		private LanlalorFlatComboBox cbTabStyle;
		private TabPage tpSusie;
		private GroupBox groupBox13;
		private LanlalorFileSystemTextBox txtSusiePluginDir;
		private LanlalorFlatComboBox cbSusiePluginDir;
		private Label label22;
		private LanlalorButton btnReloadSusiePlugin;
		private ListView lvSusiePlugin;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private GroupBox groupBox14;
		private GroupBox groupBox15;
		private CheckBox chkUseSusieContentsPreview;
		private CheckBox chkUseSusieThumbnail;
		private FolderBrowserDialog fbDlg;
		private System.Windows.Forms.TabPage tpMouseBind;
		private System.Windows.Forms.GroupBox groupBox17;
		private System.Windows.Forms.GroupBox groupBox16;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.GroupBox groupBox18;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label19;
		private LanlalorFlatComboBox cbWheelGestureLeft;
		private System.Windows.Forms.Label label29;
		private LanlalorFlatComboBox cbWheelGestureRight;
		private System.Windows.Forms.GroupBox groupBox19;
		private System.Windows.Forms.CheckBox chkOnCloseTaskTray;
		private LanlalorButton btnUseColorHole;
		private System.Windows.Forms.Label label30;
		private LanlalorFlatComboBox cbTabAddType;
		private System.Windows.Forms.Label label31;
		private LanlalorFlatComboBox cbTabAlignment;
		private System.Windows.Forms.GroupBox groupBox20;
		private System.Windows.Forms.CheckBox chkShellXpSorting;
		private LanlalorFlatComboBox cbTabRightClickAction;
		private LanlalorFlatComboBox cbTabDblClickAction;
		private LanlalorFlatComboBox cbTabWheelClickAction;
		private LanlalorFlatComboBox cbTreeViewWheelClickAction;
		private LanlalorFlatComboBox cbListViewDblClickAction;
		private LanlalorFlatComboBox cbListViewWheelClickAction;
		private System.Windows.Forms.GroupBox groupBox21;
		private System.Windows.Forms.CheckBox chkEnabledImageViewerSingleton;
		private System.Windows.Forms.CheckBox chkEnabledImageViewer;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ジェスチャリスト管理用ディクショナリ
		/// </summary>
		private IDictionary _gesDict = null;

		/// <summary>
		/// ジェスチャ編集中の編集ラベル番号
		/// </summary>
		private int _editIndex = -1;

		public SettingForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Runs after InitializeComponent, so ChangeControlsColor is given a form whose child
			// controls already exist.
			_controller = FileController.GetInstance();
			MainViewHelper.ChangeControlsColor(this);
		}

		/// <summary>
		/// クリーンアップ処理を行います。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only when the call comes through Dispose() rather than a
			// finalizer, so only then are the designer-owned components released. components stays
			// null when none were registered, hence the null check.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// Called in both cases so that Form releases its own handle and controls.
			base.Dispose( disposing );
		}

		/// <summary>
		/// ValviDorによるデスクトップへのショートカット作成状態
		/// </summary>
		private bool IsCreatedDesktop
		{
			get
			{
				// Builds the shortcut name from the product name: a product named Foo gives
				// Foo.lnk in the desktop folder. The setter rebuilds the same path, so both must
				// change together.
				string shortCutPath = Path.Combine(FileUtility.DESKTOP,
					Application.ProductName + ".lnk");

				// Only the file's presence counts, so any shortcut with that name reads as true,
				// whoever created it.
				if(LanlalorDirectory.ExistsFile(shortCutPath))
				{
					return true;
				}
				return false;
			}
			set
			{
				string shortCutPath = Path.Combine(FileUtility.DESKTOP,
					Application.ProductName + ".lnk");

				// Passing true calls CreateShortCut even when the file already exists, leaving the
				// handling of an existing shortcut to that method.
				if(value)
				{
					CreateShortCut(shortCutPath);
				}
				else
				{
					// The existence check means clearing the option when the shortcut is already
					// gone does nothing, instead of reaching File.Delete.
					if(LanlalorDirectory.ExistsFile(shortCutPath))
					{
						File.Delete(shortCutPath);
					}
				}
			}
		}

		/// <summary>
		/// ValviDorによるクイック起動へのショートカット作成状態
		/// </summary>
		private bool IsCreatedQuickLaunch
		{
			get
			{
				// GetFolderPath returns the folder without a trailing separator, which is why the
				// literal starts with a backslash. Plain concatenation gives e.g.
				// <AppData>\Microsoft\Internet Explorer\Quick Launch\Foo.lnk. The setter repeats
				// this expression, so the two must stay identical.
				string shortCutPath = System.Environment.GetFolderPath(
					System.Environment.SpecialFolder.ApplicationData) +
					@"\Microsoft\Internet Explorer\Quick Launch\" +
					Application.ProductName + ".lnk";

				if(LanlalorDirectory.ExistsFile(shortCutPath))
				{
					return true;
				}
				return false;
			}
			set
			{
				string shortCutPath = System.Environment.GetFolderPath(
					System.Environment.SpecialFolder.ApplicationData) +
					@"\Microsoft\Internet Explorer\Quick Launch\" +
					Application.ProductName + ".lnk";

				// Behaves like the desktop setter: true always goes through CreateShortCut, and
				// false deletes only a file that exists.
				if(value)
				{
					CreateShortCut(shortCutPath);
				}
				else
				{
					if(LanlalorDirectory.ExistsFile(shortCutPath))
					{
						File.Delete(shortCutPath);
					}
				}
			}
		}
		/// <summary>
		/// Reflects whether the shell extension is registered. Reading asks ShellExt.IsRegistation
		/// each time, and writing compares the requested value with the current registration before
		/// acting.
		/// </summary>
		private bool IsCreateShellOpen
		{
			get
			{
				return ShellExt.ShellExt.IsRegistation();
			}
			set
			{
				// There are four cases. Unregistered and true registers. Unregistered and false
				// does nothing. Registered and false unregisters. Registered and true checks the
				// registration against the startup path.
				bool currentValue = ShellExt.ShellExt.IsRegistation();

				if(!currentValue)
				{
					if(value)
					{
						ShellExt.ShellExt.Registration();
					}
				}
				else
				{
					if(!value)
					{
						ShellExt.ShellExt.Unregistration();
						// Returning here keeps the validity check below from running against a
						// registration that was just removed.
						return;
					}

					// シェル拡張が有効かどうか
					if(!ShellExt.ShellExt.ValidRegistration(
						Application.StartupPath))
					{
						// When ValidRegistration rejects Application.StartupPath, the user is
						// asked whether to update the extension. Answering anything but Yes leaves
						// the existing registration untouched.
						DialogResult result = MsgBoxManager.ShowQuestion(Application.ProductName,
							"インストール先が変更された可能性があります。\n" +
							"シェル拡張の更新を実行してもよろしいですか？");
						if (result == DialogResult.Yes)
						{
							// The old registration is dropped before a fresh one is made, so the
							// two calls must stay in this order.
							ShellExt.ShellExt.Unregistration();
							ShellExt.ShellExt.Registration();
						}
					}
				}
			}
		}

		/// <summary>
		/// 関連付けフォルダ
		/// </summary>
		public bool AssociatedFolder
		{
			get
			{
				// Like the private properties above, this reads live state on each access rather
				// than a stored value.
				return AssociateHelper.IsRegistration;
			}
			set
			{
				bool currentValue = AssociateHelper.IsRegistration;

				// The current state is read first, so AssociateHelper.IsRegistration is written
				// only on a real change; for example, setting true while already registered makes
				// no call.
				if (value != currentValue)
				{
					AssociateHelper.IsRegistration = value;
				}
			}
		}

	}
}
