using System;
using System.Globalization;
using System.Xml;

namespace Evravel.ToDoList
{
	/// <summary>
	/// The task tree in memory, with its places, and its XML file.
	/// </summary>
	public class WorkingTasks
	{
		public const string DefaultFileName = "AllTasks.xml";
		public Places places;
		public Task RootTask = new Task();

		/// <summary>
		/// Replaces the tree in memory with that of the file; "" is the default file. False when
		/// the default file does not exist; a named file that is missing or is no tasks file throws.
		/// </summary>
		public bool LoadFromFile(string path)
		{
			XmlDocument doc = ConstantValue.LoadXml(path, DefaultFileName, "Tasks");
			if (doc == null)
			{
				return false;
			}
			Task root = new Task();
			ReadTasks(doc.DocumentElement, root);
			RootTask = root;
			return true;
		}

		private void ReadTasks(XmlElement parent, Task parenttask)
		{
			foreach (XmlElement e in parent.SelectNodes("Task"))
			{
				Task t = new Task();
				t.Name = e.GetAttribute("Name");
				t.Note = e.GetAttribute("Note");
				t.BeginTime = DateTime.Parse(e.GetAttribute("BeginTime"), CultureInfo.InvariantCulture);
				t.DoneStatus = (Task.enuStatus)Enum.Parse(typeof(Task.enuStatus), e.GetAttribute("Status"));
				t.TmMethod = (Task.enuTmMethod)Enum.Parse(typeof(Task.enuTmMethod), e.GetAttribute("Method"));
				t.Urgency = int.Parse(e.GetAttribute("Urgency"), CultureInfo.InvariantCulture);
				t.Importance = int.Parse(e.GetAttribute("Importance"), CultureInfo.InvariantCulture);
				t.PlaceKey = e.GetAttribute("Place");
				parenttask.SubTasks.Add(t);
				ReadTasks(e, t);
			}
		}

		public void SaveToFile(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("Tasks"));
			WriteTasks(doc.DocumentElement, RootTask);
			doc.Save(ConstantValue.FilePath(path, DefaultFileName));
		}

		private void WriteTasks(XmlElement parent, Task parenttask)
		{
			foreach (Task t in parenttask.SubTasks.Tasks)
			{
				XmlElement e = parent.OwnerDocument.CreateElement("Task");
				e.SetAttribute("Name", t.Name);
				e.SetAttribute("Note", t.Note);
				e.SetAttribute("BeginTime", t.BeginTime.ToString("s", CultureInfo.InvariantCulture));
				e.SetAttribute("Status", t.DoneStatus.ToString());
				e.SetAttribute("Method", t.TmMethod.ToString());
				e.SetAttribute("Urgency", t.Urgency.ToString(CultureInfo.InvariantCulture));
				e.SetAttribute("Importance", t.Importance.ToString(CultureInfo.InvariantCulture));
				e.SetAttribute("Place", t.PlaceKey);
				parent.AppendChild(e);
				WriteTasks(e, t);
			}
		}
	}
}
