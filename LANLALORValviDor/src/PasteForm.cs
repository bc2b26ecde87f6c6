/*
 * Lets the user pick a destination folder for the paths listed in the read-only source box, choose
 * an overwrite mode and an optional filter, and then queue a copy or move FileTask on the shared
 * FileController. The constructor builds the controls, wires the tree selection event and folder
 * autocomplete through Init, and sets IsMove to false so every caption reads as a copy until a
 * caller changes it. On the first idle after load, the controller's last paste folder is expanded
 * in the tree. OK checks the destination, reshapes the source list, queues the task, saves the
 * folder as the new last path and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.ExplorerControls;
using LANLALOR.FileMasterService;

namespace LANLALOR.ValviDor {
	/// <summary>
	/// コピー先選択のためのフォーム
	/// </summary>
	public class PasteForm : System.Windows.Forms.Form	{
		/// <summary>
		/// タイトルバーの書式
		/// </summary>
		private const string FORMAT_TITLE = "{0}先選択";

		/// <summary>
		/// メッセージの書式
		/// </summary>
		private const string FORMAT_MSG = "{0}先を選択してください。";

		private ExplorerTree treeView;
		private GroupBox groupBox1;
		private RadioButton rbOverwriteForce;
		private LanlalorButton btnOk;
		private Label lblMsg;
		private TextBox txtSource;
		private Label lblSource;
		private Label lblDest;
		private TextBox txtDest;
		private LanlalorButton btnCancel;
		private GroupBox groupBox3;
		private RadioButton rbOverwriteDateSize;
		private RadioButton rbOverwriteNo;
		private RadioButton rbOverwriteRename;
		private Label label1;
		private LanlalorButton btnFilterExp;
		private ContextMenu contextExp;
		private TextBox txtFilter;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コピー元
		/// </summary>
		public string SourceText {
			get {
				return txtSource.Text;
			}
			set {
				txtSource.Text = value;
			}
		}

		/// <summary>
		/// 移動ならtrue、そうでないならfalse
		/// </summary>
		private bool _isMove = false;
		/// <summary>
		/// 移動か？（true：移動、false：移動でなければコピー)を返す
		/// </summary>
		public bool IsMove {
			// Besides storing the flag, the setter rewrites the title, the prompt and both labels.
			// For example, true makes the title "移動先選択" through FORMAT_TITLE.
			set {
				this._isMove = value;
				if(value) {
					this.Text = string.Format(FORMAT_TITLE, "移動");
					lblMsg.Text = string.Format(FORMAT_MSG, "移動");
					lblSource.Text = "移動元";
					lblDest.Text = "移動先";
				}
				else {
					this.Text = string.Format(FORMAT_TITLE, "コピー");
					lblMsg.Text = string.Format(FORMAT_MSG, "コピー");
					lblSource.Text = "コピー元";
					lblDest.Text = "コピー先";
				}
			}
			get {
				return this._isMove;
			}
		}

		/// <summary>
		/// 上書き方法
		/// </summary>
		private OverWriteTypeEnum OverWriteType {
			// The checked radio button is tested in a fixed order. The designer checks
			// rbOverwriteDateSize, so Diff is the default, and ApplicationException is thrown only
			// if none is checked.
			get {
				if(rbOverwriteDateSize.Checked) return OverWriteTypeEnum.Diff;
				if(rbOverwriteForce.Checked) return OverWriteTypeEnum.Force;
				if(rbOverwriteNo.Checked) return OverWriteTypeEnum.NoOverwrite;
				if(rbOverwriteRename.Checked) return OverWriteTypeEnum.Rename;
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// コントローラ
		/// </summary>
		private FileController _controller = null;

		#region コンストラクタ

		public PasteForm() {
			InitializeComponent();

			// Init uses treeView and txtDest, so it must run after InitializeComponent has created
			// them.
			this.Init();
			this._controller = FileController.GetInstance();

			// Replaces the designer's combined "コピー・移動" captions with the copy wording.
			this.IsMove = false;

			// 正規表現の追加メニュー
			RegexMenuCreator creator = new RegexMenuCreator();
			// The designer's empty contextExp is replaced by the creator's menu. Each item's Click
			// inserts that item's ShortCutKey into the filter box.
			this.contextExp = creator.GetRegexMenu();
			foreach(LanlalorImageMenuItem mi in contextExp.MenuItems) {
				mi.Click += new EventHandler(expMenuItem_Click);
			}

			// コントロールの色の付け替え
			MainViewHelper.ChangeControlsColor(this);
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.lblMsg = new Label();
			this.treeView = new ExplorerTree();
			this.groupBox1 = new GroupBox();
			this.rbOverwriteRename = new RadioButton();
			this.rbOverwriteNo = new RadioButton();
			this.rbOverwriteDateSize = new RadioButton();
			this.rbOverwriteForce = new RadioButton();
			this.txtDest = new TextBox();
			this.btnOk = new LanlalorButton();
			this.btnCancel = new LanlalorButton();
			this.txtSource = new TextBox();
			this.lblSource = new Label();
			this.lblDest = new Label();
			this.groupBox3 = new GroupBox();
			this.label1 = new Label();
			this.txtFilter = new TextBox();
			this.btnFilterExp = new LanlalorButton();
			this.contextExp = new ContextMenu();

			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMsg.ForeColor = System.Drawing.Color.Blue;
			this.lblMsg.Location = new System.Drawing.Point( 0, 0 );
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size( 352, 23 );
			this.lblMsg.TabIndex = 0;
			this.lblMsg.Text = "コピー先を選択してください。";
			this.lblMsg.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// treeView
			// 
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.treeView.EnabledMouseOverActive = true;
			this.treeView.EnabledXpShellSort = false;
			this.treeView.LastExpandSelectNode = null;
			this.treeView.Location = new System.Drawing.Point( 8, 120 );
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size( 336, 144 );
			this.treeView.StartUpDirectory = ExplorerTree.StartDir.POINTED_DIR;
			this.treeView.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.groupBox1.Controls.Add( this.rbOverwriteRename );
			this.groupBox1.Controls.Add( this.rbOverwriteNo );
			this.groupBox1.Controls.Add( this.rbOverwriteDateSize );
			this.groupBox1.Controls.Add( this.rbOverwriteForce );
			this.groupBox1.ForeColor = System.Drawing.Color.Blue;
			this.groupBox1.Location = new System.Drawing.Point( 8, 272 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 336, 80 );
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "上書きオプション(&O)";
			// 
			// rbOverwriteRename
			// 
			this.rbOverwriteRename.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbOverwriteRename.Location = new System.Drawing.Point( 176, 48 );
			this.rbOverwriteRename.Name = "rbOverwriteRename";
			this.rbOverwriteRename.Size = new System.Drawing.Size( 128, 24 );
			this.rbOverwriteRename.TabIndex = 3;
			this.rbOverwriteRename.Text = "元ファイルをリネーム";
			// 
			// rbOverwriteNo
			// 
			this.rbOverwriteNo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbOverwriteNo.Location = new System.Drawing.Point( 176, 16 );
			this.rbOverwriteNo.Name = "rbOverwriteNo";
			this.rbOverwriteNo.TabIndex = 2;
			this.rbOverwriteNo.Text = "上書きなし";
			// 
			// rbOverwriteDateSize
			// 
			this.rbOverwriteDateSize.Checked = true;
			this.rbOverwriteDateSize.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbOverwriteDateSize.Location = new System.Drawing.Point( 8, 16 );
			this.rbOverwriteDateSize.Name = "rbOverwriteDateSize";
			this.rbOverwriteDateSize.Size = new System.Drawing.Size( 152, 32 );
			this.rbOverwriteDateSize.TabIndex = 1;
			this.rbOverwriteDateSize.TabStop = true;
			this.rbOverwriteDateSize.Text = "日付が新しいか、サイズが違うものだけ";
			// 
			// rbOverwriteForce
			// 
			this.rbOverwriteForce.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbOverwriteForce.Location = new System.Drawing.Point( 8, 48 );
			this.rbOverwriteForce.Name = "rbOverwriteForce";
			this.rbOverwriteForce.Size = new System.Drawing.Size( 128, 24 );
			this.rbOverwriteForce.TabIndex = 0;
			this.rbOverwriteForce.Text = "強制上書き";
			// 
			// txtDest
			// 
			this.txtDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtDest.BackColor = System.Drawing.Color.Pink;
			this.txtDest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDest.ForeColor = System.Drawing.Color.Blue;
			this.txtDest.Location = new System.Drawing.Point( 48, 80 );
			this.txtDest.Multiline = true;
			this.txtDest.Name = "txtDest";
			this.txtDest.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDest.Size = new System.Drawing.Size( 296, 32 );
			this.txtDest.TabIndex = 2;
			this.txtDest.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point( 152, 404 );
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size( 88, 23 );
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.btnCancel.Angle = 0F;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point( 256, 404 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 88, 23 );
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// txtSource
			// 
			this.txtSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtSource.BackColor = System.Drawing.Color.Pink;
			this.txtSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSource.ForeColor = System.Drawing.Color.Blue;
			this.txtSource.Location = new System.Drawing.Point( 48, 32 );
			this.txtSource.Multiline = true;
			this.txtSource.Name = "txtSource";
			this.txtSource.ReadOnly = true;
			this.txtSource.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSource.Size = new System.Drawing.Size( 296, 40 );
			this.txtSource.TabIndex = 7;
			this.txtSource.Text = "";
			this.txtSource.WordWrap = false;
			// 
			// lblSource
			// 
			this.lblSource.BackColor = System.Drawing.Color.Pink;
			this.lblSource.ForeColor = System.Drawing.Color.Blue;
			this.lblSource.Location = new System.Drawing.Point( 2, 40 );
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size( 48, 23 );
			this.lblSource.TabIndex = 8;
			this.lblSource.Text = "コピー・移動元";
			this.lblSource.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblDest
			// 
			this.lblDest.BackColor = System.Drawing.Color.Pink;
			this.lblDest.ForeColor = System.Drawing.Color.Blue;
			this.lblDest.Location = new System.Drawing.Point( 2, 84 );
			this.lblDest.Name = "lblDest";
			this.lblDest.Size = new System.Drawing.Size( 48, 23 );
			this.lblDest.TabIndex = 9;
			this.lblDest.Text = "コピー・移動先";
			this.lblDest.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox3.Location = new System.Drawing.Point( 0, 388 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 352, 8 );
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Pink;
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point( 4, 364 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 56, 16 );
			this.label1.TabIndex = 11;
			this.label1.Text = "フィルタ(&F)";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtFilter
			// 
			this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtFilter.BackColor = System.Drawing.Color.Pink;
			this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFilter.ForeColor = System.Drawing.Color.Blue;
			this.txtFilter.Location = new System.Drawing.Point( 60, 362 );
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size( 184, 19 );
			this.txtFilter.TabIndex = 12;
			this.txtFilter.Text = "";
			// 
			// btnFilterExp
			// 
			this.btnFilterExp.Angle = 0F;
			this.btnFilterExp.EnabledOverColor = true;
			this.btnFilterExp.EndColor = System.Drawing.Color.HotPink;
			this.btnFilterExp.ForeColor = System.Drawing.Color.Blue;
			this.btnFilterExp.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnFilterExp.IsClose = false;
			this.btnFilterExp.Location = new System.Drawing.Point( 244, 362 );
			this.btnFilterExp.Name = "btnFilterExp";
			this.btnFilterExp.Size = new System.Drawing.Size( 24, 19 );
			this.btnFilterExp.StartColor = System.Drawing.Color.Pink;
			this.btnFilterExp.TabIndex = 13;
			this.btnFilterExp.Text = "...";
			this.btnFilterExp.Click += new EventHandler(this.btnFilterExp_Click);
			// 
			// PasteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 12 );
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size( 352, 432 );
			this.Controls.Add( this.btnFilterExp );
			this.Controls.Add( this.txtFilter );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.groupBox3 );
			this.Controls.Add( this.txtDest );
			this.Controls.Add( this.txtSource );
			this.Controls.Add( this.lblDest );
			this.Controls.Add( this.lblSource );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOk );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.treeView );
			this.Controls.Add( this.lblMsg );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasteForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "貼り付け先選択";
			this.Load += new EventHandler( this.PasteForm_Load );
			this.groupBox1.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion
		/// <summary>
		/// 初期化する
		/// </summary>
		public void Init() {
			// ツリービューの変更後イベントに割り込み
			this.treeView.InnerTreeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);

			// 背景色
			this.treeView.InnerTreeView.BackColor = Color.Pink;

			// テキストボックスにオートコンプリート実装
			Win32.SHAutoCompleteFlags flags = Win32.SHAutoCompleteFlags.SHACF_FILESYS_ONLY |
				Win32.SHAutoCompleteFlags.SHACF_AUTOAPPEND_FORCE_ON;
			Win32.SetAutoComplete( this.txtDest, flags );
		}
	
		private void PasteForm_Load(object sender, EventArgs e) {
			// Expansion of the saved folder is deferred to Application.Idle, which fires once
			// pending messages have been processed after Load.
			Application.Idle +=new EventHandler(Application_Idle);
		}

		private void Application_Idle(object sender, EventArgs e) {
			// The handler unsubscribes first so the expansion runs only once. Removal works
			// because delegates to the same target and method compare equal.
			Application.Idle -= new EventHandler(Application_Idle);
			DateTimeUtility.WaitTime(100);

			// 有効なパスが返される場合は、そのフォルダを展開する
			string folderPath = this._controller.Setting.LastPasteFolderPath;
			// The tree is expanded only when the saved path is non-empty, exists as a directory
			// and is not the desktop.
			if(folderPath != String.Empty && LanlalorDirectory.ExistsDir(folderPath) && FileUtility.IsDesktop(folderPath) == false) {
				CShItem item = new CShItem(folderPath);
				this.treeView.ExpandANode(item);
			}
		}

		/// <summary>
		/// ツリービューが変更された後に呼び出され
		/// パスを更新する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e) {
			string itemPath = this.treeView.SelectedItem.Path;
			// ルートの場合はデスクトップをセット
			if(this.treeView.InnerTreeView.SelectedNode == this.treeView.Root) {
				// Selecting the root node shows the DESKTOP constant rather than the item's path.
				txtDest.Text = FileUtility.DESKTOP;
			}
				// 仮想フォルダをクリックした場合、 :::{の文字列があるので
			else if(itemPath.IndexOf("::{") < 0) {
				// Paths containing "::{" are left out, so txtDest keeps its previous text. An
				// ordinary path fills txtDest only if it exists as a directory; otherwise txtDest
				// is cleared.
				this.txtDest.Text = LanlalorDirectory.ExistsDir(itemPath) ? itemPath : string.Empty;
			}
		}
		
		/// <summary>
		/// OKボタンが押下された時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, EventArgs e) {
			// Existing files are rejected first. The lblDest caption makes the warning read as
			// copy or move.
			if(LanlalorDirectory.ExistsFile(this.txtDest.Text)) {
				MsgBoxManager.ShowWarning( Application.ProductName, lblDest.Text + "にファイルを指定することはできません。" );
				return;
			}
			
			if(!LanlalorDirectory.ExistsDir(this.txtDest.Text)) {
				// For a missing folder, Yes creates it and continues. A creation error shows a
				// message, clears the box and stops. No refocuses and selects the text so the user
				// can edit it.
				DialogResult result = MsgBoxManager.ShowQuestion(
					Application.ProductName,
					lblDest.Text + string.Format(" {0} は存在しません。\n\n新たに作成しますか？", this.txtDest.Text)
					);
					
				if (result == DialogResult.Yes) {
					// エラー時は処理終了
					try {
						LanlalorDirectory.Create(this.txtDest.Text);
					}
					catch(Exception ex) {
						MsgBoxManager.ShowError(Application.ProductName, "フォルダの作成に失敗しました。\n\n" + ex.Message);
						this.txtDest.Clear();
						return;
					}
				}
				else {
					this.txtDest.Focus();
					this.txtDest.SelectAll();
					return;
				}
			}
			
			// ------フィルタ処理------ 
			string filter = this.txtFilter.Text;
			// Without a filter, the source lines are joined with "|": "C:\a\r\nC:\b" becomes
			// "C:\a|C:\b".
			string source = this.txtSource.Text.Replace("\r\n", "|");

			// フォルダの構造を保持させる必要があるので、ここで処理する
			// フォルダ構造を保持しながら、フィルタにかけなければ
			// 同じ名前のファイルを、異なるフォルダの伝播させると以下略
			if( filter != string.Empty ) {
				// With a filter, each line becomes a folder wildcard and the trailing "|" is
				// trimmed. For example, "C:\a\r\nC:\b" becomes "C:\a\*.*|C:\b\*.*".
				source = string.Empty;
				string[] sources = this.txtSource.Text.Replace( "\r", string.Empty ).Split( '\n' );
				foreach ( string item in sources ) {
					source += item + "\\*.*|";
				}
				source = source.TrimEnd( '|' );
			}
			// ------------------------

			FileTask task = new FileTask(
				source,
				this.txtDest.Text,
				this._isMove? LanlalorFileCommandTypeEnum.Move : LanlalorFileCommandTypeEnum.Copy,
				this.OverWriteType );
			task.Filter = filter;
			this._controller.AddFileTask( task );

			// フォルダ履歴をセット
			this._controller.Setting.LastPasteFolderPath = this.txtDest.Text;

			this.Close();
		}

		/// <summary>
		/// キャンセルボタンが押下された時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// 正規表現ＥＸＰボタンを押した時に表示する正規表現メニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFilterExp_Click(object sender, EventArgs e) {
			// 一時的に、このボタンにコンテキストメニューを付け直す
			this.btnFilterExp.ContextMenu = this.contextExp;
			// The menu opens at the button's bottom-left corner. It is attached only around this
			// call, so the button carries no context menu otherwise.
			this.contextExp.Show( this.btnFilterExp, new Point( 0, this.btnFilterExp.Height ) );
			this.btnFilterExp.ContextMenu = null;
		}

		/// <summary>
		/// 正規表現ＥＸＰボタンを押した時に表示する正規表現メニューを選択したとき、
		/// テキストボックスの選択部分と置き換える
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void expMenuItem_Click( object sender, EventArgs e ) {
			string buf = ( sender as LanlalorImageMenuItem ).ShortCutKey;
			this.txtFilter.SelectedText = buf;
			// The caret moves to the end of the filter text after the insertion.
			this.txtFilter.SelectionStart = this.txtFilter.Text.Length;
			this.txtFilter.SelectionLength = 0;
			this.txtFilter.Focus();
		}
	}
}
