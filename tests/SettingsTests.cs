/*
 * Checks that settings written by the settings dialogs come back when the program next starts, and
 * that file associations are added to and removed from the current user's registry classes. The
 * ini tests snapshot Data/Ge.ini as raw bytes first and write them back in a finally, so a failing
 * assert cannot leave changed settings for later tests. Forms are shown and pumped once, then
 * their private controls and click handlers are driven through TestSupport reflection, as a user's
 * clicks would reach them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GsEditor.Tests
{
    public class SettingsTests : ProgramTest
    {
        /// <summary>
        /// Plain concatenation only works because Base ends with a separator, which the ProgramTest
        /// base class appends when the host leaves it off.
        /// </summary>
        static string Ini { get { return TestSupport.Base + "Data/Ge.ini"; } }

        /// <summary>
        /// Show plus one DoEvents lets the form's Load run, so its controls hold the ini values
        /// before the test overwrites them; disposing is left to the caller.
        /// </summary>
        static T Open<T>() where T : Form, new()
        {
            T form = new T();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void SettingsSavedBySyssetApplyAtNextStart()
        {
            byte[] shipped = File.ReadAllBytes(Ini);
            try {
                sysset ss = Open<sysset>();
                TestSupport.Field<CheckBox>(ss, "chkHlight").Checked = false;
                TestSupport.Field<CheckBox>(ss, "chkAuto").Checked = false;
                TestSupport.Field<ComboBox>(ss, "cmbKey").SelectedItem = "Ctrl";
                TestSupport.Field<NumericUpDown>(ss, "numTips").Value = 3;
                TestSupport.Field<ComboBox>(ss, "cmbMode").SelectedItem = "FirstChar";
                // Only the command colour is changed here, so keycolor, left untouched, is
                // expected to read back as Brown after the restart.
                TestSupport.Call(ss, "showcolor", TestSupport.Field<Label>(ss, "lblCmd"), "指令", "Red");
                // The handler is invoked with a null sender and empty args; the settings it saves
                // are then read by a fresh FrmMain, not by any object kept in memory.
                TestSupport.Call(ss, "btnOK_Click", null, EventArgs.Empty);

                FrmMain frm = TestSupport.Start();
                try {
                    Assert.False(TestSupport.Field<bool>(frm, "canhlight"));
                    Assert.False(TestSupport.Field<bool>(frm, "canauto"));
                    // The combo text "Ctrl" is expected to map to Keys.ControlKey, not
                    // Keys.Control.
                    Assert.Equal(Keys.ControlKey, TestSupport.Field<Keys>(frm, "key"));
                    Assert.Equal(3, TestSupport.Field<int>(frm, "tips_num"));
                    Assert.Equal("FirstChar", TestSupport.Field<string>(frm, "mode"));
                    Assert.Equal(Color.Red.ToArgb(), TestSupport.Field<Color>(frm, "cmdcolor").ToArgb());
                    Assert.Equal(Color.Brown.ToArgb(), TestSupport.Field<Color>(frm, "keycolor").ToArgb());
                }
                finally {
                    frm.Dispose();
                }
                // A lone sign for Tips falls back to the list; a misspelt colour name is warned of.
                IniFiles ini = new IniFiles(Ini);
                ini.WriteString("AutoCpl", "Tips", "+");
                ini.WriteString("ColorSet", "KEY", "Bleu");
                // With no answers given, Answer cancels each modal it sees; a count of exactly 1
                // means only one dialog opened during start-up, so the bad Tips value must not
                // raise one of its own.
                Assert.Equal(1, TestSupport.Answer(() => frm = TestSupport.Start()));
                Assert.Equal(1, TestSupport.Field<int>(frm, "tips_num"));
                frm.Dispose();
            }
            finally {
                // Restoring the bytes rather than rewriting keys also keeps the shipped file's
                // encoding and key order.
                File.WriteAllBytes(Ini, shipped);
            }
        }

        [Fact]
        public void ChosenColourIsSavedAsNearestNameFromNameReads()
        {
            // Exact and near matches both give a name: (250, 6, 3) lies a few units from Red's
            // (255, 0, 0), and (0, 0, 120) is closest to Navy's (0, 0, 128).
            Assert.Equal("Red", sysset.colorname(Color.FromArgb(255, 0, 0)));
            Assert.Equal("Red", sysset.colorname(Color.FromArgb(250, 6, 3)));
            Assert.Equal("Navy", sysset.colorname(Color.FromArgb(0, 0, 120)));
        }

        [Fact]
        public void GradsPathsSavedAreWhatTheLaunchersRead()
        {
            byte[] shipped = File.ReadAllBytes(Ini);
            try {
                getgradspath ggp = Open<getgradspath>();
                TestSupport.Field<TextBox>(ggp, "txtGrads").Text = "/opt/grads/grads.exe";
                TestSupport.Field<TextBox>(ggp, "txtGv32").Text = "/opt/grads/gv32.exe";
                TestSupport.Call(ggp, "btnOK_Click", null, EventArgs.Empty);

                IniFiles ini = new IniFiles(TestSupport.Base + "Data\\Ge.ini");
                Assert.Equal("/opt/grads/grads.exe", ini.ReadString("GradsPath", "GradsPath", ""));
                Assert.Equal("/opt/grads/gv32.exe", ini.ReadString("GradsPath", "Gv32Path", ""));
                // A second dialog must fill txtGv32 from the ini on its own Load, which proves the
                // value round-trips through the file.
                using (getgradspath again = Open<getgradspath>()) {
                    Assert.Equal("/opt/grads/gv32.exe", TestSupport.Field<TextBox>(again, "txtGv32").Text);
                }
            }
            finally {
                File.WriteAllBytes(Ini, shipped);
            }
        }

        [Fact]
        public void LinkAssociatesGsAndCtlAndRemovesThemAgain()
        {
            link.setlink();
            try {
                Assert.True(link.islinked());
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Classes\gsedit.ctl\shell\open\command")) {
                    // The open command is the quoted executable path followed by the quoted "%1"
                    // placeholder for the opened file.
                    Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", key.GetValue(""));
                }
            }
            finally {
                // Unlinking in the finally keeps a failed assert from leaving associations in the
                // user's registry.
                link.unlink();
            }
            Assert.False(link.islinked());
            // Both the extension key and the program's own class key must be gone after unlink.
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\.gs"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\gsedit.gs"));
        }

        [Fact]
        public void UnlinkKeepsAnExtensionOwnedByAnotherProgram()
        {
            link.setlink();
            // Pointing .ctl's default value at another class stands in for a second program taking
            // the extension over after setlink.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\.ctl")) {
                key.SetValue("", "other.ctl");
            }
            try {
                link.unlink();
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Classes\.ctl")) {
                    Assert.Equal("other.ctl", key.GetValue(""));
                }
                Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\.gs"));
            }
            finally {
                // Passing false avoids an exception if unlink did delete the key.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\.ctl", false);
            }
        }
    }
}
