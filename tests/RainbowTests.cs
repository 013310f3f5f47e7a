/*
 * Runs the colour and sequence features of a myrainbow window against its private rs service,
 * mostly through handlers and service methods called by reflection. The constructor opens one
 * window for each test, takes rs and deletes colours 9990 and 9991 and categories h7a and h7b so
 * leftovers from an earlier run cannot change results; Dispose closes the window and deletes them
 * again. Results are read back from listView1, treeView1 and stored articles.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GsEditor.Tests
{
    /// <summary>
    /// 我的彩虹色 (myrainbow) over rainbowservice. Numbers and names used here are kept out of the
    /// way of real entries, and the databases are removed again when the window made them.
    /// </summary>
    public class RainbowTests : ProgramTest, IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so both flags record whether the
        /// files existed before the window was created.
        /// </summary>
        readonly bool hadRgb = File.Exists(TestSupport.Base + "Data/rgb");
        readonly bool hadRainbow = File.Exists(TestSupport.Base + "Data/rainbow");
        readonly myrainbow frm;
        readonly object rs;

        public RainbowTests()
        {
            frm = new myrainbow();
            // Showing the window and pumping messages lets its load handling fill the list and
            // tree before the tests read them.
            frm.Show();
            Application.DoEvents();
            // rs is the window's own service, so deletions through it touch the same stores the
            // window reads.
            rs = TestSupport.Field<object>(frm, "rs");
            TestSupport.Call(rs, "delrgb", 9990);
            TestSupport.Call(rs, "delrgb", 9991);
            TestSupport.Call(rs, "delrainbowcategory", "h7a");
            TestSupport.Call(rs, "delrainbowcategory", "h7b");
        }

        public void Dispose()
        {
            frm.Dispose();
            TestSupport.Call(rs, "delrgb", 9990);
            TestSupport.Call(rs, "delrgb", 9991);
            TestSupport.Call(rs, "delrainbowcategory", "h7a");
            TestSupport.Call(rs, "delrainbowcategory", "h7b");
            if (!hadRgb) File.Delete(TestSupport.Base + "Data/rgb");
            if (!hadRainbow) File.Delete(TestSupport.Base + "Data/rainbow");
        }

        /// <summary>
        /// Returns the listView1 row whose first column is the colour number, or null when no row
        /// has it.
        /// </summary>
        ListViewItem Colour(string num)
        {
            foreach (ListViewItem item in TestSupport.Field<ListView>(frm, "listView1").Items)
                if (item.Text == num) return item;
            return null;
        }

        /// <summary>
        /// Sets the number and the panel colour as a user would pick them, then saves through the
        /// save button's handler.
        /// </summary>
        void DefineColour(int num, Color colour)
        {
            TestSupport.Field<NumericUpDown>(frm, "numericUpDown1").Value = num;
            TestSupport.Field<Panel>(frm, "panel1").BackColor = colour;
            TestSupport.Call(frm, "btnrgbsave_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void ColourIsSavedChangedAndDeletedInTheList()
        {
            DefineColour(9990, Color.FromArgb(10, 20, 30));
            ListViewItem item = Colour("9990");
            // Columns 1 to 3 hold red, green and blue as text, and the row itself is tinted in the
            // colour.
            Assert.Equal(new[] { "10", "20", "30" }, new[] { item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text });
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), item.BackColor.ToArgb());

            item.Selected = true;
            TestSupport.Field<NumericUpDown>(frm, "numericUpDown1").Value = 9991;
            TestSupport.Field<Panel>(frm, "panel1").BackColor = Color.Orange;
            // Updating with the row selected and a new number replaces 9990 rather than adding
            // 9991 beside it.
            TestSupport.Call(frm, "btnrgbupdate_Click", null, EventArgs.Empty);
            Assert.Null(Colour("9990"));
            Assert.Equal(Color.Orange.ToArgb(), Colour("9991").BackColor.ToArgb());

            Colour("9991").Selected = true;
            TestSupport.Call(frm, "btnrgbdel_Click", null, EventArgs.Empty);
            Assert.Null(Colour("9991"));
        }

        [Fact]
        public void AddedColourIsWrittenInItsColourAndSavedWithTheSequence()
        {
            // An empty sequence seq is added under h7a directly, and LoadTree refreshes the tree
            // to show it.
            TestSupport.Call(rs, "addtorainbow", "h7a", "seq", new RichTextBox());
            TestSupport.Call(frm, "LoadTree");
            DefineColour(9990, Color.Red);
            TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
            tree.SelectedNode = tree.Nodes["h7a"].Nodes["seq"];
            Colour("9990").Selected = true;
            // btnadd writes a set rgb line for the selected colour into the open sequence, and
            // btnsave stores the sequence.
            TestSupport.Call(frm, "btnadd_Click", null, EventArgs.Empty);
            TestSupport.Call(frm, "btnsave_Click", null, EventArgs.Empty);

            // The sequence node's Tag holds the article id used to fetch what was saved.
            Article saved = (Article)TestSupport.Call(rs, "GetArticle", (int)tree.SelectedNode.Tag);
            RichTextBox box = new RichTextBox();
            box.LoadFile(new MemoryStream(saved.Content), RichTextBoxStreamType.RichText);
            int at = box.Text.IndexOf("set rgb 9990 255 0 0\n");
            Assert.True(at >= 0);
            // The first seven characters, "set rgb", must be written in red, the colour the line
            // defines.
            box.Select(at, 7);
            Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
        }

        [Fact]
        public void RenamedMovedAndDeletedSequencesShowInTheTree()
        {
            TestSupport.Call(rs, "addtorainbow", "h7a", "one", new RichTextBox());
            TestSupport.Call(rs, "addtorainbow", "h7a", "two", new RichTextBox());
            // one is renamed to uno, two is moved into h7x, and h7x is then renamed to h7b, so two
            // ends up under h7b.
            TestSupport.Call(rs, "UpdaterainbowTitle", "h7a", "one", "uno");
            TestSupport.Call(rs, "updatasinglerainbow", "h7a", "h7x", "two");
            TestSupport.Call(rs, "UpdaterainbowCategory", "h7x", "h7b");
            TestSupport.Call(frm, "LoadTree");
            TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
            Assert.Equal("uno", tree.Nodes["h7a"].Nodes[0].Text);
            Assert.Equal("two", tree.Nodes["h7b"].Nodes[0].Text);

            // Deleting the open sequence empties the box; its category goes with its last entry.
            tree.SelectedNode = tree.Nodes["h7b"].Nodes["two"];
            TestSupport.Call(frm, "btndel_Click", null, EventArgs.Empty);
            // Deleting two, the only entry of h7b, removes the category node as well, while h7a
            // keeps uno.
            Assert.Null(tree.Nodes["h7b"]);
            Assert.Null(TestSupport.Field<RichTextBox>(frm, "richTextBox1").Tag);
            Assert.NotNull(tree.Nodes["h7a"]);
        }
    }
}
