/*
 * A modal dialog that lets the user pick a reflected member or namespace from a tree built over
 * the given assemblies. The constructor checks the assemblies, builds the controls, then hands the
 * tree to ManagerPopulateReflection with the filter and depth limit, and Dispose detaches it
 * again. Each selection change decides whether OK is enabled, through the optional callback. After
 * the dialog closes, callers read the choice through the four properties, which give false or null
 * when the selected node is not a TreeNodeReflectionMember or is of the other kind.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace EvteRio.Utils
{
    internal class FormSelectMember : Form
    {
        Button fButtonCancel;
        TreeView fTreeViewMembers;
        Button fButtonOK;
        DelegateAcceptBtnEnabled fAcceptBtnEnabled;

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectMember));
            this.fTreeViewMembers = new System.Windows.Forms.TreeView();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.fButtonOK = new System.Windows.Forms.Button();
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
            this.fTreeViewMembers.Size = new System.Drawing.Size(312, 385);
            this.fTreeViewMembers.Sorted = true;
            this.fTreeViewMembers.TabIndex = 0;
            this.fTreeViewMembers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewMembers_AfterSelect);
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCancel.Location = new System.Drawing.Point(236, 393);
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
            this.fButtonOK.Location = new System.Drawing.Point(152, 393);
            this.fButtonOK.Name = "fButtonOK";
            this.fButtonOK.Size = new System.Drawing.Size(80, 24);
            this.fButtonOK.TabIndex = 1;
            this.fButtonOK.Text = "OK";
            // 
            // FormSelectMember
            // 
            this.AcceptButton = this.fButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.fButtonCancel;
            this.ClientSize = new System.Drawing.Size(320, 421);
            this.Controls.Add(this.fButtonCancel);
            this.Controls.Add(this.fTreeViewMembers);
            this.Controls.Add(this.fButtonOK);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(184, 104);
            this.Name = "FormSelectMember";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        public FormSelectMember(string caption, Assembly[] assemblies, DelegateFilterMember filter, DelegateAcceptBtnEnabled canSelect, int maxLevel)
        {
            // The array must be non-null and non-empty, with no null entries, and each failing
            // case throws before any control is created.
            if (assemblies == null)
                throw new ArgumentNullException("FormSelectMember.#ctor(assemblies)");
            if (assemblies.Length == 0)
                throw new ArgumentException("FormSelectMember.#ctor(assemblies)");
            foreach (Assembly assembly in assemblies)
                if (assembly == null)
                    throw new ArgumentException("FormSelectMember.#ctor(assemblies)");

            // This must run first so that the tree view exists before Attach receives it.
            this.InitializeComponent();
            ManagerPopulateReflection.Attach(fTreeViewMembers, assemblies, filter, maxLevel);
            fAcceptBtnEnabled = canSelect;
            this.Text = caption;
        }

        protected override void Dispose(bool disposing)
        {
            // The tree is detached only on an explicit dispose, which pairs with the Attach in the
            // constructor.
            if (disposing)
                ManagerPopulateReflection.Detach(fTreeViewMembers);
            base.Dispose(disposing);
        }

        private void fTreeViewMembers_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The callback gets the node cast to TreeNodeReflectionMember, which is null for any
            // other node type. Without a callback, any non-null selection enables OK, and a null
            // node leaves the button as it was, disabled at start.
            if (fAcceptBtnEnabled != null)
                fButtonOK.Enabled = fAcceptBtnEnabled(e.Node as TreeNodeReflectionMember);
            else
                if (e.Node != null)
                    fButtonOK.Enabled = true;
        }

        public bool IsMember
        {
            get
            {
                TreeNodeReflectionMember member = fTreeViewMembers.SelectedNode as TreeNodeReflectionMember;
                if (member == null)
                    return false;               
                else
                    return member.IsMember;
            }
        }

        /// <summary>
        /// Returns null both when nothing usable is selected and when a namespace is selected, so
        /// use IsMember to tell these apart.
        /// </summary>
        public MemberInfo Member
        {
            get
            {
                TreeNodeReflectionMember member = fTreeViewMembers.SelectedNode as TreeNodeReflectionMember;
                if ((member == null) || !member.IsMember)
                    return null;
                else
                    return member.Member;
            }
        }

        public bool IsNamespace
        {
            get
            {
                TreeNodeReflectionMember member = fTreeViewMembers.SelectedNode as TreeNodeReflectionMember;
                if (member == null)
                    return false;
                else
                    return member.IsNamespace;
            }
        }

        public string NamespaceLabel
        {
            get
            {
                TreeNodeReflectionMember member = fTreeViewMembers.SelectedNode as TreeNodeReflectionMember;
                if ((member == null) || !member.IsNamespace)
                    return null;
                else
                    return member.NamespaceLabel;
            }
        }
    }
}
