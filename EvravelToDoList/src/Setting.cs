using System;
using Microsoft.Win32;

namespace Evravel.ToDoList
{
	/// <summary>
	/// The device program's preferences, kept beside its options in the registry.
	/// </summary>
	public class Setting
	{
		//whether reminders of due tasks are shown
		public bool ShowNotify = true;

		public void LoadSettings()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(TodoGlobal.OptionKey);
			if (key != null)
			{
				ShowNotify = Convert.ToString(key.GetValue("shownotify", "1")) == "1";
				key.Close();
			}
		}

		public void SaveSettings()
		{
			TodoGlobal.CreateOption("shownotify", ShowNotify ? "1" : "0");
		}
	}
}
