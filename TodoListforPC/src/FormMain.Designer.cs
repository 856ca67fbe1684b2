namespace TodoList_for_PC
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.p_taskform = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tab_task = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tv_task = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.img_taskstatus = new System.Windows.Forms.ImageList(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lv_todo = new System.Windows.Forms.ListView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lv_done = new System.Windows.Forms.ListView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.openfile = new System.Windows.Forms.OpenFileDialog();
            this.savefile = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.openTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.placesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.addTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSubTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.editTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.removeTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unRemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.positionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.upALevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downALevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todoListHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p_top = new System.Windows.Forms.Panel();
            this.timer_select = new System.Windows.Forms.Timer(this.components);
            this.statusStrip.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tab_task.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.p_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 506);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(859, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.toolStripProgressBar1.MarqueeAnimationSpeed = 200;
            this.toolStripProgressBar1.Maximum = 10;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.RightToLeftLayout = true;
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Value = 6;
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(43, 17);
            this.toolStripStatusLabel1.Text = "Status";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.p_taskform);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.tab_task);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.panel8);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(859, 478);
            this.panel2.TabIndex = 4;
            // 
            // p_taskform
            // 
            this.p_taskform.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_taskform.Location = new System.Drawing.Point(273, 22);
            this.p_taskform.Name = "p_taskform";
            this.p_taskform.Size = new System.Drawing.Size(576, 446);
            this.p_taskform.TabIndex = 1;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(849, 22);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(10, 446);
            this.panel7.TabIndex = 10;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(263, 22);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(10, 446);
            this.panel6.TabIndex = 9;
            // 
            // tab_task
            // 
            this.tab_task.Controls.Add(this.tabPage1);
            this.tab_task.Controls.Add(this.tabPage2);
            this.tab_task.Controls.Add(this.tabPage3);
            this.tab_task.Dock = System.Windows.Forms.DockStyle.Left;
            this.tab_task.Location = new System.Drawing.Point(10, 22);
            this.tab_task.Name = "tab_task";
            this.tab_task.SelectedIndex = 0;
            this.tab_task.Size = new System.Drawing.Size(253, 446);
            this.tab_task.TabIndex = 0;
            this.tab_task.SelectedIndexChanged += new System.EventHandler(this.tab_task_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tv_task);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(245, 420);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Task";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tv_task
            // 
            this.tv_task.BackColor = System.Drawing.SystemColors.Window;
            this.tv_task.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tv_task.CheckBoxes = true;
            this.tv_task.ContextMenuStrip = this.contextMenu;
            this.tv_task.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_task.FullRowSelect = true;
            this.tv_task.HotTracking = true;
            this.tv_task.ImageIndex = 0;
            this.tv_task.ImageList = this.img_taskstatus;
            this.tv_task.Location = new System.Drawing.Point(3, 3);
            this.tv_task.Name = "tv_task";
            this.tv_task.SelectedImageIndex = 0;
            this.tv_task.Size = new System.Drawing.Size(239, 414);
            this.tv_task.TabIndex = 0;
            this.tv_task.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_task_AfterCheck);
            this.tv_task.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_task_MouseDown);
            this.tv_task.Click += new System.EventHandler(this.SelectTask);
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(61, 4);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // img_taskstatus
            // 
            this.img_taskstatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("img_taskstatus.ImageStream")));
            this.img_taskstatus.TransparentColor = System.Drawing.Color.Transparent;
            this.img_taskstatus.Images.SetKeyName(0, "star-red.BMP");
            this.img_taskstatus.Images.SetKeyName(1, "star-blue.BMP");
            this.img_taskstatus.Images.SetKeyName(2, "star-green.BMP");
            this.img_taskstatus.Images.SetKeyName(3, "复件 star-red.BMP");
            this.img_taskstatus.Images.SetKeyName(4, "复件 star-blue.BMP");
            this.img_taskstatus.Images.SetKeyName(5, "复件 star-green.BMP");
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lv_todo);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(245, 420);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ToDo";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lv_todo
            // 
            this.lv_todo.CheckBoxes = true;
            this.lv_todo.ContextMenuStrip = this.contextMenu;
            this.lv_todo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_todo.FullRowSelect = true;
            this.lv_todo.LargeImageList = this.img_taskstatus;
            this.lv_todo.Location = new System.Drawing.Point(0, 0);
            this.lv_todo.Name = "lv_todo";
            this.lv_todo.Size = new System.Drawing.Size(245, 420);
            this.lv_todo.SmallImageList = this.img_taskstatus;
            this.lv_todo.TabIndex = 0;
            this.lv_todo.UseCompatibleStateImageBehavior = false;
            this.lv_todo.View = System.Windows.Forms.View.Details;
            this.lv_todo.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lv_todo_ItemCheck);
            this.lv_todo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lv_todo_MouseDown);
            this.lv_todo.Click += new System.EventHandler(this.SelectTask);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lv_done);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(245, 420);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Done";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lv_done
            // 
            this.lv_done.CheckBoxes = true;
            this.lv_done.ContextMenuStrip = this.contextMenu;
            this.lv_done.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_done.FullRowSelect = true;
            this.lv_done.Location = new System.Drawing.Point(0, 0);
            this.lv_done.Name = "lv_done";
            this.lv_done.Size = new System.Drawing.Size(245, 420);
            this.lv_done.TabIndex = 0;
            this.lv_done.UseCompatibleStateImageBehavior = false;
            this.lv_done.View = System.Windows.Forms.View.Details;
            this.lv_done.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lv_done_ItemCheck);
            this.lv_done.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lv_done_MouseDown);
            this.lv_done.Click += new System.EventHandler(this.SelectTask);
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 22);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(10, 446);
            this.panel4.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(859, 22);
            this.panel1.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(859, 1);
            this.panel3.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Teal;
            this.label2.Location = new System.Drawing.Point(270, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "Details:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Teal;
            this.label1.Location = new System.Drawing.Point(12, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tasks:";
            // 
            // panel8
            // 
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(0, 468);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(859, 10);
            this.panel8.TabIndex = 11;
            // 
            // openfile
            // 
            this.openfile.FileName = "openFileDialog1";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.menuStrip);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(859, 27);
            this.panel5.TabIndex = 1;
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(859, 25);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadTaskToolStripMenuItem,
            this.uploadToolStripMenuItem,
            this.toolStripMenuItem1,
            this.openTaskToolStripMenuItem,
            this.saveTaskToolStripMenuItem,
            this.toolStripMenuItem8,
            this.placesToolStripMenuItem,
            this.toolStripMenuItem7,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 21);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // loadTaskToolStripMenuItem
            // 
            this.loadTaskToolStripMenuItem.Name = "loadTaskToolStripMenuItem";
            this.loadTaskToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.loadTaskToolStripMenuItem.Text = "&Download tasks from device";
            this.loadTaskToolStripMenuItem.Click += new System.EventHandler(this.loadTaskToolStripMenuItem_Click);
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.uploadToolStripMenuItem.Text = Upload;
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(239, 6);
            // 
            // openTaskToolStripMenuItem
            // 
            this.openTaskToolStripMenuItem.Name = "openTaskToolStripMenuItem";
            this.openTaskToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.openTaskToolStripMenuItem.Text = "&Load from local tasks file";
            this.openTaskToolStripMenuItem.Click += new System.EventHandler(this.openTaskToolStripMenuItem_Click);
            // 
            // saveTaskToolStripMenuItem
            // 
            this.saveTaskToolStripMenuItem.Name = "saveTaskToolStripMenuItem";
            this.saveTaskToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.saveTaskToolStripMenuItem.Text = "&Save to local tasks file";
            this.saveTaskToolStripMenuItem.Click += new System.EventHandler(this.saveTaskToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(239, 6);
            // 
            // placesToolStripMenuItem
            // 
            this.placesToolStripMenuItem.Name = "placesToolStripMenuItem";
            this.placesToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.placesToolStripMenuItem.Text = "&Places...";
            this.placesToolStripMenuItem.Click += new System.EventHandler(this.placesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(239, 6);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.quitToolStripMenuItem.Text = "&Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.toolStripMenuItem3,
            this.addTaskToolStripMenuItem,
            this.addSubTaskToolStripMenuItem,
            this.toolStripMenuItem4,
            this.editTaskToolStripMenuItem,
            this.toolStripMenuItem5,
            this.removeTaskToolStripMenuItem,
            this.unRemoveToolStripMenuItem,
            this.toolStripMenuItem2,
            this.positionToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(42, 21);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(154, 6);
            // 
            // addTaskToolStripMenuItem
            // 
            this.addTaskToolStripMenuItem.Name = "addTaskToolStripMenuItem";
            this.addTaskToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.addTaskToolStripMenuItem.Text = "&Add Task";
            this.addTaskToolStripMenuItem.Click += new System.EventHandler(this.addTaskToolStripMenuItem_Click);
            // 
            // addSubTaskToolStripMenuItem
            // 
            this.addSubTaskToolStripMenuItem.Name = "addSubTaskToolStripMenuItem";
            this.addSubTaskToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.addSubTaskToolStripMenuItem.Text = "Add &Sub Task";
            this.addSubTaskToolStripMenuItem.Click += new System.EventHandler(this.addSubTaskToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(154, 6);
            // 
            // editTaskToolStripMenuItem
            // 
            this.editTaskToolStripMenuItem.Name = "editTaskToolStripMenuItem";
            this.editTaskToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.editTaskToolStripMenuItem.Text = "&Edit Task";
            this.editTaskToolStripMenuItem.Click += new System.EventHandler(this.editTaskToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(154, 6);
            // 
            // removeTaskToolStripMenuItem
            // 
            this.removeTaskToolStripMenuItem.Name = "removeTaskToolStripMenuItem";
            this.removeTaskToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.removeTaskToolStripMenuItem.Text = "Re&move Task";
            this.removeTaskToolStripMenuItem.Click += new System.EventHandler(this.removeTaskToolStripMenuItem_Click);
            // 
            // unRemoveToolStripMenuItem
            // 
            this.unRemoveToolStripMenuItem.Name = "unRemoveToolStripMenuItem";
            this.unRemoveToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.unRemoveToolStripMenuItem.Text = "&UnRemove";
            this.unRemoveToolStripMenuItem.Click += new System.EventHandler(this.unRemoveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(154, 6);
            // 
            // positionToolStripMenuItem
            // 
            this.positionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripMenuItem6,
            this.upALevelToolStripMenuItem,
            this.downALevelToolStripMenuItem});
            this.positionToolStripMenuItem.Name = "positionToolStripMenuItem";
            this.positionToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.positionToolStripMenuItem.Text = "&Position";
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.moveUpToolStripMenuItem.Text = "Move &up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.moveDownToolStripMenuItem.Text = "Move &Down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(150, 6);
            // 
            // upALevelToolStripMenuItem
            // 
            this.upALevelToolStripMenuItem.Name = "upALevelToolStripMenuItem";
            this.upALevelToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.upALevelToolStripMenuItem.Text = "U&p a Level";
            this.upALevelToolStripMenuItem.Click += new System.EventHandler(this.upALevelToolStripMenuItem_Click);
            // 
            // downALevelToolStripMenuItem
            // 
            this.downALevelToolStripMenuItem.Name = "downALevelToolStripMenuItem";
            this.downALevelToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.downALevelToolStripMenuItem.Text = "D&own a Level";
            this.downALevelToolStripMenuItem.Click += new System.EventHandler(this.downALevelToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todoListHelpToolStripMenuItem,
            this.toolStripMenuItem9,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // todoListHelpToolStripMenuItem
            // 
            this.todoListHelpToolStripMenuItem.Name = "todoListHelpToolStripMenuItem";
            this.todoListHelpToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.todoListHelpToolStripMenuItem.Text = "TodoList Help";
            this.todoListHelpToolStripMenuItem.Click += new System.EventHandler(this.todoListHelpToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(154, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // p_top
            // 
            this.p_top.Controls.Add(this.panel5);
            this.p_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_top.Location = new System.Drawing.Point(0, 0);
            this.p_top.Name = "p_top";
            this.p_top.Size = new System.Drawing.Size(859, 28);
            this.p_top.TabIndex = 5;
            // 
            // timer_select
            // 
            this.timer_select.Tick += new System.EventHandler(this.timer_select_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 528);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.p_top);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = formtextsaved;
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tab_task.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.p_top.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tab_task;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.OpenFileDialog openfile;
        private System.Windows.Forms.SaveFileDialog savefile;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView lv_todo;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView lv_done;
        public System.Windows.Forms.TreeView tv_task;
        private System.Windows.Forms.ImageList img_taskstatus;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem placesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem addTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSubTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem editTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem removeTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unRemoveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem positionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem upALevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downALevelToolStripMenuItem;
        private System.Windows.Forms.Panel p_top;
        private System.Windows.Forms.ToolStripMenuItem loadTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Panel p_taskform;
        private System.Windows.Forms.Timer timer_select;
        private System.Windows.Forms.ToolStripMenuItem todoListHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel8;
    }
}
