using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	/// <summary>
	/// A reminder: Tag is what it reminds of, Time when.
	/// </summary>
	public class Notify
	{
		public object Tag;
		public DateTime Time;
	}

	public class NotifiesEventArgs : EventArgs
	{
		public List<Notify> Notifies;

		public NotifiesEventArgs(List<Notify> notifies)
		{
			Notifies = notifies;
		}
	}

	public delegate void NotifyEventHandler(object sender, NotifiesEventArgs args);

	/// <summary>
	/// The reminders of the DueTime tasks still to do, at every level of the tree, each at its
	/// task's BeginTime while that is still to come. The next one is armed on a timer; when it is
	/// due it is shown, then raised in NotifyDone. None is armed while the settings turn reminders
	/// off.
	/// </summary>
	public class Notifies
	{
		public event NotifyEventHandler NotifyDone;
		private List<Notify> notifies = new List<Notify>();
		private FormMain form;
		private Timer timer = new Timer();

		public Notifies(FormMain form)
		{
			this.form = form;
			timer.Tick += new EventHandler(this.timer_Tick);
		}

		public void ClearNotify()
		{
			timer.Enabled = false;
			notifies.Clear();
		}

		public void GetAllNotify(List<Task> tasks)
		{
			foreach (Task task in tasks)
			{
				AddNotify(task);
				GetAllNotify(task.SubTasks.Tasks);
			}
		}

		private Notify Find(Task task)
		{
			return notifies.Find(delegate(Notify n) { return n.Tag == task; });
		}

		//an overdue task is not reminded, so it can stay to do
		private bool Wanted(Task task)
		{
			return task.TmMethod == Task.enuTmMethod.DueTime && task.DoneStatus == Task.enuStatus.ToDo && task.BeginTime > DateTime.Now;
		}

		public void AddNotify(Task task)
		{
			if (Wanted(task) && Find(task) == null)
			{
				Notify notify = new Notify();
				notify.Tag = task;
				notify.Time = task.BeginTime;
				notifies.Add(notify);
			}
		}

		//follows a changed task: a new time, or no reminder once it is no longer wanted
		public void UpdateTask(Task task)
		{
			Notify notify = Find(task);
			if (notify != null)
			{
				notify.Time = task.BeginTime;
				if (!Wanted(task))
				{
					notifies.Remove(notify);
				}
			}
		}

		//a task leaves the queue with its sub-tasks at every level
		public void DeleteNotify(Task task)
		{
			notifies.Remove(Find(task));
			foreach (Task sub in task.SubTasks.Tasks)
			{
				DeleteNotify(sub);
			}
		}

		/// <summary>
		/// Arms the timer for the earliest reminder.
		/// </summary>
		public void GetNextNotify()
		{
			timer.Enabled = false;
			if (!form.settings.ShowNotify || notifies.Count == 0)
			{
				return;
			}
			DateTime next = DateTime.MaxValue;
			foreach (Notify notify in notifies)
			{
				if (notify.Time < next)
				{
					next = notify.Time;
				}
			}
			timer.Interval = (int)Math.Max(1, Math.Min(int.MaxValue, (next - DateTime.Now).TotalMilliseconds));
			timer.Enabled = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Enabled = false;
			List<Notify> due = notifies.FindAll(delegate(Notify n) { return n.Time <= DateTime.Now; });
			if (due.Count > 0)
			{
				string text = "";
				foreach (Notify notify in due)
				{
					notifies.Remove(notify);
					text += ((Task)notify.Tag).Name + "\r\n";
				}
				Show(text);
				if (NotifyDone != null)
				{
					NotifyDone(this, new NotifiesEventArgs(due));
				}
			}
			GetNextNotify();
		}

		//a reminder window that does not stop the program
		private void Show(string text)
		{
			Form reminder = new Form();
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = text;
			reminder.Controls.Add(label);
			reminder.Text = "Reminder";
			reminder.ClientSize = new Size(200, 100);
			reminder.Show();
		}
	}
}
