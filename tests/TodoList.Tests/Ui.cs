using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TodoList.Tests
{
    /// <summary>
    /// Drives the forms as a user would: calls their handlers, and answers the dialogs they open.
    /// </summary>
    static class Ui
    {
        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static T Get<T>(object o, string field)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        private static System.Collections.Generic.List<Form> answered = new System.Collections.Generic.List<Form>();

        public static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs answer on the next form whose type is named typename once it shows, e.g. inside the
        /// modal loop of the dialog that shows it.
        /// </summary>
        public static void OnShown(string typename, Action<Form> answer)
        {
            OnShown(f => f.GetType().Name == typename, answer);
        }

        public static void OnShown(Func<Form, bool> which, Action<Form> answer)
        {
            Timer timer = new Timer();
            Form seen = null;
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // answered a tick after it shows, once it has settled
                    if (which(f) && f.Visible && !answered.Contains(f) && seen != f)
                    {
                        seen = f;
                        return;
                    }
                    if (which(f) && f.Visible && !answered.Contains(f))
                    {
                        answered.Add(f);
                        EventHandler hidden = null;
                        hidden = delegate { answered.Remove(f); f.VisibleChanged -= hidden; };
                        f.VisibleChanged += hidden;
                        timer.Dispose();
                        answer(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box; its text goes to said.
        /// </summary>
        public static void Answer(DialogResult result, Action<string> said = null)
        {
            OnShown("MessageBoxForm", delegate (Form f)
            {
                if (said != null) said(Get<string>(f, "msgbox_text"));
                f.DialogResult = result;
            });
        }

        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Puts a browser on PATH that writes the page it was asked for into the file returned.
        /// </summary>
        public static string Browser()
        {
            string dir = NewFolder();
            File.WriteAllText(dir + "iexplore.exe", "#!/bin/sh\necho \"$1\" > " + dir + "page\n");
            System.Diagnostics.Process.Start("chmod", "+x " + dir + "iexplore.exe").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return dir + "page";
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "todo" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
