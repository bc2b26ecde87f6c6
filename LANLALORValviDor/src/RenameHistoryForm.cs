/*
 * A resizable dialog that shows rename history in a RenameHistoryListView, which fills the form
 * above a bottom button panel. The list loads its entries when the form loads. The undo and remove
 * buttons act on the list's current selection, then return focus to the list. The close button
 * cancels the dialog through CancelButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// リネーム履歴画面です。選んだ履歴のリネームを元に戻したり、履歴から削除したりします。
	/// </summary>
	public class RenameHistoryForm : System.Windows.Forms.Form
	{
		#region ■ フィールド
		private RenameHistoryListView lvHistory;
		private System.Windows.Forms.Panel pnButtons;
		private LanlalorButton btnUndo;
		private LanlalorButton btnRemove;
		private LanlalorButton btnClose;
		private System.ComponentModel.Container components = null;
		#endregion

		#region ■ コンストラクタ
		public RenameHistoryForm()
		{
			InitializeComponent();

			MainViewHelper.ChangeControlsColor(this);
		}
		#endregion

		#region ■ メソッド
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lvHistory = new LANLALOR.ValviDor.RenameHistoryListView();
			this.pnButtons = new System.Windows.Forms.Panel();
			this.btnUndo = new LANLALOR.WCL.LanlalorButton();
			this.btnRemove = new LANLALOR.WCL.LanlalorButton();
			this.btnClose = new LANLALOR.WCL.LanlalorButton();
			this.pnButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvHistory
			// 
			this.lvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvHistory.HideSelection = false;
			this.lvHistory.Location = new System.Drawing.Point(0, 0);
			this.lvHistory.Name = "lvHistory";
			this.lvHistory.Size = new System.Drawing.Size(632, 300);
			this.lvHistory.TabIndex = 0;
			// 
			// pnButtons
			// 
			this.pnButtons.Controls.Add(this.btnClose);
			this.pnButtons.Controls.Add(this.btnRemove);
			this.pnButtons.Controls.Add(this.btnUndo);
			this.pnButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnButtons.Location = new System.Drawing.Point(0, 300);
			this.pnButtons.Name = "pnButtons";
			this.pnButtons.Size = new System.Drawing.Size(632, 36);
			this.pnButtons.TabIndex = 1;
			// 
			// btnUndo
			// 
			this.btnUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUndo.Angle = 0F;
			this.btnUndo.EnabledOverColor = true;
			this.btnUndo.EndColor = System.Drawing.Color.HotPink;
			this.btnUndo.ForeColor = System.Drawing.Color.Blue;
			this.btnUndo.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnUndo.IsClose = false;
			this.btnUndo.Location = new System.Drawing.Point(320, 6);
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new System.Drawing.Size(100, 23);
			this.btnUndo.StartColor = System.Drawing.Color.Pink;
			this.btnUndo.TabIndex = 0;
			this.btnUndo.Text = "元に戻す(&U)";
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.Angle = 0F;
			this.btnRemove.EnabledOverColor = true;
			this.btnRemove.EndColor = System.Drawing.Color.HotPink;
			this.btnRemove.ForeColor = System.Drawing.Color.Blue;
			this.btnRemove.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnRemove.IsClose = false;
			this.btnRemove.Location = new System.Drawing.Point(424, 6);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(100, 23);
			this.btnRemove.StartColor = System.Drawing.Color.Pink;
			this.btnRemove.TabIndex = 1;
			this.btnRemove.Text = "履歴から削除(&D)";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Angle = 0F;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.EnabledOverColor = true;
			this.btnClose.EndColor = System.Drawing.Color.HotPink;
			this.btnClose.ForeColor = System.Drawing.Color.Blue;
			this.btnClose.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnClose.IsClose = false;
			this.btnClose.Location = new System.Drawing.Point(528, 6);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(96, 23);
			this.btnClose.StartColor = System.Drawing.Color.Pink;
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる(&C)";
			// 
			// RenameHistoryForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(632, 336);
			this.Controls.Add(this.lvHistory);
			this.Controls.Add(this.pnButtons);
			this.MinimizeBox = false;
			this.Name = "RenameHistoryForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "リネーム履歴";
			this.Load += new System.EventHandler(this.RenameHistoryForm_Load);
			this.pnButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region ■ イベントハンドラ
		private void RenameHistoryForm_Load(object sender, System.EventArgs e)
		{
			this.lvHistory.LoadHistories();
		}

		private void btnUndo_Click(object sender, System.EventArgs e)
		{
			this.lvHistory.UndoSelectedItems();
			// Returning focus lets the user keep selecting with the keyboard right after the
			// action.
			this.lvHistory.Focus();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			this.lvHistory.RemoveSelectedItems();
			this.lvHistory.Focus();
		}
		#endregion
	}
}
