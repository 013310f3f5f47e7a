/*
 * Collects a category and a title, checks both through ArticleService, then stores the article
 * with the given RichTextBox as its content and closes with IsArticleAdded set for the caller to
 * read. The constructor fills the editable category box from the existing categories, so the user
 * can pick one or type a new one. The type argument only changes the caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 新建文章或把当前文本存入库：选择（或新填）类别，填写标题
    /// </summary>
    public class FrmNew : Form
    {
        Label label1;
        Label label2;
        ComboBox cmbCategory;
        TextBox txtTitle;
        Button btnOK;
        Button btnCancel;
        private ArticleService articleService = new ArticleService();
        private RichTextBox richTextBox;
        /// <summary>
        /// Set to true only after AddArticle has run. It stays false when the dialog is cancelled
        /// or closed in any other way.
        /// </summary>
        public bool IsArticleAdded;

        public FrmNew(string type, string category, RichTextBox richTextBox)
        {
            InitializeComponent();
            this.richTextBox = richTextBox;
            this.Text = type == "Save" ? "保存到库" : "新建文章";
            cmbCategory.Items.AddRange(articleService.GetCategories().ToArray());
            cmbCategory.Text = category;
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            cmbCategory = new ComboBox();
            txtTitle = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(15, 18);
            label1.Text = "类别：";
            cmbCategory.Location = new Point(65, 15);
            cmbCategory.Name = "cmbCategory";
            cmbCategory.Size = new Size(210, 20);
            cmbCategory.TabIndex = 0;
            label2.AutoSize = true;
            label2.Location = new Point(15, 50);
            label2.Text = "标题：";
            txtTitle.Location = new Point(65, 47);
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new Size(210, 21);
            txtTitle.TabIndex = 1;
            btnOK.Location = new Point(119, 82);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(200, 82);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "取消";
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(292, 118);
            this.Controls.Add(label1);
            this.Controls.Add(cmbCategory);
            this.Controls.Add(label2);
            this.Controls.Add(txtTitle);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmNew";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            string category = cmbCategory.Text.Trim();
            string title = txtTitle.Text.Trim();
            if (category == "" || title == "") {
                MessageBox.Show("类别和标题都不能为空！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (articleService.IsArticleExist(category, title)) {
                MessageBox.Show("该类别下已有同名文章，请换一个标题！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // When no RichTextBox is given, an empty one is passed, so AddArticle always receives
            // a control.
            articleService.AddArticle(category, title, richTextBox ?? new RichTextBox());
            IsArticleAdded = true;
            this.Close();
        }
    }
}
