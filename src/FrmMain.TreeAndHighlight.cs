/*
 * Drives the main form's article tree and rich-text editor. Searches, renames and deletions
 * rebuild or prune a two-level tree of category nodes and article nodes, and selecting an article
 * node loads its stored RTF into richTextBox1. The fields richTextBox1.Tag, parentNodeName,
 * childNodeName, currentCategory and isRichTextBoxChanged are shared by the tree handlers, the
 * text-change handler and timer1, and together record which article is open and whether it has
 * unsaved edits. Formatting helpers apply font, style and color changes one character at a time
 * through rtbTemp, so mixed formatting in a selection survives. Typing and pasting feed hlight,
 * which recolors keywords and starred or hash-marked lines, and a popup ListBox lists entries
 * returned for the last word typed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace GsEditor
{
    public partial class FrmMain : Form
    {
        #region 处理搜索窗口关闭事件
        /// <summary>
        /// Runs after the search dialog closes and acts only when the dialog reports results. It
        /// rebuilds the tree, passing the dialog's search type through as LoadTree's condition
        /// along with whichever of the time range and keyword that type uses; the others are passed
        /// as null.
        /// </summary>
        private void frmSearch_Closed(object sender, EventArgs e)
        {
            FrmSearch frm = sender as FrmSearch;
            if (frm.IsSearchedOut == true)
            {
                switch (frm.SearchType)
                {
                    case "ByCategory":
                        LoadTree(frm.CategoryList, "ByCategory", null, null, null);
                        break;
                    case "ByCreationTime":
                        LoadTree(frm.CategoryList, "ByCreationTime", frm.StartTime, frm.EndTime, null);
                        break;
                    case "ByCategoryAndCreationTime":
                        LoadTree(frm.CategoryList, "ByCategoryAndCreationTime", frm.StartTime, frm.EndTime, null);
                        break;
                    case "ByCategoryWithKeyword":
                        LoadTree(frm.CategoryList, "ByCategoryWithKeyword", null, null, frm.Keyword);
                        break;
                    case "ByCreationTimeWithKeyword":
                        LoadTree(frm.CategoryList, "ByCreationTimeWithKeyword", frm.StartTime, frm.EndTime, frm.Keyword);
                        break;
                    case "ByCategoryAndCreationTimeWithKeyword":
                        LoadTree(frm.CategoryList, "ByCategoryAndCreationTimeWithKeyword", frm.StartTime, frm.EndTime, frm.Keyword);
                        break;
                    case "ByKeyword":
                        LoadTree(frm.CategoryList, "ByKeyword", null, null, frm.Keyword);
                        break;
                }
                // Reselects the article that was open before the rebuild by looking up its
                // category and title by node name; selecting it fires the select handlers, which
                // reload it. If the category no longer exists, the lookup on a null node throws
                // and the exception is discarded, so no selection is restored.
                try
                {
                    treeView1.SelectedNode = treeView1.Nodes[parentNodeName].Nodes[childNodeName];
                }
                catch
                {}
            }
        }
        #endregion
        #region 处理treeView1右键快捷菜单
        //删除节点
        private void ctxMnuDeleteNode_Click(object sender, EventArgs e)
        {
            // Routes to child or parent removal depending on whether the selected node has a
            // parent; nothing happens when no node is selected.
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Parent != null)//此时treeView1.SelectedNode是子节点
                {
                    RemoveChildNode(treeView1, treeView1.SelectedNode);
                }
                else//此时treeView1.SelectedNode是父节点
                {
                    RemoveParentNode(treeView1, treeView1.SelectedNode);
                }
            }
        }
        /// <summary>
        /// Deletes an article node and, through articleService, the stored article. The id is read
        /// from the node's Tag and the siblings are captured before any removal, because afterwards
        /// the node is detached. In the sibling cases the selection is moved before the node is
        /// removed, so treeView1_AfterSelect loads a neighbouring article instead of leaving the
        /// editor on a deleted one.
        /// </summary>
        private void RemoveChildNode(TreeView tree, TreeNode node)
        {
            int id = Convert.ToInt32(node.Tag);
            TreeNode prevNode = node.PrevNode;
            TreeNode nextNode = node.NextNode;
            //当处理删除“前一个节点”的逻辑时，需要一同删除其父节点
            if (node.Parent.Nodes.Count == 1)
            {
                // Both values are read while the category node is still in the tree: nodecount
                // shows whether any category will remain, and num is the category's position, used
                // to pick the one above it.
                int nodecount = tree.Nodes.Count;
                int num = tree.Nodes.IndexOf(node.Parent);
                currentCategory = "";
                // prevNode is reused here to hold the category node, which is removed as soon as
                // its last child is gone.
                prevNode = node.Parent;
                node.Parent.Nodes.Remove(node);
                prevNode.Remove();
                //判断nodecount是否大于1，若大于1说明删去节点后还有节点，此时要设置tree被删节点之前的节点为选中节点
                if (nodecount > 1)
                {
                    // Example: with categories A, B and C, removing B's only article (num 1)
                    // selects A. Removing A's only article (num 0) selects the new first node,
                    // formerly B.
                    if (num - 1 == -1)
                    {
                        tree.SelectedNode = tree.Nodes[0];
                    }
                    else
                    { 
                        tree.SelectedNode = tree.Nodes[num - 1];
                    }
                }
                //删除节点后，设置丰富文本框和表示时间的labels为空
                richTextBox1.Clear();
                // Clearing Tag marks that no stored article is open, so timer1_Tick stops saving
                // and treeView1_BeforeSelect treats the editor as unattached; the tracked names
                // are emptied for the same reason.
                richTextBox1.Tag = null;
                timer1.Stop();
                this.Text = "gsedit";
                isRichTextBoxChanged = false;
                lblArticleCreationTime.Text = "";
                lblArticleModificationTime.Text = "";
                parentNodeName = "";
                childNodeName = "";
            }
            else if (prevNode != null)//注意这里不是根节点
            {
                // When the category keeps other articles, the previous sibling is selected, or the
                // next one when the deleted article was first. Selecting it loads that article
                // into the editor, so no explicit clearing is needed here.
                tree.SelectedNode = prevNode;
                node.Parent.Nodes.Remove(node);
            }
            else
            {
                tree.SelectedNode = nextNode;
                node.Parent.Nodes.Remove(node);
            }
            //删除子节点后还需要删除数据库中对应的文章数据
            articleService.DeleteArticle(id);
        }
        /// <summary>
        /// Deletes a whole category, but only after a Yes/No confirmation. The category name is
        /// read from the node's Name before removal; it is also the key passed to DeleteCategory at
        /// the end. The neighbouring category is selected before removal, the previous one first,
        /// otherwise the next one.
        /// </summary>
        private void RemoveParentNode(TreeView tree, TreeNode node)
        {
            if (MessageBox.Show("删除本类别下所有文章，是否继续？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                string category = node.Name;
                TreeNode prevNode = node.PrevNode;
                TreeNode nextNode = node.NextNode;
                currentCategory = "";
                // With only one category there is nothing left to select, so the current selection
                // is simply removed.
                if (tree.Nodes.Count == 1)
                {
                    tree.SelectedNode.Remove();
                }
                else if (prevNode != null)
                {
                    tree.SelectedNode = prevNode;
                    tree.Nodes.Remove(node);
                }
                else
                {
                    tree.SelectedNode = nextNode;
                    tree.Nodes.Remove(node);
                }
                // When a stored article is open, the editor is cleared only if that article
                // belonged to the deleted category, compared through parentNodeName. An open
                // article from another category stays loaded.
                if (richTextBox1.Tag != null)
                {
                    if (category.Equals(parentNodeName))
                    {
                        richTextBox1.Clear();
                        richTextBox1.Tag = null;
                        this.Text = "gsedit";
                        isRichTextBoxChanged = false;
                        lblArticleCreationTime.Text = "";
                        lblArticleModificationTime.Text = "";
                        parentNodeName = "";
                        childNodeName = "";
                        timer1.Stop();
                    }
                }
                else
                {
                    // With no stored article open, the editor text is left in place; only the
                    // title, the time labels and the tracked names are reset.
                    this.Text = "gsedit";
                    lblArticleCreationTime.Text = "";
                    lblArticleModificationTime.Text = "";
                    parentNodeName = "";
                    childNodeName = "";
                    timer1.Stop();
                }
                articleService.DeleteCategory(category);
            }
        }
        //重命名节点
        private void ctxMnuRenameNode_Click(object sender, EventArgs e)
        {
            // Opens the rename dialog modally. Article nodes use "Child" mode with the category
            // and article names; category nodes use "Parent" mode with only the category name.
            // frmRename_Closed applies the result, so it is attached before ShowDialog.
            if (treeView1.SelectedNode != null)
            {
                //当右键菜单为子节点时，修改子节点名称
                if (treeView1.SelectedNode.Parent != null)
                {
                    string oldParentName = treeView1.SelectedNode.Parent.Name;
                    string oldName = treeView1.SelectedNode.Name;
                    FrmRename frmRename = new FrmRename("Child", oldParentName, oldName);
                    frmRename.Closed += new EventHandler(frmRename_Closed);
                    frmRename.ShowDialog();
                }
                else
                {
                    string oldName = treeView1.SelectedNode.Name;
                    FrmRename frmRename = new FrmRename("Parent", oldName,"");
                    frmRename.Closed += new EventHandler(frmRename_Closed);
                    frmRename.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Applies a successful rename to the node that is still selected. Name is changed along
        /// with Text because the tree is searched by node Name elsewhere (Nodes[parentNodeName],
        /// Nodes[childNodeName]). The tracked names are updated so those lookups keep finding the
        /// node.
        /// </summary>
        private void frmRename_Closed(object sender, EventArgs e)
        {
            FrmRename frm = sender as FrmRename;
            if (frm.IsRenamed == true)
            {
                if (treeView1.SelectedNode != null)
                {
                    if (treeView1.SelectedNode.Parent != null)
                    {
                        // For an article node, the window title, built as "gsedit -
                        // [category\title]", and childNodeName take the new title.
                        this.Text = "gsedit - [" + treeView1.SelectedNode.Parent.Name + "\\" + frm.NewName + "]";
                        childNodeName = frm.NewName;
                    }
                    else
                    {
                        // A renamed category changes the title and parentNodeName only when it is
                        // the category of the open article; currentCategory always takes the new
                        // name.
                        if (treeView1.SelectedNode.Name.Equals(parentNodeName))
                        {
                            this.Text = "gsedit - [" + frm.NewName + "\\" + childNodeName + "]";
                            parentNodeName = frm.NewName;
                        }
                        currentCategory = frm.NewName;
                    }
                    treeView1.SelectedNode.Name = frm.NewName;
                    treeView1.SelectedNode.Text = frm.NewName;

                }                
            }
        }
        #endregion

        /// <summary>
        /// Only forwards to the TreeView's own CollapseAll; the handler below does the same with
        /// ExpandAll.
        /// </summary>
        private void ctxMnuCollapseAll_Click(object sender, EventArgs e)
        {
            if (this.treeView1 != null)
            {
                this.treeView1.CollapseAll();
            }
        }

        private void ctxMnuExpandAll_Click(object sender, EventArgs e)
        {
            if (this.treeView1 != null)
            {
                this.treeView1.ExpandAll();
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch. Each entry in categories becomes a top-level node,
        /// named and labelled with the category and using image 0. Each returned article becomes a
        /// child node with the article Id in Tag, the title as Name and Text, and image 1.
        /// Categories with no matching articles still appear as empty nodes. condition must be one
        /// of the seven strings below; any other leaves articles null, and the inner foreach then
        /// throws.
        /// </summary>
        private void LoadTree(List<string> categories,string condition,string startTime,string endTime,string keyword)
        {
            treeView1.Nodes.Clear();
            foreach (string cate in categories)
            {
                TreeNode parentNode = new TreeNode();
                parentNode.Name = cate;
                parentNode.Text = cate;
                parentNode.ImageIndex = 0;
                parentNode.SelectedImageIndex = 0;
                List<Article> articles = null;
                switch (condition)
                {
                    //处理主界面中菜单“按类别”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByCategory":
                        articles = articleService.GetArticles(cate);
                        break;
                    //处理主界面中菜单“按时间”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByCreationTime":
                        // ByCreationTime and ByCategoryAndCreationTime call the same overload, as
                        // do ByCategoryWithKeyword and ByKeyword, and the two time-with-keyword
                        // cases. Within this method, each pair differs only in the category list
                        // the caller passes.
                        articles = articleService.GetArticles(cate, startTime, endTime);
                        break;
                    //处理主界面中菜单“按类别和时间”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByCategoryAndCreationTime":
                        articles = articleService.GetArticles(cate, startTime, endTime);
                        break;
                    //处理主界面中菜单“按类别和关键字”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByCategoryWithKeyword":
                        articles = articleService.GetArticles(cate, keyword);
                        break;
                    //处理主界面中菜单“按时间和关键字”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByCreationTimeWithKeyword":
                        articles = articleService.GetArticles(cate, startTime, endTime, keyword);
                        break;
                    case "ByCategoryAndCreationTimeWithKeyword":
                        articles = articleService.GetArticles(cate, startTime, endTime, keyword);
                        break;
                    //处理主界面中菜单“按关键字”时，用于加载相应数据并动态生成treeView的逻辑
                    case "ByKeyword":
                        articles = articleService.GetArticles(cate, keyword);
                        break;
                }
                foreach (Article article in articles)
                {
                    TreeNode childNode = new TreeNode();
                    // Deletion and treeView1_AfterSelect turn this Tag back into an int with
                    // Convert.ToInt32. Name must equal Title for the name-keyed lookups to find
                    // the node.
                    childNode.Tag = article.Id;
                    childNode.Name = article.Title;
                    childNode.Text = article.Title;
                    childNode.ImageIndex = 1;
                    childNode.SelectedImageIndex = 1;
                    parentNode.Nodes.Add(childNode);
                }
                treeView1.Nodes.Add(parentNode);
            }
        }

        #region 处理treeView1上的事件
        /// <summary>
        /// Chooses the context menu at the moment of the click. Over a node, contextMenuStrip1 is
        /// attached and 转存TToolStripMenuItem is enabled only for article nodes; over empty space,
        /// no menu is attached. The node comes from GetNodeAt on the mouse coordinates, so it need
        /// not be the selected node.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView1.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
                if (node.Parent != null)//此时node是子节点
                {
                    this.转存TToolStripMenuItem.Enabled = true;
                }
                else
                {
                    this.转存TToolStripMenuItem.Enabled = false;
                }
            }
            else
            { 
                //当鼠标右键点击的位置没有节点时，禁用右键菜单
                this.treeView1.ContextMenuStrip = null;
            }
        }
        //光标对应treeView1中的节点变化前发生
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // This check applies when there are edits but no stored article is open (Tag null);
            // moving onto an article node then asks whether to save. Yes cancels the selection
            // change and calls saveself. Either answer clears the changed flag, so
            // treeView1_AfterSelect does not ask again. Category nodes skip the prompt.
            if (richTextBox1.Tag == null && isRichTextBoxChanged)
            {
                if (e.Node != null)
                {
                    if (e.Node.Parent != null)//此时选中的节点是子节点
                    {
                        if (MessageBox.Show("文章内容已更改，是否保存？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                        {
                            e.Cancel = true;
                            saveself();
                        }
                        else
                        {
                            e.Cancel = false;
                        }
                        isRichTextBoxChanged = false;
                    }
                }
            }
            // When a stored article is open, its node's icon goes back from 2 to 1 before another
            // article node is selected. The lookup by parentNodeName can hit a null category node;
            // it then throws, and the exception is ignored.
            if (richTextBox1.Tag != null)
            {
                if (e.Node != null)
                {
                    //之前如果先剪择父节点再剪择子节点就会出错，在此做相应的处理
                    if (e.Node.Parent != null)//此时选中的节点是子节点
                    {
                        try
                        {
                            if (treeView1.Nodes[parentNodeName].Nodes[childNodeName] != null)
                            {
                                treeView1.Nodes[parentNodeName].Nodes[childNodeName].ImageIndex = 1;
                                treeView1.Nodes[parentNodeName].Nodes[childNodeName].SelectedImageIndex = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        //光标对应treeView1中的节点变化后发生
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting an article node loads that article; selecting a category node only records
            // it in currentCategory. SetLineNum runs in both cases.
            if (e.Node != null)
            {
                if (e.Node.Parent != null)//此时选中的节点是子节点
                {
                    // Unsaved edits are offered for saving before the editor is reloaded.
                    // UpdateArticle is called while Tag and the text still belong to the
                    // previously open article.
                    if (isRichTextBoxChanged)
                    {
                        if (MessageBox.Show("文章内容已更改，是否先保存？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                        {
                            //保存上一篇被选中的文章内容
                            articleService.UpdateArticle(richTextBox1);
                        }
                        isRichTextBoxChanged = false;
                    }
                    // Image 2 marks the open article's node; treeView1_BeforeSelect resets it to 1
                    // when the next article is chosen.
                    treeView1.SelectedNode.ImageIndex = 2;
                    treeView1.SelectedNode.SelectedImageIndex = 2;
                    // The node's Tag, the article Id, becomes the editor's Tag. That marks a
                    // stored article as open for the auto-save timer and the select handlers.
                    richTextBox1.Tag = e.Node.Tag;
                    int id = Convert.ToInt32(richTextBox1.Tag);
                    Article a = articleService.GetArticle(id);
                    lblArticleCreationTime.Text = "创建时间：" + a.CreationTime;
                    lblArticleModificationTime.Text = "修改时间：" + a.ModificationTime;
                    // The whole Content byte array is wrapped in a MemoryStream and loaded as RTF.
                    MemoryStream ms = new MemoryStream(a.Content, 0, a.Content.Length);
                    richTextBox1.LoadFile(ms, RichTextBoxStreamType.RichText);
                    ms.Close();
                    // The timer is stopped and the changed flag is cleared only after LoadFile and
                    // the font change, so any TextChanged they raise does not leave the fresh
                    // article counted as edited.
                    nowpath = "";
                    timer1.Stop();
                    this.Text = "gsedit - [" + e.Node.Parent.Name + "\\" + e.Node.Name + "]";
                    parentNodeName = e.Node.Parent.Name;
                    childNodeName = e.Node.Name;
                    richTextBox1.Font = ft;
                    isRichTextBoxChanged = false;
                }
                else
                { 
                    currentCategory = e.Node.Name;
                }
                SetLineNum();
            }
        }
        #endregion
        #region 处理toolStrip2中各个快捷按钮的代码
        private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only the style and alignment buttons are handled here; the others have Click handlers.
            ToolStripButton btn = e.ClickedItem as ToolStripButton;
            // Checked is flipped first and then passed as add, so pressing the button adds its
            // style and releasing it removes the style. The nested conditionals map the button to
            // Italic, Underline or Strikeout.
            if (btn == btnItalic || btn == btnUnderline || btn == btnStrikeout)
            {
                btn.Checked = !btn.Checked;
                ChangeFontStyle(btn == btnItalic ? FontStyle.Italic : btn == btnUnderline ? FontStyle.Underline : FontStyle.Strikeout, btn.Checked);
            }
            else if (btn == btnAlignLeft || btn == btnAlignCenter || btn == btnAlignRight)
            {
                // Alignment is applied to the selection directly, with no per-character pass.
                richTextBox1.SelectionAlignment = btn == btnAlignLeft ? HorizontalAlignment.Left : btn == btnAlignCenter ? HorizontalAlignment.Center : HorizontalAlignment.Right;
            }
        }
        #endregion

        #region 处理富文本框中内容的方法
        /// <summary>
        /// Sets the font family of the selection while keeping each character's size and style. A
        /// selection of at most one character with a single font is changed in place. Otherwise the
        /// selected RTF is copied into rtbTemp, each character is re-fonted on its own, and the
        /// result replaces the selection, which is then reselected. This matters because
        /// SelectionFont is null for mixed fonts.
        /// </summary>
        private void ChangeFont(string fontFamily)
        {
            int selStart = richTextBox1.SelectionStart;
            int selLength = richTextBox1.SelectionLength;
            // start is 0 because rtbTemp holds only the copied selection, whose text begins at
            // index 0.
            int start = 0;

            // With nothing selected, setting SelectionFont sets the font used for the next typed
            // characters.
            if (selLength <= 1 && richTextBox1.SelectionFont != null)
            {
                richTextBox1.SelectionFont = new Font(fontFamily, richTextBox1.SelectionFont.Size, richTextBox1.SelectionFont.Style);
                return;
            }

            rtbTemp.Rtf = richTextBox1.SelectedRtf;
            // Example: selecting "ab", where a is 10 pt bold and b is 12 pt regular,
            // ChangeFont("Arial") gives a as Arial 10 bold and b as Arial 12 regular.
            for (int i = 0; i < selLength; ++i)
            {
                rtbTemp.Select(start + i, 1);
                rtbTemp.SelectionFont = new Font(fontFamily, rtbTemp.SelectionFont.Size, rtbTemp.SelectionFont.Style);
            }
            rtbTemp.Select(start, selLength);
            richTextBox1.SelectedRtf = rtbTemp.SelectedRtf;
            richTextBox1.Select(selStart, selLength);
        }

        /// <summary>
        /// Same pattern as ChangeFont, but changes only the size and keeps each character's family
        /// and style.
        /// </summary>
        private void ChangeFontSize(float fontSize)
        {
            int selStart = richTextBox1.SelectionStart;
            int selLength = richTextBox1.SelectionLength;
            int start = 0;

            if (selLength <= 1 && richTextBox1.SelectionFont != null)
            {
                richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont.FontFamily, fontSize, richTextBox1.SelectionFont.Style);
                return;
            }

            rtbTemp.Rtf = richTextBox1.SelectedRtf;
            for (int i = 0; i < selLength; ++i)
            {
                rtbTemp.Select(start + i, 1);
                rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont.FontFamily, fontSize, rtbTemp.SelectionFont.Style);
            }
            rtbTemp.Select(start, selLength);
            richTextBox1.SelectedRtf = rtbTemp.SelectedRtf;
            richTextBox1.Select(selStart, selLength);
        }

        /// <summary>
        /// Adds or removes one style flag, using the same single-font shortcut and per-character
        /// pass as ChangeFont. OR sets the flag and AND with its complement clears it, leaving the
        /// other flags alone. Example: Bold|Italic with Italic removed becomes Bold; Bold with
        /// Underline added becomes Bold|Underline.
        /// </summary>
        private void ChangeFontStyle(FontStyle style, bool add)
        {
            int selStart = richTextBox1.SelectionStart;
            int selLength = richTextBox1.SelectionLength;
            int start = 0;

            if (selLength <= 1 && richTextBox1.SelectionFont != null)
            {
                if (add)
                {
                    richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, richTextBox1.SelectionFont.Style | style);
                }
                else
                {
                    richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, richTextBox1.SelectionFont.Style & ~style);
                }
                return;
            }

            rtbTemp.Rtf = richTextBox1.SelectedRtf;
            for (int i = 0; i < selLength; ++i)
            {
                rtbTemp.Select(start + i, 1);
                if (add)
                {
                    rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont, rtbTemp.SelectionFont.Style | style);
                }
                else
                {
                    rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont, rtbTemp.SelectionFont.Style & ~style);
                }
            }
            rtbTemp.Select(start, selLength);
            richTextBox1.SelectedRtf = rtbTemp.SelectedRtf;
            richTextBox1.Select(selStart, selLength);
        }

        /// <summary>
        /// changes the background color of the current selection, works on single and multiple selections
        /// </summary>
        /// <param name="newColor">the new color to set</param>
        private void ChangeSelectionBackColor(Color newColor)
        {
            int selStart = richTextBox1.SelectionStart;
            int selLength = richTextBox1.SelectionLength;
            int start = 0;

            // The shortcut is taken only when SelectionFont is non-null, the same test the font
            // methods use, even though only the color changes.
            if (selLength <= 1 && richTextBox1.SelectionFont != null)
            {
                richTextBox1.SelectionBackColor = newColor;
                return;
            }

            rtbTemp.Rtf = richTextBox1.SelectedRtf;
            for (int i = 0; i < selLength; ++i)
            {
                rtbTemp.Select(start + i, 1);
                rtbTemp.SelectionBackColor = newColor;
            }
            rtbTemp.Select(start, selLength);
            richTextBox1.SelectedRtf = rtbTemp.SelectedRtf;
            richTextBox1.Select(selStart, selLength);
        }

        /// <summary>
        /// changes the foreground color of the current selection, works on single and
        /// multiple selections
        /// </summary>
        private void ChangeFontColor(Color newColor)
        {
            int selStart = richTextBox1.SelectionStart;
            int selLength = richTextBox1.SelectionLength;
            int start = 0;

            if (selLength <= 1 && richTextBox1.SelectionFont != null)
            {
                richTextBox1.SelectionColor = newColor;
                return;
            }

            rtbTemp.Rtf = richTextBox1.SelectedRtf;
            for (int i = 0; i < selLength; ++i)
            {
                rtbTemp.Select(start + i, 1);
                rtbTemp.SelectionColor = newColor;
            }
            rtbTemp.Select(start, selLength);
            richTextBox1.SelectedRtf = rtbTemp.SelectedRtf;
            richTextBox1.Select(selStart, selLength);
        }
        #endregion

        #region 相应菜单“撤销”中的各个子菜单
        /// <summary>
        /// The context-menu editing commands reuse the main menu's items through PerformClick, so
        /// each action runs that menu item's own Click handler.
        /// </summary>
        private void ctxMnuUndo_Click(object sender, EventArgs e)
        {
            mnuUndo.PerformClick();
        }
        private void ctxMnuRedo_Click(object sender, EventArgs e)
        {
            mnuRedo.PerformClick();
        }
        private void ctxMnuCut_Click(object sender, EventArgs e)
        {
            mnuCut.PerformClick();
        }
        private void ctxMnuCopy_Click(object sender, EventArgs e)
        {
            mnuCopy.PerformClick();
        }
        private void ctxMnuPaste_Click(object sender, EventArgs e)
        {
            mnuPaste.PerformClick();
        }
        private void ctxMnuDelete_Click(object sender, EventArgs e)
        {
            mnuDelete.PerformClick();
        }
        private void ctxMnuSelectAll_Click(object sender, EventArgs e)
        {
            mnuSelectAll.PerformClick();
        }
        #endregion


        /// <summary>
        /// Recolors syntax in rtbx: lighttype 1 recolors the whole text, and lighttype 2 recolors
        /// only the caret's line. ishligthon stays true during the pass, so
        /// richTextBox1_TextChanged does not start another pass from the edits made here. If
        /// grads.xml is missing from the application directory, Utils.WriteGradsToDisk is called
        /// first. Empty text is skipped.
        /// </summary>
        public void hlight(int lighttype, RichTextBox rtbx)
        {
            ishligthon = true;
            if (!File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "grads.xml"))
            {
                Utils u = new Utils();
                u.WriteGradsToDisk();
            }
            if (rtbx.Text != "")
            {
                int selectionstart = rtbx.SelectionStart;
                int linenow = rtbx.GetLineFromCharIndex(selectionstart);
                switch (lighttype)
                {
                    case 1:

                        // The full pass works on a hidden copy. The whole RTF is copied into
                        // richTempA, colored there and written back in one assignment. Redraw is
                        // suspended with WM_SETREDRAW 0 and restored with 1, so the intermediate
                        // steps are not painted.
                        RichTextBox richTempA = new RichTextBox();
                        string contentA = rtbx.Text;
                        int offsetA = 0;
                        SendMessage(rtbx.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);//不重画控件，从而控件执行变化后画面不变化
                        rtbx.SelectAll();
                        richTempA.SelectedRtf = rtbx.SelectedRtf;
                        richTempA.SelectionStart = offsetA;
                        richTempA.SelectionLength = contentA.Length;
                        // All text is reset to black first, so words that are no longer keywords
                        // lose their color.
                        richTempA.SelectionColor = Color.Black;
                        richTempA.SelectionStart = selectionstart;
                        richTempA.SelectionLength = 0;
                        string[] strArrayA = contentA.Split(new char[] { ' ', '\'', '\n', '=', '(', ')', ',', ';', '%', '\t' });
                        for (int i = 0; i < strArrayA.Length; i++)
                        {
                            // parser.IsKeyWord classifies each token using the current text of
                            // toolStripComboBox1. A non-blank result picks the color: "cmd", "key"
                            // or "scr", with any other non-blank result colored like "cmd".
                            string wordtype = parser.IsKeyWord(strArrayA[i],toolStripComboBox1.Text.Trim());
                            if (wordtype.Trim() != "")
                            {
                                // Each separator is one character, so token i starts at the summed
                                // lengths of tokens 0 to i-1 plus i. Example: "set a=1" splits
                                // into "set", "a", "1"; token 2 starts at 3 + 1 + 2 = 6, and
                                // IndexOf from there finds it at 6.
                                int tokenStart = 0;
                                for (int j = 0; j < i; j++)
                                {
                                    tokenStart += strArrayA[j].Length;
                                }
                                tokenStart += i;
                                int index = contentA.IndexOf(strArrayA[i], tokenStart);
                                Color cl;
                                switch (wordtype)
                                {
                                    case "cmd":
                                        cl = cmdcolor;
                                        break;
                                    case "key":
                                        cl = keycolor;
                                        break;
                                    case "scr":
                                        cl = scrcolor;
                                        break;
                                    default:
                                        cl = cmdcolor;
                                        break;
                                }
                                richTempA.SelectionStart = offsetA + index;
                                richTempA.SelectionLength = strArrayA[i].Length;
                                richTempA.SelectionColor = cl;
                                richTempA.SelectionStart = selectionstart;
                                richTempA.SelectionLength = 0;
                                richTempA.SelectionColor = Color.Black;
                            }
                        }
                        // This pass runs after the keywords and overrides their colors. Green runs
                        // from the first "*" on a line, and separately from the first "#", to the
                        // line's end. Example: in "ab *cd", "*" is at 3, and l = 6 - 3 = 3 colors
                        // "*cd". Line starts come from rtbx.GetFirstCharIndexFromLine.
                        for (int i = 0; i < rtbx.Lines.Length; i++)
                        {
                            string s = rtbx.Lines[i];
                            int index = s.IndexOf("*");
                            if (index > -1)
                            {
                                int l = s.Length - index;
                                index = rtbx.GetFirstCharIndexFromLine(i) + index;
                                richTempA.SelectionStart = index;
                                richTempA.SelectionLength = l;
                                richTempA.SelectionColor = Color.Green;
                                richTempA.SelectionStart = selectionstart;
                                richTempA.SelectionLength = 0;
                                richTempA.SelectionColor = Color.Black;
                            }
                            index = s.IndexOf("#");
                            if (index > -1)
                            {
                                int l = s.Length - index;
                                index = rtbx.GetFirstCharIndexFromLine(i) + index;
                                richTempA.SelectionStart = index;
                                richTempA.SelectionLength = l;
                                richTempA.SelectionColor = Color.Green;
                                richTempA.SelectionStart = selectionstart;
                                richTempA.SelectionLength = 0;
                                richTempA.SelectionColor = Color.Black;
                            }
                        }
                        richTempA.SelectAll();
                        // Replaces rtbx's contents with the colored copy, then restores the caret
                        // and repaints.
                        rtbx.SelectedRtf = richTempA.SelectedRtf;
                        richTempA.Dispose();
                        SendMessage(rtbx.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                        rtbx.SelectionStart = selectionstart;
                        rtbx.Refresh();
                        break;
                    case 2://随时
                        // The per-keystroke pass is disabled while canhlight is false, and it
                        // touches only the caret's line in rtbx itself.
                        if (canhlight == false)
                        {
                            ishligthon = false;
                            return;
                        }
                        // rl is the first character index of the caret's line; it turns offsets
                        // within the line into positions in rtbx.
                        int rl = rtbx.GetFirstCharIndexOfCurrentLine();
                        string nowline = rtbx.Lines[linenow];
                        //以此判断是否是批处理句
                        int index1 = nowline.IndexOf("*");
                        // A line containing "*" is colored green from that character to the end,
                        // and the method returns without keyword coloring. "*" is tested before
                        // "#", so it takes precedence when both occur.
                        if (index1 > -1)
                        {
                            SendMessage(rtbx.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                            int l = nowline.Length - index1;
                            index1 = rtbx.GetFirstCharIndexOfCurrentLine() + index1;
                            rtbx.SelectionStart = index1;
                            rtbx.SelectionLength = l;
                            rtbx.SelectionColor = Color.Green;
                            rtbx.SelectionStart = selectionstart;
                            rtbx.SelectionLength = 0;
                            rtbx.SelectionColor = Color.Black;
                            SendMessage(rtbx.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                            ishligthon = false;
                            return;
                        }
                        index1 = nowline.IndexOf("#");
                        if (index1 > -1)
                        {
                            SendMessage(rtbx.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                            int l = nowline.Length - index1;
                            index1 = rtbx.GetFirstCharIndexOfCurrentLine() + index1;
                            rtbx.SelectionStart = index1;
                            rtbx.SelectionLength = l;
                            rtbx.SelectionColor = Color.Green;
                            rtbx.SelectionStart = selectionstart;
                            rtbx.SelectionLength = 0;
                            rtbx.SelectionColor = Color.Black;
                            SendMessage(rtbx.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                            ishligthon = false;
                            return;
                        }
                        // Otherwise the line is reset to black and its tokens are colored as in
                        // case 1, with offsets relative to rl.
                        SendMessage(rtbx.Handle, WM_SETREDRAW, 0, System.IntPtr.Zero);
                        rtbx.SelectionStart = rl;
                        rtbx.SelectionLength = nowline.Length;
                        rtbx.SelectionColor = Color.Black;
                        rtbx.SelectionStart = selectionstart;
                        rtbx.SelectionLength = 0;
                        string[] strArrayB = nowline.Split(new char[] { ' ', '\'', '\n', '=', '(', ')', ',', ';', '%', '\t' });
                        for (int i = 0; i < strArrayB.Length; i++)
                        {
                            string wordtype = parser.IsKeyWord(strArrayB[i],toolStripComboBox1.Text.Trim());
                            if (wordtype.Trim() != "")
                            {
                                int tokenStart = 0;
                                for (int j = 0; j < i; j++)
                                {
                                    tokenStart += strArrayB[j].Length;
                                }
                                tokenStart += i;
                                int index = nowline.IndexOf(strArrayB[i], tokenStart);
                                Color cl;
                                switch (wordtype)
                                {
                                    case "cmd":
                                        cl = cmdcolor;
                                        break;
                                    case "key":
                                        cl = keycolor;
                                        break;
                                    case "scr":
                                        cl = scrcolor;
                                        break;
                                    default:
                                        cl = cmdcolor;
                                        break;
                                }
                                rtbx.SelectionStart = rl + index;
                                rtbx.SelectionLength = strArrayB[i].Length;
                                rtbx.SelectionColor = cl;
                                rtbx.SelectionStart = selectionstart;
                                rtbx.SelectionLength = 0;
                                rtbx.SelectionColor = Color.Black;
                            }
                        }
                        SendMessage(rtbx.Handle, WM_SETREDRAW, 1, System.IntPtr.Zero);
                        break;
                }
            }
            ishligthon = false;
        }

        /// <summary>
        /// Runs on every edit. The current line is rehighlighted only when nothing is selected, no
        /// highlight pass or paste is under way, and the trimmed line differs from the one recorded
        /// on the previous call (prelinestr). Repeated events that leave the line's trimmed text
        /// unchanged therefore do not recolor it. The changed flag is set at the end of every call.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            int cur = richTextBox1.GetFirstCharIndexOfCurrentLine();
            int selectionstart = richTextBox1.SelectionStart;
            int curLine = richTextBox1.GetLineFromCharIndex(selectionstart);
            // Skips the line-based work when the caret's line index is not within Lines.
            if (richTextBox1.Lines.Length > curLine)
            {
                string curline = richTextBox1.Lines[richTextBox1.GetLineFromCharIndex(cur)];
                RichTextBox richt = (RichTextBox)sender;
                if (!(richTextBox1.SelectedText != string.Empty))
                {
                    if (!ishligthon && !ispaste)
                    {
                        if (curline.Trim() != prelinestr)
                        {
                            hlight(2, richTextBox1);
                        }
                    }
                    prelinestr = curline.Trim();


                    //字典操作相关
                    if (!ishligthon && canauto)
                    {
                        // The popup is found by the name "mylb" among the editor's child controls.
                        // Each new one gets that name so the next call can find and dispose it.
                        Control[] c = richt.Controls.Find("mylb", false);
                        // The popup is disposed without replacement when the editor is empty,
                        // during a paste, or when cantips is off.
                        if (richTextBox1.Text == "" || ispaste || !cantips)
                        {
                            if (c.Length > 0)
                            {
                                c[0].Dispose();
                            }

                        }
                        else
                        {
                            richTextBox1.SelectionStart = selectionstart;
                            richTextBox1.SelectionLength = 0;
                            string[] strarrr = curline.Split(new char[] { ' ', '\'', '\n', '=', '(', ')', ',', ';', '%', '\t' });
                            Intel it = new Intel();
                            ArrayList al = new ArrayList();
                            // Only the last token of the current line is looked up, and only when
                            // it has at least tips_num characters; Intel.getlist(token, mode)
                            // supplies the entries. The old popup is disposed before a new one is
                            // added, and none is shown when getlist returns null.
                            if (strarrr[strarrr.Length - 1].Length >= tips_num)
                            {
                                al = it.getlist(strarrr[strarrr.Length - 1], mode);
                                if (c.Length > 0)
                                {
                                    c[0].Dispose();
                                }
                                if (al != null)
                                {
                                    // lb1 gets the same list as its DataSource alongside the new
                                    // popup.
                                    lb1.TabIndex = 100;
                                    lb1.DataSource = al;
                                    ListBox lb = new ListBox();
                                    lb.Name = "mylb";
                                    lb.DataSource = al;
                                    lb.Show();
                                    lb.TabIndex = 100;
                                    // The popup is placed at the caret's position inside the
                                    // editor, shifted 10 pixels left and 26 down.
                                    lb.Location = richt.GetPositionFromCharIndex(richt.SelectionStart);
                                    lb.Left -= 10;
                                    lb.Top += 26;
                                    lb.Font = new Font("微软雅黑", 9);
                                    richt.Controls.Add(lb);
                                    // A double-click, or pressing the key held in key, applies the
                                    // chosen entry through replacewrd and returns focus to the
                                    // editor.
                                    lb.DoubleClick += new EventHandler(lb_DoubleClick);
                                    lb.PreviewKeyDown += new PreviewKeyDownEventHandler(lb_PreviewKeyDown);
                                }
                            }
                        }
                    }
                }
            }
            // The auto-save timer runs only for a stored article (Tag set); timer1_Tick performs
            // the save.
            isRichTextBoxChanged = true;
            if (richTextBox1.Tag != null)
            {
                //此处实现输入文章内容停止一段时间之后自动保存的功能
                this.timer1.Start();
            }
            richTextBox1.Refresh();
        }
        private void lb_DoubleClick(object sender, EventArgs e)
        {
            replacewrd(richTextBox1);
            richTextBox1.Focus();
        }
        private void lb_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == key)
            {
                replacewrd(richTextBox1);
                richTextBox1.Focus();
            }

        }
        #region 重写主窗体paste操作，对图片识别类型
        /// <summary>
        /// Pastes from the clipboard. A bitmap wider than 553 or taller than 782 is scaled down
        /// with its proportions kept and put back on the clipboard before richTextBox1.Paste, so
        /// the box receives the scaled copy. Other content is pasted as is; it is then highlighted
        /// with hlight(1) if its text is short and the clipboard holds no audio, files or image.
        /// ispaste is set first so TextChanged skips highlighting and the popup. Exceptions are
        /// discarded.
        /// </summary>
        private void Paste()
        {
            ispaste = true;
            IDataObject iData = Clipboard.GetDataObject();
            try
            {
                if (iData.GetDataPresent(DataFormats.Bitmap))
                {
                    Bitmap img = (Bitmap)iData.GetData(DataFormats.Bitmap);
                    double width = img.Width;
                    double height = img.Height;
                    if (width <= 553 && height <= 782)
                    {
                        richTextBox1.Paste();
                    }
                    if (width > 553 && height <= 782)
                    {
                        img = ZoomInFitWidth(img, 553);
                        System.Windows.Forms.Clipboard.SetData(DataFormats.Bitmap, img);
                        richTextBox1.Paste();
                    }
                    if (width <= 553 && height > 782)
                    {
                        img = ZoomInFitHeight(img, 782);
                        System.Windows.Forms.Clipboard.SetData(DataFormats.Bitmap, img);
                        richTextBox1.Paste();
                    }
                    if (width > 553 && height > 782)
                    {
                        // When both sides are too large, the image's width/height ratio is
                        // compared with 553/782 (about 0.707). Example: 2000 × 1000 has ratio 2.0,
                        // so it is fitted to width 553 and height 276. 1000 × 2000 has ratio 0.5,
                        // so it is fitted to height 782 and width 391.
                        double aspectRatio = 553 / 782.0d;
                        double curAspectRatio = width / height;
                        if (aspectRatio <= curAspectRatio)
                        {
                            img = ZoomInFitWidth(img, 553);
                            System.Windows.Forms.Clipboard.SetData(DataFormats.Bitmap, img);
                            richTextBox1.Paste();
                        }
                        else
                        {
                            img = ZoomInFitHeight(img, 782);
                            System.Windows.Forms.Clipboard.SetData(DataFormats.Bitmap, img);
                            richTextBox1.Paste();
                        }
                    }
                }
                else
                {
                    richTextBox1.Paste();
                    string s = Clipboard.GetText();
                    bool iscontainaudioandimg = Clipboard.ContainsAudio() || Clipboard.ContainsFileDropList() || Clipboard.ContainsImage();
                    // s.Length / 1024 is integer division, so text up to 11263 characters (11263 /
                    // 1024 = 10) is highlighted and longer text is not.
                    if (!iscontainaudioandimg && ((s.Length / 1024) <= 10))
                    {
                        hlight(1, richTextBox1);
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Scales to the given width and scales the height by the same factor, truncating it. width
        /// / w divides as double because w is a double. Example: 1106 × 782 fitted to 553 gives 553
        /// × 391.
        /// </summary>
        private System.Drawing.Bitmap ZoomInFitWidth(System.Drawing.Bitmap bitmap, int width)
        {
            double w = bitmap.Width;
            double h = bitmap.Height;
            int hh = (int)(width / w * h);
            return new Bitmap(bitmap, width, hh);
        }
        /// <summary>
        /// Mirror of ZoomInFitWidth: 400 × 1564 fitted to height 782 gives 200 × 782.
        /// </summary>
        private System.Drawing.Bitmap ZoomInFitHeight(System.Drawing.Bitmap bitmap, int height)
        {
            double w = bitmap.Width;
            double h = bitmap.Height;
            int ww = (int)(height / h * w);
            return new Bitmap(bitmap, ww, height);
        }
        #endregion
        #region 处理timer1的代码
        /// <summary>
        /// Saves the open stored article when it has unsaved edits, first stamping the modification
        /// label with the current time in yyyy-MM-dd HH:mm:ss form. The flag is cleared after each
        /// save, so ticks without new edits do nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (richTextBox1.Tag != null)
            {
                if (isRichTextBoxChanged)
                {
                    //在保存之前更新修改时间
                    lblArticleModificationTime.Text = "修改时间：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    articleService.UpdateArticle(richTextBox1);
                    isRichTextBoxChanged = false;
                }
            }
        }
        #endregion
    }
}
