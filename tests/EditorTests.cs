/*
 * Drives the main editor window through its private handlers, called by reflection via
 * TestSupport, and checks what the rich text box, the toolbar buttons, the saved file and helper
 * dialogs end up holding. Each window test starts a FrmMain with TestSupport.Start, sometimes on a
 * temporary file, and disposes it in finally so a failing assertion does not leave the form open.
 * Box and Click are the shared helpers: Box fetches the private text box and Click replays a
 * toolbar click through toolStrip2_ItemClicked. The ruler, editctl and formattran tests build
 * those objects on their own, and the template test writes Data/Ge.ini back afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GsEditor.Tests
{
    public class EditorTests : ProgramTest
    {
        /// <summary>
        /// Every editor test reads and sets text and selection through this private field rather
        /// than through the form's public surface.
        /// </summary>
        static RichTextBox Box(FrmMain frm) { return TestSupport.Field<RichTextBox>(frm, "richTextBox1"); }

        /// <summary>
        /// Passes the button's Owner as sender and wraps the item in ItemClicked arguments, so the
        /// handler gets the same sender and item that a real toolbar click would deliver.
        /// </summary>
        static void Click(FrmMain frm, string button)
        {
            ToolStripItem item = TestSupport.Field<ToolStripItem>(frm, button);
            TestSupport.Call(frm, "toolStrip2_ItemClicked", item.Owner, new ToolStripItemClickedEventArgs(item));
        }

        [Fact]
        public void StyleAndAlignmentButtonsChangeTheSelection()
        {
            FrmMain frm = TestSupport.Start(TestSupport.TempFile("style.gs", "d t\nd u\n"));
            try {
                RichTextBox box = Box(frm);
                ToolStripButton bold = TestSupport.Field<ToolStripButton>(frm, "btnBold");
                // Characters 0 to 2 are "d t", the whole first line without its line break.
                box.Select(0, 3);
                bold.PerformClick();
                // The same range is selected again before each read, so SelectionFont reports the
                // styled characters whatever the click left selected.
                box.Select(0, 3);
                Assert.True(box.SelectionFont.Bold);
                Assert.True(bold.Checked);
                // A second click turns both the bold style and the button's Checked state off
                // again.
                bold.PerformClick();
                box.Select(0, 3);
                Assert.False(box.SelectionFont.Bold);
                Assert.False(bold.Checked);
                // A new family over several chars is applied with no dialog on the way.
                box.Select(0, 3);
                Assert.Equal(0, TestSupport.Answer(() => TestSupport.Call(frm, "ChangeFont", "Serif")));
                // One character inside the range is enough to show the family reached it; the name
                // is compared with a Font built from the same family, so the check still holds
                // when the system substitutes a fallback family for "Serif".
                box.Select(1, 1);
                Assert.Equal(new Font("Serif", 9).Name, box.SelectionFont.Name);
                // Characters 4 to 6 are "d u" on the second line, kept apart from the first line's
                // earlier bold and font changes.
                box.Select(4, 3);
                // Mono's PerformClick raises no ItemClicked, so the toolbar's handler is called as a click would.
                Click(frm, "btnItalic");
                Click(frm, "btnAlignCenter");
                box.Select(4, 3);
                Assert.True(box.SelectionFont.Italic);
                // Underline stays off, so the italic button adds only its own style.
                Assert.False(box.SelectionFont.Underline);
                Assert.Equal(HorizontalAlignment.Center, box.SelectionAlignment);
                // Other toolStrip2 items pass through ItemClicked without touching the styles.
                Click(frm, "btnCopy");
                box.Select(4, 3);
                Assert.True(box.SelectionFont.Italic);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void SaveMenuWritesToTheOpenedFile()
        {
            // The file starts as "d t", so reading "d u" back later shows the save overwrote the
            // opened path.
            string path = TestSupport.TempFile("save.gs", "d t\n");
            FrmMain frm = TestSupport.Start(path);
            try {
                // No file name is given here; mnuSave_Click has to use the path the window was
                // started with.
                Box(frm).Text = "d u";
                TestSupport.Call(frm, "mnuSave_Click", null, EventArgs.Empty);
                // Exact equality means the file holds the plain text with no line end added.
                Assert.Equal("d u", File.ReadAllText(path));
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void DroppedFileOpensInTheEditor()
        {
            string path = TestSupport.TempFile("drop.gs", "'reinit'\n");
            FrmMain frm = TestSupport.Start();
            try {
                // A FileDrop data object carries an array of full paths, the form Windows Forms
                // uses when files are dragged in.
                DataObject data = new DataObject(DataFormats.FileDrop, new string[] { path });
                TestSupport.Call(frm, "richTextBox1_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
                // The caption becomes the dropped file's full path, and the box then holds its
                // text.
                Assert.Equal(path, frm.Text);
                Assert.Contains("'reinit'", Box(frm).Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void EnterKeepsIndentAndIndentsAfterIf()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox box = Box(frm);
                // Two leading spaces and an if header: the expected new line keeps those two
                // spaces and adds four, six in all.
                box.Text = "  if (a = 1)";
                box.Select(box.TextLength, 0);
                // The event object is kept so SuppressKeyPress can be read after the handler has
                // run.
                KeyEventArgs key = new KeyEventArgs(Keys.Return);
                TestSupport.Call(frm, "richTextBox1_KeyDown", box, key);
                // The box may hold line breaks as a bare \n; turning \n into \r\n and then \r\r
                // back into \r gives \r\n whichever form was stored, so "\r\n" stays "\r\n" and
                // "\n" becomes "\r\n".
                Assert.Equal("  if (a = 1)\r\n      ", box.Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));
                // The handler inserts the break and indent itself, and suppressing the key press
                // stops the box from adding a second break.
                Assert.True(key.SuppressKeyPress);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void CancelAtTheSavePromptKeepsTheText()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox box = Box(frm);
                box.Text = "keep me";
                // Answer gets a single Cancel reply; the asserted 1 and the unchanged text show
                // the prompt was answered and nothing was cleared.
                Assert.Equal(1, TestSupport.Answer(() => TestSupport.Call(frm, "createtxt"), DialogResult.Cancel));
                Assert.Equal("keep me", box.Text);
                // Cancel at the prompt opens no new-article dialog after it.
                Assert.Equal(1, TestSupport.Answer(() => TestSupport.Call(frm, "creatdbartical"), DialogResult.Cancel));
                // The changed flag is still set after both cancels, so the unsaved text will be
                // asked about again.
                Assert.True(TestSupport.Field<bool>(frm, "isRichTextBoxChanged"));
                // Yes to saving, then cancelling the save-as dialog, keeps the window open.
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // Two replies: Yes to the save prompt, then Cancel to the save-as dialog that
                // follows because this text has no file yet.
                Assert.Equal(2, TestSupport.Answer(() => TestSupport.Call(frm, "FrmMain_FormClosing", frm, closing), DialogResult.Yes, DialogResult.Cancel));
                // Setting Cancel on the closing arguments keeps the window open with the text
                // still in it.
                Assert.True(closing.Cancel);
                Assert.Equal("keep me", box.Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void UncommentTakesOnlyTheLeadingMarkOfTheCaretOrSelectedLines()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox box = Box(frm);
                // Three lines marked with *, # and indented *; the first two also hold their mark
                // again inside quotes, to show that only the leading mark is taken.
                box.Text = "*'d 2*t'\n#say 'a#b'\n  *x = 1";
                // A caret with no selection on the second line limits the command to that line.
                box.Select(box.Text.IndexOf("#say"), 0);
                TestSupport.Call(frm, "取消注释ToolStripMenuItem_Click", null, EventArgs.Empty);
                // Only the # at the start of the caret's line goes; the one inside 'a#b' and the
                // other two lines stay.
                Assert.Equal(new[] { "*'d 2*t'", "say 'a#b'", "  *x = 1" }, box.Lines);
                box.SelectAll();
                TestSupport.Call(frm, "取消注释ToolStripMenuItem_Click", null, EventArgs.Empty);
                // With everything selected, the leading * goes from each line, even after
                // indentation, the * inside the quotes stays and the already uncommented line is
                // left as it is.
                Assert.Equal(new[] { "'d 2*t'", "say 'a#b'", "  x = 1" }, box.Lines);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void AutoFormatCarriesTheLineAboveAndIndentsAfterIf()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox box = Box(frm);
                // The first line's two-space indent carries down to the if line, and the lines
                // inside the block get two plus four, six spaces.
                box.Text = "  'open m.ctl'\nif (a = 1)\nx = 2\ny = 3\nendif\n'printim a.gif'\nsay 'done'\n";
                TestSupport.Call(frm, "自动修饰ToolStripMenuItem_Click", null, EventArgs.Empty);
                string formatted = box.Text;
                Assert.Equal(new[] { "  'open m.ctl'", "  if (a = 1)", "      x = 2", "      y = 3" }, box.Lines.Take(4));
                // Neither an endif line nor a word holding "if" opens a block.
                Assert.Equal(new[] { "      endif", "      'printim a.gif'", "      say 'done'" }, box.Lines.Skip(4).Take(3));
                // A second run changes nothing, not even the line count.
                TestSupport.Call(frm, "自动修饰ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(formatted, box.Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void RulerDrawsItsTicksAlongTheBottomOnAPartialRepaint()
        {
            // The ruler is never shown; it is painted straight into a bitmap so single pixels can
            // be checked.
            RulerPanel ruler = new RulerPanel { Size = new Size(300, 18) };
            using (Bitmap bmp = new Bitmap(300, 18))
            using (Graphics g = Graphics.FromImage(bmp)) {
                g.Clear(Color.White);
                // The clip rectangle covers only the top-left 40 by 9 pixels, yet the pixel at x
                // 105, row 16 must still come out black, so painting is not limited to
                // ClipRectangle.
                TestSupport.Call(ruler, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 40, 9)));
                // The long tick at 100 pixels runs up from the bottom edge.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(105, 16).ToArgb());
            }
            ruler.Dispose();
        }

        [Fact]
        public void FindReplaceAndReplaceAll()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox box = Box(frm);
                // The letter a appears three times: at the start of the first line and at the end
                // of the next two.
                box.Text = "a = 1\nb = a\nc = a";
                box.Select(0, 0);
                TestSupport.Call(frm, "查找ToolStripMenuItem_Click", null, EventArgs.Empty);
                // The search form is opened without blocking the test and is found among the open
                // forms; Single fails if none or more than one is open.
                search se = Application.OpenForms.OfType<search>().Single();
                // The upper-case "A" still finds the "a" at offset 0, so find ignores case.
                TestSupport.Field<TextBox>(se, "txtFind").Text = "A";
                TestSupport.Field<TextBox>(se, "txtReplace").Text = "x";
                TestSupport.Call(se, "btnFind_Click", null, EventArgs.Empty);
                Assert.Equal(0, box.SelectionStart);
                TestSupport.Call(se, "btnReplace_Click", null, EventArgs.Empty);
                Assert.StartsWith("x = 1", box.Text);
                // After a replace the selection moves on to the next match, the "a" four
                // characters into "b = a".
                Assert.Equal(box.Text.IndexOf("b = a") + 4, box.SelectionStart);
                TestSupport.Call(se, "btnReplaceAll_Click", null, EventArgs.Empty);
                // Replace all also takes the last line's "a", so none is left.
                Assert.DoesNotContain("a", box.Text);
                Assert.Contains("c = x", box.Text);
                // Closing the form keeps it out of Application.OpenForms, where a later Single
                // lookup would otherwise find two.
                se.Close();
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void CtlTemplateEditedInEditctlIsInsertedLineByLine()
        {
            // Ge.ini holds the ctl templates; its text is read first and written back in finally
            // because the test saves a template into it.
            string ini = TestSupport.Base + "Data/Ge.ini";
            string saved = File.ReadAllText(ini);
            FrmMain frm = TestSupport.Start();
            try {
                // addctl inserts the named template's lines into the editor box.
                TestSupport.Call(frm, "addctl", "站点");
                Assert.Contains("dtype station\r\nstnmap ^station.map\r\n", Box(frm).Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));

                editctl ed = new editctl();
                // Choosing a name in cmbName loads that template's lines into txtCtl.
                TestSupport.Field<ComboBox>(ed, "cmbName").SelectedItem = "自定义9";
                TextBox lines = TestSupport.Field<TextBox>(ed, "txtCtl");
                Assert.StartsWith("dset ^data.grd\r\ntitle user template 9\r\n", lines.Text);
                lines.Text = "dset ^my.grd\r\nendvars\r\n";
                TestSupport.Call(ed, "btnSave_Click", null, EventArgs.Empty);
                ed.Dispose();
                // The ini keeps a template on one line, with its lines joined by commas and the
                // trailing empty line dropped: "dset ^my.grd\r\nendvars\r\n" is stored as "dset
                // ^my.grd,endvars".
                Assert.Equal("dset ^my.grd,endvars", new IniFiles(ini).ReadString("Ctl", "自定义9", ""));

                Box(frm).Text = "";
                TestSupport.Call(frm, "addctl", "自定义9");
                // Inserting the template again splits the comma list back into separate lines.
                Assert.StartsWith("dset ^my.grd\r\nendvars\r\n", Box(frm).Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));
            }
            finally {
                frm.Dispose();
                File.WriteAllText(ini, saved);
            }
        }

        [Fact]
        public void FormattranConvertsBothWaysAndHasItsIcon()
        {
            formattran fx = new formattran();
            // towin turns a bare \n into \r\n and leaves an existing \r\n as it is, without
            // doubling the \r.
            Assert.Equal("a\r\nb\r\nc", fx.towin("a\r\nb\nc"));
            // tounix turns \r\n into \n but leaves a bare \r untouched.
            Assert.Equal("a\nb\rc", fx.tounix("a\r\nb\rc"));
            Assert.Equal(new Size(16, 16), fx.Icon.Size);
            fx.Dispose();
        }
    }
}
