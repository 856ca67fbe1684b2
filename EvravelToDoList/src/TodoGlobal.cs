using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Evravel.ToDoList
{
	/// <summary>
	/// State and options of the running device program.
	/// </summary>
	public class TodoGlobal
	{
		public enum Version
		{
			TryTime,
			Enterprise,
		}

		//the trial until a registration code is accepted
		public static Version version = Version.TryTime;
		//the device program's options; the PC program reads them
		public const string OptionKey = @"Software\Evravel\ToDoList";

		public static void SetCursor(bool wait)
		{
			Cursor.Current = wait ? Cursors.WaitCursor : Cursors.Default;
		}

		public static void CreateOption(string name, object value)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(OptionKey);
			key.SetValue(name, value);
			key.Close();
		}
	}
}
