using System;
using System.Windows.Forms;

namespace Evravel.ToDoList
{
	/// <summary>
	/// Shows the task tree of a WorkingTasks in a TreeView; each node's Tag is its Task.
	/// </summary>
	public class ViewTreeView
	{
		public TreeView treeView;
		private WorkingTasks workingtasks;
		private string filtertext = "";
		private object filtermethod;

		public ViewTreeView(TreeView treeView, WorkingTasks workingtasks)
		{
			this.treeView = treeView;
			this.workingtasks = workingtasks;
		}

		/// <summary>
		/// Rebuilds the tree with only the tasks that match; a match below a task that does not
		/// stands in that task's place.
		/// </summary>
		public void Fill(string text, object method)
		{
			filtertext = text;
			filtermethod = method;
			treeView.BeginUpdate();
			treeView.Nodes.Clear();
			AddNodes(treeView.Nodes, workingtasks.RootTask);
			treeView.EndUpdate();
		}

		private void AddNodes(TreeNodeCollection nodes, Task parent)
		{
			foreach (Task t in parent.SubTasks.Tasks)
			{
				if (t.Matches(filtertext, filtermethod))
				{
					nodes.Add(NewNode(t));
				}
				else
				{
					AddNodes(nodes, t);
				}
			}
		}

		private TreeNode NewNode(Task t)
		{
			TreeNode node = new TreeNode();
			node.Tag = t;
			Refresh(node);
			AddNodes(node.Nodes, t);
			return node;
		}

		/// <summary>
		/// Shows the node's task again: name, done check and importance image.
		/// </summary>
		public void Refresh(TreeNode node)
		{
			if (node == null)
			{
				return;
			}
			Task t = (Task)node.Tag;
			node.Text = t.Name;
			bool done = t.DoneStatus == Task.enuStatus.Done;
			if (node.Checked != done)
			{
				node.Checked = done;
			}
			//0 to 2: importance above, at and below 3 of Once tasks; 3 to 5 the same of timed tasks
			int image = t.Importance > 3 ? 0 : (t.Importance == 3 ? 1 : 2);
			node.ImageIndex = node.SelectedImageIndex = t.TmMethod == Task.enuTmMethod.Once ? image : image + 3;
		}

		public TreeNode GetNode(Task task)
		{
			return Find(treeView.Nodes, task);
		}

		private TreeNode Find(TreeNodeCollection nodes, Task task)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Tag == task ? node : Find(node.Nodes, task);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows a task at the place it has in the model, under its parent's node.
		/// </summary>
		public void Add(Task task)
		{
			TreeNodeCollection nodes = treeView.Nodes;
			if (task.Parent != workingtasks.RootTask)
			{
				TreeNode parent = GetNode(task.Parent);
				if (parent == null)
				{
					return;
				}
				parent.Expand();
				nodes = parent.Nodes;
			}
			nodes.Insert(Math.Min(task.Parent.SubTasks.Tasks.IndexOf(task), nodes.Count), NewNode(task));
		}

		public void Remove(Task task)
		{
			TreeNode node = GetNode(task);
			if (node != null)
			{
				node.Remove();
			}
		}

		/// <summary>
		/// Follows a move the model has made: the node of moving goes where its task now stands.
		/// </summary>
		public void MoveBefore(Task target, Task moving)
		{
			Remove(moving);
			Add(moving);
		}

		public void MoveTo(Task newParent, Task moving)
		{
			Remove(moving);
			Add(moving);
		}
	}
}
