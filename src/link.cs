/*
 * Registers, checks and removes per-user file associations. For each extension, the extension
 * key's default value names a file type made of "gsedit" plus the extension, and that type's
 * shell\open\command holds the line built by command(). The static methods need no form instance;
 * the dialog calls them and then refreshes its label from islinked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GsEditor
{
    /// <summary>
    /// 文件关联：把 .gs 和 .ctl 文件关联到本程序（当前用户），或取消关联
    /// </summary>
    public class link : Form
    {
        Label label1;
        Button btnLink;
        Button btnUnlink;
        Button btnClose;

        //关联的扩展名，各自对应一个 "gsedit.扩展名" 的文件类型
        public static readonly string[] exts = { ".gs", ".ctl" };
        /// <summary>
        /// Keys under HKEY_CURRENT_USER\Software\Classes apply to the current user only.
        /// </summary>
        const string classes = @"Software\Classes\";

        private void InitializeComponent()
        {
            label1 = new Label();
            btnLink = new Button();
            btnUnlink = new Button();
            btnClose = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(20, 15);
            label1.Name = "label1";
            label1.Size = new Size(300, 40);
            // 
            // btnLink
            // 
            btnLink.Location = new Point(20, 65);
            btnLink.Name = "btnLink";
            btnLink.Size = new Size(90, 23);
            btnLink.Text = "关联";
            btnLink.Click += new EventHandler(btnLink_Click);
            // 
            // btnUnlink
            // 
            btnUnlink.Location = new Point(125, 65);
            btnUnlink.Name = "btnUnlink";
            btnUnlink.Size = new Size(90, 23);
            btnUnlink.Text = "取消关联";
            btnUnlink.Click += new EventHandler(btnUnlink_Click);
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(230, 65);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(90, 23);
            btnClose.Text = "关闭";
            // 
            // link
            // 
            this.CancelButton = btnClose;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 105);
            this.Controls.Add(label1);
            this.Controls.Add(btnLink);
            this.Controls.Add(btnUnlink);
            this.Controls.Add(btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "link";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文件关联";
            this.Load += new EventHandler(link_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public link()
        {
            InitializeComponent();
        }

        void link_Load(object sender, EventArgs e)
        {
            showstate();
        }

        //打开命令：把文件作为第一个参数交给本程序
        public static string command()
        {
            // Both the executable path and %1 are quoted, so paths with spaces stay single
            // arguments.
            return "\"" + Application.ExecutablePath + "\" \"%1\"";
        }

        //读回注册表，判断 .gs 和 .ctl 是否都已关联到本程序
        public static bool islinked()
        {
            foreach (string ext in exts)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classes + ext))
                {
                    // An extension pointing at another file type counts as not linked.
                    if (key == null || (key.GetValue("") as string) != "gsedit" + ext)
                    {
                        return false;
                    }
                }
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classes + "gsedit" + ext + @"\shell\open\command"))
                {
                    // The command must match the current executable path exactly, so a moved
                    // program reads as not linked.
                    if (key == null || (key.GetValue("") as string) != command())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static void setlink()
        {
            foreach (string ext in exts)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classes + ext))
                {
                    key.SetValue("", "gsedit" + ext);
                }
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classes + "gsedit" + ext))
                {
                    // The file type's description is chosen by extension.
                    key.SetValue("", ext == ".gs" ? "GrADS脚本" : "GrADS数据描述文件");
                }
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(classes + "gsedit" + ext + @"\shell\open\command"))
                {
                    key.SetValue("", command());
                }
            }
        }

        //只删除本程序建立的键；扩展名已关联到别的程序时保留
        public static void unlink()
        {
            foreach (string ext in exts)
            {
                bool ours;
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(classes + ext))
                {
                    ours = key != null && (key.GetValue("") as string) == "gsedit" + ext;
                }
                if (ours)
                {
                    // This overload throws if the key is missing, which the ours check rules out.
                    Registry.CurrentUser.DeleteSubKeyTree(classes + ext);
                }
                // Passing false makes this deletion do nothing when the file type key is absent.
                Registry.CurrentUser.DeleteSubKeyTree(classes + "gsedit" + ext, false);
            }
        }

        void showstate()
        {
            label1.Text = islinked() ? ".gs 和 .ctl 文件已关联到本程序" : ".gs 和 .ctl 文件未关联到本程序";
        }

        void btnLink_Click(object sender, EventArgs e)
        {
            setlink();
            showstate();
        }

        void btnUnlink_Click(object sender, EventArgs e)
        {
            unlink();
            showstate();
        }
    }
}
