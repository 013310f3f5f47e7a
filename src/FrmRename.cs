/*
 * Renames either an article within its category (type "Child") or a whole category (any other
 * type), and pre-fills the box with the current name. On OK the trimmed name is checked in turn:
 * it must not be empty, an unchanged name just closes the dialog, and it must not clash with an
 * existing name. Only then is it passed to ArticleService. IsRenamed and NewName report the
 * outcome after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 重命名文章（"Child"）或类别（"Parent"）
    /// </summary>
    public class FrmRename : Form
    {
        Label label1;
        TextBox txtName;
        Button btnOK;
        Button btnCancel;
        private ArticleService articleService = new ArticleService();
        private string type;
        private string parentName;
        private string name;
        public bool IsRenamed;
        /// <summary>
        /// Set only after a successful rename, and stays null otherwise.
        /// </summary>
        public string NewName;

        public FrmRename(string type, string parentName, string name)
        {
            InitializeComponent();
            this.type = type;
            this.parentName = parentName;
            this.name = name;
            if (type == "Child") {
                this.Text = "重命名文章";
                label1.Text = "新标题：";
                txtName.Text = name;
            }
            else {
                this.Text = "重命名类别";
                label1.Text = "新类别：";
                txtName.Text = parentName;
            }
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            txtName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(15, 18);
            txtName.Location = new Point(75, 15);
            txtName.Name = "txtName";
            txtName.Size = new Size(200, 21);
            txtName.TabIndex = 0;
            btnOK.Location = new Point(119, 50);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(200, 50);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "取消";
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(292, 86);
            this.Controls.Add(label1);
            this.Controls.Add(txtName);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmRename";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            string newName = txtName.Text.Trim();
            if (newName == "") {
                MessageBox.Show("名称不能为空！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An unchanged name renames nothing.
            if (newName == (type == "Child" ? name : parentName)) {
                this.Close();
                return;
            }
            // An article title only has to be unique within its category (parentName), while a
            // category name is checked against every category.
            bool taken = type == "Child" ? articleService.IsArticleExist(parentName, newName) : articleService.GetCategories().Contains(newName);
            if (taken) {
                MessageBox.Show("该名称已存在，请换一个！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (type == "Child") {
                // The old title in name identifies the article to rename. Its category,
                // parentName, stays as it is.
                articleService.UpdateTitle(parentName, name, newName);
            }
            else {
                articleService.UpdateCategory(parentName, newName);
            }
            NewName = newName;
            IsRenamed = true;
            this.Close();
        }
    }
}
