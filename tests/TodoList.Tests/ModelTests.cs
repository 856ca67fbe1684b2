/*
 * Checks the task model and its tree views without any form, on a fixed tree built fresh for each
 * test: Alpha holding Alpha one and Alpha two, then Beta. Tests save and reload tasks and places
 * as XML, and move and remove tasks through TaskCollection and TaskTreeviewManager while
 * ViewTreeView objects mirror the changes in a TreeView. They also query tasks by status, place,
 * text and time method through TaskView and the manager's filter. Names renders a tree as text, so
 * a whole structure can be compared as one string.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Evravel.ToDoList;
using Xunit;

namespace TodoList.Tests
{
    public class ModelTests
    {
        private WorkingTasks wt = new WorkingTasks();
        private Task a, a1, a2, b;

        public ModelTests()
        {
            // An empty place list, which the round-trip test fills.
            wt.places = new Places();
            a = Add(wt.RootTask, "Alpha");
            a1 = Add(a, "Alpha one");
            a2 = Add(a, "Alpha two");
            b = Add(wt.RootTask, "Beta");
        }

        private static Task Add(Task parent, string name)
        {
            Task t = new Task();
            t.Name = name;
            parent.SubTasks.Add(t);
            return t;
        }

        /// <summary>
        /// Renders nodes as Text; with their children in brackets after the parent, so the starting
        /// tree reads Alpha(Alpha one;Alpha two;);Beta;.
        /// </summary>
        private static string Names(TreeNodeCollection nodes)
        {
            string s = "";
            foreach (TreeNode n in nodes)
            {
                s += n.Text + (n.Nodes.Count > 0 ? "(" + Names(n.Nodes) + ")" : "") + ";";
            }
            return s;
        }

        /// <summary>
        /// Builds a TreeView with checkboxes, registers it with the manager and fills it through
        /// Refresh.
        /// </summary>
        private TreeView View(TaskTreeviewManager manager)
        {
            TreeView tree = new TreeView();
            tree.CheckBoxes = true;
            manager.AddView(new ViewTreeView(tree, wt));
            manager.Refresh();
            return tree;
        }

        [Fact]
        public void TreeWithPlacesSurvivesSaveAndLoad()
        {
            string dir = Ui.NewFolder();
            Place home = new Place("Home") { Memo = "at home" };
            wt.places.Add(ConstantValue.ctAnyPlace);
            wt.places.Add(home);
            a1.PlaceKey = home.Key;
            // Markup characters in the note must survive XML escaping.
            a1.Note = "note <&>";
            a1.BeginTime = new DateTime(2026, 12, 24, 18, 30, 0);
            a1.DoneStatus = Task.enuStatus.Done;
            a1.TmMethod = Task.enuTmMethod.DueTime;
            a1.Urgency = 5;
            a1.Importance = 1;
            wt.SaveToFile(dir + "t.xml");
            wt.places.SaveToFile(dir + "p.xml");

            WorkingTasks loaded = new WorkingTasks();
            loaded.places = new Places();
            // The stale place shows that loading replaces the list instead of adding to it.
            loaded.places.Add(new Place("stale"));
            Assert.True(loaded.places.LoadFromFile(dir + "p.xml"));
            Assert.True(loaded.LoadFromFile(dir + "t.xml"));

            Assert.Equal(new[] { "Any Place", "Home" }, loaded.places.places.ConvertAll(p => p.Name));
            Assert.Equal(ConstantValue.ctAnyPlace.Key, loaded.places.places[0].Key);
            Assert.Equal("at home", loaded.places.places[1].Memo);
            Task t = loaded.RootTask.SubTasks.Tasks[0].SubTasks.Tasks[0];
            Assert.Equal("Alpha one", t.Name);
            Assert.Same(loaded.RootTask.SubTasks.Tasks[0], t.Parent);
            Assert.Equal("note <&>", t.Note);
            Assert.Equal(a1.BeginTime, t.BeginTime);
            Assert.Equal(Task.enuStatus.Done, t.DoneStatus);
            // A task saved as DueTime reads back as CountDown.
            Assert.Equal(Task.enuTmMethod.CountDown, t.TmMethod);
            Assert.Equal(5, t.Urgency);
            Assert.Equal(1, t.Importance);
            Assert.Equal(home.Key, t.PlaceKey);
            Assert.Equal(2, loaded.RootTask.SubTasks.Tasks.Count);
        }

        [Fact]
        public void DefaultFilesAreOptionalAndBadFilesThrow()
        {
            string dir = Ui.NewFolder();
            ConstantValue.DefaultSavePath = dir;
            // An empty path means the default file in DefaultSavePath, and a missing default file
            // gives false rather than an error.
            Assert.False(new WorkingTasks().LoadFromFile(""));
            Assert.False(new Places().LoadFromFile(""));
            wt.SaveToFile("");
            WorkingTasks loaded = new WorkingTasks();
            Assert.True(loaded.LoadFromFile(""));
            Assert.Equal(2, loaded.RootTask.SubTasks.Tasks.Count);

            // An explicit path to a missing file throws an IOException instead.
            Assert.ThrowsAny<IOException>(() => new WorkingTasks().LoadFromFile(dir + "missing.xml"));
            File.WriteAllText(dir + "bad.xml", "<Tasks><Task");
            Assert.Throws<XmlException>(() => new WorkingTasks().LoadFromFile(dir + "bad.xml"));
            // a places file is no tasks file, nor the other way round
            Assert.Throws<XmlException>(() => new Places().LoadFromFile(dir + "AllTasks.xml"));
            // An empty place list saved to a file is refused when loaded as tasks.
            new Places().SaveToFile(dir + "p.xml");
            Assert.Throws<XmlException>(() => new WorkingTasks().LoadFromFile(dir + "p.xml"));
        }

        [Fact]
        public void MovesFollowInModelAndTreeAndRefuseOwnBranch()
        {
            TaskTreeviewManager manager = new TaskTreeviewManager(wt);
            TreeView tree = View(manager);
            ViewTreeView view = new ViewTreeView(tree, wt);
            TaskCollection all = wt.RootTask.SubTasks;

            // MoveBefore(target, moved) puts Beta before Alpha one, so Beta becomes Alpha's child.
            // The view is moved separately to match.
            Assert.True(all.MoveBefore(a1, b));
            view.MoveBefore(a1, b);
            Assert.Same(a, b.Parent);
            Assert.Equal("Alpha(Beta;Alpha one;Alpha two;);", Names(tree.Nodes));

            // MoveTo(target, moved) makes Alpha one a child of Alpha two.
            Assert.True(all.MoveTo(a2, a1));
            view.MoveTo(a2, a1);
            Assert.Equal("Alpha(Beta;Alpha two(Alpha one;););", Names(tree.Nodes));
            // GetNode finds the node whose Tag is the task.
            Assert.Same(view.GetNode(a1).Tag, a1);

            // These moves are refused: a task into or before its own branch, a task onto itself, a
            // move relative to a task outside the collection, and a move between tasks that are
            // not under the collection called on. Each returns false and leaves the tree
            // unchanged.
            Assert.False(all.MoveTo(a1, a));
            Assert.False(all.MoveBefore(a2, a));
            Assert.False(all.MoveTo(a, a));
            Assert.False(all.MoveBefore(new Task(), b));
            Assert.False(a2.SubTasks.MoveBefore(b, a1));
            Assert.Equal("Alpha(Beta;Alpha two(Alpha one;););", Names(tree.Nodes));
        }

        [Fact]
        public void UnRemovePutsTheTaskBackWhereItWas()
        {
            TaskTreeviewManager manager = new TaskTreeviewManager(wt);
            TreeView tree = View(manager);
            string events = "";
            manager.DeleteItem += (s, e) => events += "delete " + e.Task.Name + ";";
            manager.AddItem += (s, e) => events += "add " + e.Task.Name + ";";

            // Remove raises DeleteItem and UnRemove raises AddItem, and UnRemove puts Alpha one
            // back ahead of Alpha two under Alpha.
            manager.Remove(a1);
            Assert.DoesNotContain(a1, a.SubTasks.Tasks);
            Assert.Equal("Alpha(Alpha two;);Beta;", Names(tree.Nodes));
            manager.UnRemove(a1);
            Assert.Equal(new[] { a1, a2 }, a.SubTasks.Tasks);
            Assert.Same(a, a1.Parent);
            Assert.Equal("Alpha(Alpha one;Alpha two;);Beta;", Names(tree.Nodes));
            Assert.Equal("delete Alpha one;add Alpha one;", events);

            // true inserts Gamma before Beta, false adds Delta as Beta's child, and a null parent
            // appends Omega at the top level.
            manager.Add(new Task { Name = "Gamma" }, b, true);
            manager.Add(new Task { Name = "Delta" }, b, false);
            manager.Add(new Task { Name = "Omega" }, null, false);
            Assert.Equal("Alpha(Alpha one;Alpha two;);Gamma;Beta(Delta;);Omega;", Names(tree.Nodes));
        }

        [Fact]
        public void DoneAndUnDoneSetStatusCheckAndRaiseUpdate()
        {
            TaskTreeviewManager manager = new TaskTreeviewManager(wt);
            TreeView tree = View(manager);
            ViewTreeView view = new ViewTreeView(tree, wt);
            int updates = 0;
            manager.UpdateItem += (s, e) => { Assert.Same(a2, e.Task); updates++; };

            manager.Done(a2, true);
            Assert.Equal(Task.enuStatus.Done, a2.DoneStatus);
            Assert.True(view.GetNode(a2).Checked);
            manager.Done(a2, false);
            Assert.Equal(Task.enuStatus.ToDo, a2.DoneStatus);
            Assert.False(view.GetNode(a2).Checked);
            manager.Done(a2, true);
            manager.UnDone(a2);
            Assert.Equal(Task.enuStatus.NotDone, a2.DoneStatus);
            Assert.False(view.GetNode(a2).Checked);
            Assert.Equal(4, updates);
        }

        [Fact]
        public void QueriesAndFilterPickTasksAtEveryLevel()
        {
            Place home = new Place("Home");
            a1.PlaceKey = home.Key;
            a2.PlaceKey = home.Key;
            a2.DoneStatus = Task.enuStatus.Done;
            a2.TmMethod = Task.enuTmMethod.DueTime;
            b.DoneStatus = Task.enuStatus.Done;
            // Only a2 and b are Done, only a1 and a2 are at Home, and only a2 is DueTime.
            TaskView tv = new TaskView(wt);

            tv.ToDo(null);
            Assert.Equal(new[] { a, a1 }, tv.Result);
            tv.ToDo(home);
            Assert.Equal(new[] { a1 }, tv.Result);
            tv.Done("", null);
            Assert.Equal(new[] { a2, b }, tv.Result);
            // Text matching ignores case, so TWO finds Alpha two, here also limited to Home.
            tv.Done("TWO", home);
            Assert.Equal(new[] { a2 }, tv.Result);
            tv.TaskMethod("alpha", null);
            Assert.Equal(new[] { a, a1, a2 }, tv.Result);
            tv.TaskMethod("", Task.enuTmMethod.DueTime);
            Assert.Equal(new[] { a2 }, tv.Result);

            TaskTreeviewManager manager = new TaskTreeviewManager(wt);
            TreeView tree = View(manager);
            // A text filter lists the matches flat, without their parents.
            manager.Filter("one", null);
            Assert.Equal("Alpha one;", Names(tree.Nodes));
            // A method filter keeps the tree shape. Alpha two, the one DueTime task, drops out,
            // while the other tasks keep the default method and match Once.
            manager.Filter("", Task.enuTmMethod.Once);
            Assert.Equal("Alpha(Alpha one;);Beta;", Names(tree.Nodes));
            // Refresh drops the filter and shows the whole tree again.
            manager.Refresh();
            Assert.Equal("Alpha(Alpha one;Alpha two;);Beta;", Names(tree.Nodes));
        }
    }
}
