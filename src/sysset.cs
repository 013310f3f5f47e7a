/*
 * Shows the editor settings read from Data\Ge.ini and writes them back only on 确定. Colours are
 * held as names in each colour label's Tag; picking a colour stores the nearest named colour,
 * since that is what Ge.ini holds. Bad or missing values are mapped to valid choices on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 系统设置：高亮、智能提示和高亮颜色，保存在 Data\Ge.ini，下次启动时生效
    /// </summary>
    public class sysset : Form
    {
        CheckBox chkHlight;
        CheckBox chkAuto;
        Label label1;
        ComboBox cmbKey;
        Label label2;
        NumericUpDown numTips;
        Label label3;
        ComboBox cmbMode;
        GroupBox groupBox1;
        Label lblCmd;
        Label lblKey;
        Label lblScr;
        Button btnCmd;
        Button btnKey;
        Button btnScr;
        Label label4;
        Button btnOK;
        Button btnCancel;

        private void InitializeComponent()
        {
            chkHlight = new CheckBox();
            chkAuto = new CheckBox();
            label1 = new Label();
            cmbKey = new ComboBox();
            label2 = new Label();
            numTips = new NumericUpDown();
            label3 = new Label();
            cmbMode = new ComboBox();
            groupBox1 = new GroupBox();
            lblCmd = new Label();
            lblKey = new Label();
            lblScr = new Label();
            btnCmd = new Button();
            btnKey = new Button();
            btnScr = new Button();
            label4 = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkHlight
            // 
            chkHlight.AutoSize = true;
            chkHlight.Location = new Point(20, 15);
            chkHlight.Name = "chkHlight";
            chkHlight.Text = "开启语法高亮";
            // 
            // chkAuto
            // 
            chkAuto.AutoSize = true;
            chkAuto.Location = new Point(170, 15);
            chkAuto.Name = "chkAuto";
            chkAuto.Text = "开启智能提示";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(20, 50);
            label1.Name = "label1";
            label1.Text = "补全键:";
            // 
            // cmbKey
            // 
            cmbKey.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbKey.Items.AddRange(new object[] { "Space", "Tab", "Ctrl" });
            cmbKey.Location = new Point(150, 47);
            cmbKey.Name = "cmbKey";
            cmbKey.Size = new Size(100, 20);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(20, 82);
            label2.Name = "label2";
            label2.Text = "输入几个字符后提示:";
            // 
            // numTips
            // 
            numTips.Location = new Point(150, 79);
            numTips.Minimum = 1;
            numTips.Maximum = 10;
            numTips.Name = "numTips";
            numTips.Size = new Size(100, 21);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(20, 114);
            label3.Name = "label3";
            label3.Text = "匹配模式:";
            // 
            // cmbMode
            // 
            cmbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMode.Items.AddRange(new object[] { "any", "FirstChar" });
            cmbMode.Location = new Point(150, 111);
            cmbMode.Name = "cmbMode";
            cmbMode.Size = new Size(100, 20);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lblCmd);
            groupBox1.Controls.Add(btnCmd);
            groupBox1.Controls.Add(lblKey);
            groupBox1.Controls.Add(btnKey);
            groupBox1.Controls.Add(lblScr);
            groupBox1.Controls.Add(btnScr);
            groupBox1.Location = new Point(20, 145);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(290, 115);
            groupBox1.Text = "高亮颜色";
            // 
            // lblCmd, lblKey, lblScr: 文字用所选颜色显示颜色名
            // 
            lblCmd.Location = new Point(15, 25);
            lblCmd.Name = "lblCmd";
            lblCmd.Size = new Size(190, 20);
            lblKey.Location = new Point(15, 55);
            lblKey.Name = "lblKey";
            lblKey.Size = new Size(190, 20);
            lblScr.Location = new Point(15, 85);
            lblScr.Name = "lblScr";
            lblScr.Size = new Size(190, 20);
            // 
            // btnCmd, btnKey, btnScr
            // 
            btnCmd.Location = new Point(210, 22);
            btnCmd.Name = "btnCmd";
            btnCmd.Size = new Size(65, 23);
            btnCmd.Text = "选择";
            btnCmd.Click += new EventHandler(btnColor_Click);
            btnKey.Location = new Point(210, 52);
            btnKey.Name = "btnKey";
            btnKey.Size = new Size(65, 23);
            btnKey.Text = "选择";
            btnKey.Click += new EventHandler(btnColor_Click);
            btnScr.Location = new Point(210, 82);
            btnScr.Name = "btnScr";
            btnScr.Size = new Size(65, 23);
            btnScr.Text = "选择";
            btnScr.Click += new EventHandler(btnColor_Click);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = Color.DarkBlue;
            label4.Location = new Point(20, 272);
            label4.Name = "label4";
            label4.Text = "修改将在下次启动软件时生效";
            // 
            // btnOK
            // 
            btnOK.Location = new Point(154, 300);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(235, 300);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "取消";
            // 
            // sysset
            // 
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 338);
            this.Controls.Add(chkHlight);
            this.Controls.Add(chkAuto);
            this.Controls.Add(label1);
            this.Controls.Add(cmbKey);
            this.Controls.Add(label2);
            this.Controls.Add(numTips);
            this.Controls.Add(label3);
            this.Controls.Add(cmbMode);
            this.Controls.Add(groupBox1);
            this.Controls.Add(label4);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sysset";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统设置";
            this.Load += new EventHandler(sysset_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public sysset()
        {
            InitializeComponent();
        }

        IniFiles ini = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + @"Data\Ge.ini");

        //按 FrmMain_Load 的读法显示当前设置
        void sysset_Load(object sender, EventArgs e)
        {
            // Any value other than "OFF", including a missing one, counts as on.
            chkHlight.Checked = ini.ReadString("Hlight", "Status", "") != "OFF";
            chkAuto.Checked = ini.ReadString("AutoCpl", "Status", "") != "OFF";
            // An unknown key name gives -1 from IndexOf, raised to 0, so Space is shown.
            cmbKey.SelectedIndex = Math.Max(0, cmbKey.Items.IndexOf(ini.ReadString("AutoCpl", "Key", "")));
            int tips;
            int.TryParse(ini.ReadString("AutoCpl", "Tips", ""), out tips);
            // A failed parse leaves 0, and the value is clamped to 1..10, e.g. "0" gives 1 and
            // "15" gives 10.
            numTips.Value = Math.Min(numTips.Maximum, Math.Max(numTips.Minimum, tips));
            cmbMode.SelectedIndex = ini.ReadString("AutoCpl", "Mode", "") == "FirstChar" ? 1 : 0;
            showcolor(lblCmd, "指令", ini.ReadString("ColorSet", "CMD", ""));
            showcolor(lblKey, "关键词", ini.ReadString("ColorSet", "KEY", ""));
            showcolor(lblScr, "注释", ini.ReadString("ColorSet", "SCR", ""));
        }

        //颜色名存在 Tag 中，标签用该颜色写出名称
        void showcolor(Label lbl, string what, string name)
        {
            lbl.Tag = name;
            lbl.Text = what + "颜色: " + name;
            lbl.ForeColor = Color.FromName(name);
        }

        void btnColor_Click(object sender, EventArgs e)
        {
            // Any sender other than the first two buttons maps to the comment label.
            Label lbl = sender == btnCmd ? lblCmd : sender == btnKey ? lblKey : lblScr;
            string what = sender == btnCmd ? "指令" : sender == btnKey ? "关键词" : "注释";
            ColorDialog color = new ColorDialog();
            color.Color = lbl.ForeColor;
            if (color.ShowDialog() == DialogResult.OK)
            {
                showcolor(lbl, what, colorname(color.Color));
            }
        }

        //Ge.ini 中的颜色以 Color.FromName 能读的名称保存：取与所选颜色最接近的命名颜色
        public static string colorname(Color color)
        {
            string name = "Black";
            int best = int.MaxValue;
            // Squared RGB distance to each opaque non-system colour, e.g. (250,0,0) to Red is 25;
            // with strict less-than, the first of equal matches wins.
            foreach (KnownColor kc in Enum.GetValues(typeof(KnownColor)))
            {
                Color c = Color.FromKnownColor(kc);
                // System colours follow the desktop theme, and non-opaque ones cannot be matched
                // on RGB alone.
                if (c.IsSystemColor || c.A < 255)
                {
                    continue;
                }
                int dr = c.R - color.R, dg = c.G - color.G, db = c.B - color.B;
                int d = dr * dr + dg * dg + db * db;
                if (d < best)
                {
                    best = d;
                    name = c.Name;
                }
            }
            return name;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            ini.WriteString("Hlight", "Status", chkHlight.Checked ? "ON" : "OFF");
            ini.WriteString("AutoCpl", "Status", chkAuto.Checked ? "ON" : "OFF");
            ini.WriteString("AutoCpl", "Key", cmbKey.Text);
            ini.WriteString("AutoCpl", "Tips", numTips.Value.ToString());
            ini.WriteString("AutoCpl", "Mode", cmbMode.Text);
            // The Tag holds the colour name that showcolor set.
            ini.WriteString("ColorSet", "CMD", (string)lblCmd.Tag);
            ini.WriteString("ColorSet", "KEY", (string)lblKey.Tag);
            ini.WriteString("ColorSet", "SCR", (string)lblScr.Tag);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
