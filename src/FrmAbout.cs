/*
 * Fixed dialog showing the program name and version; OK is both accept and cancel button, so Enter
 * or Escape closes it with OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 关于：程序名称和版本
    /// </summary>
    public class FrmAbout : Form
    {
        Label lblName;
        Label lblVersion;
        Button btnOK;

        private void InitializeComponent()
        {
            lblName = new Label();
            lblVersion = new Label();
            btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            lblName.Location = new Point(25, 20);
            lblName.Name = "lblName";
            lblName.Text = "gsedit  GrADS脚本编辑器";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(27, 55);
            lblVersion.Name = "lblVersion";
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(195, 85);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "确定";
            // 
            // FrmAbout
            // 
            this.AcceptButton = btnOK;
            this.CancelButton = btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(290, 122);
            this.Controls.Add(lblName);
            this.Controls.Add(lblVersion);
            this.Controls.Add(btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "关于 gsedit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmAbout()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates lblVersion.
            lblVersion.Text = "版本: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
