using System;
using System.IO;
using System.Xml;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Paths and texts shared by the PC and the device program.
	/// </summary>
	public static class ConstantValue
	{
		//folder of the running program, ending in a separator
		public static readonly string AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		//where AllTasks.xml and AppPlaces.xml are kept
		public static string DefaultSavePath = AppPath;
		//the built-in place, known by its Key
		public static readonly Place ctAnyPlace = new Place("Any Place") { Key = "AnyPlace" };

		public const string MenuTaskView = "View Task";
		public const string MenuTodoDone = "Done";
		public const string MenuDonemove = "Todo";
		public const string MenuRemove = "Remove";
		public const string MenuUnremove = "Unremove";
		public const string MenuPosition = "Position";
		public const string MenuMoveUp = "Move Up";
		public const string MenuMoveDown = "Move Down";
		public const string MenuUpALevel = "Up a Level";
		public const string MenuDownALevel = "Down a Level";
		public const string MenuPlaces = "Places";
		public const string MenuSetting = "Settings";
		public const string MenuAbout = "About";
		public const string MenuExit = "Exit";

		public const string cbAllMethod = "All";
		public const string cbAllPlaces = "All Places";
		public const string lvTodoColumnsName = "Task";
		public const string lvTodoColumnsDate = "Date";
		public const string lvDoneColumnsName = "Task";
		public const string lvDoneColumnsNote = "Note";

		//registry value name of the registration code
		public const string RegCodeName = "regcode";
		//ms from the last key press to the search
		public const int InputTimerInterval = 500;

		/// <summary>
		/// "" stands for the default file name under DefaultSavePath.
		/// </summary>
		internal static string FilePath(string path, string defaultname)
		{
			return path == "" ? DefaultSavePath + defaultname : path;
		}

		/// <summary>
		/// Null when the default file does not exist. Throws when a named file is missing, or its
		/// root is not the given element.
		/// </summary>
		internal static XmlDocument LoadXml(string path, string defaultname, string root)
		{
			string file = FilePath(path, defaultname);
			if (path == "" && !File.Exists(file))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			if (doc.DocumentElement.Name != root)
			{
				throw new XmlException(file + " is not a " + root + " file");
			}
			return doc;
		}
	}
}
