/*
 * Turns a text file of station observations into a map image with GrADS. On generate, the GrADS
 * path is read from Data\Ge.ini. write then converts the text into a binary station file, a ctl
 * descriptor and a gs script beside the source, stnmap is run on the ctl, and GrADS runs the
 * script, which prints a PNG next to the source. The order matters: the ctl names the .map file
 * that stnmap creates, and the script opens the ctl.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GsEditor
{
    //站点观测资料出图页面：站点文本文件 -> GrADS站点资料、ctl、gs，再由GrADS画成PNG
    public class FrmStationData : Form
    {
        Label label1;
        TextBox textBox1;
        Button button1;
        Label label2;
        TextBox textBox2;
        Label label3;
        Button button2;

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new TextBox();
            button1 = new Button();
            label2 = new Label();
            textBox2 = new TextBox();
            label3 = new Label();
            button2 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(20, 20);
            label1.Name = "label1";
            label1.Text = "站点资料：";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(90, 17);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(250, 21);
            textBox1.TabIndex = 0;
            // 
            // button1
            // 
            button1.Location = new Point(346, 16);
            button1.Name = "button1";
            button1.Size = new Size(55, 23);
            button1.TabIndex = 1;
            button1.Text = "选择";
            button1.Click += new EventHandler(button1_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(20, 56);
            label2.Name = "label2";
            label2.Text = "图题：";
            // 
            // textBox2
            // 
            textBox2.Location = new Point(90, 53);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(250, 21);
            textBox2.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = Color.DarkBlue;
            label3.Location = new Point(20, 90);
            label3.Name = "label3";
            label3.Text = "每行一站：站号 经度 纬度 观测值（空格或Tab分隔）";
            // 
            // button2
            // 
            button2.Location = new Point(346, 85);
            button2.Name = "button2";
            button2.Size = new Size(55, 23);
            button2.TabIndex = 3;
            button2.Text = "生成";
            button2.Click += new EventHandler(button2_Click);
            // 
            // FrmStationData
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(421, 125);
            this.Controls.Add(label1);
            this.Controls.Add(textBox1);
            this.Controls.Add(button1);
            this.Controls.Add(label2);
            this.Controls.Add(textBox2);
            this.Controls.Add(label3);
            this.Controls.Add(button2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            this.Name = "FrmStationData";
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "站资料处理";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmStationData()
        {
            InitializeComponent();
        }

        void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "选择站点观测资料文件：";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = ofd.FileName;
            }
        }

        //生成：写文件，stnmap建站点索引，GrADS运行脚本出图
        void button2_Click(object sender, EventArgs e)
        {
            string file = textBox1.Text;
            if (file == "")
            {
                MessageBox.Show("请先选择站点资料文件！");
                return;
            }
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
            // An empty string means no path has been set. The configuration dialog is shown, and
            // the user has to press generate again afterwards.
            string pa = iniFiles.ReadString("GradsPath", "GradsPath", "");
            if (pa == "")
            {
                MessageBox.Show("尚未配置GrADS路径，请先配置");
                new getgradspath().ShowDialog();
                return;
            }
            int bad = write(file, textBox2.Text);
            if (bad < 0)
            {
                MessageBox.Show("文件中没有站点资料，未生成任何文件！");
                return;
            }
            if (bad > 0)
            {
                MessageBox.Show("第" + bad + "行不是“站号 经度 纬度 观测值”四列，未生成任何文件！");
                return;
            }
            string png = file + ".png";
            // Removing any earlier image means the existence check below reflects only this run.
            // File.Delete does not treat a missing file as an error.
            File.Delete(png);
            try
            {
                // stnmap sits beside the GrADS program (stnmap.exe beside grads.exe). -b draws
                // without a window and -x quits after the script, so both runs can be waited for.
                run(Path.Combine(Path.GetDirectoryName(pa), "stnmap" + Path.GetExtension(pa)), "-i \"" + slash(file) + ".ctl\"");
                run(pa, "-blxc \"run " + slash(file) + ".gs\"");
            }
            catch
            {
                // Any exception from starting either program, such as an executable that does not
                // exist, ends up here. A GrADS run that starts but draws nothing is caught by the
                // image check instead.
                MessageBox.Show("GrADS路径不正确，请重新配置");
                new getgradspath().ShowDialog();
                return;
            }
            if (File.Exists(png))
            {
                MessageBox.Show("图片已生成：" + png);
            }
            else
            {
                MessageBox.Show("GrADS未能生成图片：" + png);
            }
        }

        static void run(string exe, string arg)
        {
            Process proc = Process.Start(exe, arg);
            // Waiting keeps the two runs in order, and it blocks the form until each program
            // exits.
            proc.WaitForExit();
        }

        //GrADS只认"/"分隔的路径
        static string slash(string path)
        {
            return path.Replace('\\', '/');
        }

        static bool isnum(string s)
        {
            float v;
            // Invariant culture fixes '.' as the decimal point whatever the system locale, so
            // "1,5" is rejected. NumberStyles.Float also accepts a sign and an exponent such as
            // "1e3".
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
        }

        static float num(string s)
        {
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static string str(float v)
        {
            return v.ToString(CultureInfo.InvariantCulture);
        }

        //GrADS站点报告头：id[8], lat, lon, t, nlev, flag
        static void header(BinaryWriter bw, string id, float lat, float lon, int nlev, int flag)
        {
            // The id is padded or cut to exactly 8 bytes: "A12" becomes "A12" plus five spaces,
            // and "123456789" becomes "12345678".
            bw.Write(Encoding.ASCII.GetBytes(id.PadRight(8).Substring(0, 8)));
            bw.Write(lat);
            bw.Write(lon);
            bw.Write(0f);
            bw.Write(nlev);
            bw.Write(flag);
        }

        // Reads the station file (station number, lon, lat, value a line; blank lines skipped) and
        // writes file.dat, file.ctl and file.gs beside it. Returns the number of the first line that
        // isn't those four fields, or -1 for a file with no station, with nothing written; 0 once written.
        // The ctl and gs are in the system's encoding, without the byte-order mark GrADS can't read.
        public int write(string file, string title)
        {
            string[] lines = File.ReadAllLines(file);
            List<string[]> stns = new List<string[]>();
            for (int i = 0; i < lines.Length; i++)
            {
                // Blank lines are skipped but still counted by i, so the returned number is the
                // line as seen in an editor. For example, a blank first line followed by a bad
                // second line gives 2.
                if (lines[i].Trim() == "")
                {
                    continue;
                }
                // Splitting on both separators with empty entries removed lets runs of spaces and
                // tabs stand between fields.
                string[] f = lines[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // The station number can be any text. Only the longitude, latitude and value must
                // be numbers.
                if (f.Length != 4 || !isnum(f[1]) || !isnum(f[2]) || !isnum(f[3]))
                {
                    return i + 1;
                }
                stns.Add(f);
            }
            if (stns.Count == 0)
            {
                return -1;
            }
            float lonmin = float.MaxValue, lonmax = float.MinValue, latmin = float.MaxValue, latmax = float.MinValue;
            int dig = 0;
            using (BinaryWriter bw = new BinaryWriter(File.Create(file + ".dat")))
            {
                foreach (string[] f in stns)
                {
                    float lon = num(f[1]), lat = num(f[2]);
                    // With nlev 1 and flag 1 in the header, exactly one float follows it: the
                    // observed value.
                    header(bw, f[0], lat, lon, 1, 1);
                    bw.Write(num(f[3]));
                    lonmin = Math.Min(lonmin, lon);
                    lonmax = Math.Max(lonmax, lon);
                    latmin = Math.Min(latmin, lat);
                    latmax = Math.Max(latmax, lat);
                    // The values are drawn with as many decimals as the file gives them.
                    if (f[3].IndexOf('.') >= 0)
                    {
                        // This counts the digits after the point. "12.50" has its point at index 2
                        // and length 5, so 5 - 2 - 1 = 2 decimals, and the largest count over all
                        // stations wins.
                        dig = Math.Max(dig, f[3].Length - f[3].IndexOf('.') - 1);
                    }
                }
                //nlev为0的报告头结束这一时次
                header(bw, "", 0f, 0f, 0, 0);
            }
            string name = Path.GetFileName(file);
            // The ^ prefix makes the data and map paths relative to the ctl's own folder, so only
            // file names are written. One time and one variable, val, are declared.
            File.WriteAllBytes(file + ".ctl", Encoding.Default.GetBytes("dset ^" + name + ".dat\r\ndtype station\r\nstnmap ^" + name + ".map\r\n"
                + "title station data\r\nundef -9999.0\r\ntdef 1 linear 00z01jan2000 1dy\r\nvars 1\r\nval 0 99 observed value\r\nendvars\r\n"));
            // One degree around the stations keeps those on the edge inside the map.
            File.WriteAllBytes(file + ".gs", Encoding.Default.GetBytes("'open " + slash(file) + ".ctl'\r\n"
                + "'set lon " + str(lonmin - 1) + " " + str(lonmax + 1) + "'\r\n"
                + "'set lat " + str(latmin - 1) + " " + str(latmax + 1) + "'\r\n"
                + "'set dignum " + dig + "'\r\n"
                + "'d val'\r\n"
                + "'draw title " + title + "'\r\n"
                + "'printim " + slash(file) + ".png'\r\n"));
            return 0;
        }
    }
}
