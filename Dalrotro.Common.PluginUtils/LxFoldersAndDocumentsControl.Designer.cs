namespace Dalrotro.Common.PluginUtils
{
    partial class LxFoldersAndDocumentsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LxFoldersAndDocumentsControl));
            this.lstFolders = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colUploadedBy = new System.Windows.Forms.ColumnHeader();
            this.colCreatedDate = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewRevisionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripViewInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.renameDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnUpload = new System.Windows.Forms.Button();
            this.lblSummary = new System.Windows.Forms.Label();
            this.btnNewFolder = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstFolders
            // 
            this.lstFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colUploadedBy,
            this.colCreatedDate,
            this.colSize});
            this.lstFolders.ContextMenuStrip = this.contextMenuStrip1;
            this.lstFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFolders.FullRowSelect = true;
            this.lstFolders.HideSelection = false;
            this.lstFolders.Location = new System.Drawing.Point(0, 0);
            this.lstFolders.Margin = new System.Windows.Forms.Padding(0);
            this.lstFolders.MultiSelect = false;
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.Size = new System.Drawing.Size(1163, 458);
            this.lstFolders.SmallImageList = this.imageList1;
            this.lstFolders.TabIndex = 0;
            this.lstFolders.UseCompatibleStateImageBehavior = false;
            this.lstFolders.View = System.Windows.Forms.View.Details;
            this.lstFolders.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstFolders_ItemChecked);
            this.lstFolders.SelectedIndexChanged += new System.EventHandler(this.lstFolders_SelectedIndexChanged);
            this.lstFolders.DoubleClick += new System.EventHandler(this.lstFolders_DoubleClick);
            this.lstFolders.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstFolders_MouseClick);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 311;
            // 
            // colUploadedBy
            // 
            this.colUploadedBy.Text = "Created By";
            this.colUploadedBy.Width = 115;
            // 
            // colCreatedDate
            // 
            this.colCreatedDate.Text = "Date";
            this.colCreatedDate.Width = 100;
            // 
            // colSize
            // 
            this.colSize.Text = "Size";
            this.colSize.Width = 100;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.viewRevisionsToolStripMenuItem,
            this.toolStripViewInfo,
            this.renameDocumentToolStripMenuItem,
            this.renameFolderToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 124);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // viewRevisionsToolStripMenuItem
            // 
            this.viewRevisionsToolStripMenuItem.Name = "viewRevisionsToolStripMenuItem";
            this.viewRevisionsToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.viewRevisionsToolStripMenuItem.Text = "View Revisions";
            this.viewRevisionsToolStripMenuItem.Click += new System.EventHandler(this.viewRevisionsToolStripMenuItem_Click);
            // 
            // toolStripViewInfo
            // 
            this.toolStripViewInfo.Name = "toolStripViewInfo";
            this.toolStripViewInfo.Size = new System.Drawing.Size(180, 24);
            this.toolStripViewInfo.Text = "View Info";
            this.toolStripViewInfo.Click += new System.EventHandler(this.toolStripViewInfo_Click);
            // 
            // renameDocumentToolStripMenuItem
            // 
            this.renameDocumentToolStripMenuItem.Name = "renameDocumentToolStripMenuItem";
            this.renameDocumentToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.renameDocumentToolStripMenuItem.Text = "Rename Document";
            this.renameDocumentToolStripMenuItem.Click += new System.EventHandler(this.renameDocumentToolStripMenuItem_Click);
            // 
            // renameFolderToolStripMenuItem
            // 
            this.renameFolderToolStripMenuItem.Name = "renameFolderToolStripMenuItem";
            this.renameFolderToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.renameFolderToolStripMenuItem.Text = "Rename Folder";
            this.renameFolderToolStripMenuItem.Click += new System.EventHandler(this.renameFolderToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Custom-Icon-Design-Flatastic-2-Briefcase.ico");
            this.imageList1.Images.SetKeyName(1, "folder.ico");
            this.imageList1.Images.SetKeyName(2, "Excel.png");
            this.imageList1.Images.SetKeyName(3, "Trayse101-Basic-Filetypes-2-Html.ico");
            this.imageList1.Images.SetKeyName(4, "MSWORD.png");
            this.imageList1.Images.SetKeyName(5, "PDF.png");
            this.imageList1.Images.SetKeyName(6, "PPT.png");
            this.imageList1.Images.SetKeyName(7, "Untergunter-Leaf-Mimes-Text-x-tex.ico");
            this.imageList1.Images.SetKeyName(8, "Gakuseisean-Aire-Images.ico");
            this.imageList1.Images.SetKeyName(9, "Icons8-Ios7-Files-Txt.ico");
            this.imageList1.Images.SetKeyName(10, "refresh.ico");
            this.imageList1.Images.SetKeyName(11, "add.ico");
            this.imageList1.Images.SetKeyName(12, "back.ico");
            this.imageList1.Images.SetKeyName(13, "magnifier_16xLG.png");
            this.imageList1.Images.SetKeyName(14, "mail.ico");
            this.imageList1.Images.SetKeyName(15, "iconfinder_zip_8454.ico");
            this.imageList1.Images.SetKeyName(16, "iconfinder_microsoft_office_power_point_1784851.ico");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnUpload);
            this.splitContainer1.Panel1.Controls.Add(this.lblSummary);
            this.splitContainer1.Panel1.Controls.Add(this.btnNewFolder);
            this.splitContainer1.Panel1.Controls.Add(this.btnRefresh);
            this.splitContainer1.Panel1.Controls.Add(this.btnBack);
            this.splitContainer1.Panel1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lstFolders);
            this.splitContainer1.Size = new System.Drawing.Size(1163, 500);
            this.splitContainer1.SplitterDistance = 40;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 3;
            // 
            // btnUpload
            // 
            this.btnUpload.AutoSize = true;
            this.btnUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.1F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpload.ImageIndex = 11;
            this.btnUpload.ImageList = this.imageList1;
            this.btnUpload.Location = new System.Drawing.Point(527, 4);
            this.btnUpload.Margin = new System.Windows.Forms.Padding(1);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.btnUpload.Size = new System.Drawing.Size(104, 32);
            this.btnUpload.TabIndex = 7;
            this.btnUpload.Text = "   Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSummary.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSummary.Location = new System.Drawing.Point(153, 16);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(17, 16);
            this.lblSummary.TabIndex = 6;
            this.lblSummary.Text = "...";
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.AutoSize = true;
            this.btnNewFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.1F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewFolder.ImageIndex = 1;
            this.btnNewFolder.ImageList = this.imageList1;
            this.btnNewFolder.Location = new System.Drawing.Point(104, 5);
            this.btnNewFolder.Margin = new System.Windows.Forms.Padding(1);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.btnNewFolder.Size = new System.Drawing.Size(45, 32);
            this.btnNewFolder.TabIndex = 5;
            this.btnNewFolder.UseVisualStyleBackColor = true;
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.1F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.ImageIndex = 10;
            this.btnRefresh.ImageList = this.imageList1;
            this.btnRefresh.Location = new System.Drawing.Point(8, 4);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(1);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.btnRefresh.Size = new System.Drawing.Size(45, 32);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnBack
            // 
            this.btnBack.AutoSize = true;
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.1F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBack.ImageIndex = 12;
            this.btnBack.ImageList = this.imageList1;
            this.btnBack.Location = new System.Drawing.Point(56, 4);
            this.btnBack.Margin = new System.Windows.Forms.Padding(1);
            this.btnBack.Name = "btnBack";
            this.btnBack.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.btnBack.Size = new System.Drawing.Size(45, 32);
            this.btnBack.TabIndex = 3;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // LxFoldersAndDocumentsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "LxFoldersAndDocumentsControl";
            this.Size = new System.Drawing.Size(1163, 500);
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lstFolders;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colUploadedBy;
        private System.Windows.Forms.ColumnHeader colCreatedDate;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewRevisionsToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnNewFolder;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.ToolStripMenuItem toolStripViewInfo;
        private System.Windows.Forms.ToolStripMenuItem renameDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameFolderToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnUpload;
    }
}
