/*
 * Checks the completion lists from Intel.getlist, the suggestion list box that pops up while
 * typing, the command search in the main window and the keyword table Parser loads. getlist takes
 * the typed word and a mode: "any" matches anywhere in a command name, "FirstChar" only at its
 * start, and nothing fitting gives null. The window tests start a FrmMain, reach its private
 * controls through TestSupport and dispose the form in finally.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GsEditor.Tests
{
    public class IntelTests : ProgramTest
    {
        [Fact]
        public void SuggestionsPutExactMatchesFirstWithoutDuplicates()
        {
            // In "any" mode "set" also matches "reset", but the exact word is placed at index 0.
            ArrayList any = new Intel().getlist("set", "any");
            Assert.Equal("set", any[0]);
            Assert.Contains("reset", any.Cast<string>());
            // An equal distinct count means no command is listed twice, even when it fits the word
            // in more than one way.
            Assert.Equal(any.Count, any.Cast<string>().Distinct().Count());
            // a shortcut that equals the typed word comes before the commands that merely contain it
            Assert.Equal("display", new Intel().getlist("d", "any")[0]);
        }

        [Fact]
        public void FirstCharModeMatchesOnlyAtTheStart()
        {
            ArrayList first = new Intel().getlist("set", "FirstChar");
            Assert.DoesNotContain("reset", first.Cast<string>());
            Assert.All(first.Cast<string>(), s => Assert.StartsWith("set", s));
        }

        [Fact]
        public void NothingToSuggestGivesNull()
        {
            // A blank or a lone quote gives null, the same as an unknown word, rather than an
            // empty list.
            Assert.Null(new Intel().getlist("zzz", "any"));
            Assert.Null(new Intel().getlist(" ", "any"));
            Assert.Null(new Intel().getlist("'", "any"));
        }

        [Fact]
        public void SuggestionsShowAndAreTakenWithHighlightingOff()
        {
            FrmMain frm = TestSupport.Start();
            try {
                // The private canhlight field is cleared by reflection, so the test shows
                // suggestions still appear with highlighting switched off.
                typeof(FrmMain).GetField("canhlight", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frm, false);
                RichTextBox box = TestSupport.Field<RichTextBox>(frm, "richTextBox1");
                // Setting SelectedText acts like typing "disp"; the window answers by adding a
                // ListBox named mylb to the box's own controls.
                box.SelectedText = "disp";
                Control[] list = box.Controls.Find("mylb", false);
                Assert.Equal("display", ((ListBox)Assert.Single(list)).Items[0]);
                // Double-clicking the list replaces the partial word with the chosen one instead
                // of appending to it.
                TestSupport.Call(frm, "lb_DoubleClick", list[0], System.EventArgs.Empty);
                Assert.Equal("display", box.Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void WordSearchFindsByNameOrByDescription()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox output = TestSupport.Field<RichTextBox>(frm, "ser_out");
                Label label = TestSupport.Field<Label>(frm, "label1");
                // The default search is by name; each hit is a numbered entry with a description
                // line and, further on, its shortcut.
                frm.search("display");
                Assert.StartsWith("1、display\n  描述：  显示表达式的图形\n", output.Text);
                Assert.Contains("快捷组合：d", output.Text);

                // rabtn_mohu turns on matching against descriptions, so a word found only in
                // descriptions brings up several commands.
                TestSupport.Field<RadioButton>(frm, "rabtn_mohu").PerformClick();
                frm.search("图片");
                Assert.Contains("、printim\n", output.Text);
                Assert.Contains("、gxprint\n", output.Text);
                Assert.Equal("为您找到如下结果：", label.Text);

                // A term with no hits changes label1 to the not-found text.
                frm.search("没有这个词");
                Assert.Equal("未找到符合条件的结果！", label.Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void ReverseSearchAndEmptySearchFinish()
        {
            FrmMain frm = TestSupport.Start();
            try {
                RichTextBox output = TestSupport.Field<RichTextBox>(frm, "ser_out");
                TextBox box = TestSupport.Field<TextBox>(frm, "textBox1");
                TestSupport.Field<RadioButton>(frm, "rabtn_mohu").PerformClick();
                frm.search("png");
                // Selecting a command name in the results and running 反搜 copies it into textBox1
                // and searches again, so the output restarts at entry 1.
                output.Select(output.Text.IndexOf("printim"), 7);
                TestSupport.Call(frm, "反搜ToolStripMenuItem_Click", null, System.EventArgs.Empty);
                Assert.Equal("printim", box.Text);
                Assert.StartsWith("1、printim\n", output.Text);

                box.Text = "";
                // An empty search box still finishes with output instead of clearing it.
                TestSupport.Call(frm, "btn_s_Click", null, System.EventArgs.Empty);
                Assert.NotEqual("", output.Text);
            }
            finally {
                frm.Dispose();
            }
        }

        [Fact]
        public void KeywordsIgnoreCaseAndCarryTheirType()
        {
            Parser parser = new Parser();
            // Keywords are loaded per language name, and IsKeyWord is asked with the same name.
            parser.loadkeywrd("grads脚本");
            // Case is ignored and each word reports its group, cmd, key or scr; "displays" gives
            // an empty string, so only whole words match.
            Assert.Equal("cmd", parser.IsKeyWord("DISPLAY", "grads脚本"));
            Assert.Equal("key", parser.IsKeyWord("While", "grads脚本"));
            Assert.Equal("scr", parser.IsKeyWord("sublin", "grads脚本"));
            Assert.Equal("", parser.IsKeyWord("displays", "grads脚本"));
            // No fortran keyword file ships: its language reads the default grads one.
            parser = new Parser();
            parser.loadkeywrd("fortran");
            Assert.Equal("cmd", parser.IsKeyWord("display", "fortran"));
        }
    }
}
