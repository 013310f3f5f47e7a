using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Every test works on the one Data folder beside the program: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GsEditor.Tests
{
    /// <summary>
    /// Base of every test class: the program builds its paths as BaseDirectory + "Data\\...", which
    /// needs the trailing separator that the test host leaves off under Mono.
    /// </summary>
    public abstract class ProgramTest
    {
        static ProgramTest()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            if (!domain.BaseDirectory.EndsWith("/")) {
                PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic);
                ((AppDomainSetup)setup.GetValue(domain)).ApplicationBase = domain.BaseDirectory + "/";
            }
        }
    }

    /// <summary>
    /// Reaches the program's private members as its own handlers do, and resets the shipped data.
    /// </summary>
    static class TestSupport
    {
        public static string Base { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>An empty article library, as shipped.</summary>
        public static void EmptyLibrary()
        {
            SqliteHelper.ExecuteNonQuery("DELETE FROM article", null);
        }

        public static string TempFile(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), "gsedit-tests");
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Runs action, answering each modal dialog that opens meanwhile with the next of answers
        /// (Cancel once they run out), and returns how many opened.
        /// </summary>
        public static int Answer(Action action, params DialogResult[] answers)
        {
            List<Form> answered = new List<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate {
                foreach (Form form in Application.OpenForms) {
                    if (form.Modal && !answered.Contains(form)) {
                        form.DialogResult = answered.Count < answers.Length ? answers[answered.Count] : DialogResult.Cancel;
                        answered.Add(form);
                        return;
                    }
                }
            };
            timer.Start();
            try {
                action();
            }
            finally {
                timer.Dispose();
            }
            return answered.Count;
        }

        /// <summary>Shows the main window as Program.Main does and returns it after its Load.</summary>
        public static FrmMain Start(params string[] args)
        {
            FrmMain frm = new FrmMain(args);
            frm.Show();
            Application.DoEvents();
            return frm;
        }
    }
}
