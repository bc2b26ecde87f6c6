/*
 * Modal dialog that asks for a new name for the item at CurrentPath. For an existing file, the
 * name is split into base and extension boxes. Otherwise, the whole name goes in one box and the
 * extension box is hidden. After the dialog returns OK, callers read NewName or NewDest. OK is set
 * only once btnOk_Click finds the name non-empty and unused in the same parent directory. Focus
 * and selection of the name box wait for the first Application.Idle after Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
    public class InputRenameForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.TextBox txtNewName;
        private System.Windows.Forms.TextBox txtExtension;

        /// <summary>
        /// A dot is added only when the extension box has text. For example, "report" and "txt"
        /// give "report.txt", while a hidden, empty extension box adds nothing.
        /// </summary>
        public string NewName
        {
            get
            {
                string newName = txtNewName.Text;
                if (txtExtension.Text != string.Empty)
                {
                    newName += "." + txtExtension.Text;
                }
                return newName;
            }
        }

        /// <summary>
        /// This is the same combined path that btnOk_Click checks for existence.
        /// </summary>
        public string NewDest
        {
            get
            {
                return Path.Combine(CurrentDirectory, this.NewName);
            }
        }

        /// <summary>
        /// CurrentDirectory and CurrentName are derived from this on each read. Setting it after
        /// construction does not refill the text boxes.
        /// </summary>
        string _currentPath;
        public string CurrentPath
        {
            get { return _currentPath; }
            set { _currentPath = value; }
        }

        public string CurrentDirectory
        {
            get { return FileUtility.GetParentDir(_currentPath); }
        }

        public string CurrentName
        {
            get { return FileUtility.GetFileName(_currentPath); }
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public InputRenameForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        public InputRenameForm(string currentPath)
            : this()
        {
            this._currentPath = currentPath;
            string currentName = FileUtility.GetFileName(this._currentPath);
            bool currentIsFile = LanlalorDirectory.ExistsFile(this._currentPath);
            this.txtMessage.Text = "「" + currentName + "」の新しい名前を入力してください。";

            if (currentIsFile)
            {
                this.txtNewName.Text = Path.GetFileNameWithoutExtension(this._currentPath);
                // GetExtension keeps the leading dot, which TrimStart removes. For example,
                // "a.tar.gz" becomes name "a.tar" and extension "gz".
                this.txtExtension.Text = Path.GetExtension(this._currentPath).TrimStart('.');
            }
            else
            {
                this.txtNewName.Text = currentName;
                // The box stays empty, so NewName gets no dot for a path that is not an existing
                // file.
                this.txtExtension.Visible = false;
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.txtExtension = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(216, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 24);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(332, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtMessage
            // 
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Location = new System.Drawing.Point(8, 12);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(424, 28);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text = "";
            // 
            // txtNewName
            // 
            this.txtNewName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNewName.Location = new System.Drawing.Point(8, 48);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(372, 19);
            this.txtNewName.TabIndex = 1;
            this.txtNewName.Text = "";
            this.txtNewName.KeyDown += new System.Windows.Forms.KeyEventHandler(txtNewName_KeyDown);
            // 
            // txtExtension
            // 
            this.txtExtension.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtExtension.Location = new System.Drawing.Point(384, 48);
            this.txtExtension.Name = "txtExtension";
            this.txtExtension.Size = new System.Drawing.Size(48, 19);
            this.txtExtension.TabIndex = 2;
            this.txtExtension.Text = "";
            // 
            // InputRenameForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 110);
            this.Controls.Add(this.txtExtension);
            this.Controls.Add(this.txtNewName);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InputRenameForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新しいファイル・フォルダ名の入力";
            this.Load += new System.EventHandler(this.InputRenameForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void InputRenameForm_Load(object sender, System.EventArgs e)
        {
            Application.Idle += new EventHandler(Application_Idle);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // FormのLoadイベントだとうまく動作しない
            Application.Idle -= new EventHandler(Application_Idle);
            txtNewName.SelectAll();
            txtNewName.Focus();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // This is empty only when both boxes are empty. Name "" with extension "txt" gives
            // ".txt" and passes.
            if (this.NewName == string.Empty)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "新しい名前が入力されていません。");
                return;
            }
            string f = Path.Combine(CurrentDirectory, NewName);
            if (LanlalorDirectory.ExistsFileOrDir(f))
            {
                MsgBoxManager.ShowWarning(Application.ProductName, NewName + "はすでに存在します。別の名前を指定してください。");
                return;
            }
            // btnOk has no DialogResult of its own, so the form stays open after each warning and
            // closes only here.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing comes from btnCancel.DialogResult being Cancel, not from this handler.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
        }

        public void SetColors(Color foreColor, Color backColor)
        {
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            // Only direct children are recolored, and every control on this form is one.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.ForeColor = foreColor;
                ctrl.BackColor = backColor;
            }
        }

        private void txtNewName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the name box goes through the same validation as clicking OK.
                btnOk.PerformClick();
            }
        }
    }
}
