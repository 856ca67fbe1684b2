using System;
using System.Collections;

namespace Evravel.ToDoList.Res
{
	/// <summary>
	/// An enum value with the text a list shows for it.
	/// </summary>
	public class EnumName
	{
		public object EmValue;
		private string name;

		public EnumName(object value, string name)
		{
			EmValue = value;
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// names holds pairs of member name and shown text: "duetime,DueTime,once,Once". Member
		/// names are matched without case.
		/// </summary>
		public static void AddToComboBoxList(IList items, Type enumtype, string names)
		{
			string[] pairs = names.Split(',');
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				items.Add(new EnumName(Enum.Parse(enumtype, pairs[i], true), pairs[i + 1]));
			}
		}
	}
}
