/*
 * Checks FrmMain's two start-up paths: with no argument it shows the article library as a tree,
 * and with a file path it loads that file and colours its text.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace GsEditor.Tests
{
    public class StartTests : ProgramTest
    {
        [Fact]
        public void StartsWithoutFileAndShowsLibraryTree()
        {
            // Clearing the article table first makes the one added article the only entry, so the
            // tree's first node is known.
            TestSupport.EmptyLibrary();
            new ArticleService().AddArticle("脚本", "画图", new RichTextBox { Text = "d t" });
            FrmMain frm = TestSupport.Start();
            try {
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                // The category is expected as the node's Name and the title as its child's Text.
                Assert.Equal("脚本", tree.Nodes[0].Name);
                Assert.Equal("画图", tree.Nodes[0].Nodes[0].Text);
                Assert.Equal("grads脚本", TestSupport.Field<ToolStripComboBox>(frm, "toolStripComboBox1").Text);
                Assert.Equal("gsedit", frm.Text);
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void StartsWithFileOpenedAndHighlighted()
        {
            string path = TestSupport.TempFile("start.gs", "* plot\n'open model.ctl'\n'display t'\n");
            FrmMain frm = TestSupport.Start(path);
            try {
                RichTextBox box = TestSupport.Field<RichTextBox>(frm, "richTextBox1");
                Assert.Equal(path, frm.Text);
                Assert.Contains("'display t'", box.Text);
                box.Select(box.Text.IndexOf("display"), 7);
                // The GrADS command inside quotes is expected blue; selecting the first six
                // characters covers the "* plot" comment line, which is expected green.
                Assert.Equal(Color.FromName("Blue").ToArgb(), box.SelectionColor.ToArgb());
                box.Select(0, 6);
                Assert.Equal(Color.Green.ToArgb(), box.SelectionColor.ToArgb());
            }
            finally {
                frm.Dispose();
            }
        }
    }
}
