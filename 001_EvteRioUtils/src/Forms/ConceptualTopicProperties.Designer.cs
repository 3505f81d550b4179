namespace EvteRio.Utils.Forms
{
    partial class ConceptualTopicProperties
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fLabelId = new System.Windows.Forms.Label();
            this.fLabelTitle = new System.Windows.Forms.Label();
            this.fTextBoxId = new System.Windows.Forms.TextBox();
            this.fTextBoxTitle = new System.Windows.Forms.TextBox();
            this.fButtonOK = new System.Windows.Forms.Button();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.fLinkLabelNewGuid = new System.Windows.Forms.LinkLabel();
            this.fLabelShouldBeGuid = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // fLabelId
            // 
            this.fLabelId.AutoSize = true;
            this.fLabelId.Location = new System.Drawing.Point(12, 9);
            this.fLabelId.Name = "fLabelId";
            this.fLabelId.Size = new System.Drawing.Size(24, 16);
            this.fLabelId.TabIndex = 0;
            this.fLabelId.Text = "Id:";
            // 
            // fLabelTitle
            // 
            this.fLabelTitle.AutoSize = true;
            this.fLabelTitle.Location = new System.Drawing.Point(12, 66);
            this.fLabelTitle.Name = "fLabelTitle";
            this.fLabelTitle.Size = new System.Drawing.Size(38, 16);
            this.fLabelTitle.TabIndex = 1;
            this.fLabelTitle.Text = "Title:";
            // 
            // fTextBoxId
            // 
            this.fTextBoxId.Location = new System.Drawing.Point(12, 28);
            this.fTextBoxId.Name = "fTextBoxId";
            this.fTextBoxId.Size = new System.Drawing.Size(488, 23);
            this.fTextBoxId.TabIndex = 2;
            // 
            // fTextBoxTitle
            // 
            this.fTextBoxTitle.Location = new System.Drawing.Point(12, 85);
            this.fTextBoxTitle.Name = "fTextBoxTitle";
            this.fTextBoxTitle.Size = new System.Drawing.Size(488, 23);
            this.fTextBoxTitle.TabIndex = 3;
            // 
            // fButtonOK
            // 
            this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonOK.Location = new System.Drawing.Point(344, 126);
            this.fButtonOK.Name = "fButtonOK";
            this.fButtonOK.Size = new System.Drawing.Size(75, 23);
            this.fButtonOK.TabIndex = 4;
            this.fButtonOK.Text = "OK";
            this.fButtonOK.UseVisualStyleBackColor = true;
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.Location = new System.Drawing.Point(425, 126);
            this.fButtonCancel.Name = "fButtonCancel";
            this.fButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.fButtonCancel.TabIndex = 5;
            this.fButtonCancel.Text = "Cancel";
            this.fButtonCancel.UseVisualStyleBackColor = true;
            // 
            // fLinkLabelNewGuid
            // 
            this.fLinkLabelNewGuid.AutoSize = true;
            this.fLinkLabelNewGuid.Location = new System.Drawing.Point(412, 9);
            this.fLinkLabelNewGuid.Name = "fLinkLabelNewGuid";
            this.fLinkLabelNewGuid.Size = new System.Drawing.Size(88, 16);
            this.fLinkLabelNewGuid.TabIndex = 6;
            this.fLinkLabelNewGuid.TabStop = true;
            this.fLinkLabelNewGuid.Text = "Generate new";
            this.fLinkLabelNewGuid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.fLinkLabelNewGuid_LinkClicked);
            // 
            // fLabelShouldBeGuid
            // 
            this.fLabelShouldBeGuid.AutoSize = true;
            this.fLabelShouldBeGuid.ForeColor = System.Drawing.SystemColors.GrayText;
            this.fLabelShouldBeGuid.Location = new System.Drawing.Point(266, 9);
            this.fLabelShouldBeGuid.Name = "fLabelShouldBeGuid";
            this.fLabelShouldBeGuid.Size = new System.Drawing.Size(140, 16);
            this.fLabelShouldBeGuid.TabIndex = 7;
            this.fLabelShouldBeGuid.Text = "should be a GUID value";
            // 
            // ConceptualTopicProperties
            // 
            this.AcceptButton = this.fButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.fButtonCancel;
            this.ClientSize = new System.Drawing.Size(512, 161);
            this.Controls.Add(this.fTextBoxId);
            this.Controls.Add(this.fLabelShouldBeGuid);
            this.Controls.Add(this.fLinkLabelNewGuid);
            this.Controls.Add(this.fButtonCancel);
            this.Controls.Add(this.fButtonOK);
            this.Controls.Add(this.fTextBoxTitle);
            this.Controls.Add(this.fLabelTitle);
            this.Controls.Add(this.fLabelId);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConceptualTopicProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conceptual Topic Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label fLabelId;
        private System.Windows.Forms.Label fLabelTitle;
        private System.Windows.Forms.TextBox fTextBoxId;
        private System.Windows.Forms.TextBox fTextBoxTitle;
        private System.Windows.Forms.Button fButtonOK;
        private System.Windows.Forms.Button fButtonCancel;
        private System.Windows.Forms.LinkLabel fLinkLabelNewGuid;
        private System.Windows.Forms.Label fLabelShouldBeGuid;
    }
}
