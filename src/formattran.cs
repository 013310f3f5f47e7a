/*
 * Converts a text file's line endings between bare line feeds and carriage-return/line-feed pairs,
 * in either direction, and writes the result in an encoding chosen in a save dialog. Each button
 * runs the same sequence: pick a source file, show its path, read it whole, convert it with towin
 * or tounix, then ask for a destination and encoding and write it. The text boxes only display the
 * chosen paths.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SQLite;

namespace GsEditor
{
	public class formattran : Form
	{
		private IContainer components;
        TextBox textBox1;
		Label label1;
		Label label3;
        Button btx_towin;
        Button button1;
		TextBox textBox2;
		Label label2;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(formattran));
			textBox1 = new TextBox();
			label1 = new Label();
			btx_towin = new Button();
			button1 = new Button();
			label2 = new Label();
			textBox2 = new TextBox();
			label3 = new Label();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			textBox1.Location = new Point(106, 57);
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(209, 21);
			textBox1.TabIndex = 0;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(20, 60);
			label1.Name = "label1";
			label1.Size = new Size(71, 12);
			label1.TabIndex = 1;
			label1.Text = "linux->win:";
			// 
			// btx_towin
			// 
			btx_towin.Location = new Point(321, 55);
			btx_towin.Name = "btx_towin";
			btx_towin.Size = new Size(55, 23);
			btx_towin.TabIndex = 2;
			btx_towin.Text = "选择";
			btx_towin.UseVisualStyleBackColor = true;
			btx_towin.Click += new EventHandler(btx_towin_Click);
			// 
			// button1
			// 
			button1.Location = new Point(321, 96);
			button1.Name = "button1";
			button1.Size = new Size(55, 23);
			button1.TabIndex = 5;
			button1.Text = "选择";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new EventHandler(button1_Click);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(20, 101);
			label2.Name = "label2";
			label2.Size = new Size(71, 12);
			label2.TabIndex = 4;
			label2.Text = "win->linux:";
			// 
			// textBox2
			// 
			textBox2.Location = new Point(106, 98);
			textBox2.Name = "textBox2";
			textBox2.Size = new Size(209, 21);
			textBox2.TabIndex = 3;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.ForeColor = Color.DarkBlue;
			label3.Location = new Point(20, 9);
			label3.Name = "label3";
			label3.Size = new Size(335, 36);
			label3.TabIndex = 6;
			label3.Text = "  该工具可以将linux下生成的只有换行符(\\n)没有回车符(\\r)\r\n的文件转换为window下的回车换行文件，逆向转换道理相同，\r\n支持多种编码输出";
			// 
			// formattran
			// 
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(401, 139);
			this.Controls.Add(label3);
			this.Controls.Add(button1);
			this.Controls.Add(label2);
			this.Controls.Add(textBox2);
			this.Controls.Add(btx_towin);
			this.Controls.Add(label1);
			this.Controls.Add(textBox1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = (Icon)resources.GetObject("$this.Icon");
			this.Name = "formattran";
			this.Text = "回车换行格式转换";
			Load += new EventHandler(formattran_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		public formattran()
		{
			InitializeComponent();
		}
		void formattran_Load(object sender, EventArgs e)
		{
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			TopMost=true;
		}
		/// <summary>
		/// Existing CRLF pairs are collapsed to LF before every LF is expanded, so lines already
		/// ending in CRLF don't become CR CR LF; for example, "a\r\nb\nc" becomes "a\nb\nc" and
		/// then "a\r\nb\r\nc".
		/// </summary>
		public string towin(string text)
		{
			text = text.Replace("\r\n","\n");
			text = text.Replace("\n","\r\n");
			return text;
		}
		/// <summary>
		/// Only CRLF pairs become LF; a lone CR is left as it is.
		/// </summary>
		public string tounix(string text)
		{
			text = text.Replace("\r\n","\n");
			return text;
		}
		void btx_towin_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd=new OpenFileDialog();
			ofd.Title="选择只包含换行的linux或unix下生成的文件：";
			ofd.ShowDialog();
			// An empty FileName means no source was chosen, so nothing is read or written.
			if(ofd.FileName!=string.Empty)
			{
				textBox1.Text=ofd.FileName;
				StreamReader sr=new StreamReader(ofd.FileName);
				string strtext=sr.ReadToEnd();
				sr.Close();
				strtext=towin(strtext);
				SaveFileDialog sfd=new SaveFileDialog();
				sfd.Filter="ASCII(*.txt;*.gs;*.ctl)|*.txt|Unicode(*.txt)|*.txt|BigEndianUnicode(*.txt)|*.txt|UTF8(*.txt)|*.txt";
				sfd.ShowDialog();
				Encoding encoding=Encoding.Default;
				// FilterIndex is 1-based and follows the order of the four Filter entries; any
				// other value keeps Encoding.Default.
				switch(sfd.FilterIndex)
				{
					case 1:
						encoding=Encoding.ASCII;
						break;
					case 2:
						encoding=Encoding.Unicode;
						break;
					case 3:
						encoding=Encoding.BigEndianUnicode;
						break;
					case 4:
						encoding=Encoding.UTF8;
						break;
				}
				
				// The text is written only if a destination was chosen, and that file is
				// overwritten rather than appended to.
				if(sfd.FileName!=string.Empty)
				{
					StreamWriter sw=new StreamWriter(sfd.FileName,false,encoding);
					sw.Write(strtext);
					sw.Close();
					MessageBox.Show("转换完成！");
				}
			}
		}
		
		void button1_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd=new OpenFileDialog();
			ofd.Title="选择同时包含回车换行的windows下生成的文件：";
			ofd.ShowDialog();
			if(ofd.FileName!=string.Empty)
			{
				textBox2.Text=ofd.FileName;
				StreamReader sr=new StreamReader(ofd.FileName);
				string strtext=sr.ReadToEnd();
				sr.Close();
				strtext=tounix(strtext);
				SaveFileDialog sfd=new SaveFileDialog();
				sfd.Filter="ASCII(*.txt;*.gs;*.ctl)|*.txt|Unicode(*.txt)|*.txt|BigEndianUnicode(*.txt)|*.txt|UTF8(*.txt)|*.txt";
				sfd.ShowDialog();
				Encoding encoding=Encoding.Default;
				switch(sfd.FilterIndex)
				{
					case 1:
						encoding=Encoding.ASCII;
						break;
					case 2:
						encoding=Encoding.Unicode;
						break;
					case 3:
						encoding=Encoding.BigEndianUnicode;
						break;
					case 4:
						encoding=Encoding.UTF8;
						break;
				}
				
				if(sfd.FileName!=string.Empty)
				{
					StreamWriter sw=new StreamWriter(sfd.FileName,false,encoding);
					sw.Write(strtext);
					sw.Close();
					MessageBox.Show("转换完成！");
				}
			}
		}
	}
}
