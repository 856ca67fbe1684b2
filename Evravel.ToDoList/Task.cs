using System;
using System.Collections.Generic;

namespace Evravel.ToDoList
{
	/// <summary>
	/// A task of the tree. The PC program names the same status and method values under other
	/// names, so those names stand here as aliases of one value each.
	/// </summary>
	public class Task
	{
		public enum enuStatus
		{
			ToDo = 0,
			NotDone = ToDo,
			Done = 1,
		}

		public enum enuTmMethod
		{
			Once = 0,
			OnlyOnce = Once,
			DueTime = 1,
			CountDown = DueTime,
			Interval = 2,
		}

		public string Name = String.Empty;
		public string Note = String.Empty;
		public DateTime BeginTime = DateTime.Now;
		public enuStatus DoneStatus = enuStatus.ToDo;
		public enuTmMethod TmMethod = enuTmMethod.Once;
		//1 to 5
		public int Urgency = 3;
		public int Importance = 3;
		//Key of the task's place
		public string PlaceKey = String.Empty;
		public Task Parent;
		public TaskCollection SubTasks;

		public Task()
		{
			SubTasks = new TaskCollection(this);
		}

		/// <summary>
		/// True when the name holds text (in any case) and, where method is given, the task has it.
		/// </summary>
		public bool Matches(string text, object method)
		{
			return Name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
				&& (method == null || TmMethod.Equals(method));
		}

		/// <summary>
		/// True when t is this task or stands anywhere below it.
		/// </summary>
		public bool Holds(Task t)
		{
			for (; t != null; t = t.Parent)
			{
				if (t == this)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The sub tasks of one task. The moves find their tasks anywhere below that task.
	/// </summary>
	public class TaskCollection
	{
		public List<Task> Tasks = new List<Task>();
		private Task owner;

		public TaskCollection(Task owner)
		{
			this.owner = owner;
		}

		public void Insert(int index, Task task)
		{
			task.Parent = owner;
			Tasks.Insert(Math.Min(Math.Max(index, 0), Tasks.Count), task);
		}

		public void Add(Task task)
		{
			Insert(Tasks.Count, task);
		}

		/// <summary>
		/// Puts moving just before target, at target's level. False when either is not below this
		/// collection's task, or target stands in moving's own branch.
		/// </summary>
		public bool MoveBefore(Task target, Task moving)
		{
			if (!CanMove(target, moving) || target.Parent == null)
			{
				return false;
			}
			moving.Parent.SubTasks.Tasks.Remove(moving);
			target.Parent.SubTasks.Insert(target.Parent.SubTasks.Tasks.IndexOf(target), moving);
			return true;
		}

		/// <summary>
		/// Makes moving the last sub task of newParent.
		/// </summary>
		public bool MoveTo(Task newParent, Task moving)
		{
			if (!CanMove(newParent, moving))
			{
				return false;
			}
			moving.Parent.SubTasks.Tasks.Remove(moving);
			newParent.SubTasks.Add(moving);
			return true;
		}

		private bool CanMove(Task target, Task moving)
		{
			return target != null && moving != null && moving != owner && owner.Holds(target)
				&& owner.Holds(moving) && !moving.Holds(target);
		}
	}
}
