/*
 * Lets the user combine three optional filters (a category, a range of creation days and a title
 * keyword) and picks the ArticleService query that matches the ticked boxes. The results
 * themselves are not kept. Instead the criteria, a SearchType name and a category list are left in
 * public fields, and IsSearchedOut is set only when the query found something. When no category is
 * ticked, the categories holding matches are looked up and handed back in CategoryList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 搜索文章：按类别、创建时间、标题关键字，可任意组合
    /// </summary>
    public class FrmSearch : Form
    {
        CheckBox chkCategory;
        CheckBox chkTime;
        CheckBox chkKeyword;
        ComboBox cmbCategory;
        DateTimePicker dtpStart;
        DateTimePicker dtpEnd;
        Label label1;
        TextBox txtKeyword;
        Button btnOK;
        Button btnCancel;
        private ArticleService articleService = new ArticleService();
        public bool IsSearchedOut;
        public string SearchType, StartTime, EndTime, Keyword;
        public List<string> CategoryList;

        public FrmSearch()
        {
            InitializeComponent();
            cmbCategory.Items.AddRange(articleService.GetCategories().ToArray());
            // Selecting the first entry keeps cmbCategory.Text from being empty when the list has
            // categories. The box is a DropDownList, so no other text can be typed into it.
            if (cmbCategory.Items.Count > 0) {
                cmbCategory.SelectedIndex = 0;
            }
        }

        private void InitializeComponent()
        {
            chkCategory = new CheckBox();
            chkTime = new CheckBox();
            chkKeyword = new CheckBox();
            cmbCategory = new ComboBox();
            dtpStart = new DateTimePicker();
            dtpEnd = new DateTimePicker();
            label1 = new Label();
            txtKeyword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            this.SuspendLayout();
            chkCategory.AutoSize = true;
            chkCategory.Location = new Point(15, 17);
            chkCategory.Name = "chkCategory";
            chkCategory.Text = "类别";
            cmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCategory.Location = new Point(100, 15);
            cmbCategory.Name = "cmbCategory";
            cmbCategory.Size = new Size(230, 20);
            chkTime.AutoSize = true;
            chkTime.Location = new Point(15, 49);
            chkTime.Name = "chkTime";
            chkTime.Text = "创建日期";
            dtpStart.Format = DateTimePickerFormat.Custom;
            dtpStart.CustomFormat = "yyyy-MM-dd";
            dtpStart.Location = new Point(100, 47);
            dtpStart.Name = "dtpStart";
            dtpStart.Size = new Size(100, 21);
            label1.AutoSize = true;
            label1.Location = new Point(208, 51);
            label1.Text = "至";
            dtpEnd.Format = DateTimePickerFormat.Custom;
            dtpEnd.CustomFormat = "yyyy-MM-dd";
            dtpEnd.Location = new Point(230, 47);
            dtpEnd.Name = "dtpEnd";
            dtpEnd.Size = new Size(100, 21);
            chkKeyword.AutoSize = true;
            chkKeyword.Location = new Point(15, 81);
            chkKeyword.Name = "chkKeyword";
            chkKeyword.Text = "标题关键字";
            txtKeyword.Location = new Point(100, 79);
            txtKeyword.Name = "txtKeyword";
            txtKeyword.Size = new Size(230, 21);
            btnOK.Location = new Point(174, 114);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "搜索";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(255, 114);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "取消";
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(345, 150);
            this.Controls.Add(chkCategory);
            this.Controls.Add(cmbCategory);
            this.Controls.Add(chkTime);
            this.Controls.Add(dtpStart);
            this.Controls.Add(label1);
            this.Controls.Add(dtpEnd);
            this.Controls.Add(chkKeyword);
            this.Controls.Add(txtKeyword);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmSearch";
            this.Text = "搜索文章";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            if (!chkCategory.Checked && !chkTime.Checked && !chkKeyword.Checked) {
                MessageBox.Show("请至少勾选一个搜索条件！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string category = cmbCategory.Text;
            // The dates become whole-day bounds: the start day gets 00:00:00 and the end day
            // 23:59:59, so articles created at any time on the end day are still in range. Both
            // are set even when the time box is unticked.
            StartTime = dtpStart.Value.ToString("yyyy-MM-dd") + " 00:00:00";
            EndTime = dtpEnd.Value.ToString("yyyy-MM-dd") + " 23:59:59";
            Keyword = txtKeyword.Text.Trim();
            int found;
            if (chkCategory.Checked) {
                // With a category ticked, the list holds just that category, and found counts its
                // matching articles.
                CategoryList = new List<string> { category };
                if (chkTime.Checked && chkKeyword.Checked) {
                    SearchType = "ByCategoryAndCreationTimeWithKeyword";
                    found = articleService.GetArticles(category, StartTime, EndTime, Keyword).Count;
                }
                else if (chkTime.Checked) {
                    SearchType = "ByCategoryAndCreationTime";
                    found = articleService.GetArticles(category, StartTime, EndTime).Count;
                }
                else if (chkKeyword.Checked) {
                    SearchType = "ByCategoryWithKeyword";
                    found = articleService.GetArticles(category, Keyword).Count;
                }
                else {
                    SearchType = "ByCategory";
                    found = articleService.GetArticles(category).Count;
                }
            }
            else {
                if (chkTime.Checked && chkKeyword.Checked) {
                    SearchType = "ByCreationTimeWithKeyword";
                    CategoryList = articleService.GetCategories(StartTime, EndTime, Keyword);
                }
                else if (chkTime.Checked) {
                    SearchType = "ByCreationTime";
                    CategoryList = articleService.GetCategories(StartTime, EndTime);
                }
                else {
                    SearchType = "ByKeyword";
                    CategoryList = articleService.GetCategories(Keyword);
                }
                // Here found counts the categories that contain matches, not articles. In either
                // branch, zero means there is nothing to show.
                found = CategoryList.Count;
            }
            if (found == 0) {
                MessageBox.Show("没有找到符合条件的文章！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            IsSearchedOut = true;
            this.Close();
        }
    }
}
