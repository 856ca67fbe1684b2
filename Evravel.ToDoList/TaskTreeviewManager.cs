using System;
using System.Collections.Generic;

namespace Evravel.ToDoList
{
	public class TaskEventArgs : EventArgs
	{
		public Task Task;

		public TaskEventArgs(Task task)
		{
			Task = task;
		}
	}

	public delegate void TaskEventHandler(object sender, TaskEventArgs args);

	/// <summary>
	/// Changes the tasks of a WorkingTasks and keeps every added tree view in step with them.
	/// </summary>
	public class TaskTreeviewManager
	{
		public event TaskEventHandler AddItem;
		public event TaskEventHandler UpdateItem;
		public event TaskEventHandler DeleteItem;
		private WorkingTasks workingtasks;
		private List<ViewTreeView> views = new List<ViewTreeView>();
		//where each removed task stood: its parent and index
		private Dictionary<Task, KeyValuePair<Task, int>> removed = new Dictionary<Task, KeyValuePair<Task, int>>();

		public TaskTreeviewManager(WorkingTasks workingtasks)
		{
			this.workingtasks = workingtasks;
		}

		public void AddView(ViewTreeView view)
		{
			views.Add(view);
		}

		public void Refresh()
		{
			Filter("", null);
		}

		/// <summary>
		/// Rebuilds each view with the tasks whose name holds text and, where method is given,
		/// that have that method.
		/// </summary>
		public void Filter(string text, object method)
		{
			foreach (ViewTreeView view in views)
			{
				view.Fill(text, method);
			}
		}

		/// <summary>
		/// Adds task at the root when near is null, before near when before is set, else as the
		/// last sub task of near.
		/// </summary>
		public void Add(Task task, Task near, bool before)
		{
			if (near == null)
			{
				workingtasks.RootTask.SubTasks.Add(task);
			}
			else if (before)
			{
				near.Parent.SubTasks.Insert(near.Parent.SubTasks.Tasks.IndexOf(near), task);
			}
			else
			{
				near.SubTasks.Add(task);
			}
			Added(task);
		}

		public void Done(Task task, bool done)
		{
			task.DoneStatus = done ? Task.enuStatus.Done : Task.enuStatus.ToDo;
			Update(task);
		}

		public void UnDone(Task task)
		{
			Done(task, false);
		}

		/// <summary>
		/// Shows the task's changes in the views and raises UpdateItem.
		/// </summary>
		public void Update(Task task)
		{
			foreach (ViewTreeView view in views)
			{
				view.Refresh(view.GetNode(task));
			}
			if (UpdateItem != null)
			{
				UpdateItem(this, new TaskEventArgs(task));
			}
		}

		public void Remove(Task task)
		{
			if (task.Parent == null)
			{
				return;
			}
			removed[task] = new KeyValuePair<Task, int>(task.Parent, task.Parent.SubTasks.Tasks.IndexOf(task));
			task.Parent.SubTasks.Tasks.Remove(task);
			task.Parent = null;
			foreach (ViewTreeView view in views)
			{
				view.Remove(task);
			}
			if (DeleteItem != null)
			{
				DeleteItem(this, new TaskEventArgs(task));
			}
		}

		/// <summary>
		/// Puts a removed task back where it stood.
		/// </summary>
		public void UnRemove(Task task)
		{
			KeyValuePair<Task, int> place;
			if (!removed.TryGetValue(task, out place))
			{
				return;
			}
			removed.Remove(task);
			place.Key.SubTasks.Insert(place.Value, task);
			Added(task);
		}

		//shows a task that now stands in the tree, and raises AddItem
		private void Added(Task task)
		{
			foreach (ViewTreeView view in views)
			{
				view.Add(task);
			}
			if (AddItem != null)
			{
				AddItem(this, new TaskEventArgs(task));
			}
		}
	}
}
