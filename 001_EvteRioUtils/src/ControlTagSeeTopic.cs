using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Control to edit tag details.
	/// </summary>
	internal class ControlTagSeeTopic : UserControl
	{
		#region EVENTS

		internal delegate void DelegateTopicSelected(MemberTopic member);
		public event DelegateTopicSelected TopicSelected;
		public event MethodInvoker ItemDobleClicked;
		
		#endregion

		#region fields

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label fLabelSelectMember;
		private System.Windows.Forms.TreeView fTreeViewTopics;
		#endregion

		#region methods

		/// <summary>The contructor.</summary>
		public ControlTagSeeTopic(IMember rootMember)
		{
			if (rootMember == null)
				throw new ArgumentNullException();

			InitializeComponent();

			fTreeViewTopics.ImageList = ManagerImages.ImageList;

			// The root member itself gets no node. Only its Topic descendants are listed.
			AddTopics(fTreeViewTopics.Nodes, rootMember);
		}

		public void SelectTopicByPath(string path)
		{
			if (path == null)
				return;

			// Splits on the separator that FullPath uses, so a value from SelectedTopicPath can be
			// passed back here. Each segment is matched against the children of the last match,
			// and the first node with equal text wins; a segment with no match ends the search.
			string[] paths = path.Split(fTreeViewTopics.PathSeparator[0]);
			TreeNodeCollection nodes = fTreeViewTopics.Nodes;
			TreeNode selectedNode = null;
			for (int i = 0; i < paths.Length; i++)
			{
				bool matched = false;
				foreach (TreeNode node in nodes)
				{
					if (node.Text == paths[i])
					{
						nodes = node.Nodes;
						selectedNode = node;
						matched = true;
						break;
					}
				}
				if (!matched)
					break;
			}

			// The deepest node matched is selected. If nothing matched, the current selection is
			// kept.
			if (selectedNode != null)
				fTreeViewTopics.SelectedNode = selectedNode;
		}

		private void AddTopics(TreeNodeCollection nodes, IMember parentMember)
		{
			if (nodes == null || parentMember == null)
				throw new ArgumentNullException();

			// Recursion goes only through Topic members, so topics below a non-topic member are
			// not listed.
			foreach (IMember member1 in parentMember.Members)
			{
				if (member1.Type == MemberTypes.Topic)
				{
					TreeNode node1 = new TreeNode(member1.DisplayName);
					node1.Tag = member1;
					node1.SelectedImageIndex = node1.ImageIndex = ManagerImages.GetMemberTypeImageIndex(MemberTypes.Topic);
					nodes.Add(node1);
					AddTopics(node1.Nodes, member1);
				}
			}
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.fTreeViewTopics = new System.Windows.Forms.TreeView();
			this.fLabelSelectMember = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// fTreeViewTopics
			// 
			this.fTreeViewTopics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTreeViewTopics.HideSelection = false;
			this.fTreeViewTopics.Location = new System.Drawing.Point(0, 13);
			this.fTreeViewTopics.Name = "fTreeViewTopics";
			this.fTreeViewTopics.Size = new System.Drawing.Size(150, 137);
			this.fTreeViewTopics.TabIndex = 0;
			this.fTreeViewTopics.DoubleClick += new System.EventHandler(this.fTreeViewTopics_DoubleClick);
			this.fTreeViewTopics.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// fLabelSelectMember
			// 
			this.fLabelSelectMember.AutoSize = true;
			this.fLabelSelectMember.Dock = System.Windows.Forms.DockStyle.Top;
			this.fLabelSelectMember.Location = new System.Drawing.Point(0, 0);
			this.fLabelSelectMember.Name = "fLabelSelectMember";
			this.fLabelSelectMember.Size = new System.Drawing.Size(81, 13);
			this.fLabelSelectMember.TabIndex = 1;
			this.fLabelSelectMember.Text = "Select Member:";
			// 
			// ControlTagSeeTopic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.fTreeViewTopics);
			this.Controls.Add(this.fLabelSelectMember);
			this.Name = "ControlTagSeeTopic";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region properties
		/// <summary>
		/// Gets member path of the selected topic in topic tree.
		/// If no topic is selected, null value is returned.
		/// </summary>
		public string SelectedTopicPath
		{
			// FullPath joins DisplayName texts from the top-level node down, using PathSeparator.
			get { return fTreeViewTopics.SelectedNode != null ? fTreeViewTopics.SelectedNode.FullPath : null; }
		}

		#endregion

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The handler can receive null when a node's Tag is not a MemberTopic.
			if (TopicSelected != null)
				TopicSelected(e.Node.Tag as MemberTopic);
		}
		private void fTreeViewTopics_DoubleClick(object sender, EventArgs e)
		{
			// DoubleClick gives no node, so the node is found from the cursor. The event fires
			// only for the selected leaf, not for a parent node or empty space.
			Point pt = fTreeViewTopics.PointToClient(System.Windows.Forms.Control.MousePosition);
			if ((fTreeViewTopics.GetNodeAt(pt) == fTreeViewTopics.SelectedNode) &&
				(fTreeViewTopics.SelectedNode != null) &&
				(fTreeViewTopics.SelectedNode.Nodes.Count == 0) &&
				(ItemDobleClicked != null))
				ItemDobleClicked();
		}
	}
}
