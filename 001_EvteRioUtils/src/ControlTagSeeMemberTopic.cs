/*
 * Shows the members of a fixed set of assemblies in a sorted tree and turns what the user picks
 * into events. The constructor checks the assemblies, builds the controls and passes the tree and
 * the assemblies to ReflectionPopulateManager.Attach. The checkbox repeats that call with its
 * Checked state, and Dispose ends it with Detach. Selecting a node raises NamespaceSelected or
 * MemberSelected, and double-clicking the selected leaf raises ItemDoubleClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EvteRio.Utils
{
    /// <summary>
    /// Контрол для указания ссылок на типы, методы, свойства и т.д.
    /// </summary>
    internal class ControlTagSeeMemberTopic : UserControl
    {
        #region Designer's

        private Label fLabelSelectMember;
        private TreeView fTreeViewMembers;
        private CheckBox fCheckBoxShowReferencedAssemblies;

        private Container components = null;

        /// <summary>
        /// The label is docked on top and the tree is anchored on all four sides, so the tree grows
        /// with the control. The checkbox is anchored bottom-left below the tree. The tree sorts
        /// its nodes and keeps its selection visible after it loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.fTreeViewMembers = new TreeView();
            this.fLabelSelectMember = new Label();
            this.fCheckBoxShowReferencedAssemblies = new CheckBox();
            this.SuspendLayout();
            // 
            // fTreeViewMembers
            // 
            this.fTreeViewMembers.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.fTreeViewMembers.HideSelection = false;
            this.fTreeViewMembers.Location = new Point(0, 16);
            this.fTreeViewMembers.Name = "fTreeViewMembers";
            this.fTreeViewMembers.Size = new Size(330, 202);
            this.fTreeViewMembers.Sorted = true;
            this.fTreeViewMembers.TabIndex = 0;
            this.fTreeViewMembers.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.fTreeViewMembers.DoubleClick += new EventHandler(fTreeViewMembers_DoubleClick);
            // 
            // fLabelSelectMember
            // 
            this.fLabelSelectMember.AutoSize = true;
            this.fLabelSelectMember.Dock = DockStyle.Top;
            this.fLabelSelectMember.Location = new Point(0, 0);
            this.fLabelSelectMember.Name = "fLabelSelectMember";
            this.fLabelSelectMember.Size = new Size(81, 13);
            this.fLabelSelectMember.TabIndex = 1;
            this.fLabelSelectMember.Text = "Select ProjectNode:";
            // 
            // fCheckBoxShowReferencedAssemblies
            // 
            this.fCheckBoxShowReferencedAssemblies.Anchor = ((AnchorStyles)((AnchorStyles.Bottom
                        | AnchorStyles.Left)));
            this.fCheckBoxShowReferencedAssemblies.AutoSize = true;
            this.fCheckBoxShowReferencedAssemblies.Location = new Point(3, 224);
            this.fCheckBoxShowReferencedAssemblies.Name = "fCheckBoxShowReferencedAssemblies";
            this.fCheckBoxShowReferencedAssemblies.Size = new Size(225, 17);
            this.fCheckBoxShowReferencedAssemblies.TabIndex = 2;
            this.fCheckBoxShowReferencedAssemblies.Text = "Show Types From Referenced Assemblies";
            this.fCheckBoxShowReferencedAssemblies.UseVisualStyleBackColor = true;
            this.fCheckBoxShowReferencedAssemblies.CheckedChanged += new EventHandler(fCheckBoxShowReferencedAssemblies_CheckedChanged);
            // 
            // ControlTagSeeMemberTopic
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.fCheckBoxShowReferencedAssemblies);
            this.Controls.Add(this.fTreeViewMembers);
            this.Controls.Add(this.fLabelSelectMember);
            this.Name = "ControlTagSeeMemberTopic";
            this.Size = new Size(330, 241);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="assemblies">сборки для загрузки.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="assemblies"/> имеет значение null.</exception>
        /// <exception cref="T:ArgumentException"><paramref name="assemblies"/> не содержит элементов или содержит
        /// элемент со значением null.</exception>
        public ControlTagSeeMemberTopic(Assembly[] assemblies)
        {
            // All three checks run before any field is set. A null array throws
            // ArgumentNullException, and an empty array or any null element throws
            // ArgumentException.
            if (assemblies == null)
            {
                throw new ArgumentNullException();
            }
            if (assemblies.Length == 0)
            {
                throw new ArgumentException();
            }
            foreach (Assembly assembly in assemblies)
            {
                if (assembly == null)
                {
                    throw new ArgumentException();
                }
            }
            fAssemblies = assemblies;
            // This must run before the next two lines, because it creates the fTreeViewMembers
            // that they use.
            InitializeComponent();
            fTreeViewMembers.ImageList = HelpNodeImagesManager.ImageList;
            ReflectionPopulateManager.Attach(fTreeViewMembers, fAssemblies, null, Int32.MaxValue, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // This pairs with the Attach in the constructor and runs only on explicit
                // disposal.
                ReflectionPopulateManager.Detach(fTreeViewMembers);
            }
            base.Dispose(disposing);
        }

        internal delegate void DelegateNamespaceSelected(string @namespace);
        internal delegate void DelegateMemberSelected(MemberInfo member);

        /// <summary>
        /// Событие вызывается при выборе пользователя неймспейса.
        /// </summary>
        public event DelegateNamespaceSelected NamespaceSelected;

        /// <summary>
        /// Событие вызывается при выборе пользователя любого члена состава кроме неймспэйса (метод, свойство и т.д.)
        /// </summary>
        public event DelegateMemberSelected MemberSelected;

        /// <summary>
        /// Событие вызывается, когда пользователь производит двойной щелчек по выбранному
        /// элементу дерева, не имеющему дочерних элементов.
        /// </summary>
        public event MethodInvoker ItemDoubleClicked;

        /// <summary>
        /// The assemblies are kept so that the checkbox handler can repeat Attach with the same
        /// set.
        /// </summary>
        private Assembly[] fAssemblies;

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNodeReflectionMember node = e.Node as TreeNodeReflectionMember;
            // A node that is neither a namespace nor a member raises nothing. The null checks skip
            // the call when no handler is subscribed.
            if (node.IsNamespace)
            {
                if (NamespaceSelected != null)
                {
                    NamespaceSelected.Invoke(DisplayLabelManager.GetNamespace(node.NamespaceLabel));
                }
            }
            else if (node.IsMember)
            {
                if (MemberSelected != null)
                {
                    MemberSelected.Invoke(node.Member);
                }
            }
        }

        private void fTreeViewMembers_DoubleClick(object sender, EventArgs e)
        {
            Point p = fTreeViewMembers.PointToClient(Control.MousePosition);
            // The mouse position is turned into tree coordinates. The event fires only when the
            // double-click lands on the selected node itself and that node has no children.
            if (fTreeViewMembers.SelectedNode != null &&
                fTreeViewMembers.GetNodeAt(p) == fTreeViewMembers.SelectedNode &&
                fTreeViewMembers.SelectedNode.Nodes.Count == 0 &&
                ItemDoubleClicked != null)
            {
                ItemDoubleClicked.Invoke();
            }
        }

        private void fCheckBoxShowReferencedAssemblies_CheckedChanged(object sender, EventArgs e)
        {
            // Detach and then Attach repeats the constructor's call, except that the last argument
            // now follows the checkbox instead of being false.
            ReflectionPopulateManager.Detach(fTreeViewMembers);
            ReflectionPopulateManager.Attach(fTreeViewMembers, fAssemblies, null, Int32.MaxValue, fCheckBoxShowReferencedAssemblies.Checked);
        }
    }
}
