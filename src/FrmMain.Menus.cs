/*
 * Implements the main editor form's menu, toolbar and key handlers, including a keyword search
 * over the Intel command table whose numbered results go into ser_out, where searchhlight then
 * marks the keyword. Key handlers on richTextBox1 carry indentation onto new lines and drive the
 * "mylb" suggestion list, while flags such as canauto, cantips, ispaste, prekey and ishligthon are
 * set here for other handlers to read. Saving goes through save, saveself, saveas and clicksave,
 * which write either to the file at nowpath or to the article store, depending on whether
 * richTextBox1.Tag is set. Other handlers start GrADS, GV32, cmd and helper windows using paths
 * read from Data\Ge.ini under the application base directory.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
namespace GsEditor
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        //用于智能搜索，相当于搜索主界面的一部分，但往往由于智能提示
        public void search(string keyword)
        {
            // The output is cleared first because the final check relies on it: if no row adds
            // text, ser_out stays blank and the not-found message is shown.
            ser_out.Text = "";
            string scom = "";
            // Single quotes are doubled so that a quote in the keyword stays inside the SQL string
            // literal, for example it's becomes it''s.
            string safeKeyword = keyword.Trim().Replace("'", "''");
            // Exact mode compares the whole 命令 column by equality. Fuzzy mode matches the keyword
            // anywhere in 描述 through LIKE '%keyword%'.
            if (rabtn_jingque.Checked)
            {
                scom = "select 命令,描述,快捷组合 from intel where 命令  = '" + safeKeyword + "'";
                
            }
            else
            {
                scom = "select 命令,描述,快捷组合 from intel where 描述 like '%" + safeKeyword + "%'";
            }
            Intel inl = new Intel();
            // A null DataSet counts as no result. Otherwise only the first table is read, with
            // columns in select order: 0 is 命令, 1 is 描述 and 2 is 快捷组合.
            DataSet result = inl.intelsearch(scom);
            if (result != null)
            {
                label1.Text = "为您找到如下结果：";
                int i = 1;
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    // Each '|'-separated part of the description becomes its own indented line, so
                    // "a|b" turns into "  a\n  b\n".
                    string[] ardc = dr[1].ToString().Split('|');
                    string miaoshu = "";
                    foreach (string arr in ardc)
                    {
                        miaoshu +="  "+ arr+"\n";
                    }
                    // Each row takes one of three layouts. An empty command shows a fixed hint in
                    // place of the description. A shortcut that is present and not "无" is appended
                    // after the description. Otherwise only the description is shown. Entries are
                    // numbered from 1 by i.
                    if (dr[0].ToString() == string.Empty)
                    {
                        ser_out.Text = ser_out.Text + i + "、" + dr[0] + "\n  描述：请按单个关键字搜索  快捷组合：" + dr[2] + "\n\n";
                    }
                    else if (dr[2].ToString() != string.Empty && dr[2].ToString() != "无")
                    {
                        ser_out.Text = ser_out.Text + i + "、" + dr[0] + "\n  描述：" + miaoshu + "  快捷组合：" + dr[2] + "\n\n";
                    }
                    else
                    {
                        ser_out.Text = ser_out.Text + i + "、" + dr[0] + "\n  描述：" + miaoshu + "\n\n";
                    }
                    i++;
                }

            }
            else
            {
                label1.Text = "未找到符合条件的结果！";
            }

            // A non-null DataSet with zero rows also leaves ser_out blank, so the label is set
            // back to the not-found text here.
            if (ser_out.Text.Trim() == "")
            {
                label1.Text = "未找到符合条件的结果！";
            }

        }

       
        // 搜索关键词高亮
        private void searchhlight(System.Windows.Forms.RichTextBox rtb, string keyword)
        {
            int startindex = 0;
            // The match is case-insensitive, and each search resumes after the previous match so
            // highlights never overlap. For example, "aa" in "aaaa" is found at 0 and at 2.
            // An empty keyword would be found at the same index forever.
            while (keyword != "" && (startindex = rtb.Text.IndexOf(keyword, startindex, StringComparison.CurrentCultureIgnoreCase)) != -1)
            {
                // Selecting the match and then setting SelectionColor and SelectionBackColor
                // paints only that span. When the loop ends, the last match is left selected.
                rtb.Select(startindex, keyword.Length);
                startindex = startindex + keyword.Length;
                rtb.SelectionColor = cmdcolor;
                rtb.SelectionBackColor = Color.Yellow;
            }
        }
        //快键键事件
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is handled by inserting a line break that copies the current line's
            // indentation. canauto and cantips are cleared while the text is inserted and set
            // again afterwards.
            if (e.KeyCode == Keys.Return)
            {
                canauto = false;
                cantips = false;
                int i = this.richTextBox1.SelectionStart;
                // With the caret at position 0, the method returns before marking the key handled.
                // The box then inserts its own plain break, and the suggestion-list handling below
                // is skipped as well.
                if (this.richTextBox1.SelectionStart == 0)
                {
                    return;
                }
                int row = this.richTextBox1.GetLineFromCharIndex(i);//得到当前行
                string rowtext = this.richTextBox1.Lines[row];//当前行的文本内容
                // Indent is the number of leading white-space characters, for example 4 for "
                // if x". TrimStart(null) trims every white-space kind, so a leading tab counts as
                // one and is recreated below as one space.
                int indent = (rowtext.Length - rowtext.TrimStart(null).Length);//当前行的缩进数
                string nextrow = "\r\n";
                // WM_SETREDRAW with 0 stops the box from repainting until the matching call with
                // 1, so the temporary selection used below is never drawn.
                SendMessage(richTextBox1.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);

                for (int j = 0; j < indent; j++)//根据当前行缩进创建下一行缩进
                {
                    nextrow = nextrow + ' ';
                }
                // Contains is a substring test, so "elseif" also matches. "endif" and "endwhile"
                // contain "if" and "while", which is why the next check filters them out so
                // closing lines get no extra indent.
                if (rowtext.Contains("if") || rowtext.Contains("else") || rowtext.Contains("while"))//判断if语句包涵的其他行
                {
                    if (!rowtext.Contains("endif") && !rowtext.Contains("endwhile"))
                    {
                        // The text from the start of the line up to the caret is selected. Four
                        // extra spaces are added only if that text is not blank, so pressing Enter
                        // at the very start of an "if" line adds no extra indent.
                        this.richTextBox1.Select(this.richTextBox1.GetFirstCharIndexFromLine(row), i - this.richTextBox1.GetFirstCharIndexFromLine(row));
                        if (this.richTextBox1.SelectedText.Trim() != "")
                        {
                            nextrow += "    ";
                        }
                    }
                }
                // The caret is restored to i with zero length, so the break is inserted at the
                // caret instead of replacing the temporary selection.
                richTextBox1.SelectionStart  = i;
                richTextBox1.SelectionLength = 0;
                // nextrow holds "\r\n" followed by one space per counted indent and possibly four
                // more.
                richTextBox1.SelectedText+= nextrow;
                canauto = true;
                cantips = true;
                SendMessage(richTextBox1.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                richTextBox1.Refresh();
                // Marking the key handled, and its key press suppressed (Mono inserts the break on
                // the key press), stops the box from adding a second line break of its own.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
                // This part runs for every key that reaches it, including Enter after the break
                // has been inserted. Find with false looks only at the box's direct child controls
                // for the list named "mylb".
                RichTextBox rt = (RichTextBox)sender;//extbox1 是sender  
                Control[] lb = rt.Controls.Find("mylb", false);
                if (lb.Length > 0)
                {
                    //判断按键是否为enter并将提示框中高亮的项加入到文本框中
                    if (e.KeyCode == key)
                    {
                        int indexrow = this.richTextBox1.GetFirstCharIndexOfCurrentLine();//根据输入位置获得当前行的首字符位置
                        string row = this.richTextBox1.Lines[richTextBox1.GetLineFromCharIndex(indexrow)];//根据首字符判断在哪一行
                        int index = this.richTextBox1.SelectionStart;
                        this.richTextBox1.SelectionStart = index;
                        this.richTextBox1.SelectionLength = 0;
                        // The whole current line is split on these separators, and the last piece
                        // is taken as the word being completed. For "d var(t" the pieces are "d",
                        // "var" and "t", so "t" is used.
                        string[] arrays = row.Split(new char[] { ' ', '\'', '\n', '=', '(', ')', ',', ';', '%','\t'});
                        Intel intel = new Intel();
                        // A non-null list from getlist means there are candidates. The replacement
                        // assumes the caret sits right after that last word.
                        ArrayList array = intel.getlist(arrays[arrays.Length - 1], mode);
                        if (array != null)
                        {
                            SendMessage(this.richTextBox1.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                            // The word is selected backwards from the caret. With the caret at 7
                            // and word "t", this selects from 6 for a length of 1.
                            this.richTextBox1.Select(index - arrays[arrays.Length - 1].Length, arrays[arrays.Length - 1].Length);
                            string texts = this.richTextBox1.SelectedText;
                            // If reading lb1.Text throws, texts keeps the selected word, so
                            // writing it back leaves the line unchanged.
                            try
                            {
                                texts = this.lb1.Text;
                            }
                            catch { }
                            this.richTextBox1.SelectedText = texts;
                            SendMessage(this.richTextBox1.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                            // The suggestion list is disposed once its text has been inserted.
                            cancellistbox();
                            e.Handled = true;
                        }
                    }
                    //用上下左右按键进行提示框中内容的变动
                    if (e.KeyCode == Keys.Up)
                    {
                        // Up and Down move the list selection, stopping at the first and last
                        // items instead of wrapping.
                        if (this.lb1.SelectedIndex != 0)
                            this.lb1.SelectedIndex = this.lb1.SelectedIndex - 1;
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Down)
                    {
                        if (this.lb1.SelectedIndex != this.lb1.Items.Count - 1)
                            this.lb1.SelectedIndex = this.lb1.SelectedIndex + 1;
                        e.Handled = true;
                    }
                    // Left, Right or Shift closes the list, and Refresh repaints the area it
                    // covered.
                    if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.ShiftKey)
                    {
                        lb[0].Dispose();
                        this.richTextBox1.Refresh();
                        e.Handled = true;
                    }
                }
        }

        #region 字体设置
        private void 字体ToolStripMenuItem_Click(object sender, EventArgs e) //字体设置
        {
            // ft keeps the chosen font. Cancelling the dialog reapplies the previous ft.
            FontDialog dig=new FontDialog();
            if (dig.ShowDialog()==DialogResult.OK)
            {
                ft = dig.Font;
            }
            richTextBox1.Font = ft;
        }
        #endregion

        #region 鼠标点击事件
        //设置点击任意一处取消智能提示
        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // A click anywhere in the box closes an open suggestion list.
            RichTextBox rt = (RichTextBox)sender;//extbox1 是sender  
            Control[] lb = rt.Controls.Find("mylb", false);//同一个名称，只会出现一个控件
            if (lb.Length > 0)
            {
                lb[0].Dispose();
            }

        }

        #endregion

        private void richTextBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // selstart records the caret position. PreviewKeyDown runs before KeyDown changes
            // anything.
            this.selstart = richTextBox1.SelectionStart;
            #region 关闭剪切板点击按钮的提示框
            // ispaste is true only for Ctrl+V. Enter and every other key clear it.
            if (e.Control && e.KeyCode == Keys.V)
            {
                ispaste = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                ispaste = false;
            }
            else
            {
                ispaste = false;
            }
            #endregion
            // Delete or Backspace turns cantips off and closes the list. Any other key turns
            // cantips on, although Space turns it off again below.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                RichTextBox rt = (RichTextBox)sender;//extbox1 是sender  
                Control[] lb = rt.Controls.Find("mylb", false);
                cantips = false;
                if (lb.Length > 0)
                {
                    lb[0].Dispose();
                    this.richTextBox1.Refresh();
                }
            }
            else
            {
                cantips = true;
            }
            //连续按两个空格键自动高亮代码
            if (e.KeyCode == Keys.Space && prekey == (int)Keys.Space)
                ishligthon = true;
            else
                ishligthon = false;
            prekey = e.KeyValue;
            //如果按空格取消智能提示
                if (e.KeyCode == Keys.Space)
                {
                    cantips = false;
                }
        }
        //智能提示中单击替换文本框中的内容
        public void replacewrd(System.Windows.Forms.RichTextBox rt)
        {
            // Performs the same word replacement as the key handler. It always disposes the list
            // in rt at the end, even when getlist returns null. The text is read from
            // richTextBox1, and the list is looked up in rt.
            int indexrow = this.richTextBox1.GetFirstCharIndexOfCurrentLine();
            string row = this.richTextBox1.Lines[richTextBox1.GetLineFromCharIndex(indexrow)];
            int index = this.richTextBox1.SelectionStart;
            this.richTextBox1.SelectionStart = index;
            this.richTextBox1.SelectionLength = 0;
            // These separators match the key handler, so both paths pick the same last word of the
            // line.
            string[] arrays = row.Split(new char[] { ' ', '\'', '\n', '=', '(', ')', ',', ';', '%','\t' });
            //方法（命令）
            Intel intel = new Intel();
            ArrayList array = intel.getlist(arrays[arrays.Length - 1], mode);
            if (array != null)
            {
                SendMessage(this.richTextBox1.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                this.richTextBox1.Select(index - arrays[arrays.Length - 1].Length, arrays[arrays.Length - 1].Length);
                string text = this.richTextBox1.SelectedText;
                try
                {
                    // If reading lb1.Text throws, the selected word is written back unchanged.
                    text = this.lb1.Text;
                }
                catch { }
                this.richTextBox1.SelectedText = text;
                SendMessage(this.richTextBox1.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
            }
            Control[] lb = rt.Controls.Find("mylb", false);
            if (lb.Length > 0)
            {
                lb[0].Dispose();
            }
        }

        //设置自动换行属性
        private void 自动换行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Turning word wrap on requires a Yes in the confirmation box, while turning it off
            // does not. The menu check mark follows WordWrap in both branches.
            if (!richTextBox1.WordWrap)
            {
                if (MessageBox.Show("自动换行可能产生某些输入时的bug，是否确定自动换行？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    自动换行ToolStripMenuItem.Checked = true;
                    richTextBox1.WordWrap = true;
                }
            }
            else
            {
                自动换行ToolStripMenuItem.Checked = false;
                richTextBox1.WordWrap = false;
            }
        }
        //其他按钮点击事件
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // PerformClick runs the manual highlight menu handler, including its line-count
            // prompt.
            手动高亮HToolStripMenuItem.PerformClick();

        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Any edit of the search box resets the status label.
            label1.Text = "欢迎使用智能搜索！";
        }

        private void rabtn_mohu_Click(object sender, EventArgs e)
        {
            // Each radio click sets the other button to the opposite state, so exactly one mode
            // stays checked.
            rabtn_jingque.Checked = !rabtn_mohu.Checked;
        }

        private void rabtn_jingque_Click(object sender, EventArgs e)
        {
            rabtn_mohu.Checked = !rabtn_jingque.Checked;
        }

        private void btn_s_Click(object sender, EventArgs e)
        {
            // searchhlight receives the same trimmed keyword, so the highlight matches what was
            // searched.
            this.search(textBox1.Text.Trim());
            searchhlight(ser_out, textBox1.Text.Trim());
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.search(textBox1.Text.Trim());
                searchhlight(ser_out, textBox1.Text.Trim());
            }
        }

        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The box is focused first so that the full selection is visible.
            ser_out.Focus();
            ser_out.Select(0, ser_out.Text.Length);
        }

        private void 反搜ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The search runs only when editor text is selected, and it switches tabControl1 to
            // index 1 first. The search box is filled in either case, so with no selection it is
            // cleared.
            if (richTextBox1.SelectionLength != 0)
            {
                tabControl1.SelectedIndex = 1;
                this.search(richTextBox1.SelectedText.Trim());
                searchhlight(ser_out, richTextBox1.SelectedText.Trim());
            }
            textBox1.Text = richTextBox1.SelectedText.Trim();
        }

        private void 复制ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ser_out.Copy();
        }

        private void 反搜ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // search() rewrites ser_out, which drops its selection, so the word is taken first.
            string keyword = ser_out.SelectedText.Trim();
            if (ser_out.SelectionLength != 0)
            {
                this.search(keyword);
                searchhlight(ser_out, keyword);
            }
            textBox1.Text = keyword;
        }
        //打开查找窗口
        private void 查找ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click opens a new non-modal search window bound to richTextBox1. The next menu
            // item does the same.
            search se = new search(richTextBox1);
            se.Show();
        }

        private void 查找替换FToolStripMenuItem_Click(object sender, EventArgs e)
        {
            search se = new search(richTextBox1);
            se.Show();
        }
        //双击打开文件事件
        private void richTextBox1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click in the editor calls insertdata.
            insertdata();
        }
        //富文本文件保存部分
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            saveas();
        }
        //另存为
        public void saveas()
        {
            // The dialog's result is not checked. Cancelling leaves FileName as "", and nothing is
            // written.
            SaveFileDialog savefile = new SaveFileDialog();
            savefile.Filter = "Grads文档(*.gs;*.ctl)|*.gs;*.ctl|普通TXT文档(*.txt)|*.txt|Unicode文档(*.txt)|*.txt";
            savefile.Title = "导出文档";
            savefile.ShowDialog();
            try
            {
                if (savefile.FileName != "")
                {
                    nowpath = savefile.FileName;
                    // FilterIndex counts from 1. Index 3, the Unicode entry, writes
                    // UnicodePlainText, and the other two write PlainText. stp and nowpath are
                    // kept for later saveself and save calls.
                    if (savefile.FilterIndex == 3)
                    {
                        stp = RichTextBoxStreamType.UnicodePlainText;
                    }
                    else
                    {
                        stp = RichTextBoxStreamType.PlainText;
                    }
                    richTextBox1.SaveFile(nowpath, stp);
                    // After a successful write, the title shows the path and the change flag is
                    // cleared.
                    this.Text = nowpath;
                    this.isRichTextBoxChanged = false;
                }
            }
            catch
            {
                // Any exception while writing shows the file-in-use message, and the change flag
                // stays set.
                MessageBox.Show("文件可能正在由另一程序使用，无法保存！", "gsedit");
            }
        }
        //保存按钮
        public void saveself()
        {
            // An empty nowpath means no file has been chosen yet, so it falls back to save-as. Tag
            // and the change flag are not checked here.
            if (nowpath != "")
            {
                richTextBox1.SaveFile(nowpath, stp);
                this.isRichTextBoxChanged = false;
            }
            else
            {
                saveas();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Unlike saveself, clicksave also covers articles held in the store.
            clicksave();
        }

        private void savebtn_Click(object sender, EventArgs e)
        {
            saveself();
        }

    

        //关闭窗体事件
        public bool save()
        {
            // Returns true when the caller's action should be cancelled, and false when it may go
            // on. Unchanged text returns false without a prompt. Tag null means a file is open,
            // and a set Tag means a store article is open.
            if (richTextBox1.Tag == null && this.isRichTextBoxChanged==true)
            {
                DialogResult result = MessageBox.Show("文章内容已更改，是否先保存到本地？", "gsedit", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    if (nowpath != "")
                    {
                        // The file is written with the stp chosen at the last save-as.
                        richTextBox1.SaveFile(nowpath, stp);
                        this.isRichTextBoxChanged = false;
                        return false;
                    }
                    else
                    {
                        // A cancelled or failed save-as leaves the text unsaved, which cancels too.
                        saveas();
                        return this.isRichTextBoxChanged;
                    }
                }
                else if (result == DialogResult.No)
                {
                    // No discards the changes as far as this method is concerned, and the caller
                    // proceeds.
                    return false;
                }
                else
                {
                    // Cancel returns true so the caller stops.
                    return true;
                }
            }
            else if (richTextBox1.Tag != null && this.isRichTextBoxChanged==true)
            {
                DialogResult result = MessageBox.Show("库中文章内容已更改，是否先保存到库中？", "gsedit", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Yes writes the article back through articleService before continuing.
                    articleService.UpdateArticle(richTextBox1);
                    this.isRichTextBoxChanged = false;
                    return false;
                }
                else if (result == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        //按钮保存
        public void clicksave()
        {
            // Saves without prompting. The two conditions are mutually exclusive on Tag, and
            // unchanged text is not saved.
            if (richTextBox1.Tag == null && this.isRichTextBoxChanged==true)
            {
                if (nowpath != "")
                {
                    richTextBox1.SaveFile(nowpath, stp);
                    this.isRichTextBoxChanged = false;
                }
                else
                {
                    saveas();
                }
            }
            if (richTextBox1.Tag != null && this.isRichTextBoxChanged==true)
            {
                articleService.UpdateArticle(richTextBox1);
                this.isRichTextBoxChanged = false;
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            createtxt();
        }

        //新建文件内容
        private void 新建NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmNew frmNew;
            // When a store article is open, pending changes are saved to the store and the
            // modification-time label is updated without asking. FrmNew then gets null instead of
            // the editor box. nowpath is cleared after the modal dialog closes, so the next file
            // save asks for a path.
            if (richTextBox1.Tag != null)
            {
                if (this.isRichTextBoxChanged)
                {
                    lblArticleModificationTime.Text = "修改时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    articleService.UpdateArticle(richTextBox1);
                    this.isRichTextBoxChanged = false;
                }
                frmNew = new FrmNew("New", currentCategory, null);
                frmNew.Closed += new EventHandler(frmNew_Closed);
                frmNew.ShowDialog();
                nowpath = "";
            }
            else
            {
                frmNew = new FrmNew("New", currentCategory, this.richTextBox1);
                frmNew.Closed += new EventHandler(frmNew_Closed);
                frmNew.ShowDialog();
                nowpath = "";
            }
        }
        //创建文章部分
        public void creatdbartical()
        {
            // save() prompts for unsaved changes before the new article dialog is shown; Cancel
            // stops here.
            if (save()) return;
            // The Closed handler is attached before ShowDialog. After the dialog, the editor font
            // is reset to ft and the change flag is cleared.
            FrmNew frmNew = new FrmNew("New", currentCategory, null);
            frmNew.Closed += new EventHandler(frmNew_Closed);
            frmNew.ShowDialog();
            nowpath = "";
            this.richTextBox1.Font = ft;
            this.isRichTextBoxChanged = false;
        }
        //新建文本文件
        public void createtxt()
        {
            if (save()) return; //调用可以提示是否保存
            // Tag is cleared as well, so later saves treat the new text as a file.
            this.richTextBox1.Text = "";
            this.Text = "新建文本文件";
            this.isRichTextBoxChanged = false;
            nowpath = "";
            this.richTextBox1.Tag = null;
        }

        private void 新建TXTTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The two menu items for new store articles both call creatdbartical.
            creatdbartical();
        }

        private void 打开OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertdata();
        }

        private void 库文件KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            creatdbartical();
        }

        private void 文本文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            createtxt();
        }


        private void btnCut_Click(object sender, EventArgs e)
        {
            // Toolbar edit buttons forward to their menu items, so the menu handlers are the only
            // implementation.
            mnuCut.PerformClick();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            mnuCopy.PerformClick();
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            mnuPaste.PerformClick();
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            mnuUndo.PerformClick();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            mnuRedo.PerformClick();
        }

        #region 富文本编辑栏
        //加粗部分
        private void btnBold_Click(object sender, EventArgs e)
        {
            // The button's check state is flipped first, and the new state tells ChangeFontStyle
            // whether to add or remove bold.
            btnBold.Checked = !btnBold.Checked;
            ChangeFontStyle(FontStyle.Bold, btnBold.Checked);
        }
        //设置字体颜色
        private void btnFontColor_Click_1(object sender, EventArgs e)
        {
            // A colour is applied only when the dialog returns OK.
            ColorDialog color = new ColorDialog();
            if (color.ShowDialog() == DialogResult.OK)
            {
                ChangeFontColor(color.Color);
            }
        }
        //设置字体背景颜色
        private void btnSelectionBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog color = new ColorDialog();
            if (color.ShowDialog() == DialogResult.OK)
            {
                ChangeSelectionBackColor(color.Color);
            }
        }

        #endregion

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.weather-data.example");
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            查找ToolStripMenuItem.PerformClick();
        }

        private void 手动高亮HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // More than 600 lines asks for confirmation before highlighting. For example, 601
            // lines prompts, while 600 highlights at once. Both paths call hlight with 1.
            if (richTextBox1.Lines.Length > 600)
            {
                if (MessageBox.Show("您选择的文件超过了600行（约3秒），高亮将会需要等待一会儿，是否确定高亮？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    hlight(1, richTextBox1);
                }
            }
            else
            {
                hlight(1, richTextBox1);
            }
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            打开OToolStripMenuItem.PerformClick();
        }
        //启动CMD窗口
        private void 启动CMDCToolStripMenuItem_Click(object sender, EventArgs e)
        {//启动cmd.exe程序。并进入当前Grads路径
            // The GrADS executable path is read from key GradsPath in section GradsPath of
            // Data\Ge.ini. An empty value or the bare name "grads.exe" gives no directory to
            // change to, so a plain cmd is opened.
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
            string pa = iniFiles.ReadString("GradsPath", "GradsPath", "");
            if (pa != "" && pa != "grads.exe")
            {
                try
                {
                    Process proc = new Process();
                    proc.StartInfo.FileName = @"cmd.exe";
                    // /k keeps the window open after the cd, and /d also switches drive. For
                    // C:\GrADS\bin\grads.exe the window starts in C:\GrADS\bin.
                    proc.StartInfo.Arguments = "/k cd /d " + Path.GetDirectoryName(pa);
                    proc.Start();
                }
                catch
                {
                    // If starting cmd in the GrADS directory fails, a plain cmd window is opened
                    // instead.
                    Process.Start(@"cmd.exe");//启动cmd.exe程序
                }
            }
            else
            {
                Process.Start(@"cmd.exe");//启动cmd.exe程序
            }
        }

        private void 启动GradsGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tries the configured path, then "grads.exe" through the system's own search, and
            // finally opens the path configuration dialog if both throw.
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
            string pa = iniFiles.ReadString("GradsPath", "GradsPath", "");
            try
            {
                Process.Start(pa);
            }
            catch
            {
                try
                {
                    Process.Start("grads.exe");
                }
                catch
                {
                    getgradspath ggp = new getgradspath();
                    ggp.ShowDialog();
                }
            }
        }
        //窗口部分修改方式为重设grads的路径
        private void 配置Grads路径ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getgradspath ggp = new getgradspath();
            ggp.ShowDialog();
        }

        private void 启动GV32VToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
            // Same fallback chain as for GrADS, using key Gv32Path in the GradsPath section and
            // then "gv32.exe".
            string pa = iniFiles.ReadString("GradsPath", "Gv32Path", "");
            try
            {
                Process.Start(pa);
            }
            catch
            {
                try
                {
                    Process.Start("gv32.exe");
                }
                catch
                {
                    getgradspath ggp = new getgradspath();
                    ggp.ShowDialog();
                }
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            启动GradsGToolStripMenuItem.PerformClick();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            启动CMDCToolStripMenuItem.PerformClick();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            启动GV32VToolStripMenuItem.PerformClick();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // The button hides itself after triggering mnuHide.
            mnuHide.PerformClick();
            toolStripButton9.Visible = false;
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            我的彩虹色ToolStripMenuItem.PerformClick();
        }


        private void mr_FormClosed(object sender, EventArgs e)
        {
            // Shows the main form again. It is paired with the Hide done before the rainbow form
            // opens.
            Show();
        }

        
        private void 生成智能库未开放ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Intel intel = new Intel();
            // Passes the editor box to createintel.
            intel.createintel(richTextBox1);
        }
        //打开系统设置窗口
        private void 系统设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sysset ss = new sysset();
            ss.ShowDialog();
        }
        //在富文本框离开时清除可能出现的listbox控件
        private void richTextBox1_Leave(object sender, EventArgs e)
        {
            // Leaving the editor closes any open suggestion list.
            cancellistbox();
        }
        //取消智能提示
        public void cancellistbox()
        {
            // Only direct children of richTextBox1 are searched, and at most one list with this
            // name is expected.
            Control[] lb = richTextBox1.Controls.Find("mylb", false);//同一个名称，只会出现一个控件
            if (lb.Length > 0)
            {
                lb[0].Dispose();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {

        }

        #region 函数处理部分

        private void 到库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saving to the store goes through savetodb, as the toolbar button below does.
            savetodb();
        }

        private void 转存TToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 快速访问工具栏转储选项单击事件
            this.toolStripComboBox2.Items.Clear();
            List<string> arrCategories = articleService.GetCategories();
            if (arrCategories.Count <= 1)
            {
                toolStripComboBox2.Items.Add("类别太少");
                toolStripComboBox2.Enabled = false;
                return;
            }
            else
            {
                this.toolStripComboBox2.Enabled = true;
                foreach (string name in arrCategories)
                {
                    if (name.Trim() != parentNodeName.Trim())
                    {
                        this.toolStripComboBox2.Items.Add(name);
                    }
                }
                toolStripComboBox2.SelectedIndex = 0;
            }
        }

        //转存位置按钮事件
        private void toolStripComboBox2_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Moves article childNodeName from parentNodeName to the chosen category, then
                // reloads the tree. Any failure in the move or the reload shows the failure
                // message.
                articleService.updatasinglecategory(parentNodeName, toolStripComboBox2.Text.Trim(), childNodeName);
                LoadTree(articleService.GetCategories(), "ByCategory", null, null, null);
                try
                {
                    // If selecting the node by its keys fails, the exception is swallowed and
                    // nothing is selected.
                    treeView1.SelectedNode = treeView1.Nodes[parentNodeName].Nodes[childNodeName];
                }
                catch { }
            }
            catch
            {
                MessageBox.Show("转存失败！");
            }
        }

        //运行选中行
        private void 运行选中行RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Blank editor text shows a message. With no selection the whole text is run, and
            // otherwise only the selected text.
            if (richTextBox1.Text.Trim() == "")
            {
                MessageBox.Show("语句为空！");
            }
            else if (richTextBox1.SelectedText.Trim() == "")
            {
                rungs(richTextBox1.Text.Trim());
            }
            else
            {
                rungs(richTextBox1.SelectedText.Trim());
            }
        }

        //运行gs函数
        public void rungs(string text)
        {
            // Text without any ';' gets a line break and ';' appended, so "d t" becomes "d
            // t\r\n;".
            if (text.IndexOf(';') < 0)
            {
                text = text + "\r\n" + ';';
            }
            // Data\temp.gs is overwritten each run, because append is false. Encoding.ASCII writes
            // any non-ASCII character as '?'.
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "Data\\temp.gs", false,Encoding.ASCII);
            sw.Write(text);
            sw.Close();
            // The path is quoted so a base directory containing spaces stays a single argument to
            // run.
            // GrADS is native and opens only the platform's own separator, so the path is built with it.
            string arg = " -lc \"run " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "temp.gs") + "\"";
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");
            // The GrADS path from Ge.ini is started with the run command for the temporary script.
            string pa = iniFiles.ReadString("GradsPath", "GradsPath", "");
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = pa;
                proc.StartInfo.Arguments = arg;
                proc.Start();
            }
            catch
            {
                // Any failure to start the process is treated as a wrong path, and the path
                // configuration dialog is opened.
                MessageBox.Show("GrADS路径不正确，请重新配置");
                getgradspath ggp = new getgradspath();
                ggp.ShowDialog();
            }
        }
        //转成windows平台格式
        public string towin(string text)
        {
            // CRLF is first reduced to LF so that existing pairs are not doubled, then every LF
            // becomes CRLF. "a\r\nb\nc" becomes "a\r\nb\r\nc".
            text = text.Replace("\r\n", "\n");
            text = text.Replace("\n", "\r\n");
            return text;
        }

        //转为liunx平台格式
        public string tounix(string text)
        {
            // Only CRLF pairs are reduced, so a lone CR stays as it is.
            text = text.Replace("\r\n", "\n");
            return text;
        }
        #endregion

        #region 处理文件类部分
        //另存为本地位置
        private void 到本地ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveas();
        }

        private void wINLINUXTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the format conversion window without blocking the editor.
            formattran fx = new formattran();
            fx.Show();
        }
        #endregion

        #region 插入ctl部分
        private void cTL模板CToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        //添加menu的子项的插入ctl部分
        //读取ge.ini文件中的内容获取相应类别的ctl
        public void addctl(string ctlname)
        {
            // Reads key ctlname from section Ctl of Ge.ini and writes each comma-separated item as
            // its own line, so "dset x,title y" becomes "dset x\r\ntitle y\r\n". A template line
            // therefore cannot itself hold a comma. A missing key gives "", which still appends
            // one empty line.
            canauto = false;
            string nextrow = "\r\n";
            string ctltex = "";
            IniFiles iniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "Data\\Ge.ini");

            ctltex = iniFiles.ReadString("Ctl", ctlname, "");
            string[] arr = ctltex.Split(',');
            ctltex = "";
            foreach (string str in arr)
            {
                ctltex = ctltex + str + nextrow;
            }
            // The template is appended by reassigning the whole Text, with canauto off, and then
            // the entire box is highlighted again.
            richTextBox1.Text = richTextBox1.Text + ctltex;
            canauto = true;
            hlight(1, richTextBox1);
        }
        //打开设置窗口
        private void ctl模板配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editctl editctl = new editctl();
            editctl.ShowDialog();
        }

        private void 格点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu items map to Ctl keys 格点, 站点 and 自定义1 to 自定义9.
            addctl("格点");
        }

        private void 站点ZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addctl("站点");
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            addctl("自定义1");
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            addctl("自定义2");
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            addctl("自定义3");
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            addctl("自定义4");
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            addctl("自定义5");
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            addctl("自定义6");
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            addctl("自定义7");
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            addctl("自定义8");
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            addctl("自定义9");
        }
        private void 时间日期TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current date and time in the culture's default format are appended to the end of
            // the text, not at the caret.
            string time = DateTime.Now.ToString();
            richTextBox1.Text += time;
        }

        private void 计算器CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calculator and Paint are started by name.
            Process.Start("calc");
        }

        private void 画图PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("mspaint");
        }

        #endregion

        #region 彩虹色出图
        private void 我的彩虹色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The main form is hidden while the rainbow form is open. Its FormClosed handler shows
            // the main form again.
            myrainbow mr = new myrainbow();
            this.Hide();
            mr.FormClosed += new FormClosedEventHandler(mr_FormClosed);
            mr.Show();
        }


        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            savetodb();
        }
        #endregion
        #region 出图页面的载入
        //直接打开menustrip中的590观测资料出图页面
        private void 站资料处理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The station data window opens only when openpath is blank. Otherwise a message asks
            // the user to restart the program.
            if (openpath.Trim() == "")
            {
                FrmStationData frmStationData = new FrmStationData();
                frmStationData.ShowDialog();
            }
            else
            {
                MessageBox.Show("使用此功能需直接打开此软件才能使用！请重启本软件！");
            }
        }

        #endregion
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            // Forwards to the run-selected-lines menu item.
            运行选中行RToolStripMenuItem.PerformClick();
        }

        private void 气象资料站TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.weather-data.example");
        }

        //向作者推荐网址
        private void 向作者推荐网址ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://sighttp.qq.com/authd?IDKEY=YOUR_QQ_IDKEY");
        }

        //联系作者
        private void 联系作者ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void qQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://sighttp.qq.com/authd?IDKEY=YOUR_QQ_IDKEY");
        }

        private void 博客ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.personal-blog.example");
        }
    }
}
