/*
 * Selecting a template loads its stored value into the text box, turning commas back into line
 * breaks. Save writes the edited lines under the same name, so the combo box selection decides
 * which key is both read and written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    // CTL模板配置：模板存于Ge.ini的[Ctl]节，一个模板一个键，各行以逗号相连（addctl按逗号拆回各行）
    public class editctl : Form
    {
        IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
        Label label1;
        Label lblState;
        ComboBox cmbName;
        TextBox txtCtl;
        Button btnSave;
        Button btnClose;

        private void InitializeComponent()
        {
            label1 = new Label();
            lblState = new Label();
            cmbName = new ComboBox();
            txtCtl = new TextBox();
            btnSave = new Button();
            btnClose = new Button();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Text = "模板：";
            cmbName.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbName.Items.AddRange(new object[] { "格点", "站点", "自定义1", "自定义2", "自定义3", "自定义4", "自定义5", "自定义6", "自定义7", "自定义8", "自定义9" });
            cmbName.Location = new Point(60, 12);
            cmbName.Name = "cmbName";
            cmbName.Size = new Size(150, 20);
            cmbName.SelectedIndexChanged += new EventHandler(cmbName_SelectedIndexChanged);
            txtCtl.Location = new Point(12, 42);
            txtCtl.Multiline = true;
            txtCtl.Name = "txtCtl";
            txtCtl.ScrollBars = ScrollBars.Both;
            txtCtl.WordWrap = false;
            txtCtl.Size = new Size(410, 260);
            lblState.AutoSize = true;
            lblState.Location = new Point(12, 318);
            lblState.Name = "lblState";
            lblState.Text = "每行一条，保存后插入CTL模板即用新内容";
            btnSave.Location = new Point(266, 313);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 23);
            btnSave.Text = "保存";
            btnSave.Click += new EventHandler(btnSave_Click);
            btnClose.Location = new Point(347, 313);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.Text = "关闭";
            btnClose.Click += new EventHandler(btnClose_Click);
            this.CancelButton = btnClose;
            this.ClientSize = new Size(434, 348);
            this.Controls.Add(label1);
            this.Controls.Add(cmbName);
            this.Controls.Add(txtCtl);
            this.Controls.Add(lblState);
            this.Controls.Add(btnSave);
            this.Controls.Add(btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "editctl";
            this.Text = "CTL模板配置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public editctl()
        {
            InitializeComponent();
            // Setting the index raises SelectedIndexChanged, which loads the first template.
            cmbName.SelectedIndex = 0;
        }

        // 选中模板时按行列出其内容
        void cmbName_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtCtl.Text = iniFiles.ReadString("Ctl", cmbName.Text, "").Replace(",", "\r\n");
            lblState.Text = "每行一条，保存后插入CTL模板即用新内容";
        }

        // 各行以逗号相连写回[Ctl]，末尾的空行不计
        void btnSave_Click(object sender, EventArgs e)
        {
            // For example, "a\r\nb\r\n" becomes "a\nb\n", then "a\nb", then "a,b".
            iniFiles.WriteString("Ctl", cmbName.Text, txtCtl.Text.Replace("\r", "").TrimEnd('\n').Replace('\n', ','));
            lblState.Text = "“" + cmbName.Text + "”已保存";
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
