/*
 * Find-and-replace dialog working on the RichTextBox handed to its constructor, matching without
 * case under the current culture. Find continues from the end of the current selection and selects
 * the next match. Replace changes the selection only when it already equals the search text, then
 * finds the next match. Replace All scans from the start of the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    // 查找替换窗口，在主窗体的编辑框中查找、替换
    public class search : Form
    {
        RichTextBox rtb;
        Label label1;
        Label label2;
        TextBox txtFind;
        TextBox txtReplace;
        Button btnFind;
        Button btnReplace;
        Button btnReplaceAll;
        Button btnClose;

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            txtFind = new TextBox();
            txtReplace = new TextBox();
            btnFind = new Button();
            btnReplace = new Button();
            btnReplaceAll = new Button();
            btnClose = new Button();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 17);
            label1.Text = "查找内容：";
            txtFind.Location = new Point(80, 14);
            txtFind.Name = "txtFind";
            txtFind.Size = new Size(200, 21);
            label2.AutoSize = true;
            label2.Location = new Point(12, 50);
            label2.Text = "替换为：";
            txtReplace.Location = new Point(80, 47);
            txtReplace.Name = "txtReplace";
            txtReplace.Size = new Size(200, 21);
            btnFind.Location = new Point(295, 12);
            btnFind.Name = "btnFind";
            btnFind.Size = new Size(85, 23);
            btnFind.Text = "查找下一个";
            btnFind.Click += new EventHandler(btnFind_Click);
            btnReplace.Location = new Point(295, 45);
            btnReplace.Name = "btnReplace";
            btnReplace.Size = new Size(85, 23);
            btnReplace.Text = "替换";
            btnReplace.Click += new EventHandler(btnReplace_Click);
            btnReplaceAll.Location = new Point(295, 78);
            btnReplaceAll.Name = "btnReplaceAll";
            btnReplaceAll.Size = new Size(85, 23);
            btnReplaceAll.Text = "全部替换";
            btnReplaceAll.Click += new EventHandler(btnReplaceAll_Click);
            btnClose.Location = new Point(295, 111);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(85, 23);
            btnClose.Text = "关闭";
            btnClose.Click += new EventHandler(btnClose_Click);
            this.AcceptButton = btnFind;
            this.CancelButton = btnClose;
            this.ClientSize = new Size(394, 146);
            this.Controls.Add(label1);
            this.Controls.Add(txtFind);
            this.Controls.Add(label2);
            this.Controls.Add(txtReplace);
            this.Controls.Add(btnFind);
            this.Controls.Add(btnReplace);
            this.Controls.Add(btnReplaceAll);
            this.Controls.Add(btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Name = "search";
            this.Text = "查找替换";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public search(RichTextBox richTextBox)
        {
            rtb = richTextBox;
            InitializeComponent();
            // 选中的文字作为查找内容
            txtFind.Text = rtb.SelectedText;
        }

        // 从光标（选中内容之后）开始查找下一个，找到则选中
        bool findnext()
        {
            if (txtFind.Text == "")
            {
                MessageBox.Show("请输入要查找的内容！", "查找替换");
                return false;
            }
            // Starting after the selection means a repeated find moves past the current match
            // instead of finding it again.
            int index = rtb.Text.IndexOf(txtFind.Text, rtb.SelectionStart + rtb.SelectionLength, StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
            {
                MessageBox.Show("找不到“" + txtFind.Text + "”", "查找替换");
                return false;
            }
            rtb.Select(index, txtFind.Text.Length);
            rtb.ScrollToCaret();
            return true;
        }

        void btnFind_Click(object sender, EventArgs e)
        {
            findnext();
        }

        // 选中的是查找内容则替换它，然后查找下一个
        void btnReplace_Click(object sender, EventArgs e)
        {
            // Without this check a first click would overwrite whatever text the user happened to
            // have selected.
            if (txtFind.Text != "" && string.Equals(rtb.SelectedText, txtFind.Text, StringComparison.CurrentCultureIgnoreCase))
            {
                rtb.SelectedText = txtReplace.Text;
            }
            findnext();
        }

        void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (txtFind.Text == "")
            {
                MessageBox.Show("请输入要查找的内容！", "查找替换");
                return;
            }
            int count = 0;
            int index = 0;
            while ((index = rtb.Text.IndexOf(txtFind.Text, index, StringComparison.CurrentCultureIgnoreCase)) >= 0)
            {
                rtb.Select(index, txtFind.Text.Length);
                rtb.SelectedText = txtReplace.Text;
                // Resumes after the inserted text, so replacing "a" with "aa" advances instead of
                // matching its own output forever.
                index += txtReplace.Text.Length;
                count++;
            }
            if (count == 0)
            {
                MessageBox.Show("找不到“" + txtFind.Text + "”", "查找替换");
            }
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
