using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Evravel.ToDoList;

namespace TodoList_for_PC
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Last task removed through ConfirmRemoveDialog, kept so UnRemove can restore it. Only one
        /// is held: a second removal replaces the first, and a restore sets this back to null.
        /// </summary>
        private Task deletedTask;
        /// <summary>
        /// When true, the next tick that finds a device loads the device files. timer1_Tick clears
        /// it as a load starts and sets it again on a disconnect with no edits waiting for upload.
        /// </summary>
        private Boolean notLoadFile;
        /// <summary>
        /// Read by timer1_Tick on each tick to show or hide toolStripProgressBar1. It is set when a
        /// device load starts and cleared when a tasks file loads.
        /// </summary>
        private Boolean progressbar;
        /// <summary>
        /// Reads and writes needupload directly, so needsave and needupload are one flag under two
        /// names, and setting either one sets both.
        /// </summary>
        public Boolean needsave { get { return needupload; } set { needupload = value; } }          //this variable is used to notify whether the tasks had been changed
        /// <summary>
        /// Cleared after start-up only by uploadToolStripMenuItem_Click. While it is true, a
        /// disconnect does not re-arm the automatic load, and closing the form offers an upload.
        /// </summary>
        public Boolean needupload;        //this variable is used to notify whether to save the variable change to the device local file
        /// <summary>
        /// Set on every tick from RAPI.CeGetDeviceId. Upload, Load and FormClosing read it, so it
        /// can lag the real device state by up to one second.
        /// </summary>
        private ConnectStatus connectStatus;

        //起个页面保存标题，这样当有修改的时候，缓存的标题会显示修改的任务没有保存。
        private const String formtextsaved = "Evravel ToDo";
        /// <summary>
        /// timer1_Tick picks one of these two titles on each tick according to needsave.
        /// </summary>
        private const String formtexttosave = "Evravel ToDo(need upload)";
        #region Constant
        //form language need
        private const String headertodoname = "Task Nmae";
        private const String headertododate = "Date";
        private const String headerdonename = "Task Name";
        private const String headerdonenote = "Note";
        private const String headerdonedate = "Date";
        /// <summary>
        /// Texts shown in the status strip by ShowStatusMessage as loads and uploads run.
        /// </summary>
        private const String drivenotconnect = "Please cradle your device";
        private const String connectphone = "Please connect your device";
        private const String driveconnected = "Phone connected";
        private const String filenotfound = "File not found, please check your device";
        private const String loadfilecompleted = "Tasks load completed";
        private const String loadingfile = "Loading";
        private const String loadfilefail = "Can't find tasks files in your device";
        private const String uploadcompeted = "Tasks has upload to your device";
        private const String closingmessage = "Your tasks has not been upload, do you want to upload them now?";
        private const String closingtitle = "Tasks upload confirm";
        private const String tasksreload = "Reload your tasks from device?";
        //File Path
        private const String stasksfilename = "AllTasks.xml";
        /// <summary>
        /// Backup names, appended to the apppath folder. They are tried when the main file is
        /// missing on the device or copies over empty.
        /// </summary>
        private const String stasksfilebak = "AllTasks.bak";
        private const String splacesfilename = "AppPlaces.xml";
        private const String splacesfilebak = "AppPlaces.bak";
        //Menu Language
        private const String File = "File";
        private const String Edit = "Edit";
        private const String Upload = "&Upload tasks to device";
        private const String Places = "Places...";
        private const String Refreshtask = "Refresh";
        private const String Addtask = "Add Task";
        private const String Addsub = "Add Sub Task";
        private const String Edittask = "Edit Task";
        private const String Remove = "Remove Task";
        private const String Unremove = "UnRemove";
        private const String Position = "Position";
        private const String Moveup = "Move Up";
        private const String Movedown = "Move Down";
        private const String Upalevel = "Up a Level";
        private const String Downalevel = "Down a Level";
        //userful tip
        private const String overtimetip = "The software has expired. You must purchase it, or you can not add/modifiy your information";
        private const String badfileException = "File Content error";
        private const String phonemustconnect = "Cradle your device firstly.";
        //temp file
        private String tempfilepath = Environment.CurrentDirectory+"\\Temp\\";
        /// <summary>
        /// Prefix of the places file that sits beside a PC tasks file, so Work.xml pairs with
        /// PlaceofWork.xml in the same folder.
        /// </summary>
        private const String placetag = "Placeof";
        //保存最后文件保存位置注册项
        private const String evraveltodopath = "Software\\Evravel\\TodoList";
        private const String valuename = "Lastsavepath";
        private const String filetag = "file:\\";
        #endregion
        public FormMain()
        {
            // InitializeComponent must run first because LoadHeader adds columns to the list views
            // it creates. The model objects are built later, in FormMain_Load, so viewmanager is
            // still null at this point.
            InitializeComponent();
            LoadHeader();
            notLoadFile = true;
            needsave = false;
            needupload = false;
            progressbar = false;
            // deletedTask is still null here, so UnRemove starts disabled.
            SetUnremoveEnable(deletedTask != null);
        }
        /// <summary>
        /// Adds two columns to lv_todo (name, date) and three to lv_done (name, note, date). It
        /// should run once, since each call adds another set of columns, while SetHeaderWidth sizes
        /// only the first ones.
        /// </summary>
        public void LoadHeader()
        {
            ColumnHeader lv_todo_taskname = new ColumnHeader();
            lv_todo_taskname.Text = headertodoname;
            ColumnHeader lv_todo_date = new ColumnHeader();
            lv_todo_date.Text = headertododate;
            ColumnHeader lv_done_taskname = new ColumnHeader();
            lv_done_taskname.Text = headerdonename;
            ColumnHeader lv_done_note = new ColumnHeader();
            lv_done_note.Text = headerdonenote;
            ColumnHeader lv_done_date = new ColumnHeader();
            lv_done_date.Text = headerdonedate;

            lv_todo.Columns.Add(lv_todo_taskname);
            lv_todo.Columns.Add(lv_todo_date);
            lv_done.Columns.Add(lv_done_taskname);
            lv_done.Columns.Add(lv_done_note);
            lv_done.Columns.Add(lv_done_date);
            SetHeaderWidth();
        }
        /// <summary>
        /// 设置标题显示条宽度
        /// </summary>
        private void SetHeaderWidth()
        {
            // Splits each list's width between its columns. With a width of 245, lv_todo gets 81
            // and 164. lv_done gets 245 >> 2 = 61 for both name and date, leaving 245 − 122 = 123
            // for the note. The indexes follow the column order set in LoadHeader.
            lv_todo.Columns[0].Width = lv_todo.Width / 3;
            lv_todo.Columns[1].Width = lv_todo.Width - lv_todo.Columns[0].Width;

            lv_done.Columns[0].Width = lv_done.Width >> 2;
            lv_done.Columns[2].Width = lv_done.Columns[0].Width;
            lv_done.Columns[1].Width = lv_done.Width - lv_done.Columns[0].Width - lv_done.Columns[2].Width;
        }

        //要载入的数据依赖 地点分类、处理类   

        //第一看地点分类
        //第二看处理类
        //第三看视图类
        public void LoadData()
        {
            // Builds fresh model objects, so calling it again drops the loaded tasks and the
            // handlers attached below. places is assigned before the manager and the tree view are
            // created around workingtasks.
            workingtasks = new WorkingTasks();
            workingtasks.places = new Places();
            viewmanager = new TaskTreeviewManager(workingtasks);
            viewtv = new ViewTreeView(tv_task, workingtasks);
            viewmanager.AddView(viewtv);
            // Each change that the manager makes to a task marks the tasks to be uploaded.
            viewmanager.AddItem += delegate { needsave = true; };
            viewmanager.UpdateItem += delegate { needsave = true; };
            viewmanager.DeleteItem += delegate { needsave = true; };
            taskv = new TaskView(workingtasks);
        }
        //载入System.Windows.Forms.treeView的类，数据来源
        public WorkingTasks workingtasks;
        //载入System.Windows.Forms.treeView的类，连接视图的作用
        public TaskTreeviewManager viewmanager;
        //这个类是用来切换Todo与Done页面的
        private TaskView taskv;
        //这个类是用来作为TreeView的数据来源的
        private ViewTreeView viewtv;
        /// <summary>
        /// 初始化Menu
        /// </summary>
        private void InitMenu()
        {
            // Overwrites the menu texts set by the designer with the constants declared above.
            this.fileToolStripMenuItem.Text = File;
            this.editToolStripMenuItem.Text = Edit;
            this.uploadToolStripMenuItem.Text = Upload;
            this.placesToolStripMenuItem.Text = Places;
            this.refreshToolStripMenuItem.Text = Refreshtask;
            this.addTaskToolStripMenuItem.Text = Addtask;
            this.addSubTaskToolStripMenuItem.Text = Addsub;
            this.editTaskToolStripMenuItem.Text = Edittask;
            this.removeTaskToolStripMenuItem.Text = Remove;
            this.unRemoveToolStripMenuItem.Text = Unremove;
            this.positionToolStripMenuItem.Text = Position;
            this.moveUpToolStripMenuItem.Text = Moveup;
            this.moveDownToolStripMenuItem.Text = Movedown;
            this.upALevelToolStripMenuItem.Text = Upalevel;
            this.downALevelToolStripMenuItem.Text = Downalevel;
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            InitMenu();
            // LoadData must come before Refresh, because viewmanager is null until it runs.
            LoadData();
            viewmanager.Refresh();
            // The temp folder is made before the timer starts, since the first tick that finds a
            // device copies files into it.
            if (!Directory.Exists(tempfilepath))
            {
                Directory.CreateDirectory(tempfilepath);
            }
            // timer1 is not enabled in the designer, so device polling starts only here.
            timer1.Enabled = true;
        }

        private void AddTask()
        {
            // Opens a modal FormTask in new-task mode with Addbefore set. AddSubTask below opens
            // the same dialog without Addbefore. Where the new task goes is decided by FormTask.
            FormTask f = new FormTask(this);
            f.formType = FormTask.enuFormType.TaskNew;
            f.Addbefore = true;
            f.ShowDialog();
        }

        private void AddSubTask()
        {
            FormTask f = new FormTask(this);
            f.formType = FormTask.enuFormType.TaskNew;
            f.ShowDialog();
        }
        /// <summary>
        /// Device-side paths filled in by LoadFilePathRegVersion. They stay empty until a device
        /// registry read gets past its filepath and apppath values, and Upload refuses to run while
        /// the main ones are empty.
        /// </summary>
        private String tasksfilename = String.Empty;
        private String tasksfilebak = String.Empty;
        private String placesfilename = String.Empty;
        private String placesfilebak = String.Empty;
        private void loadTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null sender is how timer1_Tick tells a Download request from a timer tick; with a
            // non-empty tree, that path asks before reloading.
            this.timer1_Tick(null, null);
        }

        private void saveTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            b_savetask_Click(null, EventArgs.Empty);
        }
        
        /// <summary>
        /// Temp copies that the current data was last loaded from. Upload writes the in-memory data
        /// to them and sends them to the device, and both must be non-empty before Upload or the
        /// close prompt does anything.
        /// </summary>
        private String pcplacesname="";
        private String pctasksname="";
        private Boolean CopyPlaces(String placesfile)
        {
            // The copy keeps the device file name, so the main file and its backup land at
            // different temp paths.
            String targetfile = tempfilepath + Path.GetFileName(placesfile);
            if (RAPI.InitRapi())
            {
                RAPI.CopyFileFromPDA(placesfile, targetfile);
                RAPI.UninitRapi();
            }
            FileInfo f = new FileInfo(targetfile);
            // Success is judged only by a non-empty file at the target path; the copy call itself
            // returns nothing that is checked.
            if (f.Exists && f.Length > 0)
            {
                // Places are cleared before loading so entries from an earlier load do not remain
                // beside the new ones.
                workingtasks.places.Clear();
                workingtasks.places.LoadFromFile(targetfile);
                pcplacesname = targetfile;
                return true;
            }
            return false;
        }
        private Boolean CopyTasks(String tasksfile)
        {
            // Same steps as CopyPlaces, but workingtasks is not cleared first. What happens to
            // tasks already held is left to WorkingTasks.LoadFromFile.
            String targetfile = tempfilepath + Path.GetFileName(tasksfile);
            if (RAPI.InitRapi())
            {
                RAPI.CopyFileFromPDA(tasksfile, targetfile);
                RAPI.UninitRapi();
            }
            FileInfo f = new FileInfo(targetfile);
            if (f.Exists && f.Length > 0)
            {
                workingtasks.LoadFromFile(targetfile);
                pctasksname = targetfile;
                return true;
            }
            return false;
        }
        
        private void LoadPlaces()
        {
            // Tries the main places file and falls back to the backup when the main file is
            // missing or copies over empty. filenotfound is shown only when the backup is missing
            // too; if the backup exists but cannot be copied, the status stays as it was.
            Boolean existfile=false;
            if (RAPI.InitRapi())
            {
                existfile = RAPI.FileExist(placesfilename);
                RAPI.UninitRapi();
            }
            if (existfile&&CopyPlaces(placesfilename))
            {
                ShowStatusMessage(loadfilecompleted);
            }
            else
            {
                if (RAPI.InitRapi())
                {
                    existfile = RAPI.FileExist(placesfilebak);
                    RAPI.UninitRapi();
                }
                if (existfile)
                {
                    if (CopyPlaces(placesfilebak))
                    {
                        ShowStatusMessage(loadfilecompleted);
                    }
                }
                else
                {
                    ShowStatusMessage(filenotfound);
                }
            }
        }
        /// <summary>
        /// Load file path from register which are written by the firm setup on phone
        /// </summary>
        /// <returns>return false if can't find the path or something wrong with exce </returns>
        private Boolean LoadFilePathRegVersion()
        {
            // Reads three values from the device registry, closing the key and RAPI on every early
            // return. filepath gives the folder of the main files and apppath the folder of the
            // backups. The values are concatenated with no separator, so a filepath of \Data\
            // gives \Data\AllTasks.xml. A missing regtype also stops the load.
            if (RAPI.InitRapi())
            {
                UInt32 hkey = RAPI.OpenKey(0x80000001, "Software\\Evravel\\ToDoList");//location can't be changed in evravel intellegent format
                
                String sFPath = String.Empty;
                sFPath= RAPI.ReadRegString(hkey, "filepath");
                if (sFPath == String.Empty || sFPath == "")
                {
                    RAPI.CloseKey(hkey);
                    RAPI.UninitRapi();
                    return false;
                }
                tasksfilename = sFPath + stasksfilename;
                placesfilename = sFPath + splacesfilename;

                sFPath = String.Empty;
                sFPath = RAPI.ReadRegString(hkey, "apppath");
                if (sFPath == String.Empty || sFPath == "")
                {
                    RAPI.CloseKey(hkey);
                    RAPI.UninitRapi();
                    return false;
                }
                tasksfilebak = sFPath + stasksfilebak;
                placesfilebak = sFPath + splacesfilebak;

                sFPath = String.Empty;
                sFPath = RAPI.ReadRegString(hkey, "regtype");
                if (sFPath == String.Empty || sFPath == "")
                {
                    RAPI.CloseKey(hkey);
                    RAPI.UninitRapi();
                    return false;
                }
                RAPI.CloseKey(hkey);
                RAPI.UninitRapi();
                // Trim makes " 3 " match as well. This returns false after the message, which
                // stops the load in timer1_Tick.
                if (sFPath.Trim() == "3")
                {
                    MessageBox.Show(overtimetip, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return false;//软件要买，请购买
                }
                return true;
            }
            return false;
        }
        private void LoadTasks()
        {
            // Same fallback as LoadPlaces. Only a successful main or backup load refreshes the
            // tree and clears progressbar; if both fail, no status is set and the progress bar
            // stays visible.
            Boolean existfile = false;
            if (RAPI.InitRapi())
            {
                existfile = RAPI.FileExist(tasksfilename);
                RAPI.UninitRapi();
            }
            if (existfile && CopyTasks(tasksfilename))
            {
                ShowStatusMessage(loadfilecompleted);//处理地点「车间设置」
                viewmanager.Refresh();
                progressbar = false;
            }
            else
            {

                if (RAPI.InitRapi())
                {
                    existfile = RAPI.FileExist(tasksfilebak);
                    RAPI.UninitRapi();
                }
                if (existfile && CopyTasks(tasksfilebak))
                {
                    ShowStatusMessage(loadfilecompleted);
                    viewmanager.Refresh();
                    progressbar = false;
                }
            }
        }

        /// <summary>
        /// 从pc本地任务文件取得对应的地点分类文件
        /// </summary>
        /// <param name="tasksfile">pc本地任务文件的全部路径</param>
        /// <returns></returns>
        private String GetPlacefilebyTasks(String tasksfile)
        {
            // The places file is always .xml in the tasks file's folder. For example,
            // C:\tasks\Work.xml and C:\tasks\Work.txt both give C:\tasks\PlaceofWork.xml.
            return Path.GetDirectoryName(tasksfile) + "\\" + placetag + Path.GetFileNameWithoutExtension(tasksfile) + ".xml";
        }
        /// <summary>
        /// 保存当前内存中的任务数据和地点数据到pc本地
        /// </summary>
        private void b_savetask_Click(object sender, EventArgs e)
        {
            // The dialog starts at the last path recorded in the registry, or at AllTasks.xml if
            // none is recorded. A local save does not clear needsave, so the title keeps asking
            // for an upload.
            String lastsavepath = GetLastSavepath();
            if (Object.Equals(lastsavepath, String.Empty))
            {
                lastsavepath = stasksfilename;
            }
            savefile.FileName = lastsavepath;
            if (savefile.ShowDialog() == DialogResult.OK)
            {
                //保存文件到注册表里，方便加载文件时作为初始文件，并且有利于发行
                Microsoft.Win32.RegistryKey currentuser = Microsoft.Win32.Registry.CurrentUser;
                Microsoft.Win32.RegistryKey subkey;
                // Opened writable because the path is written below. The subkey is created when it
                // is missing.
                subkey = currentuser.OpenSubKey(evraveltodopath, true);
                if (subkey == null)
                {
                    subkey = currentuser.CreateSubKey(evraveltodopath, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                subkey.SetValue(valuename, savefile.FileName);
                subkey.Close();
                currentuser.Close();
                
                //结束保存位置信息的写入注册表
                workingtasks.SaveToFile(savefile.FileName);
                // The places file is named from the chosen tasks file by the same rule that
                // openTaskToolStripMenuItem_Click and CheckTasksFile use to find it again.
                workingtasks.places.SaveToFile(GetPlacefilebyTasks(savefile.FileName));
            }
        }

        /// <summary>
        /// 设置右键菜单，右键时共享menu
        /// </summary>
        private void SetContextTaskMenu()
        {
            // These are the same item instances the Edit menu shows. A ToolStripItem belongs to
            // one owner at a time, so they are first taken out of the Edit menu; Mono does not
            // show an item added here while it still stands there.
            // SetMenuStripMenu puts them back when that menu opens.
            editToolStripMenuItem.DropDownItems.Clear();
            // Emptied first so the context menu holds exactly these eleven items, in the same
            // order as in the designer.
            contextMenu.Items.Clear();
            contextMenu.Items.AddRange(new ToolStripItem[] 
                {
                    refreshToolStripMenuItem,
                    toolStripMenuItem3,
                    addTaskToolStripMenuItem,
                    addSubTaskToolStripMenuItem,
                    toolStripMenuItem4,//separate线段，最近才知道可以重用
                    editTaskToolStripMenuItem,
                    toolStripMenuItem5,//separate线段
                    removeTaskToolStripMenuItem,
                    unRemoveToolStripMenuItem,
                    toolStripMenuItem2,//separate线段
                    positionToolStripMenuItem} 
                );
        }
        /// <summary>
        /// 设置menu中菜单编辑项，右键时共享menu
        /// </summary>
        private void SetMenuStripMenu()
        {
            // Reverse of SetContextTaskMenu. The list must match the designer's Edit items, or
            // items would drop out of both menus.
            contextMenu.Items.Clear();
            editToolStripMenuItem.DropDownItems.Clear();
            editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                {
                    refreshToolStripMenuItem,
                    toolStripMenuItem3,
                    addTaskToolStripMenuItem,
                    addSubTaskToolStripMenuItem,
                    toolStripMenuItem4,
                    editTaskToolStripMenuItem,
                    toolStripMenuItem5,
                    removeTaskToolStripMenuItem,
                    unRemoveToolStripMenuItem,
                    toolStripMenuItem2,
                    positionToolStripMenuItem}
                );
        }
        /// <summary>
        /// 树菜单页面变化
        /// </summary>
        private void tab_task_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tree is kept current by viewmanager, so tab 0 needs no rebuild. Refresh and
            // editTaskToolStripMenuItem_Click also call this with a null sender to rebuild the
            // list on the current tab.
            if (tab_task.SelectedIndex == 0)
            {
                return;
            }
            else if (tab_task.SelectedIndex == 1)
            {
                taskv.ToDo(null);
                lv_todo.Enabled = false;
                LoadTaskResult(lv_todo);
                lv_todo.Enabled = true;
            }
            else if (tab_task.SelectedIndex == 2)
            {
                taskv.Done("",null);
                LoadTaskResult(lv_done);
            }
        }
        /// <summary>
        /// Active Task pannel(from list type)
        /// </summary>
        /// <param name="lv_list"></param>
        private void LoadTaskResult(ListView lv_list)
        {
            lv_list.Items.Clear();
            String itemtext;
            lv_list.BeginUpdate();
            foreach (Task task in taskv.Result)
            {
                if (task.DoneStatus == Task.enuStatus.NotDone && task.TmMethod == Task.enuTmMethod.CountDown && task.Urgency == 5)
                {
                    itemtext = task.Name + "(overdue)";
                }
                else
                {
                    itemtext = task.Name;
                }
                ListViewItem item = new ListViewItem(itemtext);
                if (tab_task.SelectedIndex == 2)
                {
                    item.SubItems.Add(task.Note);
                    //添加ToDo Tab页面的子项的日期显示
                }
                {
                    if(task.TmMethod == Task.enuTmMethod.OnlyOnce)
                        item.SubItems.Add("Once");
					else
						item.SubItems.Add(task.BeginTime.ToString());
                }
                item.Tag = task;
                if (lv_list.CheckBoxes)
                {
                    // Items are checked before they are added, so the check box mirrors the done
                    // state from the start.
                    item.Checked = (task.DoneStatus == Task.enuStatus.Done);
                }
                // Background colour depends on urgency, and only for tasks not yet done: 1 white,
                // 2 light green, 3 light yellow, 4 or 5 light pink. Other values keep the default.
                if (task.DoneStatus == Task.enuStatus.NotDone)
                {
                    if (task.Urgency == 1)
                        item.BackColor = Color.White;
                    else if (task.Urgency == 2)
                        item.BackColor = Color.LightGreen;
                    else if (task.Urgency == 3)
                        item.BackColor = Color.LightYellow;
                    else if (task.Urgency == 5 || task.Urgency == 4)
                    {
                        item.BackColor = Color.LightPink;
                    }
                }

                // Picks one of six images: importance above 3 gives 0, exactly 3 gives 1, below 3
                // gives 2, and each index is raised by 3 unless the task is OnlyOnce. For example,
                // importance 4 with CountDown gives 3. Only lv_todo has img_taskstatus assigned in
                // the designer.
                if (task.Importance > 3)
                {
                    if (task.TmMethod != Task.enuTmMethod.OnlyOnce)
                        item.ImageIndex = 3;
                    else
                        item.ImageIndex = 0;
                }
                else if (task.Importance == 3)
                {
                    if (task.TmMethod != Task.enuTmMethod.OnlyOnce)
                        item.ImageIndex = 4;
                    else
                        item.ImageIndex = 1;
                }
                else if (task.Importance < 3)
                {
                    if (task.TmMethod != Task.enuTmMethod.OnlyOnce)
                        item.ImageIndex = 5;
                    else
                        item.ImageIndex = 2;
                }

                lv_list.Items.Add(item);
            }
            lv_list.EndUpdate();
        }
        #region toolstripmenu
        private void placesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modal dialog, given this form so it can reach workingtasks.
            FormPlaces fplaces = new FormPlaces(this);
            fplaces.ShowDialog();
        }
        #region tvmenu
        public void GetPlaces()
        {
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tab_task_SelectedIndexChanged(null, EventArgs.Empty);
        }

        private void addTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTask();
            // needsave is set after the dialog closes, whether or not a task was added.
            this.needsave = true;
        }

        private void addSubTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddSubTask();
            this.needsave = true;
        }

        private void editTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the selected task in a FormTask embedded in p_taskform instead of a separate
            // window. On the tree tab, the selection is used only while the tree has focus;
            // otherwise f.task keeps whatever FormTask sets by default.
            FormTask f = new FormTask(this);
            if (tab_task.SelectedIndex == 0)
            {
                if (tv_task.Focused)
                {
                    if (tv_task.SelectedNode != null)
                    {
                        f.task = (Task)tv_task.SelectedNode.Tag;
                    }
                }
            }
            else if (tab_task.SelectedIndex == 1)
            {
                if (lv_todo.SelectedIndices.Count > 0)
                {
                    f.task = (Task)lv_todo.Items[lv_todo.SelectedIndices[0]].Tag;
                }
            }
            else if (tab_task.SelectedIndex == 2)
            {
                if (lv_done.SelectedIndices.Count > 0)
                {
                    f.task = (Task)lv_done.Items[lv_done.SelectedIndices[0]].Tag;
                }
            }
            else
            {
                // Reached for an index outside 0 to 2, such as -1. The form is disposed, since it
                // is never shown.
                TaskPanelClose();
                f.Dispose();
                return;
            }
            // Closes the previously embedded form, so the panel holds one task form at a time.
            TaskPanelClose();
            //以下作为二级窗体显示
            f.formType = FormTask.enuFormType.TaskView;
            f.FormBorderStyle = FormBorderStyle.None;
            // A form must stop being top-level before it can be given a parent control; WinForms
            // refuses otherwise.
            f.TopLevel = false;
            this.p_taskform.SuspendLayout();
            f.Parent = this.p_taskform;
            f.Dock = DockStyle.Fill;
            // Read before Show, which can move the focus.
            Boolean treefocused = tv_task.Focused;
            f.Show();
            this.p_taskform.ResumeLayout(false);
            // Mono focuses the first field of a form shown in a panel; the tree keeps the focus,
            // so Position and Edit Task still act on its selected task.
            if (treefocused)
            {
                tv_task.Focus();
            }
            //以上作为二级窗体显示
            if (needsave)
            {
                tab_task_SelectedIndexChanged(null, EventArgs.Empty);//change to refresh
            }
        }
        /// <summary>
        /// 关闭活动Task Panel
        /// </summary>
        private void TaskPanelClose()
        {
            // Closes every Form hosted in p_taskform. It is called before a new task form is
            // embedded and after a removal.
            foreach (Control panelcontrol in this.p_taskform.Controls)
            {
                if (panelcontrol is Form)
                {
                    ((Form)panelcontrol).Close();
                }
            }
        }
        /// <summary>
        /// 弹出删除对话框
        /// </summary>
        /// <param name="t">要删除的任务</param>
        private void ConfirmRemoveDialog(Task t)
        {
            // The default button is No, so pressing Enter keeps the task.
            DialogResult r = MessageBox.Show("Remove the task \"" + t.Name + "\"?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
            if (r == DialogResult.Yes)
            {
                // The removal goes through viewmanager, whose DeleteItem handler sets needsave.
                // The task is kept so it can be restored, replacing any earlier one.
                viewmanager.Remove(t);
                deletedTask = t;
                SetUnremoveEnable(true);//激活右键菜单中的unremove菜单
                TaskPanelClose();//关闭所有任务编辑面板
            }
            else if (r == DialogResult.No)
            {
            }
        }
        /// <summary>
        /// 删除当前所选择的任务
        /// </summary>
        private void removeTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike Edit Task, removal on the tree tab uses the selected node even when the tree
            // does not have focus.
            if (tab_task.SelectedIndex == 0)
            {
                if (tv_task.SelectedNode == null)
                {
                    return;
                }
                ConfirmRemoveDialog((Task)tv_task.SelectedNode.Tag);
            }
            else if (tab_task.SelectedIndex == 1)
            {
                if (lv_todo.SelectedIndices.Count > 0)
                {
                    ConfirmRemoveDialog((Task)lv_todo.Items[lv_todo.SelectedIndices[0]].Tag);
                }
            }
            else if (tab_task.SelectedIndex == 2)
            {
                if (lv_done.SelectedIndices.Count > 0)
                {
                    ConfirmRemoveDialog((Task)lv_done.Items[lv_done.SelectedIndices[0]].Tag);
                }
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only while the tree has focus, matching SetMoveMenu. The model moves first
            // through workingtasks.RootTask.SubTasks, and viewtv repeats the move only when the
            // model reports success.
            if (tv_task.Focused)
            {
                if (tv_task.SelectedNode == null)
                {
                    return;
                }
                if (tv_task.SelectedNode.Index == 0)
                {
                    return;
                }
                Task task = (Task)tv_task.SelectedNode.Tag;
                if (tv_task.SelectedNode.Parent == null)
                {
                    // Passes the previous sibling and then the selected task. Among A, B and C
                    // with C selected, the call gets B and C.
                    if (workingtasks.RootTask.SubTasks.MoveBefore((Task)tv_task.Nodes[tv_task.SelectedNode.Index - 1].Tag, task))
                    {
                        viewtv.MoveBefore((Task)tv_task.Nodes[tv_task.SelectedNode.Index - 1].Tag, task);
                    }
                }
                else
                {
                    if (workingtasks.RootTask.SubTasks.MoveBefore((Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index - 1].Tag, task))
                    {
                        viewtv.MoveBefore((Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index - 1].Tag, task);
                    }
                }
                // needsave is set even when the model reported no move.
                needsave = true;
                // The selection is set through viewtv.GetNode(task) instead of the old node
                // reference.
                tv_task.SelectedNode = viewtv.GetNode(task);//选中移动上来的项目
            }
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tv_task.Focused)
            {
                if (tv_task.SelectedNode == null)
                {
                    return;
                }
                Task task = (Task)tv_task.SelectedNode.Tag;
                if (tv_task.SelectedNode.Parent == null)
                {
                    // Same steps as Move Up, with the selected task passed first and the next
                    // sibling second. SetMoveMenu disables this for the last node at its level.
                    if (workingtasks.RootTask.SubTasks.MoveBefore(task, (Task)tv_task.Nodes[tv_task.SelectedNode.Index + 1].Tag))
                    {
                        viewtv.MoveBefore(task, (Task)tv_task.Nodes[tv_task.SelectedNode.Index + 1].Tag);
                    }
                }
                else
                {
                    if (workingtasks.RootTask.SubTasks.MoveBefore(task, (Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index + 1].Tag))
                    {
                        viewtv.MoveBefore(task, (Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index + 1].Tag);
                    }
                }
                needsave = true;
                tv_task.SelectedNode = viewtv.GetNode(task);//选中移动下来的项目
            }
        }

        private void upALevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tv_task.Focused)
            {
                if (tv_task.SelectedNode == null)
                {
                    return;
                }
                Task task = (Task)tv_task.SelectedNode.Tag;
                // Passes the parent and then the task. SetMoveMenu disables this for root nodes,
                // which have no Parent.
                if (workingtasks.RootTask.SubTasks.MoveBefore((Task)tv_task.SelectedNode.Parent.Tag, task))
                {
                    viewtv.MoveBefore((Task)tv_task.SelectedNode.Parent.Tag, task);
                }
                needsave = true;
                tv_task.SelectedNode = viewtv.GetNode(task);//选中移动
            }
        }

        private void downALevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tv_task.Focused)
            {
                if (tv_task.SelectedNode == null)
                {
                    return;
                }
                Task task = (Task)tv_task.SelectedNode.Tag;
                if (tv_task.SelectedNode.Parent == null)
                {
                    // Passes the previous sibling as the target and then the task. SetMoveMenu
                    // disables this at index 0, where no previous sibling exists.
                    if (workingtasks.RootTask.SubTasks.MoveTo((Task)tv_task.Nodes[tv_task.SelectedNode.Index - 1].Tag, task))
                    {
                        viewtv.MoveTo((Task)tv_task.Nodes[tv_task.SelectedNode.Index - 1].Tag, task);
                    }
                }
                else
                {
                    if (workingtasks.RootTask.SubTasks.MoveTo((Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index - 1].Tag, task))
                    {
                        viewtv.MoveTo((Task)tv_task.SelectedNode.Parent.Nodes[tv_task.SelectedNode.Index - 1].Tag, task);
                    }
                }
                needsave = true;
                tv_task.SelectedNode = viewtv.GetNode(task);//选中移动下来的项目
            }
        }
        #endregion
        void SetMenuVisible(Boolean task)
        {
            // Adding and positioning are shown only on the tree tab, and the separators next to
            // them are hidden with them.
            addTaskToolStripMenuItem.Visible = task;
            addSubTaskToolStripMenuItem.Visible = task;
            positionToolStripMenuItem.Visible = task;
            toolStripMenuItem4.Visible = task;
            toolStripMenuItem2.Visible = task;
        }
        void SetMenuEnabled(Boolean task,Boolean remove)
        {
            editTaskToolStripMenuItem.Enabled = task;
            removeTaskToolStripMenuItem.Enabled = remove;
        }
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // States are set on the item objects before they are moved into the Edit menu, so they
            // carry over.
            SetEditMenu();
            this.SetMenuStripMenu();//右键时不载入menu，menu边框线和右键边框不一样
        }
        /// <summary>
        /// 编辑菜单激活时，根据active页面的不同，激活编辑菜单
        /// </summary>
        private void SetEditMenu()
        {
            // Tab 0 also sets the move items and UnRemove. On the list tabs, UnRemove keeps
            // whatever state it had last.
            if (tab_task.SelectedIndex == 0)
            {
                SetMenuVisible(true);
                SetMoveMenu();
                SetUnremoveEnable(deletedTask != null);
                if (tv_task.SelectedNode == null)
                {
                    SetMenuEnabled(false,false);
                }
                else
                {
                    // Both branches enable Edit and Remove the same way, so any selected node
                    // enables both.
                    if (tv_task.SelectedNode.ImageIndex == 0) 
                    {
                        SetMenuEnabled(true,true);
                    }
                    else
                    {
                        SetMenuEnabled(true, true);
                    }
                }
            }
            else if (tab_task.SelectedIndex == 1)
            {
                SetMenuVisible(false);
                if (lv_todo.SelectedIndices.Count > 0)
                {
                    SetMenuEnabled(true,true);
                }
                else
                {
                    SetMenuEnabled(false, false);
                }
            }
            else if (tab_task.SelectedIndex == 2)
            {
                SetMenuVisible(false);
                if (lv_done.SelectedIndices.Count > 0)
                {
                    SetMenuEnabled(true, true);
                }
                else
                {
                    SetMenuEnabled(false, false);
                }
            }
        }
        public void SetMoveEnable(Boolean moveup, Boolean movedown, Boolean uplevel, Boolean downlevel)
        {
            moveUpToolStripMenuItem.Enabled = moveup;
            moveDownToolStripMenuItem.Enabled = movedown;
            upALevelToolStripMenuItem.Enabled = uplevel;
            downALevelToolStripMenuItem.Enabled = downlevel;
            // The Position parent item is disabled when none of its four children is enabled.
            positionToolStripMenuItem.Enabled = moveup || movedown || uplevel || downlevel;
        }

        public void SetMoveMenu()
        {
            // Starts from all disabled, so they stay disabled off the tree tab or while the tree
            // lacks focus. For the first of three root nodes, Move Up, Down a Level and Up a Level
            // end disabled and only Move Down stays enabled.
            SetMoveEnable(false, false, false, false);
            if (tab_task.SelectedIndex == 0)
            {
                if (tv_task.Focused)
                {
                    if (tv_task.SelectedNode == null)
                    {
                        SetMoveEnable(false, false, false, false);
                        return;
                    }

                    Boolean moveup = true;
                    Boolean movedown = true;
                    Boolean downlevel = true;
                    Boolean uplevel = true;
                    if (tv_task.SelectedNode.Index == 0)
                    {
                        moveup = false;
                        downlevel = false;
                    }
                    if (tv_task.SelectedNode.Parent == null)
                    {
                        uplevel = false;
                        if (tv_task.SelectedNode.Index == tv_task.Nodes.Count - 1)
                        {
                            movedown = false;
                        }
                    }
                    else
                    {
                        if ((tv_task.SelectedNode.Index == tv_task.SelectedNode.Parent.Nodes.Count - 1))
                        {
                            movedown = false;
                        }
                    }
                    SetMoveEnable(moveup, movedown, uplevel, downlevel);
                }
            }
        } 
        private void unRemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restores only on the tree tab. Both branches do the same thing.
            if (tab_task.SelectedIndex == 0)
            {
                if (tv_task.Focused)
                {
                    //撤销前判断被撤销的任务里是否存在任务，因为在tv_task.SelectedNode删除后，重新添任务时，在相同的位置会闪
                    if (deletedTask != null)
                    {
                        viewmanager.UnRemove(deletedTask);
                        deletedTask = null;
                    }
                }
                else
                {
                    //监听单击树菜单选择的项目，让前者始终处于选中状态，大部分情况下将不会进入else。因为不会有选中右键菜单却没有处于树菜单中的选中项目中
                    if (deletedTask != null)
                    {
                        viewmanager.UnRemove(deletedTask);
                        deletedTask = null;
                    }
                }
            }
            // Recomputed after a restore, so UnRemove greys out once deletedTask is cleared.
            SetUnremoveEnable(deletedTask != null);//最高优先级去激活unremove菜单，如果删除时没有父节点，则激活菜单无异
        }
        private void SetUnremoveEnable(Boolean tag)
        {
            unRemoveToolStripMenuItem.Enabled = tag;
        }

        //右键菜单弹出前，改变edit menu的菜单项
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Only sets item states. The MouseDown handlers have already moved the Edit items into
            // contextMenu.
            SetEditMenu();
        }

        private void FormMain_Resize(object sender, EventArgs e)
        {
            // Autoscaling in InitializeComponent resizes the form before LoadHeader adds the columns.
            if (lv_done.Columns.Count > 0)
            {
                SetHeaderWidth();//改变标题行的宽度
            }
        }
        #endregion

        private void tv_task_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a node marks its task done through the manager, and unchecking marks it not
            // done.
            if (e.Node == null)
            {
                return;
            }
            if (e.Node.Checked)
            {
                viewmanager.Done((Task)e.Node.Tag,true);
            }
            else
            {
                viewmanager.UnDone((Task)e.Node.Tag);
            }
        }

        private void lv_todo_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's Checked value changes, which is why ListItemCheck
            // reads the old state.
            ListItemCheck(lv_todo, e.Index);
        }

        private void lv_done_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListItemCheck(lv_done, e.Index);
        }
        /// <summary>
        /// 列表项勾选状态改变时，设置对应任务的完成状态
        /// </summary>
        private void ListItemCheck(ListView lv_list,int index)
        {
            // Checked still holds the state from before the click. An item that was checked is
            // being unchecked, so its task is marked not done, and the reverse.
            if (lv_list.Items[index].Checked)
            {
                viewmanager.UnDone((Task)lv_list.Items[index].Tag);
            }
            else
            {
                viewmanager.Done((Task)lv_list.Items[index].Tag, true);
            }
        }
        private void ShowStatusMessage(String s)
        {
            toolStripStatusLabel1.Text = s;
        }
        /// <summary>
        /// Runs once a second (timer1.Interval is 1000) and is also called directly by the Download
        /// menu. notLoadFile is true at start and after any tick that finds no device while no edit
        /// waits for upload, so the first connected tick after that loads from the device.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //采用自定义定时器的原因是，evravelPDA用应用程序来进行连接
            if (needsave)
            {
                // The title is refreshed on each tick from the shared flag.
                this.Text = formtexttosave;
            }
            else
            {
                this.Text = formtextsaved;
            }
            if (progressbar)
            {
                toolStripProgressBar1.Visible = true;//把移到这里，直接激活ProgressBar
            }
            else
            {
                toolStripProgressBar1.Visible = false;
                // The bar is reset to the value set in the designer when it is hidden.
                toolStripProgressBar1.Value = 6;
            }
            // A device id of zero counts as no device.
            if (RAPI.CeGetDeviceId().ToInt32() == 0)
            {
                connectStatus = ConnectStatus.notconnect;
            }
            else
            {
                connectStatus = ConnectStatus.connected;
            }
            if (connectStatus == ConnectStatus.connected)
            {
                // "Loading" shows during each connected tick and is replaced below by a load
                // result or driveconnected.
                ShowStatusMessage(loadingfile);
                if (!notLoadFile)
                {
                    // Only a Download request (null sender) can re-arm a load while connected.
                    // With tasks already in the tree, it asks first, and the default answer is No.
                    if (tv_task.Nodes.Count > 0 && sender == null)
                    {
                        if (MessageBox.Show(tasksreload, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2)
                            == DialogResult.Yes)
                        {
                            notLoadFile = true;
                        }
                    }
                    else if (sender == null)
                    {
                        // Download with an empty tree has nothing to replace, so it loads at once.
                        notLoadFile = true;
                    }
                }
                if (notLoadFile)
                {
                    // Cleared before loading so a failed or partial load is not retried on every
                    // tick. The next attempt needs a disconnect, a confirmed reload prompt, or a Download
                    // while the tree is empty.
                    notLoadFile = false;
                    progressbar = true;
                    toolStripProgressBar1.Visible = true;
                    // A failed registry read shows the message and stops. notLoadFile is already
                    // false and progressbar stays true, so nothing retries until a disconnect or a
                    // confirmed Download.
                    if (!LoadFilePathRegVersion())
                    {
                        MessageBox.Show(overtimetip, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // Places load before tasks, each with its own fallback to the backup.
                    LoadPlaces();
                    LoadTasks();
                }
                else
                {
                    ShowStatusMessage(driveconnected);
                }
            }
            else
            {
                ShowStatusMessage(drivenotconnect);
                // With edits waiting for upload, a disconnect does not re-arm the automatic load,
                // so reconnecting does not replace those edits.
                if (!needupload)
                    notLoadFile = true;
            }
        }

        private void tv_task_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click selects the node under the pointer, or none if there is no node
                // there, so the context menu acts on it.
                tv_task.SelectedNode = tv_task.GetNodeAt(e.X, e.Y);
                SetContextTaskMenu();
            }
        }

        private void lv_todo_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs on any button, which moves the Edit items into contextMenu before it opens.
            SetContextTaskMenu();
        }

        private void lv_done_MouseDown(object sender, MouseEventArgs e)
        {
            SetContextTaskMenu();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAbout about = new FormAbout(this);
            // Shown without blocking, so the main window stays usable.
            about.Show();
        }

        /// <summary>
        /// Upload writes AllPlacesformpc.xml and AllTasksformpc.xml into the device folders, so
        /// this method does not write the device's AllTasks.xml or AppPlaces.xml. It needs the temp
        /// paths from an earlier device or local load, and the device paths read from a cradled
        /// device; without them, or with no device cradled, it only asks for the device and
        /// writes nothing.
        /// </summary>
        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pcplacesname == ""||pctasksname==""||pcplacesname==String.Empty||pctasksname==String.Empty
                || placesfilename == String.Empty || tasksfilename == String.Empty || connectStatus != ConnectStatus.connected)
            {
                ShowStatusMessage(connectphone);
                return;
            }
            // The in-memory data is written to the temp copies first, so the uploaded files carry
            // the current edits.
            workingtasks.places.SaveToFile(pcplacesname);
            workingtasks.SaveToFile(pctasksname);
            // The target folder comes from the device path read from the registry, with a fixed
            // file name.
            String upplaces = Path.GetDirectoryName(placesfilename) + "\\AllPlacesformpc.xml";
            if (RAPI.InitRapi())
            {
                RAPI.UploadFile(pcplacesname, upplaces);
                RAPI.UninitRapi();
            }
            String uptasks = Path.GetDirectoryName(tasksfilename) + "\\AllTasksformpc.xml";
            
            if (RAPI.InitRapi())
            {
                RAPI.UploadFile(pctasksname, uptasks);
                RAPI.UninitRapi();
            }
            ShowStatusMessage(uploadcompeted);
            MessageBox.Show(uploadcompeted, "Upload", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            // Clearing the flag restores the saved title at the next tick and stops the close
            // prompt.
            needupload = false;
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which may offer an upload first.
            this.Close();
        }

        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Upload, Save and Places are enabled only while the tree holds at least one root
            // node.
            Boolean enabled = tv_task.Nodes.Count > 0;
            uploadToolStripMenuItem.Enabled = enabled;
            saveTaskToolStripMenuItem.Enabled = enabled;
            placesToolStripMenuItem.Enabled = enabled;
        }
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only when a device is connected, edits are waiting and both temp copies are
            // known. Yes uploads before the form closes. e.Cancel is not set in any case, so the
            // close goes ahead.
            if (connectStatus == ConnectStatus.connected && needupload && pctasksname != "" && pcplacesname != ""
                && pctasksname != String.Empty && pcplacesname != String.Empty)
            {
                if (pcplacesname == String.Empty)
                {
                    return;
                }
                DialogResult r = MessageBox.Show(closingmessage, closingtitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                if (r == DialogResult.Yes)
                {
                    uploadToolStripMenuItem_Click(null, EventArgs.Empty);
                }
                else if (r == DialogResult.No)
                {

                }
            }
        }

        private void SelectTask(object sender, EventArgs e)
        {
            // Each click in the tree or in either list starts timer_select, whose interval is the
            // WinForms default of 100 ms. The selected item is then read on a later tick, after
            // the click has been handled.
            this.timer_select.Enabled = true;
        }

        private void timer_select_Tick(object sender, EventArgs e)
        {
            // The timer stops itself first, so one click opens one task panel.
            this.timer_select.Enabled = false;
            this.editTaskToolStripMenuItem_Click(null,EventArgs.Empty);
        }

        private void todoListHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String helppath = ConstantValue.AppPath + @"Help\Evravel Todo Help.htm";
            if (helppath.StartsWith(filetag) && helppath.Length > filetag.Length)
                helppath = helppath.Substring(filetag.Length, helppath.Length - filetag.Length);
            Process.Start("iexplore.exe", "\"" + helppath + "\"");
        }

        /// <summary>
        /// Returns String.Empty when the subkey or the value is missing. The keys are closed before
        /// returning.
        /// </summary>
        private String GetLastSavepath()
        {
            String lastsavepath;
            Microsoft.Win32.RegistryKey currentuser = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey subkey;
            subkey = currentuser.OpenSubKey(evraveltodopath, true);
            if (subkey == null)
            {
                lastsavepath = String.Empty;
            }
            else
            {
                lastsavepath = (String)subkey.GetValue(valuename, String.Empty);
            }
            if (subkey != null)
            {
                subkey.Close();
            }
            currentuser.Close();
            return lastsavepath;
        }

        private void openTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The message does not stop the method; the file dialog still opens.
            if (connectStatus != ConnectStatus.connected)
            {
                MessageBox.Show(phonemustconnect);
            }
            String lastsavepath = GetLastSavepath();
            if (Object.Equals(lastsavepath, String.Empty))
            {
                lastsavepath = "";
            }
            openfile.FileName = lastsavepath;
            if (openfile.ShowDialog() == DialogResult.OK)
            {
                // The file pair is loaded into a throwaway model first, so a bad pair leaves the
                // current data untouched.
                if (CheckTasksFile(openfile.FileName))
                {
                    LoadFormPCfiles(openfile.FileName);
                }
                else
                {
                    MessageBox.Show(badfileException);
                }
            }
        }
        /// <summary>
        /// The parameter and the local placesfilename hide the device path fields of the same
        /// names, so those fields keep their values. Both files are copied to the temp folder and
        /// loaded from there, and pcplacesname and pctasksname point at those copies so a later
        /// Upload sends them.
        /// </summary>
        private void LoadFormPCfiles(String tasksfilename)
        {
            String placesfilename = GetPlacefilebyTasks(tasksfilename);
            String temppff = tempfilepath + Path.GetFileName(placesfilename);
            //当前文件处于打开状态、无权限被覆盖的时候会产生异常
            if (System.IO.File.Exists(temppff))
            {
                // The old temp copy is deleted before the copy, which still overwrites. An open or
                // read-only file makes this throw.
                System.IO.File.Delete(temppff);
            }
            System.IO.File.Copy(placesfilename, temppff, true);
            workingtasks.places.Clear();
            workingtasks.places.LoadFromFile(temppff);
            this.pcplacesname = temppff;
            String temptff = tempfilepath + Path.GetFileName(tasksfilename);
            if (System.IO.File.Exists(temptff))
            {
                System.IO.File.Delete(temptff);
            }
            System.IO.File.Copy(tasksfilename, temptff, true);
            // Places are loaded before tasks, the same order as the device load.
            workingtasks.LoadFromFile(temptff);
            ShowStatusMessage(loadfilecompleted);//处理地点「车间设置」
            viewmanager.Refresh();
            progressbar = false;
            this.pctasksname = temptff;
        }

        /// <summary>
        /// Loads the places file and then the tasks file into a separate WorkingTasks, and any
        /// exception from either gives false. For example, a readable Work.xml with no
        /// PlaceofWork.xml beside it fails.
        /// </summary>
        private Boolean CheckTasksFile(String tasksfilename)
        {
            WorkingTasks tasks = new WorkingTasks();
            tasks.places = new Places();
            try
            {
                String placesfilename = GetPlacefilebyTasks(tasksfilename);
                tasks.places.LoadFromFile(placesfilename);
            }
            catch
            {
                return false;
            }
            try
            {
                tasks.LoadFromFile(tasksfilename);
            }
            catch
            {
                return false;
            }
            tasks.places = null;
            tasks = null;
            return true;
        }

        /// <summary>
        /// Only connected is tested elsewhere; anything else counts as no device.
        /// </summary>
        private enum ConnectStatus
        {
            connected = 0,
            notconnect = 1,
        }
    }
}
