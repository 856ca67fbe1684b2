/*
 * Builds the task editor in code and fills its method list with enum values through EnumName. On
 * load it shows a fresh Task for a new task or the given task. With no task, it shows only the
 * place list and disables Save. Save copies every field into the given task, or into a new one,
 * and passes it to the main form's viewmanager: Add for a new task, Update otherwise. Cancel only
 * marks formType before closing.
 */
namespace TodoList_for_PC
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Evravel.ToDoList;
    using Evravel.ToDoList.Res;

    /// <summary>
    /// Adds a new task, or shows and edits one. Shown as a dialog, and on the PC also embedded in
    /// the main window's details panel, where task may be unset.
    /// </summary>
    public class FormTask : Form
    {
        private Button b_ok;
        private Button b_cancel;
        private Button b_places;
        private ComboBox cb_method;
        private ComboBox cb_place;
        private DateTimePicker dtp_begin;
        private NumericUpDown nud_importance;
        private NumericUpDown nud_urgency;
        private TextBox txt_name;
        private TextBox txt_note;
        public enuFormType formType;
        //a new task goes before the selected node; otherwise it becomes the node's last sub task
        public bool Addbefore;
        /// <summary>
        /// Save edits this task in place when it is set, else a new Task.
        /// </summary>
        public Task task;
        public FormMain parentForm;

        public FormTask(FormMain f)
        {
            this.parentForm = f;
            this.InitializeComponent();
            // Items hold the boxed enum members, so ShowTask and Save read the method by EmValue,
            // never by its shown text.
            EnumName.AddToComboBoxList(this.cb_method.Items, typeof(Task.enuTmMethod), "once,Once,duetime,DueTime,interval,Interval");
        }

        private void FormTask_Load(object sender, EventArgs e)
        {
            // A new task starts from the defaults of Task; with no task to view there is nothing
            // to save.
            if (this.formType == enuFormType.TaskNew)
            {
                // ShowTask writes the empty default name, so the text is set after it.
                this.ShowTask(new Task());
                this.txt_name.Text = "New Task";
                this.Text = "New Task";
            }
            else if (this.task != null)
            {
                this.ShowTask(this.task);
                this.Text = this.task.Name;
            }
            else
            {
                this.GetPlaces();
                this.b_ok.Enabled = false;
            }
        }

        private void ShowTask(Task t)
        {
            this.txt_name.Text = t.Name;
            this.txt_note.Text = t.Note;
            this.dtp_begin.Value = t.BeginTime;
            // Setting a NumericUpDown value outside its Minimum and Maximum throws, so the value
            // is clamped to 1 to 5 first; an importance of 7 read from a file shows as 5.
            this.nud_importance.Value = Math.Min(Math.Max(t.Importance, 1), 5);
            this.nud_urgency.Value = Math.Min(Math.Max(t.Urgency, 1), 5);
            foreach (EnumName en in this.cb_method.Items)
            {
                // Aliases share values, so a CountDown task selects the DueTime item.
                if (t.TmMethod.Equals(en.EmValue))
                {
                    this.cb_method.SelectedItem = en;
                }
            }
            // GetPlaces falls back to this key while no item is selected.
            this.cb_place.Tag = t.PlaceKey;
            this.GetPlaces();
        }

        /// <summary>
        /// Refills the place list from the main window's places, keeping the chosen place; the
        /// default place is chosen when none is.
        /// </summary>
        public void GetPlaces()
        {
            // The key is read before Clear empties the selection. A place the user picked wins
            // over the Tag, so that choice survives a refill.
            String key = this.cb_place.SelectedItem == null ? (String)this.cb_place.Tag : ((Place)this.cb_place.SelectedItem).Key;
            this.cb_place.Items.Clear();
            foreach (Place place in this.parentForm.workingtasks.places)
            {
                this.cb_place.Items.Add(place);
                // A key match replaces the default even after it was picked. With AnyPlace then
                // Home and key Home, AnyPlace is selected first, then Home. A null key picks only
                // the default.
                if (place.Key == key || (this.cb_place.SelectedItem == null && place.Key == ConstantValue.ctAnyPlace.Key))
                {
                    this.cb_place.SelectedItem = place;
                }
            }
        }

        private void b_places_Click(object sender, EventArgs e)
        {
            FormPlaces fplaces = new FormPlaces(this);
            fplaces.ShowDialog();
        }

        /// <summary>
        /// A new task is placed by the main window's selected node: before it, under it, or at
        /// the root when none is selected.
        /// </summary>
        private void b_ok_Click(object sender, EventArgs e)
        {
            Task t = this.task == null ? new Task() : this.task;
            t.Name = this.txt_name.Text;
            t.Note = this.txt_note.Text;
            t.BeginTime = this.dtp_begin.Value;
            t.Importance = (int)this.nud_importance.Value;
            t.Urgency = (int)this.nud_urgency.Value;
            t.TmMethod = (Task.enuTmMethod)((EnumName)this.cb_method.SelectedItem).EmValue;
            // With no place selected, the task keeps its PlaceKey.
            if (this.cb_place.SelectedItem != null)
            {
                t.PlaceKey = ((Place)this.cb_place.SelectedItem).Key;
            }
            if (this.formType == enuFormType.TaskNew)
            {
                TreeNode node = this.parentForm.tv_task.SelectedNode;
                this.parentForm.viewmanager.Add(t, node == null ? null : (Task)node.Tag, this.Addbefore);
            }
            else
            {
                // The task has already changed in place above; Update redraws its node in each
                // view and raises UpdateItem.
                this.parentForm.viewmanager.Update(t);
            }
            this.Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // formType then tells a cancelled form from a saved one.
            this.formType = enuFormType.Cancel;
            this.Close();
        }

        private void NewLabel(String text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(4, top + 3);
            label.Size = new Size(72, 16);
            this.Controls.Add(label);
        }

        private void InitializeComponent()
        {
            this.txt_name = new TextBox();
            this.txt_note = new TextBox();
            this.cb_place = new ComboBox();
            this.b_places = new Button();
            this.nud_importance = new NumericUpDown();
            this.nud_urgency = new NumericUpDown();
            this.cb_method = new ComboBox();
            this.dtp_begin = new DateTimePicker();
            this.b_ok = new Button();
            this.b_cancel = new Button();
            this.SuspendLayout();
            this.NewLabel("Name:", 4);
            this.txt_name.Location = new Point(80, 4);
            this.txt_name.Size = new Size(150, 20);
            this.NewLabel("Note:", 28);
            this.txt_note.Location = new Point(80, 28);
            this.txt_note.Multiline = true;
            this.txt_note.Size = new Size(150, 40);
            this.NewLabel("Place:", 72);
            this.cb_place.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_place.Location = new Point(80, 72);
            this.cb_place.Size = new Size(96, 20);
            this.b_places.Location = new Point(180, 71);
            this.b_places.Size = new Size(50, 23);
            this.b_places.Text = "Places";
            this.b_places.Click += new EventHandler(this.b_places_Click);
            this.NewLabel("Importance:", 96);
            this.nud_importance.Location = new Point(80, 96);
            this.nud_importance.Minimum = 1;
            this.nud_importance.Maximum = 5;
            this.nud_importance.Size = new Size(50, 20);
            this.NewLabel("Urgency:", 120);
            this.nud_urgency.Location = new Point(80, 120);
            this.nud_urgency.Minimum = 1;
            this.nud_urgency.Maximum = 5;
            this.nud_urgency.Size = new Size(50, 20);
            this.NewLabel("Method:", 144);
            this.cb_method.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_method.Location = new Point(80, 144);
            this.cb_method.Size = new Size(150, 20);
            this.NewLabel("Begin:", 168);
            this.dtp_begin.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtp_begin.Format = DateTimePickerFormat.Custom;
            this.dtp_begin.Location = new Point(80, 168);
            this.dtp_begin.Size = new Size(150, 20);
            this.b_ok.Location = new Point(80, 196);
            this.b_ok.Size = new Size(70, 24);
            this.b_ok.Text = "Save";
            this.b_ok.Click += new EventHandler(this.b_ok_Click);
            this.b_cancel.Location = new Point(160, 196);
            this.b_cancel.Size = new Size(70, 24);
            this.b_cancel.Text = "Cancel";
            this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
            this.Controls.AddRange(new Control[] { this.txt_name, this.txt_note, this.cb_place, this.b_places, this.nud_importance, this.nud_urgency, this.cb_method, this.dtp_begin, this.b_ok, this.b_cancel });
            this.AcceptButton = this.b_ok;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new Size(240, 228);
            this.Name = "FormTask";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Task";
            this.Load += new EventHandler(this.FormTask_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// FormTask_Load tests only for TaskNew; any other value takes the path that views a task.
        /// </summary>
        public enum enuFormType
        {
            TaskNew,
            TaskView,
            Cancel
        }
    }
}
