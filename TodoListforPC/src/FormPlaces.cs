/*
 * Lets the user list, add, edit and delete places in a Places collection held by the main window,
 * reached either directly or through a task window's parent. Load fills a ListView from that
 * collection and tags each row with its Place object, so selection, edit, delete and the duplicate
 * check all work through the row tags. One panel holds the name and memo boxes and is shown or
 * hidden, and its single action button creates or overwrites a place depending on the formtype
 * field, which the constructor and the context menu set. Every change sets placesupdate. Saving
 * writes the collection to file, refreshes the calling windows and clears the flag, and closing
 * asks to save while the flag is still set. However the dialog closes, the parent is shown again.
 */
namespace TodoList_for_PC
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Evravel.ToDoList;

    public class FormPlaces : Form
    {
        private Button b_add;
        private Button b_cancel;
        private Button b_close;
        private Button b_place;
        /// <summary>
        /// Captions swapped onto b_add by the Add and Edit menu handlers, so the shared button
        /// shows which mode it is in.
        /// </summary>
        private string bottonadd = "Add";
        private string bottonedit = "Edit";
        private IContainer components = null;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem addPlaceToolStripMenuItem;
        private ToolStripMenuItem deletePlaceToolStripMenuItem;
        private ToolStripMenuItem editPlaceToolStripMenuItem;
        /// <summary>
        /// Decides what b_add does and whether Load opens the edit panel. It is set by the
        /// constructor and by the Add and Edit menu items.
        /// </summary>
        private FormType formtype;
        /// <summary>
        /// Captions used by LoadListHeader. Column 0 holds the name and column 1 the memo, and
        /// SetListWidth indexes them in that order.
        /// </summary>
        private string headername = "Place";
        private string headermemo = "Memo";
        private ListView lv_places;
        private Panel p_addplace;
        private Panel p_bottom;
        private Panel p_placelist;
        private Panel p_top;
        private Panel panel1;
        private Panel panel10;
        private Panel panel11;
        private Panel panel12;
        private Panel panel13;
        private Panel panel14;
        private Panel panel15;
        private Panel panel16;
        private Panel panel18;
        private Panel panel3;
        private Panel panel31;
        private Panel panel32;
        private Panel panel4;
        private Panel panel5;
        private Panel panel53;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        private Panel panel9;
        private Label label2;
        private Label label3;
        private Label label5;
        private Label label7;
        /// <summary>
        /// Set by add, edit and delete. Cleared at the end of Load and by SavePlaces. FormClosing
        /// and SavePlaces both test it before acting.
        /// </summary>
        private bool placesupdate;
        /// <summary>
        /// Not created here: LoadPlaces points it at the instance the parent window already holds,
        /// so adds, removals and edits change that instance directly.
        /// </summary>
        private Places places;
        /// <summary>
        /// The window that opened this one. Its type picks the mode, the collection and which
        /// windows SavePlaces refreshes.
        /// </summary>
        private Form parent;
        private TextBox txt_place;
        private TextBox txt_placememo;
        private ToolStripSeparator toolStripMenuItem1;

        /// <summary>
        /// The mode follows the caller's type: the main window opens the list for browsing and
        /// editing, a task window opens straight into adding. Any other caller keeps the enum
        /// default, add.
        /// </summary>
        public FormPlaces(Form f)
        {
            // Must be set before Load, because LoadPlaces and the mode choice below both read it.
            this.parent = f;
            this.InitializeComponent();
            if (f is FormMain)
            {
                this.formtype = FormType.view;
            }
            else if (f is FormTask)
            {
                this.formtype = FormType.add;
            }
            // Both run before Load, so the buttons and columns are laid out before the first
            // Resize-driven pass.
            this.SetBottonsPosition();
            this.LoadListHeader();
        }

        /// <summary>
        /// Only the mode and the panel change. The text boxes keep whatever the last selected row
        /// put into them, so a new place starts from those values.
        /// </summary>
        private void addPlaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.formtype = FormType.add;
            this.b_add.Text = this.bottonadd;
            this.ShowAddPlace();
        }

        private void b_add_Click(object sender, EventArgs e)
        {
            // One button serves two modes: in add mode it creates a place, in view mode it
            // overwrites the selected one.
            if (this.formtype == FormType.add)
            {
                Place place = new Place(this.txt_place.Text) {
                    Memo = this.txt_placememo.Text
                };
                // Only an exactly empty name is refused; a name of spaces passes.
                if (this.txt_place.Text != "")
                {
                    // Duplicates are found by exact, case-sensitive name match against the list
                    // rows.
                    if (this.CheckPlace(place))
                    {
                        // The row's Tag is the same object just added to the collection, so a
                        // later edit or delete of this row reaches the collection entry.
                        this.places.Add(place);
                        ListViewItem item = new ListViewItem(place.Name);
                        item.SubItems.Add(place.Memo);
                        item.Tag = place;
                        // The new row goes to the top of the list, while the collection keeps its
                        // own order. The next GetPlaces call redraws in collection order.
                        this.lv_places.Items.Insert(0, item);
                        this.placesupdate = true;
                    }
                    else
                    {
                        MessageBox.Show(place.Name + " has been add in", "Can not Add Place", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    MessageBox.Show("Place Name is Empty", "Operate Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            else if (this.formtype == FormType.view)
            {
                // Edit works on the first selected row only.
                if (this.lv_places.SelectedIndices.Count <= 0)
                {
                    MessageBox.Show("Select a Place you want to modify");
                    return;
                }
                Place place = (Place) this.lv_places.Items[this.lv_places.SelectedIndices[0]].Tag;
                // The built-in place is matched by Key, not by name, so renaming it elsewhere does
                // not lift the protection.
                if (place.Key == ConstantValue.ctAnyPlace.Key)
                {
                    MessageBox.Show("Can not Modify a Defalt Place", "Operate Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else if (this.txt_place.Text == "")
                {
                    MessageBox.Show("Place Name is Empty", "Operate Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else if (place.Name != this.txt_place.Text && !this.CheckPlace(new Place(this.txt_place.Text)))
                {
                    // Reached only when the name changed and another row already has the new name.
                    // An unchanged name skips the check, so a memo-only edit of "Home" is not
                    // refused because of its own row.
                    MessageBox.Show(this.txt_place.Text + " has been add in", "Can not Add Place", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else if (place != null)
                {
                    // The Place object is shared with the caller's collection, so the change is
                    // visible there before any save.
                    place.Name = this.txt_place.Text;
                    place.Memo = this.txt_placememo.Text;
                    this.placesupdate = true;
                    // Rebuild the list so the edited row shows the new name and memo.
                    this.GetPlaces();
                }
            }
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Only hides the panel. The text boxes and formtype keep their values, and changes
            // already applied to the collection stay.
            this.ShowPlaces();
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which prompts when there are unsaved changes.
            this.Close();
        }

        private void b_place_Click(object sender, EventArgs e)
        {
            // SavePlaces clears the dirty flag first, so the FormClosing handler that Close raises
            // does not ask again.
            this.SavePlaces();
            base.Close();
        }

        /// <summary>
        /// Returns false for null or for a name already shown in the list.
        /// </summary>
        private bool CheckPlace(Place p)
        {
            if (p == null)
            {
                return false;
            }
            // Scans the list rows rather than the collection, so this relies on the rows mirroring
            // the collection. Rows whose Tag is null are skipped.
            foreach (ListViewItem item in this.lv_places.Items)
            {
                Place place = (Place) item.Tag;
                if ((place != null) && (p.Name == place.Name))
                {
                    return false;
                }
            }
            return true;
        }

        private void largeIconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lv_places.View = View.LargeIcon;
        }

        private void deletePlaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes only the first selected row, and ignores a row with no Tag.
            if (this.lv_places.SelectedIndices.Count > 0 && this.lv_places.Items[this.lv_places.SelectedIndices[0]].Tag != null)
            {
                Place place = (Place) this.lv_places.Items[this.lv_places.SelectedIndices[0]].Tag;
                // The default place can never be removed from here.
                if (place.Key == ConstantValue.ctAnyPlace.Key)
                {
                    MessageBox.Show("Can not Delete a Defalt Place", "Operate Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // Removing the place from the collection and its row from the list keeps both
                    // in step without a full GetPlaces rebuild. The selected index is still valid
                    // here because the list is untouched until the next line.
                    this.places.Remove(place);
                    this.lv_places.Items.Remove(this.lv_places.Items[this.lv_places.SelectedIndices[0]]);
                    this.placesupdate = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components owns the context menu strip, which InitializeComponent creates with
                // it as its container.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text boxes already hold the selected place through SelectedIndexChanged, so the
        /// panel opens prefilled with the row that b_add will overwrite.
        /// </summary>
        private void editPlaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.formtype = FormType.view;
            this.b_add.Text = this.bottonedit;
            this.ShowAddPlace();
        }

        private void FormPlaces_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The parent is shown again however the dialog closes.
            this.parent.Show();
        }

        private void FormPlaces_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only asks when something changed since load or the last save. Answering No skips the
            // file write, but edits already made to the shared collection stay in memory. Cancel
            // keeps the window open.
            if (this.placesupdate)
            {
                DialogResult result = MessageBox.Show("Save places and quit?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    // Writes the file, refreshes the caller windows and clears the flag. The close
                    // then goes ahead.
                    this.SavePlaces();
                }
                else if (result == DialogResult.No)
                {
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void FormPlaces_Load(object sender, EventArgs e)
        {
            // LoadPlaces must come first; both panel modes assume the list is filled.
            this.LoadPlaces();
            if (this.formtype == FormType.view)
            {
                this.ShowPlaces();
            }
            else if (this.formtype == FormType.add)
            {
                this.ShowAddPlace();
            }
            // Reset last so filling the list at load does not count as a change.
            this.placesupdate = false;
        }

        private void FormPlaces_Resize(object sender, EventArgs e)
        {
            // Autoscaling in InitializeComponent resizes the form before LoadListHeader adds the
            // columns.
            if (this.lv_places.Columns.Count > 0)
            {
                this.SetListWidth();
            }
            // The buttons are recentred on every resize, whether or not the columns exist yet.
            this.SetBottonsPosition();
        }

        /// <summary>
        /// Copies a place into the two text boxes. Null clears both.
        /// </summary>
        private void GetPlace(Place p)
        {
            if (p != null)
            {
                this.txt_place.Text = p.Name;
                this.txt_placememo.Text = p.Memo;
            }
            else
            {
                this.txt_place.Text = "";
                this.txt_placememo.Text = "";
            }
        }

        private void GetPlaces()
        {
            // Rebuilds every row from the collection, dropping any row order made in the list
            // itself.
            this.lv_places.Items.Clear();
            this.lv_places.BeginUpdate();
            foreach (Place place in this.places)
            {
                // The Tag holds the Place object itself, and edit, delete, CheckPlace and the
                // selection handler all read it back from there.
                ListViewItem item = new ListViewItem(place.Name);
                item.Tag = place;
                item.SubItems.Add(place.Memo);
                this.lv_places.Items.Add(item);
            }
            this.lv_places.EndUpdate();
        }

        /// <summary>
        /// Builds four docked areas: the title strip p_top, the name and memo panel p_addplace at
        /// the top, the list panel p_placelist filling the remaining space, and the save and close
        /// bar p_bottom. Docked children are added in reverse of their on-screen order, because
        /// WinForms docks the last-added control first. It also wires the form's Load, Resize,
        /// FormClosing and FormClosed events, the list's double-click and selection events, and the
        /// context menu items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlaces));
            this.p_addplace = new System.Windows.Forms.Panel();
            this.b_cancel = new System.Windows.Forms.Button();
            this.b_add = new System.Windows.Forms.Button();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_placememo = new System.Windows.Forms.TextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel32 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel53 = new System.Windows.Forms.Panel();
            this.panel31 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.txt_place = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.p_placelist = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.lv_places = new System.Windows.Forms.ListView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addPlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deletePlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel15 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel16 = new System.Windows.Forms.Panel();
            this.p_top = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.b_place = new System.Windows.Forms.Button();
            this.b_close = new System.Windows.Forms.Button();
            this.p_bottom = new System.Windows.Forms.Panel();
            this.p_addplace.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.p_placelist.SuspendLayout();
            this.panel13.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.p_top.SuspendLayout();
            this.panel18.SuspendLayout();
            this.p_bottom.SuspendLayout();
            this.SuspendLayout();
            this.p_addplace.AutoScroll = true;
            this.p_addplace.Controls.Add(this.b_cancel);
            this.p_addplace.Controls.Add(this.b_add);
            this.p_addplace.Controls.Add(this.panel11);
            this.p_addplace.Controls.Add(this.panel1);
            this.p_addplace.Controls.Add(this.panel12);
            this.p_addplace.Controls.Add(this.label2);
            this.p_addplace.Controls.Add(this.panel32);
            this.p_addplace.Controls.Add(this.panel8);
            this.p_addplace.Controls.Add(this.panel5);
            this.p_addplace.Controls.Add(this.panel3);
            this.p_addplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_addplace.Location = new System.Drawing.Point(0, 0x25);
            this.p_addplace.Name = "p_addplace";
            this.p_addplace.Size = new System.Drawing.Size(0x1d5, 0x89);
            this.p_addplace.TabIndex = 1;
            this.b_cancel.Location = new System.Drawing.Point(0x106, 0x72);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.b_cancel.TabIndex = 13;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseVisualStyleBackColor = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            this.b_add.Location = new System.Drawing.Point(0x86, 0x72);
            this.b_add.Name = "b_add";
            this.b_add.Size = new System.Drawing.Size(0x4b, 0x17);
            this.b_add.TabIndex = 12;
            this.b_add.Text = "Add";
            this.b_add.UseVisualStyleBackColor = true;
            this.b_add.Click += new System.EventHandler(this.b_add_Click);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 0x6c);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(0x1d5, 5);
            this.panel11.TabIndex = 3;
            this.panel1.Controls.Add(this.txt_placememo);
            this.panel1.Controls.Add(this.panel10);
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0x2e);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x1d5, 0x3e);
            this.panel1.TabIndex = 4;
            this.txt_placememo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_placememo.Font = new System.Drawing.Font("Tahoma", 8f);
            this.txt_placememo.Location = new System.Drawing.Point(10, 0);
            this.txt_placememo.Multiline = true;
            this.txt_placememo.Name = "txt_placememo";
            this.txt_placememo.Size = new System.Drawing.Size(0x1c1, 0x3e);
            this.txt_placememo.TabIndex = 0x11;
            this.txt_placememo.Text = "Memo of Place";
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(0x1cb, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(10, 0x3e);
            this.panel10.TabIndex = 0x12;
            this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(10, 0x3e);
            this.panel9.TabIndex = 0x13;
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Location = new System.Drawing.Point(0, 0x2a);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(0x1d5, 4);
            this.panel12.TabIndex = 5;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8f);
            this.label2.Location = new System.Drawing.Point(0, 0x1b);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x1d5, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "  Memo:";
            this.panel32.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel32.Location = new System.Drawing.Point(0, 0x16);
            this.panel32.Name = "panel32";
            this.panel32.Size = new System.Drawing.Size(0x1d5, 5);
            this.panel32.TabIndex = 7;
            this.panel8.BackColor = System.Drawing.Color.Gray;
            this.panel8.Controls.Add(this.panel53);
            this.panel8.Controls.Add(this.panel31);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 0x15);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(0x1d5, 1);
            this.panel8.TabIndex = 8;
            this.panel53.BackColor = System.Drawing.Color.White;
            this.panel53.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel53.Location = new System.Drawing.Point(0x1c6, 0);
            this.panel53.Name = "panel53";
            this.panel53.Size = new System.Drawing.Size(15, 1);
            this.panel53.TabIndex = 0;
            this.panel31.BackColor = System.Drawing.Color.White;
            this.panel31.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel31.Location = new System.Drawing.Point(0, 0);
            this.panel31.Name = "panel31";
            this.panel31.Size = new System.Drawing.Size(0x51, 1);
            this.panel31.TabIndex = 1;
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 1);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(0x1d5, 20);
            this.panel5.TabIndex = 9;
            this.panel6.Controls.Add(this.label5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(80, 20);
            this.panel6.TabIndex = 6;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0x56, 0x10);
            this.label5.TabIndex = 0;
            this.label5.Text = " PlaceName:";
            this.panel7.Controls.Add(this.txt_place);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(0x1d5, 20);
            this.panel7.TabIndex = 5;
            this.txt_place.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_place.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            this.txt_place.Location = new System.Drawing.Point(0x53, 3);
            this.txt_place.Name = "txt_place";
            this.txt_place.Size = new System.Drawing.Size(0x178, 13);
            this.txt_place.TabIndex = 4;
            this.txt_place.Text = "New Place";
            this.panel3.BackColor = System.Drawing.SystemColors.InfoText;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(0x1d5, 1);
            this.panel3.TabIndex = 11;
            this.p_placelist.Controls.Add(this.panel13);
            this.p_placelist.Controls.Add(this.label3);
            this.p_placelist.Controls.Add(this.panel16);
            this.p_placelist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_placelist.Location = new System.Drawing.Point(0, 0xae);
            this.p_placelist.Name = "p_placelist";
            this.p_placelist.Size = new System.Drawing.Size(0x1d5, 0xb9);
            this.p_placelist.TabIndex = 2;
            this.panel13.Controls.Add(this.lv_places);
            this.panel13.Controls.Add(this.panel15);
            this.panel13.Controls.Add(this.panel14);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0x11);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(0x1d5, 0x9e);
            this.panel13.TabIndex = 1;
            this.lv_places.ContextMenuStrip = this.contextMenuStrip;
            this.lv_places.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_places.FullRowSelect = true;
            this.lv_places.Location = new System.Drawing.Point(10, 0);
            this.lv_places.Name = "lv_places";
            this.lv_places.Size = new System.Drawing.Size(0x1c1, 0x9e);
            this.lv_places.TabIndex = 6;
            this.lv_places.UseCompatibleStateImageBehavior = false;
            this.lv_places.View = System.Windows.Forms.View.Details;
            this.lv_places.DoubleClick += new System.EventHandler(this.lv_places_DoubleClick);
            this.lv_places.SelectedIndexChanged += new System.EventHandler(this.lv_places_SelectedIndexChanged);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addPlaceToolStripMenuItem, this.editPlaceToolStripMenuItem, this.toolStripMenuItem1, this.deletePlaceToolStripMenuItem });
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(0x94, 76);
            this.addPlaceToolStripMenuItem.Name = "addPlaceToolStripMenuItem";
            this.addPlaceToolStripMenuItem.Size = new System.Drawing.Size(0x93, 0x16);
            this.addPlaceToolStripMenuItem.Text = "&Add Place";
            this.addPlaceToolStripMenuItem.Click += new System.EventHandler(this.addPlaceToolStripMenuItem_Click);
            this.editPlaceToolStripMenuItem.Name = "editPlaceToolStripMenuItem";
            this.editPlaceToolStripMenuItem.Size = new System.Drawing.Size(0x93, 0x16);
            this.editPlaceToolStripMenuItem.Text = "&Edit Place";
            this.editPlaceToolStripMenuItem.Click += new System.EventHandler(this.editPlaceToolStripMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(0x90, 6);
            this.deletePlaceToolStripMenuItem.Name = "deletePlaceToolStripMenuItem";
            this.deletePlaceToolStripMenuItem.Size = new System.Drawing.Size(0x93, 0x16);
            this.deletePlaceToolStripMenuItem.Text = "&Delete Place";
            this.deletePlaceToolStripMenuItem.Click += new System.EventHandler(this.deletePlaceToolStripMenuItem_Click);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel15.Location = new System.Drawing.Point(0x1cb, 0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(10, 0x9e);
            this.panel15.TabIndex = 4;
            this.panel14.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(10, 0x9e);
            this.panel14.TabIndex = 5;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8f);
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x1d5, 0x11);
            this.label3.TabIndex = 3;
            this.label3.Text = "  Places:";
            this.panel16.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel16.Location = new System.Drawing.Point(0, 0xaf);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(0x1d5, 10);
            this.panel16.TabIndex = 2;
            this.p_top.Controls.Add(this.panel4);
            this.p_top.Controls.Add(this.panel18);
            this.p_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_top.Location = new System.Drawing.Point(0, 0);
            this.p_top.Name = "p_top";
            this.p_top.Size = new System.Drawing.Size(0x1d5, 0x25);
            this.p_top.TabIndex = 3;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0x19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(0x1d5, 10);
            this.panel4.TabIndex = 13;
            this.panel18.Controls.Add(this.label7);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(0x1d5, 0x19);
            this.panel18.TabIndex = 14;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Bold);
            this.label7.ForeColor = System.Drawing.Color.Teal;
            this.label7.Location = new System.Drawing.Point(0, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0x69, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "  Places Edit";
            this.b_place.Location = new System.Drawing.Point(0x86, 3);
            this.b_place.Name = "b_place";
            this.b_place.Size = new System.Drawing.Size(0x4b, 0x18);
            this.b_place.TabIndex = 4;
            this.b_place.Text = "save";
            this.b_place.UseVisualStyleBackColor = true;
            this.b_place.Click += new System.EventHandler(this.b_place_Click);
            this.b_close.Location = new System.Drawing.Point(0x106, 3);
            this.b_close.Name = "b_close";
            this.b_close.Size = new System.Drawing.Size(0x4b, 0x18);
            this.b_close.TabIndex = 5;
            this.b_close.Text = "Close";
            this.b_close.UseVisualStyleBackColor = true;
            this.b_close.Click += new System.EventHandler(this.b_close_Click);
            this.p_bottom.Controls.Add(this.b_place);
            this.p_bottom.Controls.Add(this.b_close);
            this.p_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_bottom.Location = new System.Drawing.Point(0, 0x167);
            this.p_bottom.Name = "p_bottom";
            this.p_bottom.Size = new System.Drawing.Size(0x1d5, 0x23);
            this.p_bottom.TabIndex = 6;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x1d5, 0x17a);
            base.Controls.Add(this.p_placelist);
            base.Controls.Add(this.p_bottom);
            base.Controls.Add(this.p_addplace);
            base.Controls.Add(this.p_top);
            base.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            base.Name = "FormPlaces";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormPlaces";
            base.FormClosed += new FormClosedEventHandler(this.FormPlaces_FormClosed);
            base.Resize += new EventHandler(this.FormPlaces_Resize);
            base.FormClosing += new FormClosingEventHandler(this.FormPlaces_FormClosing);
            base.Load += new EventHandler(this.FormPlaces_Load);
            this.p_addplace.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.p_placelist.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.p_top.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.p_bottom.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Does the same as the Edit menu item. The null sender is not read by that handler.
        /// </summary>
        private void lv_places_DoubleClick(object sender, EventArgs e)
        {
            this.editPlaceToolStripMenuItem_Click(null, EventArgs.Empty);
        }

        private void lv_places_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the selection clears, the text boxes keep the last values.
            if (this.lv_places.SelectedIndices.Count > 0)
            {
                // Fills the text boxes with this row's place, so a following Edit starts from its
                // current name and memo.
                Place place = (Place) this.lv_places.Items[this.lv_places.SelectedIndices[0]].Tag;
                this.GetPlace(place);
            }
        }

        /// <summary>
        /// A task window has no collection of its own; it uses its parent form's, so both windows
        /// share one Places object.
        /// </summary>
        public void LoadPlaces()
        {
            // Only these two parent types are handled. Any other parent leaves places unset before
            // GetPlaces runs.
            if (this.parent is FormMain)
            {
                this.places = ((FormMain) this.parent).workingtasks.places;
            }
            else if (this.parent is FormTask)
            {
                this.places = ((FormTask) this.parent).parentForm.workingtasks.places;
            }
            this.GetPlaces();
        }

        private void LoadListHeader()
        {
            // The name column is added before the memo column, matching the indexes SetListWidth
            // uses. Both are then sized at once.
            ColumnHeader nameheader = new ColumnHeader {
                Text = this.headername
            };
            ColumnHeader memoheader = new ColumnHeader {
                Text = this.headermemo
            };
            this.lv_places.Columns.Add(nameheader);
            this.lv_places.Columns.Add(memoheader);
            this.SetListWidth();
        }

        /// <summary>
        /// Splits the free width 2/5 : 1/5 : 2/5 around the two buttons, and puts the bottom
        /// buttons in the same columns. With a 469-pixel panel and 75-pixel buttons: free 319, left
        /// 127, second button at 265. A panel narrower than both buttons gives a negative free
        /// width.
        /// </summary>
        private void SetBottonsPosition()
        {
            int freewidth = (this.p_addplace.Width - this.b_add.Width) - this.b_cancel.Width;
            int firstleft = (2 * freewidth) / 5;
            int secondleft = firstleft + this.b_add.Width + (freewidth / 5);
            this.b_add.Left = firstleft;
            this.b_cancel.Left = secondleft;
            this.b_place.Left = firstleft;
            this.b_close.Left = secondleft;
        }

        /// <summary>
        /// Name gets a third, memo the rest; 449 pixels gives 149 and 300. Both columns must
        /// already exist, which LoadListHeader ensures.
        /// </summary>
        private void SetListWidth()
        {
            // Integer division truncates, and the memo column takes the remainder, so the two
            // widths always add up to the list's full width.
            this.lv_places.Columns[0].Width = this.lv_places.Width / 3;
            this.lv_places.Columns[1].Width = this.lv_places.Width - this.lv_places.Columns[0].Width;
        }

        private void ShowAddPlace()
        {
            // Only visibility changes. Because p_addplace is docked at the top and the list panel
            // fills the rest, hiding it lets the list grow into that space.
            this.p_addplace.Visible = true;
        }

        private void ShowPlaces()
        {
            this.p_addplace.Visible = false;
        }

        private void SavePlaces()
        {
            // Nothing is written when nothing changed, so the save button on an unchanged form
            // only closes it.
            if (this.placesupdate)
            {
                // Callers are refreshed only after the file write. A task window's parent form
                // also lists places, so both are refreshed.
                this.places.SaveToFile("");
                if (this.parent is FormTask)
                {
                    ((FormTask) this.parent).GetPlaces();
                    ((FormTask) this.parent).parentForm.GetPlaces();
                }
                else if (this.parent is FormMain)
                {
                    ((FormMain) this.parent).GetPlaces();
                }
                // The flag is cleared only after the write and the refreshes have run.
                this.placesupdate = false;
            }
        }

        private void smallIconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lv_places.View = View.SmallIcon;
        }

        /// <summary>
        /// add is the zero value, so it is the mode an unset field holds; view also covers editing.
        /// </summary>
        private enum FormType
        {
            add,
            view
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lv_places.View = View.Details;
        }

        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lv_places.View = View.List;
        }

        private void tileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lv_places.View = View.Tile;
        }
    }
}
