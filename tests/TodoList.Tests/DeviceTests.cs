/*
 * Drives the device program's main form from end to end, against real files in a fresh folder and
 * against the current user's registry. The constructor points the default save path at that
 * folder, sets the trial version, clears the program's registry key, and saves a small task tree
 * and place list as the default files. Start then opens the form and gets past the registration
 * form by choosing the trial. Helpers find tree nodes and list rows, click menu items and reload
 * the saved files, so each test checks both what the form shows and what it wrote to disk.
 */
extern alias device;
using System;
using System.IO;
using System.Windows.Forms;
using Evravel.ToDoList;
using Microsoft.Win32;
using Xunit;
using DeviceMain = device::Evravel.ToDoList.FormMain;
using TodoGlobal = device::Evravel.ToDoList.TodoGlobal;

namespace TodoList.Tests
{
    /// <summary>
    /// The device program, as Program starts it: behind the registration form, in the trial.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and its own
        /// default files.
        /// </summary>
        private string dir = Ui.NewFolder();
        /// <summary>
        /// Set by Start or by a test itself, and disposed in Dispose.
        /// </summary>
        private DeviceMain form;
        private WorkingTasks wt = new WorkingTasks();

        public DeviceTests()
        {
            // This must come before the saves below, because an empty path saves to and loads from
            // the default files in this folder.
            ConstantValue.DefaultSavePath = dir;
            TodoGlobal.version = TodoGlobal.Version.TryTime;
            // Removing the key makes each test start without options written by an earlier test;
            // false keeps a missing key from throwing.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Evravel\ToDoList", false);
            wt.places = new Places();
            // The places are the any-place entry first, then Office, whose key Milk refers to.
            wt.places.Add(ConstantValue.ctAnyPlace);
            wt.places.Add(new Place("Office") { Key = "office" });
            Add(wt.RootTask, "Shopping", Task.enuTmMethod.Interval, Task.enuStatus.Done);
            Add(wt.RootTask.SubTasks.Tasks[0], "Milk", Task.enuTmMethod.Once, Task.enuStatus.ToDo).PlaceKey = "office";
            Add(wt.RootTask, "Report", Task.enuTmMethod.DueTime, Task.enuStatus.Done);
            Add(wt.RootTask, "Call", Task.enuTmMethod.Once, Task.enuStatus.ToDo);
            wt.SaveToFile("");
            wt.places.SaveToFile("");
        }

        /// <summary>
        /// Appends a task under parent and gives every task the same begin time, so the time text
        /// shown in the lists is predictable.
        /// </summary>
        private static Task Add(Task parent, string name, Task.enuTmMethod method, Task.enuStatus status)
        {
            Task t = new Task { Name = name, TmMethod = method, DoneStatus = status, BeginTime = new DateTime(2026, 1, 2, 3, 4, 0) };
            parent.SubTasks.Add(t);
            return t;
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Evravel\ToDoList", false);
        }

        private void Start()
        {
            form = new DeviceMain();
            // The trial button on the registration form lets the main form go on loading.
            Ui.OnShown("FormReg", f => Ui.Click(f, "b_try_Click"));
            form.Show();
        }

        /// <summary>
        /// Searches the task tree by text on the top two levels only; a deeper node gives null.
        /// </summary>
        private TreeNode Node(string name)
        {
            foreach (TreeNode n in form.tv_task.Nodes)
            {
                if (n.Text == name) return n;
                foreach (TreeNode s in n.Nodes) if (s.Text == name) return s;
            }
            return null;
        }

        private ListView List()
        {
            return Ui.Get<ListView>(form, "lv_list");
        }

        /// <summary>
        /// Joins the list row texts, each followed by a semicolon: two rows Milk and Call give
        /// Milk;Call;.
        /// </summary>
        private string Items()
        {
            string s = "";
            foreach (ListViewItem i in List().Items) s += i.Text + ";";
            return s;
        }

        /// <summary>
        /// Reads the default tasks file anew, so the status returned is what the form saved, not
        /// its in-memory copy.
        /// </summary>
        private Task.enuStatus Saved(string name)
        {
            WorkingTasks saved = new WorkingTasks();
            saved.LoadFromFile("");
            return Find(saved.RootTask, name).DoneStatus;
        }

        /// <summary>
        /// Depth-first search by name through every level; the first match wins, and null means
        /// there is none.
        /// </summary>
        private static Task Find(Task parent, string name)
        {
            foreach (Task t in parent.SubTasks.Tasks)
            {
                if (t.Name == name) return t;
                Task found = Find(t, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Fires the named menu item as a user click would.
        /// </summary>
        private void Menu(string item)
        {
            Ui.Get<MenuItem>(form, item).PerformClick();
        }

        [Fact]
        public void StartsBehindRegistrationInTheTrialAndWritesItsOptions()
        {
            form = new DeviceMain();
            string said = null;
            // An invalid code is refused with a message, which said captures; then the trial
            // button lets loading go on.
            Ui.OnShown("FormReg", f =>
            {
                Ui.Get<TextBox>(f, "txt_code").Text = "1234567890";
                Ui.Answer(DialogResult.OK, s => said = s);
                Ui.Click(f, "b_reg_Click");
                Ui.Click(f, "b_try_Click");
            });
            form.Show();
            Assert.Equal("The registration code is not valid.", said);
            Assert.Equal(TodoGlobal.Version.TryTime, TodoGlobal.version);
            Assert.Equal(Task.enuStatus.ToDo, ((Task)Node("Shopping").Tag).DoneStatus);
            Assert.True(Node("Report").Checked);
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Evravel\ToDoList");
            // Loading writes its options to the key: the save folder, the program folder and the
            // trial registration type, with no registration code.
            Assert.Equal(dir, key.GetValue("filepath"));
            Assert.Equal(ConstantValue.AppPath, key.GetValue("apppath"));
            Assert.Equal("0", key.GetValue("regtype"));
            Assert.Null(key.GetValue(ConstantValue.RegCodeName));
            // In the trial, the add-before and add-sub items stay disabled, both in the main menu
            // and in the context menu once it pops up.
            Assert.False(Ui.Get<MenuItem>(form, "m_addtaskbef").Enabled);
            Assert.False(Ui.Get<MenuItem>(form, "m_addtasksub").Enabled);
            Ui.Click(form, "contextMenu_Popup");
            Assert.False(Ui.Get<MenuItem>(form, "m2_addtaskbef").Enabled);
            Assert.False(Ui.Get<MenuItem>(form, "m2_addtasksub").Enabled);
            // The filter offers All first, then the two time methods.
            ComboBox filter = Ui.Get<ComboBox>(form, "cb_filter");
            Assert.Equal(new[] { "All", "DueTime", "Once" }, new[] { filter.Items[0].ToString(), filter.Items[1].ToString(), filter.Items[2].ToString() });
        }

        [Fact]
        public void LeavingRegistrationEndsTheProgram()
        {
            form = new DeviceMain();
            Ui.OnShown("FormReg", f => f.Close());
            // as Show would, without Mono going on to set the menu of the closed form
            Ui.Click(form, "FormMain_Load");
            // Closing the registration form instead of choosing the trial marks the main form to
            // close and leaves no list built.
            Assert.True(form.closetag);
            Assert.Null(Ui.Get<ListView>(form, "lv_list"));
            // the quit it posted ends no later test's dialogs
            Application.DoEvents();
        }

        [Fact]
        public void WithoutAPlacesFileTheAnyPlaceEntryStands()
        {
            // Only the places file is deleted; the tasks file stays.
            File.Delete(dir + "AppPlaces.xml");
            Start();
            // The form's place list then holds the any-place entry alone.
            Assert.Equal(new[] { ConstantValue.ctAnyPlace }, form.workingtasks.places.places);
        }
    
        [Fact]
        public void TaskTabChecksSearchesFiltersAndEndsTheSearch()
        {
            Start();
            // Checking a node saves the task straight away.
            Node("Call").Checked = true;
            Assert.Equal(Task.enuStatus.Done, Saved("Call"));

            TextBox search = Ui.Get<TextBox>(form, "txt_task");
            search.Focus();
            // Typing in the search box and raising the filter change swaps the tree for the result
            // list. The text l matches Milk and Call, but not Shopping or Report.
            search.Text = "l";
            Ui.Click(form, "cb_filter_SelectedIndexChanged");
            Assert.False(form.tv_task.Visible);
            Assert.Equal("Milk;Call;", Items());
            ComboBox filter = Ui.Get<ComboBox>(form, "cb_filter");
            filter.Focus();
            // Index 1 is DueTime, and the only DueTime task is Report.
            filter.SelectedIndex = 1;
            Assert.Equal("Report;", Items());

            // The search icon ends the search and brings back the tree with its three top-level
            // tasks.
            Ui.Click(form, "pic_search_Click");
            Assert.True(form.tv_task.Visible);
            Assert.Equal(3, form.tv_task.Nodes.Count);
        }
    
        [Fact]
        public void ToDoAndDoneTabsListByPlaceAndCheckingMarksDone()
        {
            Start();
            TabControl tabs = Ui.Get<TabControl>(form, "t_main");
            ComboBox place = Ui.Get<ComboBox>(form, "cb_place");
            tabs.SelectedIndex = 1;
            Assert.Equal("Shopping;Milk;Call;", Items());
            Assert.Equal(List().Parent.ClientSize, List().Size);
            // The place box has one entry ahead of the places, so index 2 is Office, where Milk is
            // the only task.
            place.SelectedIndex = 2;
            Assert.Equal("Office", place.Text);
            Assert.Equal("Milk;", Items());
            // Checking a row marks its task Done and saves it.
            List().Items[0].Checked = true;
            Assert.Equal(Task.enuStatus.Done, Saved("Milk"));

            // Tab 2 lists Done tasks: Milk, checked just above, and Report. The third column shows
            // the begin time that Add set.
            tabs.SelectedIndex = 2;
            place.SelectedIndex = 0;
            Assert.Equal("Milk;Report;", Items());
            Assert.Equal("01/02/2026 03:04:00", List().Items[1].SubItems[2].Text);
            place.SelectedIndex = 2;
            Assert.Equal("Milk;", Items());

            TextBox search = Ui.Get<TextBox>(form, "txt_task");
            // On this tab the search box is wider than the place box.
            Assert.True(search.Width > place.Width);
            place.SelectedIndex = 0;
            search.Focus();
            search.Text = "Rep";
            // Typed text takes effect on the input timer's tick, raised here directly, so Rep
            // narrows the Done list to Report.
            Ui.Call(Ui.Get<Timer>(form, "inputTimer"), "OnTick", EventArgs.Empty);
            Assert.Equal("Report;", Items());
        }

        [Fact]
        public void TaskMenuViewsMarksRemovesAndMovesAndSavesAtOnce()
        {
            Start();
            form.tv_task.Focus();
            form.tv_task.SelectedNode = Node("Call");
            Menu("m_todo");
            Assert.Equal(Task.enuStatus.Done, Saved("Call"));
            Menu("m_done");
            Assert.Equal(Task.enuStatus.ToDo, Saved("Call"));

            // Editing through the task form renames the node and saves the new name.
            Ui.OnShown("FormTask", f =>
            {
                Assert.Equal("Call", Ui.Get<TextBox>(f, "txt_name").Text);
                Ui.Get<TextBox>(f, "txt_name").Text = "Call home";
                Ui.Click(f, "b_ok_Click");
            });
            Menu("m_task");
            Assert.Equal("Call home", form.tv_task.SelectedNode.Text);
            Assert.NotNull(Find(Load().RootTask, "Call home"));

            // Yes answers the removal question, so the task leaves both the tree and the file;
            // m_unremove then puts it back as the third top-level node.
            Ui.Answer(DialogResult.Yes);
            form.tv_task.Focus();
            Menu("m_remove");
            Assert.Null(Node("Call home"));
            Assert.Null(Find(Load().RootTask, "Call home"));
            form.tv_task.Focus();
            Menu("m_unremove");
            Assert.Equal("Call home", form.tv_task.Nodes[2].Text);

            // Moving up makes the task second at the top level, and moving down a level puts it
            // under Shopping after Milk. The last two moves end with the top-level order asserted
            // below.
            form.tv_task.SelectedNode = form.tv_task.Nodes[2];
            Menu("m_moveup");
            Assert.Equal("Call home", Load().RootTask.SubTasks.Tasks[1].Name);
            Menu("m_downalevel");
            Assert.Equal("Call home", Load().RootTask.SubTasks.Tasks[0].SubTasks.Tasks[1].Name);
            Menu("m_upalevel");
            Menu("m_movedowm");
            Assert.Equal("Shopping;Call home;Report;", string.Join("", Load().RootTask.SubTasks.Tasks.ConvertAll(t => t.Name + ";")));
        }

        /// <summary>
        /// Reads the default tasks file as it is saved now.
        /// </summary>
        private WorkingTasks Load()
        {
            WorkingTasks saved = new WorkingTasks();
            saved.LoadFromFile("");
            return saved;
        }

        [Fact]
        public void MenuPlacesSettingsLoadHelpAboutAndExit()
        {
            Start();
            // Adding Garden in the places form appends it after Any Place and Office. The place
            // box shows it at index 3 because of its extra first entry.
            Ui.OnShown("FormPlaces", f =>
            {
                Ui.Click(f, "addPlaceToolStripMenuItem_Click");
                Ui.Get<TextBox>(f, "txt_place").Text = "Garden";
                Ui.Click(f, "b_add_Click");
                Ui.Click(f, "b_place_Click");
            });
            Menu("m_places");
            Assert.Equal("Garden", Ui.Get<ComboBox>(form, "cb_place").Items[3].ToString());
            Places saved = new Places();
            saved.LoadFromFile("");
            Assert.Equal("Garden", saved.places[2].Name);

            // With no PC files present, the load only reports that they are missing.
            string said = null;
            Ui.Answer(DialogResult.OK, s => said = s);
            Menu("m_load");
            Assert.StartsWith("Files form PC are not founded", said);
            // Files are created here under the PC names, holding one due task two seconds away,
            // and the Yes answer loads them. The old tree goes to the backup files, and the new
            // task is then reminded and marked Done.
            WorkingTasks pc = new WorkingTasks();
            pc.RootTask.SubTasks.Add(new Task { Name = "From PC", TmMethod = Task.enuTmMethod.DueTime, BeginTime = DateTime.Now.AddSeconds(2) });
            pc.SaveToFile(dir + "AllTasksformpc.xml");
            File.Copy(dir + "AppPlaces.xml", dir + "AllPlacesformpc.xml");
            Ui.Answer(DialogResult.Yes);
            Menu("m_load");
            Assert.Equal("From PC", form.tv_task.Nodes[0].Text);
            Assert.NotNull(Find(LoadFile(dir + "AllTasksbackup.xml"), "Report"));
            Assert.True(File.Exists(dir + "AppPlacesbackup.xml"));
            Task loaded = (Task)form.tv_task.Nodes[0].Tag;
            Ui.Pump(() => loaded.DoneStatus == Task.enuStatus.Done);
            Assert.Contains("From PC", Reminders());

            // Unticking notify and pressing OK saves the setting, which is read back through a
            // fresh Setting.
            Ui.OnShown("FormSettings", f =>
            {
                Ui.Get<CheckBox>(f, "chk_notify").Checked = false;
                Ui.Click(f, "b_ok_Click");
            });
            Menu("m_setting");
            device::Evravel.ToDoList.Setting setting = new device::Evravel.ToDoList.Setting();
            setting.LoadSettings();
            Assert.False(setting.ShowNotify);

            // Ui.Browser gives a file path. Help must lead to that file being written with the
            // help page's name in it, and the page must exist in the program's Help folder.
            string page = Ui.Browser();
            Menu("m_help");
            Ui.Pump(() => File.Exists(page));
            Assert.Contains("Evravel Todo Help.htm", File.ReadAllText(page));
            Assert.True(File.Exists(ConstantValue.AppPath + "Help/Evravel Todo Help.htm"));

            bool about = false;
            // The About form counts as shown once its handler runs, and it is closed right away.
            Ui.OnShown("FormAbout", f => { about = true; f.Close(); });
            Menu("m_about");
            Assert.True(about);

            // This task is added straight to the model and not saved, so only exit can write it to
            // the file.
            form.workingtasks.RootTask.SubTasks.Add(new Task { Name = "Last" });
            Menu("m_exit");
            Assert.NotNull(Find(Load().RootTask, "Last"));
        }

        /// <summary>
        /// Loads the tasks at an explicit path and returns their root.
        /// </summary>
        private static Task LoadFile(string path)
        {
            WorkingTasks w = new WorkingTasks();
            w.LoadFromFile(path);
            return w.RootTask;
        }

        private Task Due(int seconds)
        {
            Task due = Add(wt.RootTask, "Due", Task.enuTmMethod.DueTime, Task.enuStatus.ToDo);
            due.BeginTime = DateTime.Now.AddSeconds(seconds);
            wt.SaveToFile("");
            Start();
            return Find(form.workingtasks.RootTask, "Due");
        }

        /// <summary>
        /// Collects the text of every reminder window and closes each one. OpenForms is copied
        /// first because closing a form during enumeration would change the collection.
        /// </summary>
        private string Reminders()
        {
            string text = "";
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
            {
                if (f.Text == "Reminder") { text += f.Controls[0].Text; f.Close(); }
            }
            return text;
        }

        [Fact]
        public void DueTasksAtEveryLevelAreRemindedAtTheirTimeAndMarkedDoneButOverdueOnesStayToDo()
        {
            // The due tasks are Sub due under Shopping at +2 s, Overdue with the fixed past begin
            // time, Book under Plan at +3 s, and Due at +4 s at the top level.
            Add(wt.RootTask.SubTasks.Tasks[0], "Sub due", Task.enuTmMethod.DueTime, Task.enuStatus.ToDo).BeginTime = DateTime.Now.AddSeconds(2);
            Add(wt.RootTask, "Overdue", Task.enuTmMethod.DueTime, Task.enuStatus.ToDo);
            Add(Add(wt.RootTask, "Plan", Task.enuTmMethod.Once, Task.enuStatus.ToDo), "Book", Task.enuTmMethod.DueTime, Task.enuStatus.ToDo).BeginTime = DateTime.Now.AddSeconds(3);
            Task due = Due(4);
            Task sub = Find(form.workingtasks.RootTask, "Sub due");
            Assert.Equal(Task.enuStatus.ToDo, due.DoneStatus);
            form.tv_task.Focus();
            form.tv_task.SelectedNode = Node("Report");
            Menu("m_done");
            // removing a task drops its sub-tasks' reminders; a task put back is reminded again
            Task book = Find(form.workingtasks.RootTask, "Book");
            foreach (string name in new[] { "Plan", "Due" })
            {
                // Plan and Due are both removed. The single m_unremove below brings back Due, the
                // last one removed, while Plan and its Book stay out.
                form.tv_task.SelectedNode = Node(name);
                Ui.Answer(DialogResult.Yes);
                form.tv_task.Focus();
                Menu("m_remove");
            }
            form.tv_task.Focus();
            Menu("m_unremove");
            // Pumps messages until both reminders have fired.
            Ui.Pump(() => due.DoneStatus == Task.enuStatus.Done && sub.DoneStatus == Task.enuStatus.Done);
            Assert.Equal(Task.enuStatus.Done, due.DoneStatus);
            Assert.Equal(Task.enuStatus.Done, sub.DoneStatus);
            Assert.Equal(Task.enuStatus.ToDo, ((Task)Node("Report").Tag).DoneStatus);
            Assert.Equal(Task.enuStatus.ToDo, Find(form.workingtasks.RootTask, "Overdue").DoneStatus);
            string said = Reminders();
            Assert.Contains("Sub due", said);
            Assert.DoesNotContain("Overdue", said);
            Assert.DoesNotContain("Book", said);
            Assert.Equal(Task.enuStatus.ToDo, book.DoneStatus);
        }

        [Fact]
        public void NoReminderWhileTheSettingIsOff()
        {
            // Notify is turned off in the options before the form starts.
            TodoGlobal.CreateOption("shownotify", "0");
            Task due = Due(2);
            // Waits until a second past the due time.
            DateTime end = DateTime.Now.AddSeconds(3);
            Ui.Pump(() => DateTime.Now > end);
            Assert.Equal(Task.enuStatus.ToDo, due.DoneStatus);
        }

        [Fact]
        public void KeysMoveBetweenListAndTabsAndEnterOpensTheTask()
        {
            Start();
            Ui.Get<TabControl>(form, "t_main").SelectedIndex = 1;
            Ui.Call(form, "FormMain_KeyDown", null, new KeyEventArgs(Keys.Up));
            Assert.True(List().Focused);
            // Down from the last row (Call, the third of three) returns focus to the tab control.
            List().Items[2].Selected = true;
            Ui.Call(form, "FormMain_KeyDown", null, new KeyEventArgs(Keys.Down));
            Assert.True(Ui.Get<TabControl>(form, "t_main").Focused);

            List().Focus();
            string opened = null;
            Ui.OnShown("FormTask", f => { opened = Ui.Get<TextBox>(f, "txt_name").Text; Ui.Click(f, "b_cancel_Click"); });
            // Return opens the task form for the selected row; cancel closes it without any
            // change.
            Ui.Call(form, "FormMain_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.Equal("Call", opened);
        }
    }
}
