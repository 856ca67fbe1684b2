/*
 * Builds the about box in code: a label filling the window shows the name, the assembly version
 * and a line of text, and an OK button docked at the bottom closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	/// <summary>
	/// The about box of both programs.
	/// </summary>
	public class FormAbout : Form
	{
		public FormAbout(Form parent)
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = "Evravel ToDo\r\nVersion " + typeof(FormAbout).Assembly.GetName().Version + "\r\n\r\nA task manager for the PC and the device.";
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			// A modal box closes through DialogResult alone; the Click handler also closes the box
			// when it is shown modeless.
			ok.DialogResult = DialogResult.OK;
			ok.Click += new EventHandler(this.ok_Click);
			this.Controls.Add(label);
			this.Controls.Add(ok);
			this.AcceptButton = ok;
			this.Text = "About";
			this.Owner = parent;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(240, 140);
		}

		private void ok_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
