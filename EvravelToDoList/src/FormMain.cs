using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Evravel.ToDoList.Res;

using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using TodoList_for_PC;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Summary description for FormMain.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Message shown by m_load_Click when either uploaded file is missing.
		/// </summary>
		const string pcuploadfilenotfound="Files form PC are not founded. You must upload your information from PC client firstly.";
		/// <summary>
		/// Confirmation text for m_load_Click; that dialog defaults to No, so pressing Enter keeps
		/// the current data.
		/// </summary>
		const string loadfilemsg="Load information uploaded from PC client? \r\rWarning: you may lost the current information!";
		/// <summary>
		/// Prefix placed before the path of a missing current data file in m_load_Click.
		/// </summary>
		const string filenotfound="Can not find file ";
		private System.Windows.Forms.MainMenu mainMenu;
		/// <summary>
		/// Top-level "Task" menu; GetTaskMenu, GetTodoMenu or GetDoneMenu refill it for each tab,
		/// and its enabled states are set on Popup.
		/// </summary>
		private System.Windows.Forms.MenuItem menu_task;
		/// <summary>
		/// Top-level "Menu" menu, filled once by IniMenuItem with refresh, places, settings, load,
		/// help, about and exit.
		/// </summary>
		private System.Windows.Forms.MenuItem menu_menu;
		/// <summary>
		/// Six images shared by the tree and the list; HangList picks 0 to 2 for tasks whose method
		/// is Once and 3 to 5 for the others, by importance.
		/// </summary>
		private System.Windows.Forms.ImageList img_taskstatus;

		private System.Windows.Forms.TabControl t_main;
		private System.Windows.Forms.TabPage tp_task;
		/// <summary>
		/// Check-box tree of tasks, bound to workingtasks through viewtv; its check events mark
		/// tasks done or to-do.
		/// </summary>
		public System.Windows.Forms.TreeView tv_task;
		private System.Windows.Forms.TabPage tp_todo;
		private System.Windows.Forms.TabPage tp_done;
		/// <summary>
		/// One context menu shared by tv_task and lv_list, filled with the m2_ items.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox cb_place;
		/// <summary>
		/// Search box; it shows the grey "Search" placeholder while unfocused, and its text is only
		/// read while it has focus.
		/// </summary>
		private System.Windows.Forms.TextBox txt_task;
		/// <summary>
		/// Method filter on the Task tab; index 0 is ConstantValue.cbAllMethod and the later
		/// entries come from Task.enuTmMethod.
		/// </summary>
		private System.Windows.Forms.ComboBox cb_filter;
		/// <summary>
		/// Holds lv_list while a search runs on the Task tab: docked Fill and shown in place of the
		/// tree, then collapsed to height 0 by ListSearchHide.
		/// </summary>
		private System.Windows.Forms.Panel p_list;
		/// <summary>
		/// Search or cancel icon; ListSearchShow swaps in cancel.gif and enables it, and clicking
		/// it ends the search.
		/// </summary>
		private System.Windows.Forms.PictureBox pic_search;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Soft input panel, enabled while a TextBox hooked by HangInputPanel has focus.
		/// </summary>
		public Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.Timer timer_notify;
		/// <summary>
		/// Task and place data, created by LoadData on the worker thread and null until then.
		/// </summary>
		public WorkingTasks workingtasks ;
		/// <summary>
		/// Every task change from this form goes through it (Done, UnDone, Remove, UnRemove,
		/// Filter, Refresh); its AddItem, UpdateItem and DeleteItem events feed the reminder queue.
		/// </summary>
		public TaskTreeviewManager viewmanager;
		private TaskView taskv;
		/// <summary>
		/// Tree adapter registered with viewmanager; the move handlers call it directly after the
		/// matching model move reports success.
		/// </summary>
		private ViewTreeView viewtv;
		private System.Windows.Forms.ListView lv_list;
		/// <summary>
		/// Delays the search after typing; its Tick runs cb_filter_SelectedIndexChanged, which
		/// turns it off again.
		/// </summary>
		private System.Windows.Forms.Timer inputTimer;
		/// <summary>
		/// Last removed task, kept for one level of undo; each confirmed removal replaces it and
		/// menu_TaskUnremove clears it.
		/// </summary>
		private Task deletedTask;
		
		/// <summary>
		/// The m_ items belong to the Task main menu and the m2_ items below to the context menu,
		/// and each pair with a Click handler shares it. m_todo is wired to menu_TaskDone and
		/// m_done to menu_TaskTodo.
		/// </summary>
		private System.Windows.Forms.MenuItem m_task;
		private System.Windows.Forms.MenuItem m_done;
		private System.Windows.Forms.MenuItem m_todo;
		private System.Windows.Forms.MenuItem m_span;
		private System.Windows.Forms.MenuItem m_span2;
		private System.Windows.Forms.MenuItem m_span3;
		private System.Windows.Forms.MenuItem m_span4;
		private System.Windows.Forms.MenuItem m_span5;
		private System.Windows.Forms.MenuItem m_span6;
		private System.Windows.Forms.MenuItem m_addtasksub;
		private System.Windows.Forms.MenuItem m_addtaskbef;
		private System.Windows.Forms.MenuItem m_remove;
		private System.Windows.Forms.MenuItem m_unremove;
		private System.Windows.Forms.MenuItem m_position;
		private System.Windows.Forms.MenuItem m_moveup;
		private System.Windows.Forms.MenuItem m_movedowm;
		private System.Windows.Forms.MenuItem m_upalevel;
		private System.Windows.Forms.MenuItem m_downalevel;

		private System.Windows.Forms.MenuItem m2_task;
		private System.Windows.Forms.MenuItem m2_done;
		private System.Windows.Forms.MenuItem m2_todo;
		private System.Windows.Forms.MenuItem m2_span;
		private System.Windows.Forms.MenuItem m2_span2;
		private System.Windows.Forms.MenuItem m2_span4;
		private System.Windows.Forms.MenuItem m2_span5;
		private System.Windows.Forms.MenuItem m2_span6;
		private System.Windows.Forms.MenuItem m2_addtasksub;
		private System.Windows.Forms.MenuItem m2_addtaskbef;
		private System.Windows.Forms.MenuItem m2_remove;
		private System.Windows.Forms.MenuItem m2_unremove;
		private System.Windows.Forms.MenuItem m2_position;
		private System.Windows.Forms.MenuItem m2_moveup;
		private System.Windows.Forms.MenuItem m2_movedowm;
		private System.Windows.Forms.MenuItem m2_upalevel;
		private System.Windows.Forms.MenuItem m2_downalevel;

		/// <summary>
		/// Items of the "Menu" menu, created and attached once by IniMenuItem.
		/// </summary>
		private System.Windows.Forms.MenuItem m_refresh;
		private System.Windows.Forms.MenuItem m_places;
		private System.Windows.Forms.MenuItem m_setting;
		private System.Windows.Forms.MenuItem m_load;
		private System.Windows.Forms.MenuItem m_savespan;
		private System.Windows.Forms.MenuItem m_help;
		private System.Windows.Forms.MenuItem m_about;
		private System.Windows.Forms.MenuItem m_exit;
		
		/// <summary>
		/// Reminder queue, created in FormMain_Load after LoadUI; used by the SubTasks_ handlers
		/// and by m_load_Click.
		/// </summary>
		public Notifies taskNotifies;
		/// <summary>
		/// This class only reads it: when it is true after the registration dialog, FormMain_Load
		/// exits before building the UI.
		/// </summary>
		public bool closetag=false;

		/// <summary>
		/// Runs LoadData and is started at the top of FormMain_Load.
		/// </summary>
		System.Threading.Thread loaddatathread;
		/// <summary>
		/// LoadData sets it as its last step; LoadUI polls it before touching workingtasks,
		/// viewmanager or taskv.
		/// </summary>
		public bool threadcompete=false;
		/// <summary>
		/// Message panel created in the constructor with label_msg inside; no size is set for it
		/// here.
		/// </summary>
		public Panel p_msg;
		private Label label_msg;
		/// <summary>
		/// Filled in the constructor by LoadSettings.
		/// </summary>
		public Setting settings;
		/// <summary>
		/// Disposes the designer container, if there is one, before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menu_task = new System.Windows.Forms.MenuItem();
			this.menu_menu = new System.Windows.Forms.MenuItem();
			this.img_taskstatus = new System.Windows.Forms.ImageList();

			this.t_main = new System.Windows.Forms.TabControl();
			this.tp_task = new System.Windows.Forms.TabPage();
			this.tv_task = new System.Windows.Forms.TreeView();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.p_list = new System.Windows.Forms.Panel();
			this.tp_todo = new System.Windows.Forms.TabPage();
			this.tp_done = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txt_task = new System.Windows.Forms.TextBox();
			this.cb_filter = new System.Windows.Forms.ComboBox();
			this.cb_place = new System.Windows.Forms.ComboBox();
			this.pic_search = new System.Windows.Forms.PictureBox();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.timer_notify = new System.Windows.Forms.Timer();
			this.t_main.SuspendLayout();
			this.tp_task.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menu_task);
			this.mainMenu.MenuItems.Add(this.menu_menu);
			// 
			// menu_task
			// 
			this.menu_task.Text = "Task";
			this.menu_task.Popup += new System.EventHandler(this.menu_task_Popup);
			// 
			// menu_menu
			// 
			this.menu_menu.Text = "Menu";
			// 
			// img_taskstatus
			// 
			this.img_taskstatus.Images.Clear();
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.img_taskstatus.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
		
			// 
			// t_main
			// 
			this.t_main.Controls.Add(this.tp_task);
			this.t_main.Controls.Add(this.tp_todo);
			this.t_main.Controls.Add(this.tp_done);
			this.t_main.Dock = System.Windows.Forms.DockStyle.Fill;
			
			this.t_main.Location = new System.Drawing.Point(0, 20);
			this.t_main.Name = "t_main";
			this.t_main.SelectedIndex = 0;
			
			this.t_main.Size = new System.Drawing.Size(240, 248);
			this.t_main.TabIndex = 4;
			this.t_main.SelectedIndexChanged += new System.EventHandler(this.t_main_SelectedIndexChanged);
			// 
			// tp_task
			// 
			this.tp_task.Controls.Add(this.tv_task);
			this.tp_task.Controls.Add(this.p_list);
			this.tp_task.Location = new System.Drawing.Point(0, 0);
			this.tp_task.Name = "tp_task";
			this.tp_task.Size = new System.Drawing.Size(240, 225);
			this.tp_task.Text = "Task";
			// 
			// tv_task
			// 
			this.tv_task.CheckBoxes = true;
			this.tv_task.ContextMenu = this.contextMenu;
			this.tv_task.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_task.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tv_task.ImageIndex = 2;
			this.tv_task.ImageList = this.img_taskstatus;
			this.tv_task.Location = new System.Drawing.Point(0, 0);
			this.tv_task.Name = "tv_task";
			this.tv_task.SelectedImageIndex = 0;
			this.tv_task.Size = new System.Drawing.Size(240, 225);
			this.tv_task.TabIndex = 0;
			this.tv_task.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_task_AfterCheck);
			// 
			// contextMenu
			// 
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// p_list
			// 
			this.p_list.Dock = System.Windows.Forms.DockStyle.Top;
			this.p_list.Location = new System.Drawing.Point(0, 0);
			this.p_list.Name = "p_list";
			this.p_list.Size = new System.Drawing.Size(240, 0);
			// 
			// tp_todo
			// 
			this.tp_todo.Location = new System.Drawing.Point(0, 0);
			this.tp_todo.Name = "tp_todo";
			this.tp_todo.Size = new System.Drawing.Size(232, 222);
			this.tp_todo.Text = "Todo";
			// 
			// tp_done
			// 
			this.tp_done.Location = new System.Drawing.Point(0, 0);
			this.tp_done.Name = "tp_done";
			this.tp_done.Size = new System.Drawing.Size(232, 222);
			this.tp_done.Text = "Done";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.txt_task);
			this.panel1.Controls.Add(this.cb_filter);
			this.panel1.Controls.Add(this.cb_place);
			this.panel1.Controls.Add(this.pic_search);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 20);
			// 
			// txt_task
			// 
			this.txt_task.BackColor = System.Drawing.Color.White;
			this.txt_task.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txt_task.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Italic);
			this.txt_task.ForeColor = System.Drawing.SystemColors.GrayText;
			this.txt_task.Location = new System.Drawing.Point(0, 0);
			this.txt_task.Name = "txt_task";
			this.txt_task.Size = new System.Drawing.Size(80, 19);
			this.txt_task.TabIndex = 1;
			this.txt_task.Text = "Search";
			this.txt_task.LostFocus += new System.EventHandler(this.txt_task_LostFocus);
			this.txt_task.GotFocus += new System.EventHandler(this.txt_task_GotFocus);
			this.txt_task.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_task_KeyPress);
			// 
			// cb_filter
			// 
			this.cb_filter.Dock = System.Windows.Forms.DockStyle.Right;
			this.cb_filter.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cb_filter.Location = new System.Drawing.Point(80, 0);
			this.cb_filter.Name = "cb_filter";
			this.cb_filter.Size = new System.Drawing.Size(70, 20);
			this.cb_filter.TabIndex = 2;
			this.cb_filter.SelectedIndexChanged += new System.EventHandler(this.cb_filter_SelectedIndexChanged);
			// 
			// cb_place
			// 
			this.cb_place.Dock = System.Windows.Forms.DockStyle.Right;
			this.cb_place.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cb_place.Location = new System.Drawing.Point(150, 0);
			this.cb_place.Name = "cb_place";
			this.cb_place.Size = new System.Drawing.Size(70, 20);
			this.cb_place.TabIndex = 6;
			this.cb_place.Visible = false;
			// 
			// pic_search
			// 
			this.pic_search.Dock = System.Windows.Forms.DockStyle.Right;
			this.pic_search.Location = new System.Drawing.Point(220, 0);
			this.pic_search.Name = "pic_search";
			this.pic_search.Size = new System.Drawing.Size(20, 20);
			this.pic_search.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.t_main);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = "Evravel ToDo";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.t_main.ResumeLayout(false);
			this.tp_task.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion

		#region ControlEvent
		
		public FormMain()
		{
			TodoGlobal.SetCursor(false);
			TodoGlobal.SetCursor(true);
			InitializeComponent();
			
			cb_place.SelectedValueChanged += new System.EventHandler(this.cb_place_SelectedValueChanged);

			// The message panel goes into this.Controls after the designer controls, with
			// label_msg placed at (2,2).
			this.p_msg = new System.Windows.Forms.Panel();
			this.Controls.Add(p_msg);
			this.label_msg = new System.Windows.Forms.Label();
			this.label_msg.Text = String.Empty;
			p_msg.Controls.Add(label_msg);
			label_msg.Location=new Point(2,2);

			settings=new Setting();
			settings.LoadSettings();
			// Only direct children of panel1 are scanned, so txt_task is the one box that toggles
			// the input panel.
			HangInputPanel(panel1);
		}
		
		/// <summary>
		/// Hooks each TextBox directly inside hangform, not nested ones, to enable the input panel
		/// on focus and disable it on losing focus.
		/// </summary>
		public void HangInputPanel(Control hangform)
		{
			foreach (Control ctrl in hangform.Controls)
			{
				if (ctrl is TextBox)
				{
					ctrl.GotFocus +=new EventHandler(TextInputFocus);
					ctrl.LostFocus +=new EventHandler(TextInputLostFocus);
				}
			}
		}
		
		private void TextInputFocus(object sender, System.EventArgs e)
		{
			inputPanel.Enabled = true;
		}
		private void TextInputLostFocus(object sender, System.EventArgs e)
		{
			inputPanel.Enabled = false;
		}
        
		/// <summary>
		/// Runs on loaddatathread. If the places fail to load, one ConstantValue.ctAnyPlace entry
		/// is added so the list is not empty. It then loads the tasks and builds viewmanager,
		/// viewtv (handed tv_task from this thread) and taskv.
		/// </summary>
		public void LoadData()
		{
			workingtasks = new WorkingTasks();
			
			workingtasks.places = new Places();
			if (!workingtasks.places.LoadFromFile(""))
			{
				workingtasks.places.Add(ConstantValue.ctAnyPlace);
			}
			workingtasks.LoadFromFile("");

			
			viewmanager= new TaskTreeviewManager(workingtasks);
			viewtv = new ViewTreeView(tv_task,workingtasks);
			viewmanager.AddView(viewtv);
			taskv = new TaskView(workingtasks);
			// Must stay last: LoadUI stops waiting as soon as this is true and at once uses
			// viewmanager and taskv.
			threadcompete=true;
		}

		
		private void SubTasks_DeleteItem(object sender , TaskEventArgs args)
		{
			Task task = args.Task;
			if (task!=null)
			{
				// A deleted task leaves the reminder queue with its sub-tasks, and the next reminder
				// is re-armed in case it was the one pending.
				taskNotifies.DeleteNotify(task);
				taskNotifies.GetNextNotify();
			}
		}

		/// <summary>
		/// An edited task is queued again and its queued entry updated, then the next reminder is
		/// re-armed so the pending one reflects the edit.
		/// </summary>
		private void SubTasks_UpdateItem(object sender , TaskEventArgs args)
		{
			Task task = args.Task;
			if (task!=null)
			{
				taskNotifies.AddNotify(task);
				taskNotifies.UpdateTask(task);

				taskNotifies.GetNextNotify();
			}
		}

		private void SubTasks_AddItem(object sender , TaskEventArgs args)
		{
			Task task = args.Task;
			if (task!=null)
			{
				// A task that comes into the tree is queued with its due sub-tasks, and the next
				// reminder is re-armed in case it is the earliest.
				taskNotifies.AddNotify(task);
				taskNotifies.GetAllNotify(task.SubTasks.Tasks);
				taskNotifies.GetNextNotify();
			}
		}


		/// <summary>
		/// Called from FormMain_Load on the UI thread. It creates lv_list and inputTimer, waits for
		/// LoadData, and then fills the tree. It also builds the menus, fills both filters and
		/// applies the current tab.
		/// </summary>
		public void LoadUI()
		{
			lv_list = new ListView();
			lv_list.View = View.Details;
			lv_list.Dock = DockStyle.Fill;
			lv_list.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			lv_list.SmallImageList = this.img_taskstatus;
			
			lv_list.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lv_list_ItemCheck);
			lv_list.SelectedIndexChanged+=new EventHandler(this.lv_list_SelectedIndexChanged);
			lv_list.FullRowSelect = true;
			lv_list.ContextMenu = this.contextMenu;
			pic_search.Click +=new EventHandler(this.pic_search_Click);

			// Its interval is set on each key press in txt_task_KeyPress.
			inputTimer = new Timer();
			inputTimer.Enabled=false;
			inputTimer.Tick +=new EventHandler(this.cb_filter_SelectedIndexChanged);
			//等待线程工作结束
			while (!threadcompete)
			{
				// Polls every 10 ms on the UI thread, so the form does not respond until LoadData
				// finishes.
				System.Threading.Thread.Sleep(10);
			}

			//运行固定间隔时间任务
			UpdateIntervalTask();

			//显示树型列表
			viewmanager.Refresh();
            
			// Must run before anything calls GetMenu or SetMenu, which add and enable the items
			// created here; the t_main_SelectedIndexChanged call below does so.
			IniMenuItem();
			
			//Set Combobox
			this.cb_filter.Items.Add(ConstantValue.cbAllMethod);
			EnumName.AddToComboBoxList(this.cb_filter.Items,typeof(Task.enuTmMethod),"duetime,DueTime,once,Once");
			
			if (cb_filter.Items.Count>0)
			{
				cb_filter.SelectedIndex=0;
			}
			
			//显示地点列表
			GetPlaces();

			// GetPlaces selected index 0, which raised cb_place_SelectedValueChanged and hid
			// pic_search. This call runs SetTitle, GetMenu and, on the Task tab,
			// cb_filter_SelectedIndexChanged, which shows the icon again.
			t_main_SelectedIndexChanged(null,null);
		}

		
		//运行固定间隔时间任务
		private void UpdateIntervalTask()
		{
			// Only direct children of the root are checked, so deeper interval tasks are skipped.
			// This runs before FormMain_Load attaches the reminder handlers, so events raised by
			// Done(task, false) do not reach taskNotifies, which does not exist yet.
			foreach(Task task in workingtasks.RootTask.SubTasks.Tasks)
			{
				if (task.TmMethod==Task.enuTmMethod.Interval)
				{
					viewmanager.Done(task, false);
				}
			}
		}
		#region 设置界面
		

		/// <summary>
		/// Task界面
		/// </summary>
		private void SetListViewTodo()
		{
			// Two columns: the name takes half the form width and the date takes the rest less 5;
			// at 240 px that is 120 and 115.
			lv_list.Columns.Clear();
			ColumnHeader column = new ColumnHeader();
			column.Text = ConstantValue.lvTodoColumnsName;
			column.Width = this.Size.Width/2;
			lv_list.Columns.Add(column);
			column = new ColumnHeader();
			column.Text = ConstantValue.lvTodoColumnsDate;
			column.Width = this.Size.Width-lv_list.Columns[0].Width-5;
			lv_list.Columns.Add(column);
		}

		/// <summary>
		/// Done界面
		/// </summary>
		private void SetListViewDone()
		{
			// Three columns: the name takes a third, the note half of what remains, and the date
			// the remainder less 5; at 240 px that is 80, 80 and 75.
			lv_list.Columns.Clear();
			ColumnHeader column = new ColumnHeader();
			column.Text = ConstantValue.lvDoneColumnsName;
			column.Width = this.Size.Width/3;
			lv_list.Columns.Add(column);
			column = new ColumnHeader();
			column.Text = ConstantValue.lvDoneColumnsNote;
			column.Width = (this.Size.Width-lv_list.Columns[0].Width)/2;
			lv_list.Columns.Add(column);
			column = new ColumnHeader();
			column.Text = ConstantValue.lvTodoColumnsDate;
			column.Width = this.Size.Width-lv_list.Columns[1].Width-lv_list.Columns[0].Width-5;
			lv_list.Columns.Add(column);
		}

		private void ListSearchShow()
		{
			// The icon becomes the cancel image, and the old bitmap is disposed only after the new
			// one is set.
			Image oldimage=this.pic_search.Image;
			this.pic_search.Image = new Bitmap(ConstantValue.AppPath + @"icon\cancel.gif");
			if (oldimage!=null) oldimage.Dispose();
			this.pic_search.Enabled=true;
			
			// The list is only moved when it sits elsewhere or the panel is hidden, so repeated
			// searches just refill the rows.
			if (lv_list.Parent!=p_list||!p_list.Visible)
			{
				
				//悬挂List
				p_list.Visible=true;
				p_list.SuspendLayout();//挂起布局

				tv_task.Visible=false;
				p_list.Dock = DockStyle.Fill;
				SetListViewTodo();
				// Check boxes let a result be marked done through lv_list_ItemCheck.
				lv_list.CheckBoxes=true;
				lv_list.Parent = p_list;

				p_list.ResumeLayout(true);//恢复布局
			}
		}

		private void ListTodoShow()
		{
			pic_search_Click(null, EventArgs.Empty);
			if (lv_list.Parent!=tp_todo)
			{
				//悬挂List
				tp_todo.SuspendLayout();//挂起布局

				SetListViewTodo();
				lv_list.CheckBoxes=true;
				lv_list.Parent = tp_todo;

				tp_todo.ResumeLayout(true);//恢复布局
			}
		}

		private void ListDoneShow()
		{
			//only on the way in, so that a search typed on this tab keeps its text
			if (lv_list.Parent!=tp_done)
			{
				pic_search_Click(null, EventArgs.Empty);
				//悬挂List
				tp_done.SuspendLayout();//挂起布局

				// Three columns with no check boxes for done tasks.
				SetListViewDone();
				lv_list.CheckBoxes=false;
				lv_list.Parent = tp_done;

				tp_done.ResumeLayout(true);//恢复布局
			}
		}

		/// <summary>
		/// Refills cb_place with the all-places entry followed by every place, then selects index
		/// 0, which raises cb_place_SelectedValueChanged. m_load_Click calls it again after places
		/// reload.
		/// </summary>
		public void GetPlaces()
		{
			this.cb_place.Items.Clear();

			cb_place.BeginUpdate();
			this.cb_place.Items.Add(ConstantValue.cbAllPlaces);
			//地点
			foreach(Place place in workingtasks.places)
			{
				this.cb_place.Items.Add(place);
			}
			cb_place.EndUpdate();
			cb_place.SelectedIndex=0;

		}

		
		#region 注册码验证
		/// <summary>
		/// Accepts only a 10-character string whose first character is 2, 5 or 6 and whose
		/// character at index 7 is the digit 9 minus the first; for a first digit 5, index 7 must
		/// be '4'. A null string throws.
		/// </summary>
		public bool RegCode(string s)
		{
			if (s.Length == 10)
			{
				if (s[0]=='2'||s[0]=='5'||s[0]=='6')
				{
					return (s[7] == (9-int.Parse(s[0].ToString())).ToString()[0]);
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true whenever the key exists, even with no value stored; s then becomes empty
		/// and RegCode rejects it. A false result leaves s unchanged.
		/// </summary>
		private bool GetRegKey(ref string s)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Evravel\ToDoList");
			if (key != null)
			{			
				s = (string)key.GetValue(ConstantValue.RegCodeName,string.Empty);
				key.Close();
				return true;
			}
			return false;
		}
		#endregion
		#endregion 设置界面

		#region 主窗口事件
		/// <summary>
		/// Data loading starts first on its own thread, so it overlaps the registration check and
		/// any FormReg dialog. Then come LoadUI, which waits for the thread, the menus, the options
		/// and the reminders. The reminder handlers are attached last, so changes made during
		/// start-up do not reach them.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			//开启线程
			loaddatathread=new System.Threading.Thread(new System.Threading.ThreadStart(LoadData));
			loaddatathread.Start();
			
			//验证注册码
			string cstr=String.Empty;
			// RegCode runs only when the registry key opened; a valid code sets the Enterprise
			// version, otherwise FormReg is shown modally.
			if (GetRegKey(ref cstr) && RegCode(cstr))
			{
				TodoGlobal.version = TodoGlobal.Version.Enterprise;
			}
			else
			{
				FormReg formreg = new FormReg(this,true);
				formreg.ShowDialog();
			}
			if (closetag)
			{
				Application.Exit();
				return;
			}
			
			//界面初始化
			LoadUI();
			
			
			// Repeats the per-tab menu build already done at the end of LoadUI.
			GetMenu();
			//注册文件
			WriteOption();
			//加载提醒
			taskNotifies = new Notifies(this);
			taskNotifies.NotifyDone +=new NotifyEventHandler(taskNotifies_NotifyDone);
			taskNotifies.ClearNotify();
			// The queue is cleared and rebuilt from the tasks at every level, then the next reminder
			// is armed. Clearing first keeps a second call from queueing duplicates.
			taskNotifies.GetAllNotify(workingtasks.RootTask.SubTasks.Tasks);//将所有带提醒的任务加入队列
			taskNotifies.GetNextNotify();//设置下一次提醒
			//将更改任务的事件添加到提醒列表
			viewmanager.AddItem +=new TaskEventHandler(SubTasks_AddItem);
			viewmanager.UpdateItem +=new TaskEventHandler(SubTasks_UpdateItem);
			viewmanager.DeleteItem +=new TaskEventHandler(SubTasks_DeleteItem);
			
			TodoGlobal.SetCursor(false);
		}

		/// <summary>
		/// Marks each fired notification's task done with Done(task, true); notifications whose Tag
		/// is not a Task are skipped.
		/// </summary>
		private void taskNotifies_NotifyDone(object sender, NotifiesEventArgs args)
		{
			foreach(Notify notify in args.Notifies)
			{
				Task task = notify.Tag as Task;
				if (task!=null)
				{
					viewmanager.Done(task, true);
				}
			}
		}
		private void t_main_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetTitle();
			if (this.t_main.SelectedIndex==0)
			{
				GetMenu();
				this.cb_filter_SelectedIndexChanged(null,EventArgs.Empty);
			}
			else if (this.t_main.SelectedIndex==1)
			{
				GetMenu();
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			else if (this.t_main.SelectedIndex==2)
			{
				GetMenu();
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
		}
		#endregion 主窗口事件

		#region Menu界面
		/// <summary>
		/// 创建菜单
		/// </summary>
		private void IniMenuItem()
		{
			#region 顶级菜单
			#region 头菜单
			// Creates every menu item and wires its handler but attaches only the "Menu" menu; the
			// Get...Menu methods assemble the Task and context menus per tab. LoadUI calls this
			// once.
			m_task = new MenuItem();
			m_task.Text = ConstantValue.MenuTaskView;
			m_task.Click+=new EventHandler(menu_TaskView);
			
			// Despite its name, this item marks tasks done.
			m_todo = new MenuItem();
			m_todo.Text = ConstantValue.MenuTodoDone;
			m_todo.Click+=new EventHandler(menu_TaskDone);
			
			// This item returns tasks to to-do.
			m_done = new MenuItem();
			m_done.Text = ConstantValue.MenuDonemove;
			m_done.Click+=new EventHandler(menu_TaskTodo);
			
			m_span = new MenuItem();
			m_span.Text = "-";

			m_span2 = new MenuItem();
			m_span2.Text = "-";
			m_span4 = new MenuItem();
			m_span4.Text = "-";
			m_span5 = new MenuItem();
			m_span5.Text = "-";
			m_span6 = new MenuItem();
			m_span6.Text = "-";
			m_addtasksub = new MenuItem();
			m_addtasksub.Text = "New Sub Task";
			m_addtasksub.Click += new EventHandler(this.m_addtasksub_Click);
			m_addtaskbef = new MenuItem();
			m_addtaskbef.Text = "New Task";
			m_addtaskbef.Click += new EventHandler(this.m_addtaskbef_Click);
			m_remove = new MenuItem();
			m_remove.Text = ConstantValue.MenuRemove;
			m_remove.Click+=new EventHandler(menu_TaskRemove);
			m_unremove = new MenuItem();
			m_unremove.Text = ConstantValue.MenuUnremove;
			m_unremove.Click+=new EventHandler(menu_TaskUnremove);
			// Holder for the four move items; it has no Click handler and is enabled while any of
			// its children is.
			m_position = new MenuItem();
			m_position.Text = ConstantValue.MenuPosition;
			m_moveup = new MenuItem();
			m_moveup.Text = ConstantValue.MenuMoveUp;
			m_moveup.Click+=new EventHandler(m_moveup_Click);
			m_movedowm = new MenuItem();
			m_movedowm.Text = ConstantValue.MenuMoveDown;
			m_movedowm.Click+=new EventHandler(this.m_movedowm_Click);
			m_upalevel = new MenuItem();
			m_upalevel.Text = ConstantValue.MenuUpALevel;
			m_upalevel.Click+=new EventHandler(this.m_upalevel_Click);
			m_downalevel = new MenuItem();
			m_downalevel.Text = ConstantValue.MenuDownALevel;
			m_downalevel.Click+=new EventHandler(this.m_downalevel_Click);
			#endregion 头菜单
			#region 点击菜单
			// The m2_ copies mirror the m_ items one for one, with the same handlers, for the
			// context menu.
			m2_task = new MenuItem();
			m2_task.Text = ConstantValue.MenuTaskView;
			m2_task.Click+=new EventHandler(menu_TaskView);
			
			m2_todo = new MenuItem();
			m2_todo.Text = ConstantValue.MenuTodoDone;
			m2_todo.Click+=new EventHandler(menu_TaskDone);
			
			m2_done = new MenuItem();
			m2_done.Text = ConstantValue.MenuDonemove;
			m2_done.Click+=new EventHandler(menu_TaskTodo);
			
			m2_span = new MenuItem();
			m2_span.Text = "-";

			m2_span2 = new MenuItem();
			m2_span2.Text = "-";
			m2_span4 = new MenuItem();
			m2_span4.Text = "-";
			m2_span5 = new MenuItem();
			m2_span5.Text = "-";
			m2_span6 = new MenuItem();
			m2_span6.Text = "-";
			m2_addtasksub = new MenuItem();
			m2_addtasksub.Text = "New Sub Task";
			m2_addtasksub.Click += new EventHandler(this.m_addtasksub_Click);
			m2_addtaskbef = new MenuItem();
			m2_addtaskbef.Text = "New Task";
			m2_addtaskbef.Click += new EventHandler(this.m_addtaskbef_Click);
			m2_remove = new MenuItem();
			m2_remove.Text = ConstantValue.MenuRemove;
			m2_remove.Click+=new EventHandler(menu_TaskRemove);
			m2_unremove = new MenuItem();
			m2_unremove.Text = ConstantValue.MenuUnremove;
			m2_unremove.Click+=new EventHandler(menu_TaskUnremove);
			m2_position = new MenuItem();
			m2_position.Text = ConstantValue.MenuPosition;
			m2_moveup = new MenuItem();
			m2_moveup.Text = ConstantValue.MenuMoveUp;
			m2_moveup.Click+=new EventHandler(m_moveup_Click);
			m2_movedowm = new MenuItem();
			m2_movedowm.Text = ConstantValue.MenuMoveDown;
			m2_movedowm.Click+=new EventHandler(this.m_movedowm_Click);
			m2_upalevel = new MenuItem();
			m2_upalevel.Text = ConstantValue.MenuUpALevel;
			m2_upalevel.Click+=new EventHandler(this.m_upalevel_Click);
			m2_downalevel = new MenuItem();
			m2_downalevel.Text = ConstantValue.MenuDownALevel;
			m2_downalevel.Click+=new EventHandler(this.m_downalevel_Click);
			#endregion 点击菜单
			
			
			#region Menu菜单
			m_refresh = new MenuItem();
			m_refresh.Text = "Refresh";
			m_refresh.Click+=new EventHandler(this.m_refresh_Click);
			
			
			m_places = new MenuItem();
			m_places.Text = ConstantValue.MenuPlaces;
			m_places.Click+=new EventHandler(this.m_places_Click);
			
			m_span3 = new MenuItem();
			m_span3.Text = "-";

			m_exit = new MenuItem();
			m_exit.Text = ConstantValue.MenuExit; m_exit.Click+=new EventHandler(menu_Exit);
			m_setting = new MenuItem();
			m_setting.Text = ConstantValue.MenuSetting;m_setting.Click+=new EventHandler(this.m_setting_Click);
			
			
			m_load = new MenuItem();
			m_load.Text = "Load";
			m_load.Click+=new EventHandler(this.m_load_Click);

			m_savespan = new MenuItem();
			m_savespan.Text = "-";

			m_help = new MenuItem();
			m_help.Text = "Help";
			m_help.Click+=new EventHandler(this.m_help_Click);
			
			m_about = new MenuItem();
			m_about.Text = ConstantValue.MenuAbout;
			m_about.Click+=new EventHandler(this.m_about_Click);
			#endregion Menu菜单创建
			#endregion


			#region Menu菜单,构成菜单结构
			// Cleared first so the fixed layout is built from scratch.
			this.menu_menu.MenuItems.Clear();
			this.menu_menu.MenuItems.Add(this.m_refresh);
			this.menu_menu.MenuItems.Add(this.m_places);
			this.menu_menu.MenuItems.Add(this.m_setting);
			this.menu_menu.MenuItems.Add(this.m_span5);
			this.menu_menu.MenuItems.Add(this.m_load);
			this.menu_menu.MenuItems.Add(this.m_savespan);
			this.menu_menu.MenuItems.Add(this.m_help);
			this.menu_menu.MenuItems.Add(this.m_about);
			this.menu_menu.MenuItems.Add(this.m_span3);
			this.menu_menu.MenuItems.Add(this.m_exit);
			#endregion Menu菜单菜单结构
		}
		#endregion

		#region Menu事件
		/// <summary>
		/// 从PC上传上来的信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_load_Click(object sender, System.EventArgs e)
		{
			// Replaces the current task and place files with files uploaded from the PC client;
			// both uploaded files must exist. After a Yes, the current data is saved and each
			// current file moved to a backup name. Each uploaded file then takes its place and
			// everything is reloaded.
			string taskfilepath = ConstantValue.DefaultSavePath + @"AllTasksformpc.xml";
			string placefilepath = ConstantValue.DefaultSavePath + @"AllPlacesformpc.xml";
			if (!System.IO.File.Exists(taskfilepath)||!System.IO.File.Exists(placefilepath))
			{
				System.Windows.Forms.MessageBox.Show(pcuploadfilenotfound);
				return;
			}
			DialogResult result =System.Windows.Forms.MessageBox.Show(loadfilemsg,"load",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2);
			if (result ==System.Windows.Forms.DialogResult.Yes)
			{
				// Saving first writes the in-memory state into the current files before they
				// become the backups.
				this.SaveAllFiles();
				
				string taskfile = ConstantValue.DefaultSavePath + @"AllTasks.xml";
				string placefile = ConstantValue.DefaultSavePath + @"AppPlaces.xml";
				if (!System.IO.File.Exists(taskfile))
				{
					System.Windows.Forms.MessageBox.Show(filenotfound+ taskfile);
					return;
				}
				if (!System.IO.File.Exists(placefile))
				{
					System.Windows.Forms.MessageBox.Show(filenotfound+ placefile);
					return;
				}
				TodoGlobal.SetCursor(true);

				// The backup name is "AllTasks" + "backup" + ".xml", giving AllTasksbackup.xml in
				// DefaultSavePath. An older backup is deleted first because File.Move fails when
				// the destination exists.
				string backfilename = ConstantValue.DefaultSavePath + System.IO.Path.GetFileNameWithoutExtension(taskfile)+"backup"+System.IO.Path.GetExtension(taskfile);
				if (System.IO.File.Exists(backfilename))
				{
					System.IO.File.Delete(backfilename);
				}
				System.IO.File.Move(taskfile,backfilename);
				// A move, not a copy, uses up the upload, so a second Load shows
				// pcuploadfilenotfound until the client uploads again.
				System.IO.File.Move(taskfilepath,taskfile);
				
				// Same pattern for places: AppPlaces.xml becomes AppPlacesbackup.xml.
				backfilename = ConstantValue.DefaultSavePath + System.IO.Path.GetFileNameWithoutExtension(placefile)+"backup"+System.IO.Path.GetExtension(placefile);
				if (System.IO.File.Exists(backfilename))
				{
					System.IO.File.Delete(backfilename);
				}
				System.IO.File.Move(placefile,backfilename);
				System.IO.File.Move(placefilepath,placefile);
            
				// Cleared so that LoadFromFile starts from an empty place list.
				workingtasks.places.Clear();
				workingtasks.places.LoadFromFile("");
				GetPlaces();

				workingtasks.LoadFromFile("");
				viewmanager.Refresh();
				//the loaded tasks replace the old ones in the reminder queue
				taskNotifies.ClearNotify();
				taskNotifies.GetAllNotify(workingtasks.RootTask.SubTasks.Tasks);
				taskNotifies.GetNextNotify();
				this.RefreshCurrent(false);
				TodoGlobal.SetCursor(false);
			}
		}

		/// <summary>
		/// 保存文件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_save_Click(object sender, System.EventArgs e)
		{
			this.SaveAllFiles();
		}

		/// <summary>
		/// 帮助
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_help_Click(object sender, System.EventArgs e)
		{
			// The path is wrapped in quotes because it contains spaces.
			System.Diagnostics.Process.Start("iexplore.exe","\""+ConstantValue.AppPath+@"Help\Evravel Todo Help.htm"+"\"");
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_refresh_Click(object sender, System.EventArgs e)
		{
			// Passing true also rebuilds the tree on the Task tab.
			this.RefreshCurrent(true);
		}

		/// <summary>
		/// Makes the selected node a child of its previous sibling; the model move runs first and
		/// the tree move only when it succeeds. SetMoveMenu disables this item for a first child,
		/// where Index-1 would be -1. It acts only on the Task tab with the tree focused, but the
		/// files are saved on every call.
		/// </summary>
		private void m_downalevel_Click(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						return;
					}
					Task selectedtask =(Task)this.tv_task.SelectedNode.Tag;
					if (this.tv_task.SelectedNode.Parent == null)
					{
						// A top-level node finds its previous sibling in tv_task.Nodes, a child
						// node in its parent's Nodes; both call RootTask.SubTasks.
						if (workingtasks.RootTask.SubTasks.MoveTo(this.tv_task.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask))
						{
							viewtv.MoveTo(this.tv_task.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask);
						}
					}
					else
					{
						if (workingtasks.RootTask.SubTasks.MoveTo(this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask))
						{
							viewtv.MoveTo(this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask);
						}
					}
					// The node is looked up again from the task, since the move may have replaced
					// it; this keeps the moved task selected.
					this.tv_task.SelectedNode=viewtv.GetNode(selectedtask);
				}
			}
			this.SaveAllFiles();
		}

		/// <summary>
		/// Moves the selected task out one level by passing its parent and the task to MoveBefore.
		/// Parent.Tag is read without a null check, so this relies on SetMoveMenu disabling the
		/// item for top-level nodes.
		/// </summary>
		private void m_upalevel_Click(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode == null)
					{
						return;
					}
					Task selectedtask =(Task)this.tv_task.SelectedNode.Tag;
					if (workingtasks.RootTask.SubTasks.MoveBefore((Task)this.tv_task.SelectedNode.Parent.Tag,selectedtask))
					{
						viewtv.MoveBefore((Task)this.tv_task.SelectedNode.Parent.Tag, selectedtask);
					}
					this.tv_task.SelectedNode=viewtv.GetNode(selectedtask);
				}
			}
			this.SaveAllFiles();
		}

		/// <summary>
		/// Passes the selected task first and the next sibling second, the reverse of
		/// m_moveup_Click, where the earlier sibling comes first. SetMoveMenu disables this item on
		/// a last child, where Index+1 would be past the end.
		/// </summary>
		private void m_movedowm_Click(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						return;
					}
					Task selectedtask =(Task)this.tv_task.SelectedNode.Tag;
					if (this.tv_task.SelectedNode.Parent == null)
					{
						if (workingtasks.RootTask.SubTasks.MoveBefore(selectedtask, this.tv_task.Nodes[this.tv_task.SelectedNode.Index+1].Tag as Task))
						{
							viewtv.MoveBefore(selectedtask, this.tv_task.Nodes[this.tv_task.SelectedNode.Index+1].Tag as Task);
						}
					}
					else
					{
						if(workingtasks.RootTask.SubTasks.MoveBefore(selectedtask, this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index+1].Tag as Task))
						{
							viewtv.MoveBefore(selectedtask, (Task)this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index+1].Tag);
						}
					}
					this.tv_task.SelectedNode=viewtv.GetNode(selectedtask);
				}
			}
			this.SaveAllFiles();
		}

		private void m_moveup_Click(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{}
				else if (this.tv_task.Focused)
				{
					// Index 0 is guarded here as well as by SetMoveMenu.
					if (this.tv_task.SelectedNode==null||this.tv_task.SelectedNode.Index==0)
					{
						return;
					}
					Task selectedtask =(Task)this.tv_task.SelectedNode.Tag;
					if (this.tv_task.SelectedNode.Parent == null)
					{
						if (workingtasks.RootTask.SubTasks.MoveBefore(this.tv_task.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask))
						{
							viewtv.MoveBefore(this.tv_task.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task,selectedtask);
						}
					}
					else
					{
						if(workingtasks.RootTask.SubTasks.MoveBefore(this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask))
						{
							viewtv.MoveBefore(this.tv_task.SelectedNode.Parent.Nodes[this.tv_task.SelectedNode.Index-1].Tag as Task, selectedtask);
						}
					}
					this.tv_task.SelectedNode=viewtv.GetNode(selectedtask);
				}
			}
			this.SaveAllFiles();
		}

		/// <summary>
		/// All moves start disabled, and only the Task tab with the tree focused enables any.
		/// Example: the first of three children gets moveup and downlevel off but uplevel and
		/// movedown on. The last top-level node gets uplevel and movedown off.
		/// </summary>
		public void SetMoveMenu()
		{
			this.SetMoveEnable(false,false,false,false);
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					return;
				}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						this.SetMoveEnable(false,false,false,false);
						return;
					}
					bool moveup=true;
					bool movedown=true;
					bool uplevel=true;
					bool downlevel=true;
					if (this.tv_task.SelectedNode.Index==0)
					{
						moveup=false;
						downlevel=false;
					}
					if (this.tv_task.SelectedNode.Parent == null)
					{
						uplevel=false;
						if (this.tv_task.SelectedNode.Index==this.tv_task.Nodes.Count-1)
						{
							movedown=false;
						}
					}
					else if (this.tv_task.SelectedNode.Index==this.tv_task.SelectedNode.Parent.Nodes.Count-1)
					{
						movedown=false;
					}
					this.SetMoveEnable(moveup,movedown,uplevel,downlevel);
				}
			}
		}

		public void SetMoveEnable(bool moveup,bool movedown, bool uplevel,bool downlevel)
		{
			this.m_moveup.Enabled=moveup;
			this.m_movedowm.Enabled=movedown;
			this.m_upalevel.Enabled=uplevel;
			this.m_downalevel.Enabled=downlevel;
			// The submenu follows the OR of the four flags, so it greys out when no move is
			// possible.
			this.m_position.Enabled=moveup|movedown|uplevel|downlevel;

			this.m2_moveup.Enabled=moveup;
			this.m2_movedowm.Enabled=movedown;
			this.m2_upalevel.Enabled=uplevel;
			this.m2_downalevel.Enabled=downlevel;
			this.m2_position.Enabled=moveup|movedown|uplevel|downlevel;
		}
		/// <summary>
		/// 管理地点
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_places_Click(object sender, System.EventArgs e)
		{
			FormPlaces formplaces = new FormPlaces(this);
			formplaces.ShowDialog();
		}
		/// <summary>
		/// 添加子任务菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_addtasksub_Click(object sender, System.EventArgs e)
		{
			FormTask formtask=new FormTask(this);
			formtask.formType=FormTask.enuFormType.TaskNew;
			formtask.ShowDialog();
			// Files are saved after the dialog closes, whatever its result.
			SaveAllFiles();
		}
		/// <summary>
		/// 添加任务于前面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_addtaskbef_Click(object sender, System.EventArgs e)
		{
			FormTask formtask=new FormTask(this);
			formtask.formType=FormTask.enuFormType.TaskNew;
			// Addbefore is the only difference from the New Sub Task handler.
			formtask.Addbefore=true;
			formtask.ShowDialog();
			SaveAllFiles();
		}
		/// <summary>
		/// 关于菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_about_Click(object sender, System.EventArgs e)
		{
			FormAbout formabout = new FormAbout(this);
			formabout.ShowDialog();
		}

		/// <summary>
		/// 首选项菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_setting_Click(object sender, System.EventArgs e)
		{
			FormSettings formsetting = new FormSettings(this);
			formsetting.ShowDialog();
		}
		private void WriteOption()
		{
			TodoGlobal.CreateOption("apppath",ConstantValue.AppPath);
			TodoGlobal.CreateOption("filepath",ConstantValue.DefaultSavePath);
			TodoGlobal.CreateOption("regtype",((int)(TodoGlobal.version)).ToString());
		}
		#region 菜单调用函数
		/// <summary>
		/// 获取Task菜单
		/// </summary>
		private void GetTaskMenu()
		{
			// Rebuilds the Task and context menus for the tree tab: add items, view, done and
			// to-do, the position submenu, and remove and unremove. Containers are cleared first
			// because the same item objects are re-added each time the tab changes. The TryTime
			// version gets both add items disabled.
			this.contextMenu.MenuItems.Clear();
			this.menu_task.MenuItems.Clear();
			this.m_position.MenuItems.Clear();
			this.menu_task.MenuItems.Add(this.m_addtasksub);
			this.menu_task.MenuItems.Add(this.m_addtaskbef);
			this.menu_task.MenuItems.Add(this.m_task);
			this.menu_task.MenuItems.Add(this.m_span4);
			this.menu_task.MenuItems.Add(this.m_todo);
			this.menu_task.MenuItems.Add(this.m_done);
			this.menu_task.MenuItems.Add(this.m_span);
			this.menu_task.MenuItems.Add(this.m_position);
			this.m_position.MenuItems.Add(this.m_moveup);
			this.m_position.MenuItems.Add(this.m_movedowm);
			this.m_position.MenuItems.Add(this.m_span6);
			this.m_position.MenuItems.Add(this.m_upalevel);
			this.m_position.MenuItems.Add(this.m_downalevel);
			this.menu_task.MenuItems.Add(this.m_span2);
			this.menu_task.MenuItems.Add(this.m_remove);
			this.menu_task.MenuItems.Add(this.m_unremove);
			
			// Unremove is available only while a removed task is held.
			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m_done.Enabled=true;
			this.m_todo.Enabled=true;
			if (TodoGlobal.version == TodoGlobal.Version.TryTime)
			{
				m_addtasksub.Enabled=false;
				m_addtaskbef.Enabled=false;
			}
			else
			{
				m_addtasksub.Enabled=true;
				m_addtaskbef.Enabled=true;
			}
			this.m_refresh.Enabled=true;
			
			this.m2_position.MenuItems.Clear();
			this.contextMenu.MenuItems.Add(this.m2_addtasksub);
			this.contextMenu.MenuItems.Add(this.m2_addtaskbef);
			this.contextMenu.MenuItems.Add(this.m2_task);
			this.contextMenu.MenuItems.Add(this.m2_span4);
			this.contextMenu.MenuItems.Add(this.m2_todo);
			this.contextMenu.MenuItems.Add(this.m2_done);
			this.contextMenu.MenuItems.Add(this.m2_span);
			this.contextMenu.MenuItems.Add(this.m2_position);
			this.m2_position.MenuItems.Add(this.m2_moveup);
			this.m2_position.MenuItems.Add(this.m2_movedowm);
			this.m2_position.MenuItems.Add(this.m2_span6);
			this.m2_position.MenuItems.Add(this.m2_upalevel);
			this.m2_position.MenuItems.Add(this.m2_downalevel);
			this.contextMenu.MenuItems.Add(this.m2_span2);
			this.contextMenu.MenuItems.Add(this.m2_remove);
			this.contextMenu.MenuItems.Add(this.m2_unremove);

			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m_done.Enabled=true;
			this.m_todo.Enabled=true;
			if (TodoGlobal.version == TodoGlobal.Version.TryTime)
			{
				m_addtasksub.Enabled=false;
				m_addtaskbef.Enabled=false;
			}
			else
			{
				m_addtasksub.Enabled=true;
				m_addtaskbef.Enabled=true;
			}
			this.m_refresh.Enabled=true;
		}

		/// <summary>
		/// 获取Todo菜单
		/// </summary>
		private void GetTodoMenu()
		{
			this.contextMenu.MenuItems.Clear();
			this.menu_task.MenuItems.Clear();
			
			this.menu_task.MenuItems.Add(this.m_task);
			this.menu_task.MenuItems.Add(this.m_span4);
			this.menu_task.MenuItems.Add(this.m_todo);
			this.menu_task.MenuItems.Add(this.m_done);
			this.menu_task.MenuItems.Add(this.m_span2);
			this.menu_task.MenuItems.Add(this.m_remove);
			this.menu_task.MenuItems.Add(this.m_unremove);

			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m_todo.Enabled=true;
			this.m_done.Enabled=false;
			this.m_addtasksub.Enabled=false;
			this.m_addtaskbef.Enabled=false;
			
			this.contextMenu.MenuItems.Add(this.m2_task);
			this.contextMenu.MenuItems.Add(this.m2_span4);
			this.contextMenu.MenuItems.Add(this.m2_todo);
			this.contextMenu.MenuItems.Add(this.m2_done);
			this.contextMenu.MenuItems.Add(this.m2_span2);
			this.contextMenu.MenuItems.Add(this.m2_remove);
			this.contextMenu.MenuItems.Add(this.m2_unremove);

			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m2_todo.Enabled=true;
			this.m2_done.Enabled=false;
			this.m2_addtasksub.Enabled=false;
			this.m2_addtaskbef.Enabled=false;
		}

		/// <summary>
		/// 获取Done菜单
		/// </summary>
		private void GetDoneMenu()
		{
			// Both the done and to-do items start disabled; SetMenu enables m_done on Popup when a
			// row is selected.
			this.contextMenu.MenuItems.Clear();
			this.menu_task.MenuItems.Clear();
			
			this.menu_task.MenuItems.Add(this.m_task);
			this.menu_task.MenuItems.Add(this.m_span4);
			this.menu_task.MenuItems.Add(this.m_todo);
			this.menu_task.MenuItems.Add(this.m_done);
			this.menu_task.MenuItems.Add(this.m_span2);
			this.menu_task.MenuItems.Add(this.m_remove);
			this.menu_task.MenuItems.Add(this.m_unremove);
            
			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m_addtaskbef.Enabled=false;
			this.m_addtasksub.Enabled=false;
			this.m_todo.Enabled=false;
			this.m_done.Enabled=false;

			this.contextMenu.MenuItems.Add(this.m2_task);
			this.contextMenu.MenuItems.Add(this.m2_span4);
			this.contextMenu.MenuItems.Add(this.m2_todo);
			this.contextMenu.MenuItems.Add(this.m2_done);
			this.contextMenu.MenuItems.Add(this.m2_span2);
			this.contextMenu.MenuItems.Add(this.m2_remove);
			this.contextMenu.MenuItems.Add(this.m2_unremove);
            
			this.m_unremove.Enabled=(this.deletedTask==null?false:true);
			this.m2_addtaskbef.Enabled=false;
			this.m2_addtasksub.Enabled=false;
			this.m2_todo.Enabled=false;
			this.m2_done.Enabled=false;
		}
		#endregion
		/// <summary>
		/// 刷新当前界面
		/// </summary>
		public void RefreshCurrent(bool tree)
		{
			if(this.t_main.SelectedIndex==0)
			{
				//重新查询数据库，显示任务
				if (this.lv_list.Focused)
				{
					this.cb_filter_SelectedIndexChanged(null, EventArgs.Empty);
				}
				else if (this.tv_task.Focused)
				{
					if (tree)
					{
						this.viewmanager.Refresh();
					}
				}
				else
				{
					if (tree)
					{
						this.viewmanager.Refresh();
					}
				}
			}
			else if(this.t_main.SelectedIndex==1)
			{
				LoadTaskResult();
			}
			else if(this.t_main.SelectedIndex==2)
			{
				LoadTaskResult();
			}
		}
		/// <summary>
		/// 刷新列表
		/// </summary>
		/// <param name="item"></param>
		/// <param name="t"></param>
		private void HangList(ListViewItem item,Task t)
		{
			// Fills one row from a task: the name, the note on the Done tab, then "Once" or the
			// begin time. A to-do DueTime task with urgency 5 gets "(overdue)" after its name.
			// Rows of to-do tasks are coloured by urgency 1 to 5, and other values leave the
			// colour as it was.
			string listname;
			if (t.DoneStatus == Task.enuStatus.ToDo && t.TmMethod == Task.enuTmMethod.DueTime && t.Urgency == 5 )
			{
				listname = t.Name +"(overdue)";
			}
			else
			{
				listname = t.Name;
			}
			// Old sub-items are dropped so that a row redrawn by lv_list_SelectedIndexChanged does
			// not gain extra columns.
			if (item.SubItems.Count>0)
			{
				item.SubItems.Clear();
			}
			item.Text = listname;
			if (this.t_main.SelectedIndex ==2)
			{
				item.SubItems.Add(t.Note);
			}

			if (t.TmMethod == Task.enuTmMethod.Once)
			{
				item.SubItems.Add("Once");
			}
			else
			{
				item.SubItems.Add(t.BeginTime.ToString());
			}
			item.Tag = t;

			if (this.lv_list.CheckBoxes)
			{
				item.Checked = t.DoneStatus == Task.enuStatus.Done;
			}

			if (t.DoneStatus == Task.enuStatus.ToDo)
			{
				if (t.Urgency == 1)
				{
					item.BackColor = Color.White;
				}
				else if (t.Urgency == 2)
				{
					item.BackColor = Color.LightGreen;
				}
				else if (t.Urgency == 3)
				{
					item.BackColor = Color.LightYellow;
				}
				else if (t.Urgency == 5||t.Urgency == 4)
				{
					item.BackColor = Color.LightPink;
				}
			}

			// Importance above 3 gives image 0, exactly 3 gives 1 and below 3 gives 2, plus 3 for
			// any method but Once; importance 4 on an Interval task gives 3.
			if (t.Importance>3)
			{
				if (t.TmMethod != Task.enuTmMethod.Once)
				{
					item.ImageIndex=3;
				}
				else
				{
					item.ImageIndex=0;
				}
			}
			else if (t.Importance == 3)
			{
				if (t.TmMethod != Task.enuTmMethod.Once)
				{
					item.ImageIndex=4;
				}
				else
				{
					item.ImageIndex=1;
				}
			}
			else if (t.Importance<3)
			{
				if (t.TmMethod != Task.enuTmMethod.Once)
				{
					item.ImageIndex=5;
				}
				else
				{
					item.ImageIndex=2;
				}
			}
		}

		private void RefreshListView(ListViewItem item)
		{
			// Redraws a row from the Task held in its Tag.
			HangList(item, (Task)item.Tag);
		}
		/// <summary>
		/// Rebuilds every row from taskv.Result through HangList; the columns are those set by
		/// whichever SetListView method ran last.
		/// </summary>
		private void LoadTaskResult()
		{
			lv_list.Items.Clear();
			lv_list.BeginUpdate();
			foreach(Task t in taskv.Result)
			{
			ListViewItem tli = new ListViewItem();
				HangList(tli,t);
				lv_list.Items.Add(tli);
			}
			lv_list.EndUpdate();
		}
		/// <summary>
		/// Runs the Task-tab search and is reached from the filter combo, the input timer and
		/// several refresh paths. The text is used only while txt_task has focus, so the
		/// placeholder is never searched. The all entry with no text ends the search and brings
		/// back the tree. Any text, or a specific method, shows the result list and filters both
		/// the tree and taskv.
		/// </summary>
		private void cb_filter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pic_search.Visible=true;
			string searchtext;
			if (txt_task.Focused)
			{
				searchtext=this.txt_task.Text;
			}
			else
			{
				searchtext="";
			}
			if (this.t_main.SelectedIndex==0)
			{
				//全部
				if (cb_filter.Text==ConstantValue.cbAllMethod)
				{
					if (searchtext == "" || searchtext == string.Empty)
					{
						Image oldimage=this.pic_search.Image;
						this.pic_search.Image = new Bitmap(ConstantValue.AppPath + @"icon\search.gif");
						if (oldimage!=null) oldimage.Dispose();
						this.pic_search.Enabled=false;
						ListSearchHide();
					}
					else
					{
						ListSearchShow();//悬挂List
						this.viewmanager.Filter(searchtext, null);
						this.taskv.TaskMethod(searchtext, null);
						LoadTaskResult();
					}
				}
				else
				{
					ListSearchShow();//悬挂List
					// Entries after index 0 are EnumName objects whose EmValue is a
					// Task.enuTmMethod.
					EnumName en = (EnumName)cb_filter.SelectedItem;
					Task.enuTmMethod tm = (Task.enuTmMethod)en.EmValue;
					this.viewmanager.Filter(searchtext, tm);
					this.taskv.TaskMethod(searchtext, tm);
					LoadTaskResult();
				}
			}
			else if (this.t_main.SelectedIndex==2)
			{
				//typing on the Done tab searches the Done list
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			// The timer is null until LoadUI creates it; turning it off here makes each tick run
			// the search once.
			if (inputTimer!=null)
			{
				inputTimer.Enabled=false;
			}
		}
		#region 点击菜单
		private void menu_Exit(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menu_TaskView(object sender, System.EventArgs e)
		{
			// Opens the task dialog on the current selection: the first selected list row, or on
			// the Task tab the selected tree node. With nothing selected, the dialog gets no task.
			// Unless it reports Cancel, files are saved and the visible list is queried again.
			FormTask formtask = new FormTask(this);
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					if (lv_list.SelectedIndices.Count!=0)
					{
						formtask.task=(Task)(lv_list.Items[lv_list.SelectedIndices[0]].Tag);
					}
				}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode != null)
					{
						formtask.task=(Task)(this.tv_task.SelectedNode.Tag);
					}
				}
			}
			else if (this.t_main.SelectedIndex==1)
			{
				if (lv_list.SelectedIndices.Count!=0)
				{
					formtask.task=(Task)(lv_list.Items[lv_list.SelectedIndices[0]].Tag);
				}
			}
			else if (this.t_main.SelectedIndex==2)
			{
				if (lv_list.SelectedIndices.Count!=0)
				{
					formtask.task=(Task)(lv_list.Items[lv_list.SelectedIndices[0]].Tag);
				}
			}

			formtask.formType = FormTask.enuFormType.TaskView;
			formtask.ShowDialog();
			if (formtask.formType != FormTask.enuFormType.Cancel)
			{
				SaveAllFiles();
				if (this.t_main.SelectedIndex==0)
				{
					if (this.lv_list.Focused)
					{
						this.cb_filter_SelectedIndexChanged(null, EventArgs.Empty);
					}
				}
				else if (this.t_main.SelectedIndex==1)
				{
					this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
				}
				else if (this.t_main.SelectedIndex==2)
				{
					this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Returns each selected list row, or the selected tree node, to to-do through UnDone, then
		/// queries the visible list again, redraws and saves. It is reached from m_done and
		/// m2_done.
		/// </summary>
		private void menu_TaskTodo(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					foreach (int si in lv_list.SelectedIndices)
					{
						this.viewmanager.UnDone((Task)this.lv_list.Items[si].Tag);
					}
					this.cb_filter_SelectedIndexChanged(null, EventArgs.Empty);
				}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						return;
					}
					this.viewmanager.UnDone((Task)this.tv_task.SelectedNode.Tag);
				}
			}
			else if (this.t_main.SelectedIndex==1)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.viewmanager.UnDone((Task)this.lv_list.Items[si].Tag);
				}
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			else if (this.t_main.SelectedIndex==2)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.viewmanager.UnDone((Task)this.lv_list.Items[si].Tag);
				}
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			RefreshCurrent(false);
			SaveAllFiles();
		}

		/// <summary>
		/// Works like menu_TaskTodo but marks tasks done with Done(task, true); it is reached from
		/// m_todo and m2_todo.
		/// </summary>
		private void menu_TaskDone(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					foreach (int si in lv_list.SelectedIndices)
					{
						this.viewmanager.Done((Task)this.lv_list.Items[si].Tag, true);
					}
					this.cb_filter_SelectedIndexChanged(null, EventArgs.Empty);
				}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						return;
					}
					this.viewmanager.Done((Task)this.tv_task.SelectedNode.Tag, true);
				}
			}
			else if (this.t_main.SelectedIndex==1)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.viewmanager.Done((Task)this.lv_list.Items[si].Tag, true);
				}
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			else if (this.t_main.SelectedIndex==2)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.viewmanager.Done((Task)this.lv_list.Items[si].Tag, true);
				}
				this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
			}
			RefreshCurrent(false);
			SaveAllFiles();
		}

		private void SetUnremoveEnable(bool tag)
		{
			// Only the main-menu item is set here; SetMenu copies nothing to m2_unremove.
			m_unremove.Enabled = tag;
		}
		/// <summary>
		/// Asks once per task, with No as the default. A confirmed removal replaces deletedTask, so
		/// after removing several tasks only the last can be restored.
		/// </summary>
		private void ConfirmRemoveDialog(Task t)
		{
			System.Windows.Forms.DialogResult  result = System.Windows.Forms.MessageBox.Show("Remove the task\""+t.Name+"\"?","Confirm",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				this.viewmanager.Remove(t);
				this.deletedTask=t;
				SetUnremoveEnable(true);
			}
		}

		/// <summary>
		/// Restores deletedTask through UnRemove and clears it, so undo works once. It queries the
		/// visible list again where the list shows tasks, then saves.
		/// </summary>
		private void menu_TaskUnremove(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					if (deletedTask != null)
					{
						this.viewmanager.UnRemove(deletedTask);
						this.deletedTask = null;
						this.cb_filter_SelectedIndexChanged(null, EventArgs.Empty);
					}
				}
				else if (this.tv_task.Focused)
				{
					if (deletedTask != null)
					{
						this.viewmanager.UnRemove(deletedTask);
						this.deletedTask = null;
					}
				}
				else
				{
					if (deletedTask != null)
					{
						this.viewmanager.UnRemove(deletedTask);
						this.deletedTask = null;
					}
				}
			}
			else if (this.t_main.SelectedIndex==1)
			{
				if (deletedTask != null)
				{
					this.viewmanager.UnRemove(this.deletedTask);
					this.deletedTask = null;
					this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
				}
			}
			else if (this.t_main.SelectedIndex==2)
			{
				if (deletedTask != null)
				{
					this.viewmanager.UnRemove(this.deletedTask);
					this.deletedTask = null;
					this.cb_place_SelectedValueChanged(null,EventArgs.Empty);
				}
			}
			SetUnremoveEnable(deletedTask==null?false:true);
			RefreshCurrent(false);
			SaveAllFiles();
		}

		private void menu_TaskRemove(object sender, System.EventArgs e)
		{
			if (this.t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					foreach (int si in lv_list.SelectedIndices)
					{
						this.ConfirmRemoveDialog((Task)this.lv_list.Items[si].Tag);
					}
				}
				else if (this.tv_task.Focused)
				{
					if (this.tv_task.SelectedNode==null)
					{
						return;
					}
					this.ConfirmRemoveDialog((Task)this.tv_task.SelectedNode.Tag);
				}
			}
			else if (this.t_main.SelectedIndex==1)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.ConfirmRemoveDialog((Task)this.lv_list.Items[si].Tag);
				}
			}
			else if (this.t_main.SelectedIndex==2)
			{
				foreach (int si in lv_list.SelectedIndices)
				{
					this.ConfirmRemoveDialog((Task)this.lv_list.Items[si].Tag);
				}
			}
			RefreshCurrent(false);
			SaveAllFiles();
		}
		#endregion 右键菜单事件

		private void cb_place_SelectedValueChanged(object sender, System.EventArgs e)
		{
			pic_search.Visible=false;
			if(this.t_main.SelectedIndex==1)
			{
				ListTodoShow();
				if (cb_place.Text==ConstantValue.cbAllPlaces)
				{
					taskv.ToDo(null);
				}
				else
				{
					taskv.ToDo((Place)cb_place.SelectedItem);
				}
				LoadTaskResult();
				// Focus moves to the tab control once the list is filled.
				t_main.Focus();
			}
			else if (this.t_main.SelectedIndex==2)
			{
				ListDoneShow();

				string searchtext;
				if (txt_task.Focused)
				{
					searchtext=this.txt_task.Text;
				}
				else
				{
					searchtext="";
				}
				if (cb_place.Text==ConstantValue.cbAllPlaces)
				{
					taskv.Done(searchtext, null);				
				}
				else
				{
					taskv.Done(searchtext, (Place)cb_place.SelectedItem);
				}

				// Done rows are built here, not by HangList: name, note and date, no colouring,
				// and images 0 to 2 by importance only.
				lv_list.Items.Clear();
				lv_list.BeginUpdate();
				foreach(Task t in taskv.Result)
				{
					ListViewItem tli = new ListViewItem(t.Name);
					tli.SubItems.Add(t.Note);
					if (t.TmMethod == Task.enuTmMethod.Once)
					{
						tli.SubItems.Add("Once");
					}
					else
					{
						tli.SubItems.Add(t.BeginTime.ToString());
					}

					
				tli.Tag = t;


				if (t.Importance>3)
				{
					tli.ImageIndex=0;
				}
				else if (t.Importance == 3)
				{
					tli.ImageIndex=1;
				}
				else if (t.Importance<3)
				{
					tli.ImageIndex=2;
				}

				lv_list.Items.Add(tli);
				}
				lv_list.EndUpdate();
				t_main.Focus();
			
			}
            
		}

		/// <summary>
		/// A tick marks the node's task done with Done(task, true) and clearing it calls UnDone.
		/// Then the selected node is redrawn and the files saved; events without a node are
		/// ignored.
		/// </summary>
		private void tv_task_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}
			if (e.Node.Checked)
			{
				viewmanager.Done((Task)e.Node.Tag, true);
			}
			else
			{
				viewmanager.UnDone((Task)e.Node.Tag);
			}
			if (viewtv.treeView.SelectedNode != null)
			{
				viewtv.Refresh(viewtv.treeView.SelectedNode);
			}
			this.tv_task_AfterSelect(null,null);
			SaveAllFiles();
		}
        
		/// <summary>
		/// 关闭时保存文件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Also runs after menu_Exit, which calls Close.
			SaveAllFiles();
		}

		/// <summary>
		/// 将变更保存到文件
		/// </summary>
		public void SaveAllFiles()
		{
			//保存文件xml
			if(this.workingtasks!=null)
			{
				// workingtasks is null until LoadData has run, so an early close writes nothing.
				this.workingtasks.SaveToFile("");
			}
			// Places are written only when at least one exists, so an empty list never overwrites
			// the place file.
			if (this.workingtasks!=null && this.workingtasks.places!=null && this.workingtasks.places.places.Count>0)
			{
				this.workingtasks.places.SaveToFile("");
			}
		}

		#region 右键菜单设置
		/// <summary>
		/// 设置菜单是否打开
		/// </summary>
		/// <param name="task"></param>
		/// <param name="todo"></param>
		/// <param name="done"></param>
		/// <param name="remove"></param>
		private void SetMenuEnabled(bool task,bool todo,bool done,bool remove)
		{
			//Menu菜单
			m_task.Enabled=task;      
			m_todo.Enabled=todo;
			m_done.Enabled=done;
			m_remove.Enabled=remove;
			//右键菜单
			m2_task.Enabled=task;      
			m2_todo.Enabled=todo;
			m2_done.Enabled=done;
			m2_remove.Enabled=remove;
		}

		private void HideTitle()
		{
			// SetTitle hides all three and then shows the ones the tab uses.
			txt_task.Visible=false;
			cb_filter.Visible=false;
			cb_place.Visible=false;
		}
		/// <summary>
		/// 设置标题显示区
		/// </summary>
		private void SetTitle()
		{
			this.panel1.SuspendLayout();
			if (t_main.SelectedIndex==0)
			{
				HideTitle();//隐藏所有控件
				cb_place.Dock = DockStyle.Right;
				txt_task.Visible=true;
				cb_filter.Visible=true;
				if (cb_filter.Items.Count>0)
				{
					// Reselecting index 0 raises cb_filter_SelectedIndexChanged when the index
					// actually changes.
					cb_filter.SelectedIndex=0;
				}
			}
			else if (t_main.SelectedIndex==1)
			{
				HideTitle();//隐藏所有控件
				cb_place.Dock = DockStyle.Fill;
				cb_place.Visible=true;
			}
			else if (t_main.SelectedIndex==2)
			{
				HideTitle();//隐藏所有控件
				txt_task.Visible=true;
				cb_place.Dock = DockStyle.Right;
				cb_place.Visible=true;
				//back from filling the header on the Todo tab, with the filter's width; set once
				//shown, for Mono sizes a hidden combo again as it shows
				cb_place.Width = cb_filter.Width;
			}
			this.panel1.ResumeLayout(false);
		}

		private void menu_task_Popup(object sender, System.EventArgs e)
		{
			// Enabled states are worked out when the menu opens, from the current tab, focus and
			// selection.
			SetMoveMenu();
			SetMenu();
		}

		private void lv_list_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (e.Index<0 ) 
			{
				return;
			}
			// Checked is the state before the click, so a checked row goes back to to-do and an
			// unchecked one is marked done. NewValue is then taken from the resulting DoneStatus,
			// so a task that did not become Done keeps its box clear.
			if (lv_list.Items[e.Index].Checked)
			{
				viewmanager.UnDone((Task)lv_list.Items[e.Index].Tag);
				e.NewValue = (((Task)(lv_list.Items[e.Index].Tag)).DoneStatus==Task.enuStatus.Done?CheckState.Checked:CheckState.Unchecked);
			}
			else
			{
				viewmanager.Done((Task)lv_list.Items[e.Index].Tag, true);
				e.NewValue = (((Task)(lv_list.Items[e.Index].Tag)).DoneStatus==Task.enuStatus.Done?CheckState.Checked:CheckState.Unchecked);
			}
			SaveAllFiles();
		}
		#endregion

		private void txt_task_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The interval is in milliseconds; the search runs when the timer ticks, not on each
			// key.
			inputTimer.Interval = ConstantValue.InputTimerInterval;
			inputTimer.Enabled=true;
		}

		/// <summary>
		/// Ends a Task-tab search: it restores the placeholder, resets and disables the icon, and
		/// hides the list panel. It then returns the filter to index 0 and focuses the tree. The
		/// handler is detached while the index changes, so the reset does not start a new search.
		/// </summary>
		private void pic_search_Click(object sender, System.EventArgs e)
		{
			this.txt_task_LostFocus(null, EventArgs.Empty);
			Image oldimage=this.pic_search.Image;
			this.pic_search.Image = new Bitmap(ConstantValue.AppPath + @"icon\search.gif");
			if (oldimage!=null) oldimage.Dispose();
			this.pic_search.Enabled=false;
			ListSearchHide();
			cb_filter.SelectedIndexChanged-=new System.EventHandler(this.cb_filter_SelectedIndexChanged);
			cb_filter.SelectedIndex=0;
			cb_filter.SelectedIndexChanged+=new System.EventHandler(this.cb_filter_SelectedIndexChanged);
			cb_filter.Enabled=true;
			tv_task.Focus();
		}

		private void ListSearchHide()
		{
			// A search (its list filling the page) filtered the tree as well; as it ends the tree
			// shows every task again.
			if (p_list.Dock == DockStyle.Fill)
			{
				viewmanager.Refresh();
			}
			// Dock None with height 0 collapses the panel, so the tree fills the page again.
			p_list.Dock =DockStyle.None;
			p_list.Height=0;
			p_list.Visible=false;
			tv_task.Visible=true;
		}
		/// <summary>
		/// The form sees keys before its controls. Return first runs the Popup logic so m_task
		/// matches the current selection, and opens the view dialog only when that item is enabled.
		/// </summary>
		private void FormMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
				ExeKey(true);
			}
			if (e.KeyCode == Keys.Down)
			{
				ExeKey(false);
			}
			if (e.KeyCode == Keys.Return)
			{
				this.menu_task_Popup(null,EventArgs.Empty);
				if (m_task.Enabled)
				{
					this.menu_TaskView(null,EventArgs.Empty);
				}
			}
		}
		private void ExeKey(bool Keyup)
		{
			if (Keyup)
			{
				if (this.t_main.SelectedIndex==0)
				{}
				else if (this.t_main.SelectedIndex==1)
				{
					if (!this.lv_list.Focused)
					{
						this.lv_list.Focus();
					}
				}
				else if (this.t_main.SelectedIndex==2)
				{
					if (!this.lv_list.Focused)
					{
						this.lv_list.Focus();
					}
				}
			}
			else
			{
				if (this.t_main.SelectedIndex==0)
				{}
				else if (this.t_main.SelectedIndex==1)
				{
					if (this.lv_list.Focused && this.lv_list.SelectedIndices.Count>0 && this.lv_list.SelectedIndices[0] == this.lv_list.Items.Count-1)
					{
						this.t_main.Focus();
					}
				}
				else if (this.t_main.SelectedIndex==2)
				{
					if (this.lv_list.Focused && this.lv_list.SelectedIndices.Count>0 && this.lv_list.SelectedIndices[0] == this.lv_list.Items.Count-1)
					{
						this.t_main.Focus();
					}
				}
			}
		}

		private void txt_task_LostFocus(object sender, System.EventArgs e)
		{
			// Any typed text is replaced by the placeholder when the box loses focus.
			this.txt_task.ForeColor=Color.LightGray;
			this.txt_task.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Italic);
			this.txt_task.Text = "Search";
		}

		private void txt_task_GotFocus(object sender, System.EventArgs e)
		{
			// Clearing on focus means every search starts from an empty box.
			this.txt_task.ForeColor=Color.Black;
			this.txt_task.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txt_task.Text = "";
		}
		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			SetMoveMenu();
			SetMenu();
		}
		private void SetMenu()
		{
			if (t_main.SelectedIndex==0)
			{
				if (this.lv_list.Focused)
				{
					this.m_addtaskbef.Enabled=false;
					this.m_addtasksub.Enabled=false;
					SetUnremoveEnable(deletedTask==null?false:true);
					if (lv_list.SelectedIndices.Count<=0)
					{
						SetMenuEnabled(false,false,false,false);
					}
					else
					{
						SetMenuEnabled(true,true,false,true);
					}
				} //Listview获取焦点
				else if (this.tv_task.Focused)
				{
					if (TodoGlobal.version == TodoGlobal.Version.TryTime)
					{
						m_addtasksub.Enabled=false;
						m_addtaskbef.Enabled=false;
					}
					else
					{
						m_addtasksub.Enabled=true;
						m_addtaskbef.Enabled=true;
					}

					SetUnremoveEnable(deletedTask==null?false:true);
					if (this.tv_task.SelectedNode==null)
					{
						SetMenuEnabled(false,false,false,false);
					}
					else
					{
						if (this.tv_task.SelectedNode.Checked)
						{
							SetMenuEnabled(true,false,true,true);
						}
						else
						{
							SetMenuEnabled(true,true,false,true);
						}
					}
				} //主列表获取焦点
				else
				{
					if (TodoGlobal.version == TodoGlobal.Version.TryTime)
					{
						m_addtasksub.Enabled=false;
						m_addtaskbef.Enabled=false;
					}
					else
					{
						m_addtasksub.Enabled=true;
						m_addtaskbef.Enabled=true;
					}
					this.SetMenuEnabled(false,false,false,false);
				} //两个都没有焦点
			}  //第一页
			else if (t_main.SelectedIndex==1)
			{
				SetUnremoveEnable(deletedTask==null?false:true);
				if (this.lv_list.SelectedIndices.Count<=0)
				{
					SetMenuEnabled(false,false,false,false);
				}
				else
				{
					SetMenuEnabled(true,true,false,true);
				}
			}//第二页
			else if (t_main.SelectedIndex==2)
			{
				SetUnremoveEnable(deletedTask==null?false:true);
				if (this.lv_list.SelectedIndices.Count<=0)
				{
					SetMenuEnabled(false,false,false,false);
				}
				else
				{
					SetMenuEnabled(true,false,true,true);
				}
			}//第三页
			// The context menu's add items follow the main menu's, so the trial keeps them off too.
			m2_addtasksub.Enabled=m_addtasksub.Enabled;
			m2_addtaskbef.Enabled=m_addtaskbef.Enabled;
		}
		#endregion
		#endregion

		private void GetMenu()
		{
			// Picks the menu builder for the selected tab; other index values change nothing.
			if (this.t_main.SelectedIndex == 0)
			{
				this.GetTaskMenu();
			}
			else if (this.t_main.SelectedIndex == 1)
			{
				this.GetTodoMenu();
			}
			else if (this.t_main.SelectedIndex == 2)
			{
				this.GetDoneMenu();
			}
		}

		private void tv_task_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Redraws the selected node through viewtv; tv_task_AfterCheck calls this directly.
			if (viewtv.treeView.SelectedNode != null)
			{
				viewtv.Refresh(viewtv.treeView.SelectedNode);
			}
		}

		private void lv_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Redraws the first selected row from its Task, so changes show when a row is
			// selected.
			if (this.lv_list.SelectedIndices.Count>0)
			{
				RefreshListView(lv_list.Items[lv_list.SelectedIndices[0]]);
			}
		}
	}
}
