using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal partial class ControlTagTableItems: System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox fGroupBoxItems;
		private System.Windows.Forms.Button fButtonAdd;
		private System.Windows.Forms.TextBox fTextBoxDescItem;
		private System.Windows.Forms.TextBox fTextBoxTermItem;
		private System.Windows.Forms.Label fLabelDescItem;
		private System.Windows.Forms.Label fLabelTermItem;
		private System.Windows.Forms.TreeView fTreeViewItems;
		private System.Windows.Forms.Panel fPanelDescItem;
		private System.Windows.Forms.Panel fPanelTermItem;
		private System.Windows.Forms.Button fButtonRemove;

		public ControlTagTableItems()
		{
			// Требуется для поддержки конструктора форм Windows
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Требуемый метод для поддержки конструктора - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.fGroupBoxItems = new System.Windows.Forms.GroupBox();
			this.fPanelDescItem = new System.Windows.Forms.Panel();
			this.fTextBoxDescItem = new System.Windows.Forms.TextBox();
			this.fPanelTermItem = new System.Windows.Forms.Panel();
			this.fTextBoxTermItem = new System.Windows.Forms.TextBox();
			this.fTreeViewItems = new System.Windows.Forms.TreeView();
			this.fButtonAdd = new System.Windows.Forms.Button();
			this.fLabelDescItem = new System.Windows.Forms.Label();
			this.fLabelTermItem = new System.Windows.Forms.Label();
			this.fButtonRemove = new System.Windows.Forms.Button();
			this.fGroupBoxItems.SuspendLayout();
			this.fPanelDescItem.SuspendLayout();
			this.fPanelTermItem.SuspendLayout();
			this.SuspendLayout();
			// 
			// fGroupBoxItems
			// 
			this.fGroupBoxItems.Controls.Add(this.fPanelDescItem);
			this.fGroupBoxItems.Controls.Add(this.fPanelTermItem);
			this.fGroupBoxItems.Controls.Add(this.fTreeViewItems);
			this.fGroupBoxItems.Controls.Add(this.fButtonAdd);
			this.fGroupBoxItems.Controls.Add(this.fLabelDescItem);
			this.fGroupBoxItems.Controls.Add(this.fLabelTermItem);
			this.fGroupBoxItems.Controls.Add(this.fButtonRemove);
			this.fGroupBoxItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fGroupBoxItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fGroupBoxItems.Location = new System.Drawing.Point(0, 0);
			this.fGroupBoxItems.Name = "fGroupBoxItems";
			this.fGroupBoxItems.Size = new System.Drawing.Size(336, 352);
			this.fGroupBoxItems.TabIndex = 0;
			this.fGroupBoxItems.TabStop = false;
			this.fGroupBoxItems.Text = "Items";
			// 
			// fPanelDescItem
			// 
			this.fPanelDescItem.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fPanelDescItem.Controls.Add(this.fTextBoxDescItem);
			this.fPanelDescItem.Location = new System.Drawing.Point(6, 256);
			this.fPanelDescItem.Name = "fPanelDescItem";
			this.fPanelDescItem.Size = new System.Drawing.Size(322, 59);
			this.fPanelDescItem.TabIndex = 4;
			// 
			// fTextBoxDescItem
			// 
			this.fTextBoxDescItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTextBoxDescItem.Enabled = false;
			this.fTextBoxDescItem.Location = new System.Drawing.Point(0, 0);
			this.fTextBoxDescItem.Multiline = true;
			this.fTextBoxDescItem.Name = "fTextBoxDescItem";
			this.fTextBoxDescItem.Size = new System.Drawing.Size(322, 59);
			this.fTextBoxDescItem.TabIndex = 0;
			// 
			// fPanelTermItem
			// 
			this.fPanelTermItem.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fPanelTermItem.Controls.Add(this.fTextBoxTermItem);
			this.fPanelTermItem.Location = new System.Drawing.Point(6, 176);
			this.fPanelTermItem.Name = "fPanelTermItem";
			this.fPanelTermItem.Size = new System.Drawing.Size(322, 56);
			this.fPanelTermItem.TabIndex = 2;
			// 
			// fTextBoxTermItem
			// 
			this.fTextBoxTermItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTextBoxTermItem.Enabled = false;
			this.fTextBoxTermItem.Location = new System.Drawing.Point(0, 0);
			this.fTextBoxTermItem.Multiline = true;
			this.fTextBoxTermItem.Name = "fTextBoxTermItem";
			this.fTextBoxTermItem.Size = new System.Drawing.Size(322, 56);
			this.fTextBoxTermItem.TabIndex = 0;
			// 
			// fTreeViewItems
			// 
			this.fTreeViewItems.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fTreeViewItems.FullRowSelect = true;
			this.fTreeViewItems.HideSelection = false;
			this.fTreeViewItems.Location = new System.Drawing.Point(6, 29);
			this.fTreeViewItems.Name = "fTreeViewItems";
			this.fTreeViewItems.ShowLines = false;
			this.fTreeViewItems.ShowPlusMinus = false;
			this.fTreeViewItems.Size = new System.Drawing.Size(322, 123);
			this.fTreeViewItems.TabIndex = 0;
			this.fTreeViewItems.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewItems_AfterSelect);
			// 
			// fButtonAdd
			// 
			this.fButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonAdd.Location = new System.Drawing.Point(160, 321);
			this.fButtonAdd.Name = "fButtonAdd";
			this.fButtonAdd.Size = new System.Drawing.Size(81, 24);
			this.fButtonAdd.TabIndex = 5;
			this.fButtonAdd.Text = "Add";
			this.fButtonAdd.Click += new System.EventHandler(this.fButtonAdd_Click);
			// 
			// fLabelDescItem
			// 
			this.fLabelDescItem.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.fLabelDescItem.Location = new System.Drawing.Point(6, 236);
			this.fLabelDescItem.Name = "fLabelDescItem";
			this.fLabelDescItem.Size = new System.Drawing.Size(256, 16);
			this.fLabelDescItem.TabIndex = 3;
			this.fLabelDescItem.Text = "Description:";
			// 
			// fLabelTermItem
			// 
			this.fLabelTermItem.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.fLabelTermItem.Location = new System.Drawing.Point(6, 156);
			this.fLabelTermItem.Name = "fLabelTermItem";
			this.fLabelTermItem.Size = new System.Drawing.Size(256, 16);
			this.fLabelTermItem.TabIndex = 1;
			this.fLabelTermItem.Text = "Term:";
			// 
			// fButtonRemove
			// 
			this.fButtonRemove.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonRemove.Enabled = false;
			this.fButtonRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonRemove.Location = new System.Drawing.Point(248, 321);
			this.fButtonRemove.Name = "fButtonRemove";
			this.fButtonRemove.Size = new System.Drawing.Size(81, 24);
			this.fButtonRemove.TabIndex = 6;
			this.fButtonRemove.Text = "Remove";
			this.fButtonRemove.Click += new System.EventHandler(this.fButtonRemove_Click);
			// 
			// ControlTagTableItems
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.fGroupBoxItems);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.Name = "ControlTagTableItems";
			this.Size = new System.Drawing.Size(336, 352);
			this.fGroupBoxItems.ResumeLayout(false);
			this.fPanelDescItem.ResumeLayout(false);
			this.fPanelDescItem.PerformLayout();
			this.fPanelTermItem.ResumeLayout(false);
			this.fPanelTermItem.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
