/*
 * Builds the registration dialog in code. Register and Try each set chosen before they close, so
 * the Closing handler can tell a choice from any other way out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Asks for the registration code, which FormMain.RegCode checks, or lets the user try the
	/// program. Leaving without either sets FormMain.closetag, which ends the program.
	/// </summary>
	public class FormReg : System.Windows.Forms.Form
	{
		const string wrongcode = "The registration code is not valid.";
		private FormMain parent;
		/// <summary>
		/// Stays false for a close by any means other than the two buttons.
		/// </summary>
		private bool chosen = false;
		private System.Windows.Forms.TextBox txt_code;
		private System.Windows.Forms.Button b_reg;
		private System.Windows.Forms.Button b_try;

		public FormReg(FormMain f, bool cantry)
		{
			parent = f;
			Label label = new Label();
			label.Text = "Registration code:";
			label.Location = new Point(8, 8);
			label.Size = new Size(220, 16);
			txt_code = new TextBox();
			txt_code.Location = new Point(8, 28);
			txt_code.Size = new Size(220, 20);
			b_reg = new Button();
			b_reg.Text = "Register";
			b_reg.Location = new Point(8, 56);
			b_reg.Click += new EventHandler(this.b_reg_Click);
			b_try = new Button();
			b_try.Text = "Try";
			b_try.Location = new Point(100, 56);
			// With no trial offered, the user can only register or leave.
			b_try.Visible = cantry;
			b_try.Click += new EventHandler(this.b_try_Click);
			this.Controls.Add(label);
			this.Controls.Add(txt_code);
			this.Controls.Add(b_reg);
			this.Controls.Add(b_try);
			this.ClientSize = new Size(240, 90);
			this.Text = "Register Evravel ToDo";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormReg_Closing);
		}

		private void b_reg_Click(object sender, System.EventArgs e)
		{
			// A wrong code keeps the dialog open, so the user can type it again.
			if (!parent.RegCode(txt_code.Text))
			{
				MessageBox.Show(wrongcode);
				return;
			}
			// The code is stored in the registry options only after RegCode accepts it, and the
			// program then runs as Enterprise.
			TodoGlobal.CreateOption(ConstantValue.RegCodeName, txt_code.Text);
			TodoGlobal.version = TodoGlobal.Version.Enterprise;
			chosen = true;
			this.Close();
		}

		private void b_try_Click(object sender, System.EventArgs e)
		{
			// Nothing is stored, so TryTime holds only for this run.
			TodoGlobal.version = TodoGlobal.Version.TryTime;
			chosen = true;
			this.Close();
		}

		private void FormReg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!chosen)
			{
				parent.closetag = true;
			}
		}
	}
}
