/*
 * Runs the message loop with FormMain as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new FormMain());
		}
	}
}
