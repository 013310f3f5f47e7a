/*
 * Menu and button handlers for the editor form, mostly working on richTextBox1. They export plain
 * text, copy the selection as RTF, add or remove "*" comment markers on selected lines, re-indent
 * the whole text, toggle the ruler and report the caret's line and column. The comment edits first
 * turn off redraw with WM_SETREDRAW 0 and turn it back on with 1, so the line-by-line reselecting
 * is not shown. They also set the shared ishligthon flag for the length of the edit.
 */
namespace GsEditor
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing;
    using Microsoft.VisualBasic;


 
    public partial class FrmMain : Form
   
    {
       
        /// <summary>
        /// Saves ser_out, not richTextBox1, as plain text; the second filter entry picks the
        /// Unicode stream type, and the choice is kept in the stp field.
        /// </summary>
        private void 导出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
           sd.Filter = "普通TXT文档(*.txt)|*.txt|Unicode文档(*.txt)|*.txt";
            sd.Title = "导出文档";
            sd.ShowDialog();
            try
            {
                // A cancelled dialog leaves FileName empty, so nothing is written. Any exception
                // from SaveFile shows the "file in use" message instead.
                if (sd.FileName != "")
                {
                   String path = sd.FileName;
                    if (sd.FilterIndex == 2)
                    {
                        stp = RichTextBoxStreamType.UnicodePlainText;
                    }
                    else
                    {
                        stp = RichTextBoxStreamType.PlainText;
                    }
                    ser_out.SaveFile(path, stp);
                }
            }
            catch
            {
                MessageBox.Show("文件可能正在由另一程序使用，无法保存！", "gsedit");
            }
       
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Forwards to the mnuImport item so both menu entries share one import path.
        /// </summary>
        private void 导入文档IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuImport.PerformClick();
        }

        private void 网站主页ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("正在建设中...更新软件请到气象资料站查看^v^");
        }

        private void 文件关联ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           // Shown modally, so this handler waits until the dialog closes.
           link l=new link ();
            l.ShowDialog();
        }

        private void 复制rtfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing first leaves only the RTF form of the selection on the clipboard.
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Rtf, richTextBox1.SelectedRtf);
            
            
        }

        /// <summary>
        /// Prefixes lines with "*" and colours them green.
        /// </summary>
        private void 转为注释ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           int len = richTextBox1.SelectionLength;
            int start = richTextBox1.SelectionStart;
            int linestr= richTextBox1.GetLineFromCharIndex(start);
            int lineend= richTextBox1.GetLineFromCharIndex(start + len-1);
            
            // A blank or whitespace-only selection acts on the caret's whole line instead. That
            // line is left as it is if it already holds "*" or "#" anywhere.
            if (richTextBox1.SelectedText.Trim()=="")
            {
                   SendMessage(richTextBox1.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                    richTextBox1.Select(richTextBox1.GetFirstCharIndexOfCurrentLine(), richTextBox1.Lines[linestr].Length);

                    if (richTextBox1.SelectedText.Contains("*") || richTextBox1.SelectedText.Contains("#"))
                    {
                        // Redraw is turned back on in both branches; otherwise the box would stop
                        // painting.
                        SendMessage(richTextBox1.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                        richTextBox1.Refresh();
                    }
                    else
                    {
                        richTextBox1.SelectionColor = Color.Green;
                        richTextBox1.SelectedText = "*" + richTextBox1.SelectedText;

                        SendMessage(richTextBox1.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                    }
                
                
            }
            else
            {
               
                ishligthon = true;
               SendMessage(richTextBox1.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                for (int i = linestr; i <= lineend; i++)
                {
                    richTextBox1.Select(richTextBox1.GetFirstCharIndexFromLine(i), richTextBox1.Lines[i].Length);
                    richTextBox1.SelectionColor = Color.Green;
                    richTextBox1.SelectedText = "*" + richTextBox1.SelectedText;
                 
                }
                SendMessage(richTextBox1.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                ishligthon = false;
                richTextBox1.Refresh();
            }

        }

        private void 取消注释ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int len = richTextBox1.SelectionLength;
            int start = richTextBox1.SelectionStart;
            int linestr = richTextBox1.GetLineFromCharIndex(start);
            // With no selection the end is the caret's own line, not the one before it.
            int lineend = richTextBox1.GetLineFromCharIndex(start + Math.Max(len - 1, 0));
            {


                SendMessage(richTextBox1.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                // Each line adds its length plus one for the "\n" that RichTextBox puts between
                // lines. The final minus one drops the last separator: lines "ab" and "cde" give
                // 3+4=7, so 6 characters, "ab\ncde", are selected.
                int templen = 0;
                rtbTemp.Text = "";
                for (int i = linestr; i <= lineend; i++)
                {
                    templen = templen + richTextBox1.Lines[i].Length + 1;
                }

                richTextBox1.Select(richTextBox1.GetFirstCharIndexFromLine(linestr), templen - 1);
                string myTemp = richTextBox1.SelectedText;
                // Only the "*" or "#" that starts each selected line is removed; those inside the
                // code stay.
                rtbTemp.Text = System.Text.RegularExpressions.Regex.Replace(myTemp, @"^([ \t]*)[*#]", "$1", System.Text.RegularExpressions.RegexOptions.Multiline);
              
                // The stripped text is rebuilt in rtbTemp and highlighted there. Its RTF then
                // replaces the selection in one assignment, so richTextBox1 is edited only once.
                hlight(1,rtbTemp);
               
                rtbTemp.SelectAll();

                // Carries the selection's font over, so the pasted RTF matches the surrounding
                // text.
                rtbTemp.SelectionFont = richTextBox1.SelectionFont;
              
                ishligthon = true;
                richTextBox1.SelectedRtf=rtbTemp.SelectedRtf;
                SendMessage(richTextBox1.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                ishligthon = false;
                 
                richTextBox1.Refresh();
               
            
            }
        }

        private void 智能保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clicksave();
        }

        private void 自动修饰ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Dropping "\r" first means splitting on "\n" leaves no stray carriage returns, and
            // the lines are joined back with "\n", so the text keeps its number of lines.
            string myText = richTextBox1.Text.Replace("\r", "");
            string[] arr = myText.Split('\n');


            int i = 0;
            string indent = "";
            // Text with fewer than two lines is left unchanged.
            if (arr.Length < 2) return;

            //获取首行缩进的空格数

            i = arr[0].Length - (arr[0].TrimStart()).Length;
            arr[0] = arr[0].Trim();
            for (int j = 0; j < i; j++)
            {
                indent = indent + " ";

            }
            // The rebuilt text uses "\n" only. Assigning it to Text at the end also drops any
            // colours or fonts the box held.
            myText = indent + arr[0] + "\n";


            //对中间各行处理
            for (int j = 1; j < arr.Length; j++)
            {
                arr[j] = arr[j].Trim();


                // The four-space step is added when the preceding line starts with "if", "else" or
                // "while", unless this line starts with "endif" or "endwhile". For example,
                // "if x" followed by "y" gives "    y" on top of the carried indent.
                if (System.Text.RegularExpressions.Regex.IsMatch(arr[j - 1], @"^\s*(if|else|while)\b"))
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(arr[j], @"^(endif|endwhile)\b"))
                    {
                        arr[j] = "    " + arr[j];
                    }
                }
                // The carried indent is added on top of any four-space step. For example, "    if
                // a" then "b" gives "        b", and the line after that keeps those eight spaces.
                arr[j] = indent + arr[j];
                // The next line carries this line's indent.
                i = arr[j].Length - (arr[j].TrimStart()).Length;

                indent = "";
                for (int k = 0; k < i; k++)
                {
                    indent = indent + " ";

                }

                myText = myText + arr[j] + (j < arr.Length - 1 ? "\n" : "");


                
            }

            richTextBox1.Text = myText;
        }

        /// <summary>
        /// Shows 1-based line and column in the status strip, or "文件为空" when the box is empty.
        /// </summary>
        private void SetLineNum()
        {
            if (richTextBox1.Text.Length == 0)
            {
                strip_lbl_nowline.Text = "文件为空";
                return;
            }
            // Column is the caret index minus the current line's first index, plus one. A caret at
            // index 7 on a line starting at 5 shows column 3.
            strip_lbl_nowline.Text = "行：" + (richTextBox1.GetLineFromCharIndex(richTextBox1.GetFirstCharIndexOfCurrentLine())
            + 1).ToString() + "/" + (richTextBox1.Lines.Length) + "  列：" + (richTextBox1.SelectionStart - richTextBox1.GetFirstCharIndexOfCurrentLine() + 1) + "";

        }

        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opened with Show, so it is modeless and a new window is created on each click.
            test tt = new test();
            tt.Show();
        }

       


        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            SetLineNum();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            test tt = new test();
            tt.Show();
        }

        private void 标尺ToolStripMenuItem_EnabledChanged(object sender, EventArgs e)
        {

        }

        private void 标尺ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Showing the ruler moves the box down 18 pixels and shrinks it by the same amount, so
            // its bottom edge stays put. Hiding it reverses both steps and flips the check mark by
            // hand.
            if (标尺ToolStripMenuItem.Checked == true)
            {
                richTextBox1.Height += 18;
                richTextBox1.Top -= 18;
                标尺ToolStripMenuItem.Checked = false;
                rulerPanel1.Visible = false;
            }
            else
            {
                richTextBox1.Height -= 18;
                richTextBox1.Top += 18;
                标尺ToolStripMenuItem.Checked = true;
                rulerPanel1.Visible = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components container before the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
