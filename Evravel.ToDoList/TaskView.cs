using System;
using System.Collections.Generic;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Finds tasks at every level of the tree for the list pages; Result holds the last finding.
	/// </summary>
	public class TaskView
	{
		public List<Task> Result = new List<Task>();
		private WorkingTasks workingtasks;

		public TaskView(WorkingTasks workingtasks)
		{
			this.workingtasks = workingtasks;
		}

		//tasks to do, of the place when one is given
		public void ToDo(Place place)
		{
			Find(Task.enuStatus.ToDo, "", null, place);
		}

		//done tasks holding the text, of the place when one is given
		public void Done(string text, Place place)
		{
			Find(Task.enuStatus.Done, text, null, place);
		}

		//tasks holding the text, of the method when one is given
		public void TaskMethod(string text, object method)
		{
			Find(null, text, method, null);
		}

		private void Find(object status, string text, object method, Place place)
		{
			Result = new List<Task>();
			Collect(workingtasks.RootTask, status, text, method, place);
		}

		private void Collect(Task parent, object status, string text, object method, Place place)
		{
			foreach (Task t in parent.SubTasks.Tasks)
			{
				if ((status == null || t.DoneStatus.Equals(status)) && t.Matches(text, method)
					&& (place == null || t.PlaceKey == place.Key))
				{
					Result.Add(t);
				}
				Collect(t, status, text, method, place);
			}
		}
	}
}
