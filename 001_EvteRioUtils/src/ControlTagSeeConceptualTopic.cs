/*
 * Shows a tree of the conceptual topics found under a root project node and reports the user's
 * choice through events. The constructor builds the tree through AddTopics, and each tree node's
 * Tag holds its project node. A selection can be set or read as a path string made of node texts
 * joined by the tree's PathSeparator. Selecting a node raises TopicSelected. Double-clicking the
 * selected leaf under the mouse raises ItemDobleClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	#region ControlTagSeeConceptualTopic
	internal class ControlTagSeeConceptualTopic : System.Windows.Forms.UserControl
	{
		#region Delegates
		internal delegate void DelegateTopicSelected(ProjectNodeConceptualTopic member);
		#endregion // Delegates

		#region Events
		public event ControlTagSeeConceptualTopic.DelegateTopicSelected TopicSelected;

		public event System.Windows.Forms.MethodInvoker ItemDobleClicked;
		#endregion // Events

		#region Fields
		private System.Windows.Forms.Label fLabelSelectMember;
		private System.Windows.Forms.TreeView fTreeViewTopics;
		private System.ComponentModel.Container components;
		#endregion // Fields

		private void InitializeComponent()
		{
			fTreeViewTopics = new System.Windows.Forms.TreeView();
			fLabelSelectMember = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// fTreeViewTopics
			// 
			fTreeViewTopics.Dock = System.Windows.Forms.DockStyle.Fill;
			fTreeViewTopics.HideSelection = false;
			fTreeViewTopics.Location = new Point(0, 13);
			fTreeViewTopics.Name = "fTreeViewTopics";
			fTreeViewTopics.Size = new Size(150, 137);
			fTreeViewTopics.TabIndex = 0;
			fTreeViewTopics.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeView1_AfterSelect);
			fTreeViewTopics.DoubleClick += new EventHandler(fTreeViewTopics_DoubleClick);
			// 
			// fLabelSelectMember
			// 
			fLabelSelectMember.AutoSize = true;
			fLabelSelectMember.Dock = System.Windows.Forms.DockStyle.Top;
			fLabelSelectMember.Location = new Point(0, 0);
			fLabelSelectMember.Name = "fLabelSelectMember";
			fLabelSelectMember.Size = new Size(70, 13);
			fLabelSelectMember.TabIndex = 1;
			fLabelSelectMember.Text = "Select Topic:";
			// 
			// ControlTagSeeTopic
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(fTreeViewTopics);
			Controls.Add(fLabelSelectMember);
			Name = "ControlTagSeeTopic";
			ResumeLayout(false);
			PerformLayout();
		}

		#region Construct/destruct
		/// <summary>
		/// A null root throws before any control is created. The root itself gets no tree node;
		/// only its descendants are shown.
		/// </summary>
		public ControlTagSeeConceptualTopic(IProjectNode rootMember)
		{
			if(rootMember == null)
				throw new ArgumentNullException();

			InitializeComponent();
			fTreeViewTopics.ImageList = HelpNodeImagesManager.ImageList;
			AddTopics(fTreeViewTopics.Nodes, rootMember);
		}
		#endregion // Construct/destruct

		#region Methods
		/// <summary>
		/// Matches one path segment per level by node text, taking the first match, and selects the
		/// deepest node matched. A segment that matches nothing leaves the search at the same
		/// level. For example, with "A\X\B" and no X under A, B is then looked for among A's
		/// children. A null path does nothing.
		/// </summary>
		public void SelectTopicByPath(string path)
		{
			if(path == null)
				return;
			// Only the first character of PathSeparator is used to split the path.
			string[] tpcs = path.Split(new char[]{fTreeViewTopics.PathSeparator[0]});
			TreeNodeCollection nds = fTreeViewTopics.Nodes;
			TreeNode nd = null;
			for(int i = 0; i < tpcs.Length; i++)
			{
				foreach(TreeNode node1 in nds)
				{
					if(node1.Text == tpcs[i])
					{
						nds = node1.Nodes;
						nd = node1;
						break;
					}
				}
			}

			if(nd != null)
				fTreeViewTopics.SelectedNode = nd;
		}

		private void AddTopics(System.Windows.Forms.TreeNodeCollection nodes, IProjectNode parentMember)
		{
			if(nodes == null || parentMember == null)
				throw new ArgumentNullException();

			// A child that is not a conceptual topic is skipped together with its whole subtree,
			// so topics below it never appear.
			foreach(IProjectNode mem1 in parentMember.ProjectNodes)
			{
				if(mem1.Type == ProjectNodeTypes.ConceptualTopic)
				{
					System.Windows.Forms.TreeNode node1 = new System.Windows.Forms.TreeNode(mem1.DisplayName);
					node1.Tag = mem1;
					node1.SelectedImageIndex = node1.ImageIndex = HelpNodeImagesManager.GetProjectNodeTypeImageIndex(ProjectNodeTypes.ConceptualTopic);
					nodes.Add(node1);
					AddTopics(node1.Nodes, mem1);
				}
			}
		}
		#endregion // Methods

		#region Properties
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		public string SelectedTopicPath
		{
			get {
				if(fTreeViewTopics.SelectedNode != null)
					return fTreeViewTopics.SelectedNode.FullPath;
				return null;
			}
		}
		#endregion // Properties

		#region Event Handlers
		/// <summary>
		/// The Tag is cast with `as`, so a Tag of any other type reaches the handler as null.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(TopicSelected != null)
				TopicSelected(e.Node.Tag as ProjectNodeConceptualTopic);
		}

		private void fTreeViewTopics_DoubleClick(object sender, EventArgs e)
		{
			// The node under the mouse is compared with the selection so that double-clicks on
			// empty space or on another node are ignored. Only nodes without children raise the
			// event.
			var pt = fTreeViewTopics.PointToClient(Control.MousePosition);
			if(fTreeViewTopics.SelectedNode != null && fTreeViewTopics.GetNodeAt(pt) == fTreeViewTopics.SelectedNode)
			{
				if((fTreeViewTopics.SelectedNode.Nodes.Count == 0) && (ItemDobleClicked != null))
					ItemDobleClicked();
			}
		}
		#endregion // Event Handlers
	}
	#endregion // ControlTagSeeConceptualTopic
}
