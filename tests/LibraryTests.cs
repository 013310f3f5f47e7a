/*
 * Exercises the article library: ArticleService keeps titled rich text articles under categories
 * in a SQLite store, and FrmMain shows them as a category tree. Most tests empty the library, add
 * articles through Add, start the window, fill a dialog's private controls, press OK through Ok
 * and then call the window's Closed handler for that dialog, the way closing it would. The library
 * is emptied again in finally so no test sees another's articles. The last test deletes the SQLite
 * driver file and waits for the running window to write it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GsEditor.Tests
{
    public class LibraryTests : ProgramTest
    {
        /// <summary>
        /// The assertions read through this same service what the window wrote, so both sides go
        /// through one store.
        /// </summary>
        readonly ArticleService service = new ArticleService();

        void Add(string category, string title)
        {
            // The title doubles as the text, giving each stored article non-empty content that can
            // be told apart.
            service.AddArticle(category, title, new RichTextBox { Text = title });
        }

        static void Ok(Form dialog)
        {
            // OK is pressed by calling its click handler, which fills the dialog's result
            // properties without the dialog ever being shown.
            TestSupport.Call(dialog, "btnOK_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void NewArticleIsStoredThenSelectedAndOpened()
        {
            TestSupport.EmptyLibrary();
            Add("脚本", "旧");
            FrmMain frm = TestSupport.Start();
            try {
                FrmNew dlg = new FrmNew("New", "脚本", null);
                TestSupport.Field<TextBox>(dlg, "txtTitle").Text = "画图";
                Ok(dlg);
                Assert.True(dlg.IsArticleAdded);
                // The dialog is passed as sender, as the Closed event would, so the window acts on
                // the finished dialog.
                TestSupport.Call(frm, "frmNew_Closed", dlg, EventArgs.Empty);
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                Assert.Equal("画图", tree.SelectedNode.Name);
                // The caption names the open article as category and title inside "gsedit -
                // [...]".
                Assert.Equal("gsedit - [脚本\\画图]", frm.Text);
                // The box's Tag holds the open article's id, so a non-null Tag shows the new
                // article was opened.
                Assert.NotNull(TestSupport.Field<RichTextBox>(frm, "richTextBox1").Tag);
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void AutosaveStoresTheOpenArticle()
        {
            TestSupport.EmptyLibrary();
            Add("脚本", "画图");
            FrmMain frm = TestSupport.Start();
            try {
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                tree.SelectedNode = tree.Nodes["脚本"].Nodes["画图"];
                RichTextBox box = TestSupport.Field<RichTextBox>(frm, "richTextBox1");
                box.Text = "'d t'";
                // Calling the timer's Tick handler runs one autosave at once instead of waiting
                // for the interval.
                TestSupport.Call(frm, "timer1_Tick", null, EventArgs.Empty);
                RichTextBox stored = new RichTextBox();
                // Content holds RTF bytes, so it is loaded back as rich text to compare plain
                // text; the id comes from the box's Tag.
                stored.LoadFile(new MemoryStream(service.GetArticle(Convert.ToInt32(box.Tag)).Content), RichTextBoxStreamType.RichText);
                // TrimEnd drops the line end the rich text round trip can add.
                Assert.Equal("'d t'", stored.Text.TrimEnd());
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void KeywordMatchesPercentUnderscoreAndBackslashLiterally()
        {
            TestSupport.EmptyLibrary();
            // Each title holding %, _ or \ has a twin that only a wildcard or escape reading of
            // the search text would match: "_50%" read as a pattern would also match "rainx500".
            Add("a", "rain_50%");
            Add("b", "rainx500");
            Add("a", @"path\dir");
            Add("a", "pathxdir");
            FrmMain frm = TestSupport.Start();
            try {
                FrmSearch dlg = new FrmSearch();
                TestSupport.Field<CheckBox>(dlg, "chkKeyword").Checked = true;
                TestSupport.Field<TextBox>(dlg, "txtKeyword").Text = "_50%";
                Ok(dlg);
                Assert.Equal("ByKeyword", dlg.SearchType);
                // Only category a is returned, because the literal text does not match the twin in
                // b.
                Assert.Equal(new List<string> { "a" }, dlg.CategoryList);
                TestSupport.Call(frm, "frmSearch_Closed", dlg, EventArgs.Empty);
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                Assert.Single(tree.Nodes);
                Assert.Equal("rain_50%", tree.Nodes["a"].Nodes[0].Name);
                // Searching for h\d finds only the title with a real backslash, not pathxdir.
                Assert.Equal(new[] { @"path\dir" }, service.GetArticles("a", @"h\d").ConvertAll(x => x.Title));
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void DateRangeTakesTheWholeLastDay()
        {
            TestSupport.EmptyLibrary();
            Add("a", "late");
            Add("a", "next");
            Add("b", "other");
            // Creation times are set directly in SQL: two articles at half past eleven at night on
            // the last day of the range, and next at midnight just after it.
            SqliteHelper.ExecuteNonQuery("UPDATE article SET creationTime = '2025-01-20 23:30:00' WHERE title <> 'next'", null);
            SqliteHelper.ExecuteNonQuery("UPDATE article SET creationTime = '2025-01-21 00:00:00' WHERE title = 'next'", null);
            FrmMain frm = TestSupport.Start();
            try {
                FrmSearch dlg = new FrmSearch();
                TestSupport.Field<CheckBox>(dlg, "chkCategory").Checked = true;
                TestSupport.Field<ComboBox>(dlg, "cmbCategory").SelectedItem = "a";
                TestSupport.Field<CheckBox>(dlg, "chkTime").Checked = true;
                TestSupport.Field<DateTimePicker>(dlg, "dtpStart").Value = new DateTime(2025, 1, 1);
                // The end picker holds only a date; the dialog stretches it to 23:59:59 on that
                // day, so late stays inside the range and next falls just outside.
                TestSupport.Field<DateTimePicker>(dlg, "dtpEnd").Value = new DateTime(2025, 1, 20);
                Ok(dlg);
                Assert.Equal("ByCategoryAndCreationTime", dlg.SearchType);
                Assert.Equal("2025-01-01 00:00:00", dlg.StartTime);
                Assert.Equal("2025-01-20 23:59:59", dlg.EndTime);
                TestSupport.Call(frm, "frmSearch_Closed", dlg, EventArgs.Empty);
                // With category and time both checked, other is excluded by its category and next
                // by its time, leaving only late.
                TreeNodeCollection found = TestSupport.Field<TreeView>(frm, "treeView1").Nodes["a"].Nodes;
                Assert.Single(found);
                Assert.Equal("late", found[0].Name);
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void CategoryRenameAndDeleteReachEveryArticle()
        {
            TestSupport.EmptyLibrary();
            Add("old", "x");
            Add("old", "y");
            Add("keep", "z");
            FrmMain frm = TestSupport.Start();
            try {
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                tree.SelectedNode = tree.Nodes["old"];
                // The rename dialog is opened with "Parent" and the old name of the selected
                // top-level category node.
                FrmRename dlg = new FrmRename("Parent", "old", "");
                TestSupport.Field<TextBox>(dlg, "txtName").Text = "new";
                Ok(dlg);
                TestSupport.Call(frm, "frmRename_Closed", dlg, EventArgs.Empty);
                Assert.Equal("new", tree.Nodes[0].Name);
                // Both articles moved under the new name, so the rename reaches every article in
                // the category.
                Assert.Equal(2, service.GetArticles("new").Count);
                // The asserted 2 matches the two articles under the category; keep is left
                // untouched.
                Assert.Equal(2, service.DeleteCategory("new"));
                Assert.Equal(new List<string> { "keep" }, service.GetCategories());
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void MoveListsOtherCategoriesOrSaysTooFew()
        {
            TestSupport.EmptyLibrary();
            Add("a", "x");
            FrmMain frm = TestSupport.Start();
            try {
                ToolStripComboBox target = TestSupport.Field<ToolStripComboBox>(frm, "toolStripComboBox2");
                // With a single category there is nowhere to move to: the target combo shows 类别太少
                // and is disabled, while toolStripComboBox1 stays enabled.
                TestSupport.Call(frm, "转存TToolStripMenuItem_MouseEnter", null, EventArgs.Empty);
                Assert.Equal("类别太少", target.Items[0]);
                Assert.False(target.Enabled);
                Assert.True(TestSupport.Field<ToolStripComboBox>(frm, "toolStripComboBox1").Enabled);
                Add("b", "y");
                // The tree is reloaded so it holds b before an article is selected.
                TestSupport.Call(frm, "LoadTree", service.GetCategories(), "ByCategory", null, null, null);
                TreeView tree = TestSupport.Field<TreeView>(frm, "treeView1");
                tree.SelectedNode = tree.Nodes["a"].Nodes["x"];
                TestSupport.Call(frm, "转存TToolStripMenuItem_MouseEnter", null, EventArgs.Empty);
                Assert.True(target.Enabled);
                // The selected article sits in a, so b, the only other category, is offered and
                // already chosen.
                Assert.Equal("b", target.Text);
                // Closing the drop-down performs the move, after which x exists under b.
                TestSupport.Call(frm, "toolStripComboBox2_DropDownClosed", null, EventArgs.Empty);
                Assert.True(service.IsArticleExist("b", "x"));
            }
            finally {
                frm.Dispose();
                TestSupport.EmptyLibrary();
            }
        }

        [Fact]
        public void DeletedDriverIsWrittenBack()
        {
            string driver = TestSupport.Base + "System.Data.SQLite.dll";
            // The driver's bytes are kept so finally can put the file back if the window did not.
            byte[] original = File.ReadAllBytes(driver);
            FrmMain frm = TestSupport.Start();
            try {
                File.Delete(driver);
                // Polls up to 50 times at 100 ms, about five seconds, for the running window to
                // write the file back.
                for (int i = 0; i < 50 && !File.Exists(driver); i++) {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.True(File.Exists(driver));
            }
            finally {
                frm.Dispose();
                if (!File.Exists(driver)) {
                    File.WriteAllBytes(driver, original);
                }
            }
        }
    }
}
