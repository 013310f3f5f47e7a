/*
 * Dialog for the two program paths. On load, both text boxes are filled from the INI file, and
 * each browse button fills its box from a file picker. OK writes both trimmed values back and
 * closes with DialogResult.OK, while Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 配置GrADS程序和GV32看图程序的路径（Data\Ge.ini 的 [GradsPath] 节）
    /// </summary>
    public class getgradspath : Form
    {
        Label label1;
        Label label2;
        TextBox txtGrads;
        TextBox txtGv32;
        Button btnGrads;
        Button btnGv32;
        Button btnOK;
        Button btnCancel;

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            txtGrads = new TextBox();
            txtGv32 = new TextBox();
            btnGrads = new Button();
            btnGv32 = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(15, 23);
            label1.Name = "label1";
            label1.Text = "GrADS路径:";
            // 
            // txtGrads
            // 
            txtGrads.Location = new Point(95, 20);
            txtGrads.Name = "txtGrads";
            txtGrads.Size = new Size(260, 21);
            txtGrads.TabIndex = 0;
            // 
            // btnGrads
            // 
            btnGrads.Location = new Point(361, 18);
            btnGrads.Name = "btnGrads";
            btnGrads.Size = new Size(55, 23);
            btnGrads.TabIndex = 1;
            btnGrads.Text = "浏览";
            btnGrads.Click += new EventHandler(btnGrads_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(15, 61);
            label2.Name = "label2";
            label2.Text = "GV32路径:";
            // 
            // txtGv32
            // 
            txtGv32.Location = new Point(95, 58);
            txtGv32.Name = "txtGv32";
            txtGv32.Size = new Size(260, 21);
            txtGv32.TabIndex = 2;
            // 
            // btnGv32
            // 
            btnGv32.Location = new Point(361, 56);
            btnGv32.Name = "btnGv32";
            btnGv32.Size = new Size(55, 23);
            btnGv32.TabIndex = 3;
            btnGv32.Text = "浏览";
            btnGv32.Click += new EventHandler(btnGv32_Click);
            // 
            // btnOK
            // 
            btnOK.Location = new Point(250, 98);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(341, 98);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "取消";
            // 
            // getgradspath
            // 
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(431, 136);
            this.Controls.Add(label1);
            this.Controls.Add(txtGrads);
            this.Controls.Add(btnGrads);
            this.Controls.Add(label2);
            this.Controls.Add(txtGv32);
            this.Controls.Add(btnGv32);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "getgradspath";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "配置GrADS路径";
            this.Load += new EventHandler(getgradspath_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public getgradspath()
        {
            InitializeComponent();
        }

        IniFiles ini = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + @"Data\Ge.ini");

        void getgradspath_Load(object sender, EventArgs e)
        {
            // A missing key or file leaves the box empty.
            txtGrads.Text = ini.ReadString("GradsPath", "GradsPath", "");
            txtGv32.Text = ini.ReadString("GradsPath", "Gv32Path", "");
        }

        //选择程序文件，选中后填入文本框
        void browse(TextBox box, string title)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = title;
            ofd.Filter = "程序文件(*.exe)|*.exe|所有文件(*.*)|*.*";
            // Cancelling the picker leaves the box unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                box.Text = ofd.FileName;
            }
        }

        void btnGrads_Click(object sender, EventArgs e)
        {
            browse(txtGrads, "选择GrADS程序（grads.exe）");
        }

        void btnGv32_Click(object sender, EventArgs e)
        {
            browse(txtGv32, "选择GV32看图程序（gv32.exe）");
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // Each call rereads and rewrites the INI file, so the two keys are saved one after the
            // other.
            ini.WriteString("GradsPath", "GradsPath", txtGrads.Text.Trim());
            ini.WriteString("GradsPath", "Gv32Path", txtGv32.Text.Trim());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
