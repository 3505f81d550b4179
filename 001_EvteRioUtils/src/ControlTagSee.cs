/*
 * A user control that shows a sorted tree of namespaces and members from a set of assemblies and
 * turns user actions on it into events. The constructor checks the assemblies and builds the
 * layout, then hands the tree to ManagerPopulateReflection to fill. Dispose detaches the tree from
 * that manager again. Selecting a namespace node raises NamespaceSelected with the namespace text,
 * and selecting a member node raises MemberSelected with its MemberInfo. Double-clicking the
 * selected node, when it has no children, raises ItemDobleClicked.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Reflection;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	internal class ControlTagSee : System.Windows.Forms.UserControl
	{
		private const string			cEmptyNamespace = "-";

		private Label					fLabelSelectMember;
		private System.Windows.Forms.TreeView fTreeViewMembers;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Assembly[]			fAssemblies;

		private void InitializeComponent()
		{
			this.fTreeViewMembers = new System.Windows.Forms.TreeView();
			this.fLabelSelectMember = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// fTreeViewMembers
			// 
			this.fTreeViewMembers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTreeViewMembers.HideSelection = false;
			this.fTreeViewMembers.Location = new System.Drawing.Point(0, 13);
			this.fTreeViewMembers.Name = "fTreeViewMembers";
			this.fTreeViewMembers.Size = new System.Drawing.Size(150, 137);
			this.fTreeViewMembers.Sorted = true;
			this.fTreeViewMembers.TabIndex = 0;
			this.fTreeViewMembers.DoubleClick += new System.EventHandler(this.fTreeViewMembers_DoubleClick);
			this.fTreeViewMembers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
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
			// ControlTagSee
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.fTreeViewMembers);
			this.Controls.Add(this.fLabelSelectMember);
			this.Name = "ControlTagSee";
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#region Public Members

		internal delegate void DelegateNamespaceSelected(string @namespace);
		public event DelegateNamespaceSelected NamespaceSelected;
		internal delegate void DelegateMemberSelected(MemberInfo member);
		public event DelegateMemberSelected MemberSelected;
		public event MethodInvoker ItemDobleClicked;

		public ControlTagSee(Assembly[] assemblies)
		{
			// A null array, an empty array or any null entry throws before any child control is
			// created.
			if (assemblies == null) throw new ArgumentNullException();
			if (assemblies.Length == 0) throw new ArgumentException();
			foreach (Assembly asm in assemblies) 
			{
				if (asm == null) throw new ArgumentException();
			}
			
			
			fAssemblies = assemblies;
			InitializeComponent();

			fTreeViewMembers.ImageList = ManagerImages.ImageList;

			ManagerPopulateReflection.Attach(fTreeViewMembers, assemblies, null, Int32.MaxValue);
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Detach pairs with the Attach in the constructor and runs only on the disposing
				// path.
				ManagerPopulateReflection.Detach(fTreeViewMembers);
			}
			base.Dispose( disposing );
		}

		#endregion Public Members


		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNodeReflectionMember node = e.Node as TreeNodeReflectionMember;
			if (node.IsNamespace)
			{

				if (NamespaceSelected != null)
				{
					NamespaceSelected(ManagerLabel.GetNamespace(node.NamespaceLabel));
				}
			}
			else if (node.IsMember)
			{
				if (MemberSelected != null)
				{
					MemberSelected(node.Member);
				}
			}
		}

		private void fTreeViewMembers_DoubleClick(object sender, EventArgs e)
		{
			Point pt = fTreeViewMembers.PointToClient(Control.MousePosition);
			TreeNode node = fTreeViewMembers.GetNodeAt(pt);
			// The node under the cursor must also be the selected node, so a double-click on empty
			// space or on an unselected node does nothing. Only a node with no children raises the
			// event.
			if (node != null && node == fTreeViewMembers.SelectedNode)
			{
				if (node.Nodes.Count == 0)
				{
					if (ItemDobleClicked != null)
					{
						ItemDobleClicked();
					}
				}
			}
		}
	}
}
