using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace EvteRio.Utils.Forms
{
    internal class SelectMember : Form
    {
        private Button fButtonCancel;
        private TreeView fTreeViewMembers;
        private CheckBox fCheckBoxShowReferencedAssemblies;
        private Button fButtonOK;
        private DelegateAcceptBtnEnabled fAcceptBtnEnabled;
        private Assembly[] fAssemblies;
        private int fMaxLevel;
        private TreeNode fSelectedNode;
        private DelegateFilterMember fDelegateFilterMember;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectMember));
            this.fTreeViewMembers = new System.Windows.Forms.TreeView();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.fButtonOK = new System.Windows.Forms.Button();
            this.fCheckBoxShowReferencedAssemblies = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // fTreeViewMembers
            // 
            this.fTreeViewMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fTreeViewMembers.HideSelection = false;
            this.fTreeViewMembers.HotTracking = true;
            this.fTreeViewMembers.Location = new System.Drawing.Point(4, 4);
            this.fTreeViewMembers.Name = "fTreeViewMembers";
            this.fTreeViewMembers.Size = new System.Drawing.Size(502, 392);
            this.fTreeViewMembers.Sorted = true;
            this.fTreeViewMembers.TabIndex = 0;
            this.fTreeViewMembers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewMembers_AfterSelect);
            this.fTreeViewMembers.DoubleClick += new System.EventHandler(this.fTreeViewMembers_DoubleClick);
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCancel.Location = new System.Drawing.Point(426, 418);
            this.fButtonCancel.Name = "fButtonCancel";
            this.fButtonCancel.Size = new System.Drawing.Size(80, 24);
            this.fButtonCancel.TabIndex = 2;
            this.fButtonCancel.Text = "Cancel";
            // 
            // fButtonOK
            // 
            this.fButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonOK.Enabled = false;
            this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonOK.Location = new System.Drawing.Point(342, 418);
            this.fButtonOK.Name = "fButtonOK";
            this.fButtonOK.Size = new System.Drawing.Size(80, 24);
            this.fButtonOK.TabIndex = 1;
            this.fButtonOK.Text = "OK";
            // 
            // fCheckBoxShowReferencedAssemblies
            // 
            this.fCheckBoxShowReferencedAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fCheckBoxShowReferencedAssemblies.AutoSize = true;
            this.fCheckBoxShowReferencedAssemblies.Location = new System.Drawing.Point(4, 402);
            this.fCheckBoxShowReferencedAssemblies.Name = "fCheckBoxShowReferencedAssemblies";
            this.fCheckBoxShowReferencedAssemblies.Size = new System.Drawing.Size(268, 20);
            this.fCheckBoxShowReferencedAssemblies.TabIndex = 3;
            this.fCheckBoxShowReferencedAssemblies.Text = "Show Types From Referenced Assemblies";
            this.fCheckBoxShowReferencedAssemblies.UseVisualStyleBackColor = true;
            this.fCheckBoxShowReferencedAssemblies.CheckedChanged += new System.EventHandler(this.fCheckBoxShowReferencedAssemblies_CheckedChanged);
            // 
            // SelectMember
            // 
            this.AcceptButton = this.fButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.fButtonCancel;
            this.ClientSize = new System.Drawing.Size(510, 446);
            this.Controls.Add(this.fCheckBoxShowReferencedAssemblies);
            this.Controls.Add(this.fButtonCancel);
            this.Controls.Add(this.fTreeViewMembers);
            this.Controls.Add(this.fButtonOK);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(184, 104);
            this.Name = "SelectMember";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public SelectMember
        (
          string caption,
          Assembly[] assemblies,
          DelegateFilterMember filter,
          DelegateAcceptBtnEnabled canSelect,
          int maxLevel
        )
        {
            if (assemblies == null)
            {
                throw new ArgumentNullException("FormSelectMember.#ctor(assemblies)");
            }
            if (assemblies.Length == 0)
            {
                throw new ArgumentException("FormSelectMember.#ctor(assemblies)");
            }
            foreach (Assembly _Assembly in assemblies)
            {
                if (_Assembly == null)
                {
                    throw new ArgumentException("FormSelectMember.#ctor(assemblies)");
                }
            }
            InitializeComponent();
            CreateHandle();
            ReflectionPopulateManager.Attach
            (
              fTreeViewMembers,
              assemblies,
              filter,
              maxLevel,
              false
            );
            fAcceptBtnEnabled = canSelect;
            fAssemblies = assemblies;
            fMaxLevel = maxLevel;
            fDelegateFilterMember = filter;
            Text = caption;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReflectionPopulateManager.Detach(fTreeViewMembers);
            }
            base.Dispose(disposing);
        }
        private void fTreeViewMembers_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Kept here, as Mono clears the tree's selection when the dialog closes.
            fSelectedNode = e.Node;
            if (fAcceptBtnEnabled != null)
            {
                fButtonOK.Enabled =
                fAcceptBtnEnabled(e.Node as TreeNodeReflectionMember);
            }
            else
            {
                if (e.Node != null)
                {
                    fButtonOK.Enabled = true;
                }
            }
        }
        private void fTreeViewMembers_DoubleClick(object sender, EventArgs e)
        {
            // Only a node that OK accepts closes the dialog.
            if (fButtonOK.Enabled)
            {
                DialogResult = DialogResult.OK;
            }
        }
        public bool IsMember
        {
            get
            {
                TreeNodeReflectionMember node =
                fSelectedNode as TreeNodeReflectionMember;
                if (node == null)
                {
                    return false;
                }
                return node.IsMember;
            }
        }
        public MemberInfo Member
        {
            get
            {
                TreeNodeReflectionMember node =
                fSelectedNode as TreeNodeReflectionMember;
                if (node == null || node.IsMember == false)
                {
                    return null;
                }
                return node.Member;
            }
        }
        public bool IsNamespace
        {
            get
            {
                TreeNodeReflectionMember node =
                fSelectedNode as TreeNodeReflectionMember;
                if (node == null)
                {
                    return false;
                }
                return node.IsNamespace;
            }
        }
        public string NamespaceLabel
        {
            get
            {
                TreeNodeReflectionMember node =
                fSelectedNode as TreeNodeReflectionMember;
                if (node == null || node.IsNamespace == false)
                {
                    return null;
                }
                return node.NamespaceLabel;
            }
        }

        private void fCheckBoxShowReferencedAssemblies_CheckedChanged(object sender, EventArgs e)
        {
            ReflectionPopulateManager.Detach(fTreeViewMembers);
            ReflectionPopulateManager.Attach
            (
              fTreeViewMembers,
              fAssemblies,
              fDelegateFilterMember,
              fMaxLevel,
              fCheckBoxShowReferencedAssemblies.Checked
            );
        }

    }
}
