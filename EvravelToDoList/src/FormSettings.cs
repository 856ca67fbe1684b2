/*
 * Edits the single reminder setting. The check box starts from the main form's settings. OK writes
 * it back, saves it and re-arms the reminders. Closing the window any other way changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Edits and saves the main window's settings.
	/// </summary>
	public class FormSettings : System.Windows.Forms.Form
	{
		private FormMain parent;
		private System.Windows.Forms.CheckBox chk_notify;
		private System.Windows.Forms.Button b_ok;

		public FormSettings(FormMain f)
		{
			parent = f;
			chk_notify = new CheckBox();
			chk_notify.Text = "Show reminders of due tasks";
			chk_notify.Location = new Point(8, 8);
			chk_notify.Size = new Size(220, 20);
			chk_notify.Checked = parent.settings.ShowNotify;
			b_ok = new Button();
			b_ok.Text = "OK";
			b_ok.Location = new Point(8, 40);
			b_ok.Click += new EventHandler(this.b_ok_Click);
			this.Controls.Add(chk_notify);
			this.Controls.Add(b_ok);
			this.ClientSize = new Size(240, 80);
			this.Text = ConstantValue.MenuSetting;
		}

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			// This must come before GetNextNotify, which reads settings.ShowNotify to decide
			// whether to arm its timer.
			parent.settings.ShowNotify = chk_notify.Checked;
			parent.settings.SaveSettings();
			//reminders start or stop with the setting
			parent.taskNotifies.GetNextNotify();
			this.Close();
		}
	}
}
