using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AdministrationTool.Tests
{
    /// <summary>
    /// A copy of the stand-in installation at one place for the whole run, since the static
    /// constructors read its path once.
    /// </summary>
    static class Installation
    {
        public static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "vms-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string Settings = Path.Combine(Path.GetDirectoryName(typeof(SeeTecAdministration).Assembly.Location), "VMS_Administration.xml");

        static Installation()
        {
            Environment.SetEnvironmentVariable("VMS_INSTALLATION_DIRECTORY", Root);
        }

        /// <summary>
        /// A fresh copy, no language setting, no login, the thread in the invariant culture.
        /// </summary>
        public static void Reset()
        {
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            Process.Start("cp", string.Format("-r \"{0}/stubs/installation\" \"{1}\"", Repository, Root)).WaitForExit();
            File.Delete(Settings);
            SeeTecAdministration.InstallationGUID = Guid.Empty;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public static string Conf(string name)
        {
            return File.ReadAllText(Path.Combine(Root, "conf", name));
        }

        public static void EditConf(string name, string from, string to)
        {
            string path = Path.Combine(Root, "conf", name);
            File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
        }
    }

    static class Ui
    {
        /// <summary>
        /// Runs the action and answers the modal windows that it opens, in turn: each answer may
        /// fill its window and gives the result that closes it (None: the answer closed it).
        /// Returns the caption and message of each window answered, and the type of every other
        /// window seen. A modal window that appears once the answers are used up is closed, and
        /// fails the test.
        /// </summary>
        public static List<string> Answer(Action action, params Func<Form, DialogResult>[] answers)
        {
            List<string> seen = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> handled = new HashSet<Form>();
            List<string> unexpected = new List<string>();
            int next = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    handled.RemoveWhere(f => !f.Visible);
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.Modal && !handled.Contains(f) && !before.Contains(f)))
                    {
                        handled.Add(form);
                        seen.Add(form.GetType().Name);
                    }
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !handled.Contains(f));
                    if (dialog != null)
                    {
                        handled.Add(dialog);
                        FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        string shown = dialog.Text + ": " + (message == null ? dialog.GetType().Name : message.GetValue(dialog));
                        if (next == answers.Length)
                        {
                            unexpected.Add(shown);
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        seen.Add(shown);
                        DialogResult result = answers[next++](dialog);
                        if (result != DialogResult.None)
                        {
                            dialog.DialogResult = result;
                        }
                    }
                };
                timer.Start();
                action();
                for (DateTime until = DateTime.Now.AddSeconds(10); next < answers.Length && DateTime.Now < until; Thread.Sleep(10))
                {
                    Application.DoEvents();
                }
            }
            Assert.True(unexpected.Count == 0, "unexpected windows: " + string.Join(" | ", unexpected));
            Assert.True(next == answers.Length, "windows answered: " + string.Join(" | ", seen));
            return seen;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] arguments)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Builds the main form on the installation and shows it, answering the startup warning.
        /// </summary>
        public static SeeTecAdministration OpenMainForm()
        {
            SeeTecAdministration form = new SeeTecAdministration();
            Answer(() => form.Show(), f => DialogResult.OK);
            return form;
        }

        /// <summary>
        /// Clicks the tree node with that key, which opens and selects its tab.
        /// </summary>
        public static TabPage OpenTab(SeeTecAdministration form, string key)
        {
            TreeView tree = Field<TreeView>(form, "treeView");
            Call(form, "TreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[key], MouseButtons.Left, 1, 0, 0));
            return Field<TabControl>(form, "tabControl1").SelectedTab;
        }

        /// <summary>
        /// The MDS page's zone list, "path size" per row.
        /// </summary>
        public static string[] Zones(MultimediaDatabasePage page)
        {
            return Field<ListView>(page, "zoneListView").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
        }

        public static void Save(SeeTecAdministration form)
        {
            Field<ToolStripMenuItem>(form, "saveToolStripMenuItem").PerformClick();
        }

        /// <summary>
        /// Hosts a page in a shown window, so that its buttons can be clicked.
        /// </summary>
        public static T Host<T>(T page) where T : Control
        {
            Form form = new Form();
            form.Controls.Add(page);
            form.Show();
            return page;
        }
    }
}
