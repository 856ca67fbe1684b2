using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Evravel.ToDoList
{
	/// <summary>
	/// A place where tasks are done. Tasks point at their place by its Key, so a renamed place
	/// keeps its tasks.
	/// </summary>
	public class Place
	{
		public string Name;
		public string Memo = String.Empty;
		public string Key = Guid.NewGuid().ToString();

		public Place(string name)
		{
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class Places : IEnumerable
	{
		public const string DefaultFileName = "AppPlaces.xml";
		public List<Place> places = new List<Place>();

		public void Add(Place p)
		{
			places.Add(p);
		}

		public void Remove(Place p)
		{
			places.Remove(p);
		}

		public void Clear()
		{
			places.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return places.GetEnumerator();
		}

		/// <summary>
		/// Replaces the places in memory with those of the file; "" is the default file. False when
		/// the default file does not exist; a named file that is missing or is no places file throws.
		/// </summary>
		public bool LoadFromFile(string path)
		{
			XmlDocument doc = ConstantValue.LoadXml(path, DefaultFileName, "Places");
			if (doc == null)
			{
				return false;
			}
			places.Clear();
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("Place"))
			{
				Place p = new Place(e.GetAttribute("Name"));
				p.Memo = e.GetAttribute("Memo");
				p.Key = e.GetAttribute("Key");
				places.Add(p);
			}
			return true;
		}

		public void SaveToFile(string path)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Places");
			doc.AppendChild(root);
			foreach (Place p in places)
			{
				XmlElement e = doc.CreateElement("Place");
				e.SetAttribute("Key", p.Key);
				e.SetAttribute("Name", p.Name);
				e.SetAttribute("Memo", p.Memo);
				root.AppendChild(e);
			}
			doc.Save(ConstantValue.FilePath(path, DefaultFileName));
		}
	}
}
