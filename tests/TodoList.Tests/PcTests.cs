using System;
using System.IO;
using System.Windows.Forms;
using Evravel.ToDoList;
using Microsoft.Win32;
using TodoList_for_PC;
using Xunit;

namespace TodoList.Tests
{
    /// <summary>
    /// The PC program, as Program starts it, with the device (this machine's registry and a
    /// folder) cradled.
    /// </summary>
    public class PcTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own new folder, whose path ends in a separator, so file
        /// names are appended directly as device + name.
        /// </summary>
        private string device = Ui.NewFolder();
        /// <summary>
        /// Set by Start; a test that calls Start again disposes the earlier form itself, since
        /// Dispose reaches only the last one.
        /// </summary>
        private FormMain form;

        public PcTests()
        {
            // A fresh working directory per test; the download test expects a Temp folder holding
            // AllTasks.xml to appear beneath it after a load.
            Environment.CurrentDirectory = Ui.NewFolder();
            // The false argument keeps the delete from throwing when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Evravel\ToDoList", false);
            WorkingTasks wt = new WorkingTasks();
            wt.places = new Places();
            wt.places.Add(ConstantValue.ctAnyPlace);
            foreach (string name in new[] { "Shopping", "Report" })
            {
                wt.RootTask.SubTasks.Add(new Task { Name = name });
            }
            // Milk is the only done task, nested under Shopping; tests reach it as
            // Node("Shopping/Milk") and expect its tree node to be checked.
            wt.RootTask.SubTasks.Tasks[0].SubTasks.Add(new Task { Name = "Milk", Urgency = 2, DoneStatus = Task.enuStatus.Done });
            // These two names are the files the load handler is expected to read from the folder
            // that Cradle stores in the registry.
            wt.SaveToFile(device + "AllTasks.xml");
            wt.places.SaveToFile(device + "AppPlaces.xml");
        }

        public void Dispose()
        {
            // form is null when a test never called Start.
            if (form != null) form.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Evravel\ToDoList", false);
        }

        private void Cradle(string regtype)
        {
            // CreateSubKey opens the key when it already exists, so calling Cradle twice, as the
            // upload test does, just overwrites the three values.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Evravel\ToDoList");
            key.SetValue("filepath", device);
            key.SetValue("apppath", device);
            // The tests use "1" for a device that loads and "3" for one that is expected to show
            // the expiry notice.
            key.SetValue("regtype", regtype);
            key.Close();
        }

        private void Start()
        {
            form = new FormMain();
            form.Show();
            Ui.Click(form, "loadTaskToolStripMenuItem_Click");
        }

        /// <summary>
        /// Walks a slash-separated path one level at a time, matching node text exactly; when names
        /// repeat at a level the last match wins, and a missing segment returns null, which tests
        /// use to assert a removal. Example: "Shopping/Milk" finds Shopping among the roots, then
        /// Milk among its children.
        /// </summary>
        private TreeNode Node(string path)
        {
            TreeNodeCollection nodes = form.tv_task.Nodes;
            TreeNode found = null;
            foreach (string name in path.Split('/'))
            {
                found = null;
                foreach (TreeNode n in nodes) if (n.Text == name) found = n;
                if (found == null) return null;
                nodes = found.Nodes;
            }
            return found;
        }

        private string Status()
        {
            // Item 1 of the status strip holds the messages the tests compare.
            return Ui.Get<StatusStrip>(form, "statusStrip").Items[1].Text;
        }

        private void Select(string path)
        {
            // The tree gets focus before its selection changes, as a user's click on a node would
            // give it.
            form.tv_task.Focus();
            form.tv_task.SelectedNode = Node(path);
        }

        [Fact]
        public void StartsWithTabsAndAsksToCradleTheDevice()
        {
            Start();
            TabControl tabs = Ui.Get<TabControl>(form, "tab_task");
            Assert.Equal(new[] { "Task", "ToDo", "Done" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text });
            Assert.True(Ui.Get<Panel>(form, "p_taskform").Visible);
            // With no key present, the load is expected to leave the tree empty and ask for the
            // device in the status strip.
            Assert.Equal("Please cradle your device", Status());
            Assert.Empty(form.tv_task.Nodes);
        }

        [Fact]
        public void DownloadsTheDeviceTasksAndFallsBackToTheBackup()
        {
            Cradle("1");
            Start();
            Assert.Equal("Tasks load completed", Status());
            Assert.Equal(2, form.tv_task.Nodes.Count);
            Assert.True(Node("Shopping/Milk").Checked);
            Assert.False(form.needsave);
            // The load leaves a copy of the tasks under Temp in the working directory.
            Assert.True(File.Exists(Path.Combine(Environment.CurrentDirectory, "Temp", "AllTasks.xml")));
            string asked = null;
            // The answer is queued before the tick, which is expected to raise no box; the same
            // queued answer is then taken by the reload question from the next load click.
            Ui.Answer(DialogResult.No, s => asked = s);
            Ui.Call(form, "timer1_Tick", Ui.Get<Timer>(form, "timer1"), EventArgs.Empty);
            Assert.Null(asked);
            Ui.Click(form, "loadTaskToolStripMenuItem_Click");
            Assert.Equal("Reload your tasks from device?", asked);
            form.Dispose();

            // With AllTasks.xml renamed to .bak, a fresh form still shows both roots, so the
            // loader is expected to fall back to the backup name.
            File.Move(device + "AllTasks.xml", device + "AllTasks.bak");
            Start();
            Assert.Equal(2, form.tv_task.Nodes.Count);
            form.Dispose();

            // the device writes its tasks only after the first tick found none
            File.Move(device + "AllTasks.bak", device + "Later.xml");
            Start();
            Assert.Empty(form.tv_task.Nodes);
            File.Move(device + "Later.xml", device + "AllTasks.xml");
            // No answer is queued for this click, so it finishes only if loading into an empty
            // tree asks nothing.
            Ui.Click(form, "loadTaskToolStripMenuItem_Click");
            Assert.Equal(2, form.tv_task.Nodes.Count);
        }

        [Fact]
        public void ExpiredDeviceGivesTheNoticeAndLoadsNothing()
        {
            // Regtype "3" is expected to raise two message boxes, so two answers are queued; said
            // concatenates both texts and only its start is checked.
            Cradle("3");
            string said = "";
            Ui.Answer(DialogResult.OK, s => said += s);
            Ui.Answer(DialogResult.OK, s => said += s);
            Start();
            Assert.StartsWith("The software has expired", said);
            Assert.Empty(form.tv_task.Nodes);
        }

        [Fact]
        public void UploadWritesTheEditsForTheDevice()
        {
            // A fresh default save path lets the next assertion show that an upload with no device
            // writes nothing there.
            ConstantValue.DefaultSavePath = Ui.NewFolder();
            Start();
            NewTask("addTaskToolStripMenuItem_Click", "Call");
            Ui.Click(form, "uploadToolStripMenuItem_Click");
            Assert.Empty(Directory.GetFiles(ConstantValue.DefaultSavePath));
            string dir = Ui.NewFolder();
            File.Copy(device + "AllTasks.xml", dir + "Mine.xml");
            File.Copy(device + "AppPlaces.xml", dir + "PlaceofMine.xml");
            // One OK is queued for a message box expected during the open and upload that follow;
            // without it that modal box would block the test.
            Ui.Answer(DialogResult.OK);
            AnswerFile("openfile", dir + "Mine.xml");
            Ui.Click(form, "openTaskToolStripMenuItem_Click");
            Ui.Click(form, "uploadToolStripMenuItem_Click");
            Assert.Equal("Please connect your device", Status());

            Cradle("1");
            Ui.Click(form, "loadTaskToolStripMenuItem_Click");
            // needsave is cleared by hand so the assertion proves that marking Report done through
            // viewmanager sets it.
            form.needsave = false;
            form.viewmanager.Done((Task)Node("Report").Tag, true);
            Assert.True(form.needsave);
            // This overload throws when the key is missing, which cannot happen here because
            // Cradle just created it; the tick then lets the form notice the device is gone, and
            // the upload writes no file.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Evravel\ToDoList");
            Ui.Call(form, "timer1_Tick", Ui.Get<Timer>(form, "timer1"), EventArgs.Empty);
            Ui.Click(form, "uploadToolStripMenuItem_Click");
            Assert.False(File.Exists(device + "AllTasksformpc.xml"));
            // Re-cradling and ticking again restores the device, and the queued OK takes the box
            // the upload raises.
            Cradle("1");
            Ui.Call(form, "timer1_Tick", Ui.Get<Timer>(form, "timer1"), EventArgs.Empty);
            Ui.Answer(DialogResult.OK);
            Ui.Click(form, "uploadToolStripMenuItem_Click");
            WorkingTasks up = new WorkingTasks();
            up.LoadFromFile(device + "AllTasksformpc.xml");
            // Index 1 is Report, the second root the constructor wrote, so its Done status shows
            // the edit reached the uploaded file, which is written under a formpc name instead of
            // the name read on load.
            Assert.Equal(Task.enuStatus.Done, up.RootTask.SubTasks.Tasks[1].DoneStatus);
            Assert.True(new Places().LoadFromFile(device + "AllPlacesformpc.xml"));
            Assert.Equal("Tasks has upload to your device", Status());
        }

        /// <summary>
        /// Queues the answer to a file dialog held in a form field: once the window owning the
        /// dialog's OK button shows, the file name box is set to path and OK is clicked. Fields are
        /// read through Ui.Get, which walks up base types until it finds the field.
        /// </summary>
        private void AnswerFile(string dialog, string path)
        {
            FileDialog fd = Ui.Get<FileDialog>(form, dialog);
            Button ok = Ui.Get<Button>(fd, "openSaveButton");
            // Matching on the button's own form picks out the dialog window without knowing its
            // type name.
            Ui.OnShown(f => f == ok.FindForm(), f =>
            {
                Ui.Get<ComboBox>(fd, "fileNameComboBox").Text = path;
                ok.PerformClick();
            });
        }

        [Fact]
        public void SavesAndLoadsALocalTasksFile()
        {
            Cradle("1");
            Start();
            string dir = Ui.NewFolder();
            AnswerFile("savefile", dir + "Mine.xml");
            Ui.Click(form, "saveTaskToolStripMenuItem_Click");
            // Saving Mine.xml is expected to write the places beside it as PlaceofMine.xml;
            // opening pairs the names the same way, which is why the bad-content case copies a
            // PlaceofOther.xml.
            Assert.True(File.Exists(dir + "PlaceofMine.xml"));

            // Removing Report and then reopening the file shows that the open replaces the tree
            // with the file's contents.
            form.viewmanager.Remove((Task)Node("Report").Tag);
            AnswerFile("openfile", dir + "Mine.xml");
            Ui.Click(form, "openTaskToolStripMenuItem_Click");
            Assert.NotNull(Node("Report"));

            // An unclosed root element makes the XML unreadable; the open is expected to report it
            // in a message box instead of throwing.
            File.WriteAllText(dir + "Other.xml", "<Tasks>");
            File.Copy(dir + "PlaceofMine.xml", dir + "PlaceofOther.xml");
            string said = null;
            AnswerFile("openfile", dir + "Other.xml");
            Ui.Answer(DialogResult.OK, s => said = s);
            Ui.Click(form, "openTaskToolStripMenuItem_Click");
            Assert.Equal("File Content error", said);
        }
    
        [Fact]
        public void PlacesAreAddedEditedDeletedAndSavedButTheDefaultStays()
        {
            Cradle("1");
            Start();
            // Set after Start so the places saved from the dialog go to a folder no other test
            // uses.
            ConstantValue.DefaultSavePath = Ui.NewFolder();
            string said = "";
            Ui.OnShown("FormPlaces", f =>
            {
                ListView list = Ui.Get<ListView>(f, "lv_places");
                TextBox name = Ui.Get<TextBox>(f, "txt_place");
                Ui.Click(f, "addPlaceToolStripMenuItem_Click");
                // Tries an empty name, then Office twice; a box is expected only for the empty
                // name and for the second Office, when the list already holds more than one item,
                // so answers are queued only in those two cases.
                foreach (string text in new[] { "", "Office", "Office" })
                {
                    name.Text = text;
                    if (text == "" || list.Items.Count > 1) Ui.Answer(DialogResult.OK, s => said += s + ";");
                    Ui.Click(f, "b_add_Click");
                }
                // In edit mode b_add renames the selected item; item 0 becomes Work, while the
                // default place refuses with a message.
                Ui.Click(f, "editPlaceToolStripMenuItem_Click");
                list.Items[0].Selected = true;
                name.Text = "Work";
                Ui.Click(f, "b_add_Click");
                foreach (ListViewItem item in list.Items) item.Selected = item.Text == "Any Place";
                Ui.Answer(DialogResult.OK, s => said += s + ";");
                Ui.Click(f, "b_add_Click");
                Ui.Answer(DialogResult.OK, s => said += s + ";");
                Ui.Click(f, "deletePlaceToolStripMenuItem_Click");
                // b_place is expected to save and close the dialog, letting the modal places call
                // below return.
                Ui.Click(f, "b_place_Click");
            });
            Ui.Click(form, "placesToolStripMenuItem_Click");
            Assert.Equal("Place Name is Empty;Office has been add in;Can not Modify a Defalt Place;Can not Delete a Defalt Place;", said);
            Places saved = new Places();
            saved.LoadFromFile("");
            Assert.Equal(new[] { "Any Place", "Work" }, saved.places.ConvertAll(p => p.Name));
            bool kept = false;

            Ui.OnShown("FormPlaces", f =>
            {
                ListView list = Ui.Get<ListView>(f, "lv_places");
                // Cancel on the close question keeps the dialog visible; Yes then closes it, and
                // the saved file holds only the default.
                list.Items[1].Selected = true;
                Ui.Click(f, "deletePlaceToolStripMenuItem_Click");
                Ui.Answer(DialogResult.Cancel);
                Ui.Click(f, "b_close_Click");
                kept = f.Visible;
                Ui.Answer(DialogResult.Yes);
                Ui.Click(f, "b_close_Click");
            });
            Ui.Click(form, "placesToolStripMenuItem_Click");
            Assert.True(kept);
            saved.LoadFromFile("");
            Assert.Equal(new[] { "Any Place" }, saved.places.ConvertAll(p => p.Name));
        }

        /// <summary>
        /// Queues a name and OK for the FormTask that the handler opens, then clicks the handler;
        /// where the task lands relative to the selection depends on the handler.
        /// </summary>
        private void NewTask(string handler, string name)
        {
            Ui.OnShown("FormTask", f =>
            {
                Ui.Get<TextBox>(f, "txt_name").Text = name;
                Ui.Click(f, "b_ok_Click");
            });
            Ui.Click(form, handler);
        }

        /// <summary>
        /// Flattens the tree to text: each node's text, its children in parentheses, then a
        /// semicolon. Example: Shopping with child Milk gives "Shopping(Milk;);".
        /// </summary>
        private string Tree(TreeNodeCollection nodes)
        {
            string s = "";
            foreach (TreeNode n in nodes) s += n.Text + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "") + ";";
            return s;
        }

        [Fact]
        public void EditMenuAddsEditsRemovesAndMovesTasks()
        {
            Cradle("1");
            Start();
            Select("Report");
            NewTask("addTaskToolStripMenuItem_Click", "Before report");
            Select("Report");
            NewTask("addSubTaskToolStripMenuItem_Click", "Under report");
            // Add inserts before the selected Report, and add-sub appends under it.
            Assert.Equal("Shopping(Milk;);Before report;Report(Under report;);", Tree(form.tv_task.Nodes));
            Ui.Call(form, "timer1_Tick", Ui.Get<Timer>(form, "timer1"), EventArgs.Empty);
            // After edits, a timer tick is expected to mark the title as needing upload.
            Assert.Equal("Evravel ToDo(need upload)", form.Text);

            Select("Report");
            // The selection tick runs before the drop-down opens so the position items see a
            // selected node and become enabled.
            Ui.Click(form, "timer_select_Tick");
            Ui.Click(form, "editToolStripMenuItem_DropDownOpening");
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "positionToolStripMenuItem").Enabled);
            Ui.Click(form, "editTaskToolStripMenuItem_Click");
            // The editor is hosted as the first control of p_taskform, not opened as a dialog, so
            // it is driven directly without OnShown.
            Form editor = (Form)Ui.Get<Panel>(form, "p_taskform").Controls[0];
            Assert.Equal("Report", Ui.Get<TextBox>(editor, "txt_name").Text);
            Ui.Get<TextBox>(editor, "txt_name").Text = "Report 2";
            Ui.Click(editor, "b_ok_Click");
            Assert.Equal("Report 2", ((Task)Node("Report 2").Tag).Name);

            Select("Before report");
            // Yes answers the remove confirmation; unRemove later restores the task at its old
            // position.
            Ui.Answer(DialogResult.Yes);
            Ui.Click(form, "removeTaskToolStripMenuItem_Click");
            Assert.Null(Node("Before report"));
            form.tv_task.Focus();
            Ui.Click(form, "unRemoveToolStripMenuItem_Click");
            Assert.Equal("Shopping(Milk;);Before report;Report 2(Under report;);", Tree(form.tv_task.Nodes));
            form.needsave = false;

            // a right-click selects the node; both menus show the shared items in turn
            System.Drawing.Rectangle at = Node("Report 2").Bounds;
            // Two pixels inside the node's bounds, so the hit test lands on Report 2.
            Ui.Call(form, "tv_task_MouseDown", form.tv_task, new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0));
            ContextMenuStrip context = Ui.Get<ContextMenuStrip>(form, "contextMenu");
            context.Show(form.tv_task, at.Location);
            // Both menus count eleven items, and each item reports the menu currently showing it
            // as its parent.
            Assert.Equal(11, context.Items.Count);
            foreach (ToolStripItem item in context.Items) Assert.Same(context, item.GetCurrentParent());
            Ui.Get<ToolStripMenuItem>(form, "moveUpToolStripMenuItem").PerformClick();
            Assert.True(form.needsave);
            context.Close();
            ToolStripMenuItem edit = Ui.Get<ToolStripMenuItem>(form, "editToolStripMenuItem");
            edit.ShowDropDown();
            Assert.Equal(11, edit.DropDownItems.Count);
            foreach (ToolStripItem item in edit.DropDownItems) Assert.Same(edit.DropDown, item.GetCurrentParent());
            edit.HideDropDown();
            // Down a level makes Report 2 the last child of Shopping, the sibling above it.
            Ui.Click(form, "downALevelToolStripMenuItem_Click");
            Assert.Equal("Shopping(Milk;Report 2(Under report;););Before report;", Tree(form.tv_task.Nodes));
            Ui.Click(form, "moveUpToolStripMenuItem_Click");
            Ui.Click(form, "moveDownToolStripMenuItem_Click");
            Ui.Click(form, "upALevelToolStripMenuItem_Click");
            // Up, down and up a level then leave Report 2 first among the roots, ahead of its
            // former parent, and still selected.
            Assert.Equal("Report 2(Under report;);Shopping(Milk;);Before report;", Tree(form.tv_task.Nodes));
            Assert.Same(Node("Report 2"), form.tv_task.SelectedNode);
        }

        [Fact]
        public void ListTabsShowColoursAndDatesAndChecksMarkDone()
        {
            Cradle("1");
            Start();
            TabControl tabs = Ui.Get<TabControl>(form, "tab_task");
            Task report = (Task)Node("Report").Tag;
            report.TmMethod = Task.enuTmMethod.CountDown;
            report.Urgency = 5;
            report.BeginTime = new DateTime(2026, 3, 4, 5, 6, 7);
            tabs.SelectedIndex = 1;
            ListView todo = Ui.Get<ListView>(form, "lv_todo");
            Assert.Equal(2, todo.Items.Count);
            Assert.Equal("Once", todo.Items[0].SubItems[1].Text);
            Assert.Equal("Report(overdue)", todo.Items[1].Text);
            Assert.Equal(report.BeginTime.ToString(), todo.Items[1].SubItems[1].Text);
            Assert.Equal(System.Drawing.Color.LightPink, todo.Items[1].BackColor);
            // Checking the list item is expected to mark the task done and check its tree node, so
            // the Done tab then lists Milk and Report.
            todo.Items[1].Checked = true;
            Assert.Equal(Task.enuStatus.Done, report.DoneStatus);
            Assert.True(Node("Report").Checked);

            tabs.SelectedIndex = 2;
            ListView done = Ui.Get<ListView>(form, "lv_done");
            Assert.Equal("Milk", done.Items[0].Text);
            Assert.Equal(2, done.Items.Count);
            done.Items[0].Checked = false;
            Assert.Equal(Task.enuStatus.ToDo, ((Task)done.Items[0].Tag).DoneStatus);

            // Checking a tree node directly also marks its task done.
            Node("Shopping").Checked = true;
            Assert.Equal(Task.enuStatus.Done, ((Task)Node("Shopping").Tag).DoneStatus);
        }

        [Fact]
        public void HelpAboutQuitAndClosingAsksToUpload()
        {
            Cradle("1");
            Start();
            // Ui.Browser puts a script named iexplore.exe first on PATH; help is expected to
            // launch it with the help page, so the page file appears once it runs, and Pump waits
            // up to ten seconds for it.
            string page = Ui.Browser();
            Ui.Click(form, "todoListHelpToolStripMenuItem_Click");
            Ui.Pump(() => File.Exists(page));
            Assert.Contains("Evravel Todo Help.htm", File.ReadAllText(page));
            Assert.True(File.Exists(ConstantValue.AppPath + "Help/Evravel Todo Help.htm"));

            Ui.Click(form, "aboutToolStripMenuItem_Click");
            Form about = null;
            // FormAbout is looked up among the open forms because the handler shows it without
            // returning it.
            foreach (Form f in Application.OpenForms) if (f is FormAbout) about = f;
            Assert.True(about.Visible);
            about.Close();

            // needsave makes quitting ask about the upload; Yes agrees and OK takes the
            // confirmation, after which the form is disposed and the device holds
            // AllTasksformpc.xml.
            form.needsave = true;
            Ui.Answer(DialogResult.Yes);
            Ui.Answer(DialogResult.OK);
            Ui.Click(form, "quitToolStripMenuItem_Click");
            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(device + "AllTasksformpc.xml"));
        }
    }
}
