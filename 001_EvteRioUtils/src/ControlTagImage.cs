/*
 * A Windows Forms control that lists the files in one media folder, shows a preview of the
 * selected file and tells its host about selection changes and double-clicks. The constructor
 * stores the folder path and fills the list, and the refresh link fills it again. Each selection
 * change loads the chosen file into the preview and then raises PathChanged. The host reads
 * ImageFileName to learn which file is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace EvteRio.Utils
{
    internal class ControlTagImage : UserControl
    {
        TextBox fTextBoxMediaFolder;
        Label fLabelMediaFolderPath;
        PictureBox fPictureBoxImage;
        Label fLabelImagePreview;
        ListView fListViewFiles;
        Label fLabelMediaFolder;
        LinkLabel fLinkLabelRefreshList;
        ImageList imageList1;
        // Required designer variable.
        private IContainer components;
        /// <summary>
        /// Set only by the constructor; both the list filling and the preview loading read it.
        /// </summary>
        String fMediaFolderPath;

        #region Designer generated code
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTagImage));
            this.fTextBoxMediaFolder = new System.Windows.Forms.TextBox();
            this.fLabelMediaFolderPath = new System.Windows.Forms.Label();
            this.fPictureBoxImage = new System.Windows.Forms.PictureBox();
            this.fLabelImagePreview = new System.Windows.Forms.Label();
            this.fListViewFiles = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.fLabelMediaFolder = new System.Windows.Forms.Label();
            this.fLinkLabelRefreshList = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.fPictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // fTextBoxMediaFolder
            // 
            this.fTextBoxMediaFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fTextBoxMediaFolder.Location = new System.Drawing.Point(0, 334);
            this.fTextBoxMediaFolder.Name = "fTextBoxMediaFolder";
            this.fTextBoxMediaFolder.ReadOnly = true;
            this.fTextBoxMediaFolder.Size = new System.Drawing.Size(519, 20);
            this.fTextBoxMediaFolder.TabIndex = 4;
            // 
            // fLabelMediaFolderPath
            // 
            this.fLabelMediaFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fLabelMediaFolderPath.AutoSize = true;
            this.fLabelMediaFolderPath.Location = new System.Drawing.Point(0, 318);
            this.fLabelMediaFolderPath.Name = "fLabelMediaFolderPath";
            this.fLabelMediaFolderPath.Size = new System.Drawing.Size(267, 13);
            this.fLabelMediaFolderPath.TabIndex = 5;
            this.fLabelMediaFolderPath.Text = "Current Media Folder Location (from Project Properties):";
            // 
            // fPictureBoxImage
            // 
            this.fPictureBoxImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fPictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fPictureBoxImage.Location = new System.Drawing.Point(274, 21);
            this.fPictureBoxImage.Name = "fPictureBoxImage";
            this.fPictureBoxImage.Size = new System.Drawing.Size(245, 257);
            this.fPictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.fPictureBoxImage.TabIndex = 6;
            this.fPictureBoxImage.TabStop = false;
            // 
            // fLabelImagePreview
            // 
            this.fLabelImagePreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fLabelImagePreview.AutoSize = true;
            this.fLabelImagePreview.Location = new System.Drawing.Point(274, 0);
            this.fLabelImagePreview.Name = "fLabelImagePreview";
            this.fLabelImagePreview.Size = new System.Drawing.Size(80, 13);
            this.fLabelImagePreview.TabIndex = 7;
            this.fLabelImagePreview.Text = "Image Preview:";
            // 
            // fListViewFiles
            // 
            this.fListViewFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fListViewFiles.HideSelection = false;
            this.fListViewFiles.Location = new System.Drawing.Point(0, 21);
            this.fListViewFiles.Name = "fListViewFiles";
            this.fListViewFiles.Size = new System.Drawing.Size(268, 257);
            this.fListViewFiles.SmallImageList = this.imageList1;
            this.fListViewFiles.TabIndex = 8;
            this.fListViewFiles.UseCompatibleStateImageBehavior = false;
            this.fListViewFiles.View = System.Windows.Forms.View.List;
            this.fListViewFiles.SelectedIndexChanged += new System.EventHandler(this.fListViewFiles_SelectedIndexChanged);
            this.fListViewFiles.DoubleClick += new System.EventHandler(this.fListViewFiles_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "InsertTag_image.png");
            // 
            // fLabelMediaFolder
            // 
            this.fLabelMediaFolder.AutoSize = true;
            this.fLabelMediaFolder.Location = new System.Drawing.Point(0, 0);
            this.fLabelMediaFolder.Name = "fLabelMediaFolder";
            this.fLabelMediaFolder.Size = new System.Drawing.Size(159, 13);
            this.fLabelMediaFolder.TabIndex = 9;
            this.fLabelMediaFolder.Text = "Select Image from Media Folder:";
            // 
            // fLinkLabelRefreshList
            // 
            this.fLinkLabelRefreshList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fLinkLabelRefreshList.AutoSize = true;
            this.fLinkLabelRefreshList.Location = new System.Drawing.Point(0, 281);
            this.fLinkLabelRefreshList.Name = "fLinkLabelRefreshList";
            this.fLinkLabelRefreshList.Size = new System.Drawing.Size(63, 13);
            this.fLinkLabelRefreshList.TabIndex = 10;
            this.fLinkLabelRefreshList.TabStop = true;
            this.fLinkLabelRefreshList.Text = "Refresh List";
            this.fLinkLabelRefreshList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.fLinkLabelRefreshList_LinkClicked);
            // 
            // ControlTagImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.fLinkLabelRefreshList);
            this.Controls.Add(this.fLabelMediaFolder);
            this.Controls.Add(this.fListViewFiles);
            this.Controls.Add(this.fLabelImagePreview);
            this.Controls.Add(this.fPictureBoxImage);
            this.Controls.Add(this.fTextBoxMediaFolder);
            this.Controls.Add(this.fLabelMediaFolderPath);
            this.Name = "ControlTagImage";
            this.Size = new System.Drawing.Size(519, 354);
            ((System.ComponentModel.ISupportInitialize)(this.fPictureBoxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public ControlTagImage(String mediaFolderPath)
        {
            InitializeComponent();

            fMediaFolderPath = mediaFolderPath;
            fTextBoxMediaFolder.Text = fMediaFolderPath;

            // Filled here so the list is already shown before the refresh link is ever used.
            PopulateImageList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Methods
        public void PopulateImageList()
        {
            // Cleared first so that a blank path, or a folder not yet made, leaves an empty list
            // rather than stale entries.
            fListViewFiles.Items.Clear();

            if (string.IsNullOrWhiteSpace(fMediaFolderPath) || !Directory.Exists(fMediaFolderPath))
            {
                return;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(fMediaFolderPath);
            // Every file is listed, not only images, and each row gets icon 0 from imageList1; a
            // file that cannot be loaded just leaves the preview empty.
            FileInfo[] dirFiles = dirInfo.GetFiles();

            foreach (FileInfo f in dirFiles)
            {
                fListViewFiles.Items.Add(f.Name, 0);
            }

            fListViewFiles.Sort();

        }

        private String GetSelectedItemText()
        {
            // The first selected item is used; null means nothing is selected.
            if (fListViewFiles.SelectedItems.Count > 0)
            {
                return fListViewFiles.SelectedItems[0].Text;
            }
            else
            {
                return null;
            }
        }

        private void SelectNewImage()
        {
            try
            {
                // When nothing is selected the name is null, Path.Combine throws and the catch
                // clears the preview.
                Image image = Image.FromFile(Path.Combine(fMediaFolderPath, GetSelectedItemText()));
                // A 100x80 image in the 245x257 box is shown centred at its own size; a 400x300
                // one is zoomed to fit.
                if (image.Width <= fPictureBoxImage.Width && image.Height <= fPictureBoxImage.Height)
                {
                    fPictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
                }
                else
                {
                    fPictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                }
                // The image shown before is released first, so its file is not kept locked.
                ClearImage();
                fPictureBoxImage.Image = image;

            }
            catch
            {
                ClearImage();
                // No valid image file selected.
            }

            // Raised after every selection change, whether the load worked or not.
            if (PathChanged != null)
            {
                PathChanged(this, EventArgs.Empty);
            }

        }

        private void fListViewFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectNewImage();
        }

        private void fListViewFiles_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking empty space with no selection raises nothing.
            if (fListViewFiles.SelectedItems.Count > 0)
            {
                if (ItemDoubleClicked != null)
                {
                    ItemDoubleClicked();
                }
            }
        }

        private void ClearImage()
        {
            if (fPictureBoxImage.Image != null)
            {
                fPictureBoxImage.Image.Dispose();
            }
            fPictureBoxImage.Image = null;
        }

        private void fLinkLabelRefreshList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PopulateImageList();
        }

        /// <summary>
        /// Gives only the file name, not the full path, and null when nothing is selected.
        /// </summary>
        public String ImageFileName
        {
            get
            {
                return GetSelectedItemText();
            }
        } 

        #endregion

        #region Events
        public event EventHandler PathChanged;
        /// <summary>
        /// Carries no sender or arguments, so handlers read ImageFileName themselves.
        /// </summary>
        public event MethodInvoker ItemDoubleClicked;

        #endregion

    }
}
