/*
 * Runs a dialog that uploads one or more local files into a matter folder as a single batch.
 * Browse appends chosen paths to the list. Upload checks that the list is not empty, and checks
 * the description when the session requires one. It then builds one model per path and asks the
 * service whether any name is taken. Only when none is taken does it read the file bytes and send
 * the whole batch. Then it calls ReloadDocsAndFoldersDelegate, closes and disposes. The models are
 * built in list order, and the bytes are later matched to them by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.ServiceHelper;

namespace Dalrotro.Common.PluginUtils
{
    /// <summary>
    /// Dialog that uploads chosen files into a matter folder in one request. Nothing is uploaded
    /// while any of the names is already taken there.
    /// </summary>
    public class UploadDoc : Form
    {
        WebRequestHelper _webRequest;

        int _matterId;
        int _folderId;
        /// <summary>
        /// Supplies CustomerId, UserId and the DocumentDescriptionRequired rule.
        /// </summary>
        SessionManager _session;

        public delegate void ReloadDocsAndFolders();
        public ReloadDocsAndFolders ReloadDocsAndFoldersDelegate;

        private ListBox lstFiles;
        private Button btnBrowse;
        private Label lblDescription;
        private TextBox txtDescription;
        private Button btnClose;
        private Button btnUpload;
        private Label validateErrorMessage;
        private OpenFileDialog openFileDialog1;

        private IContainer components = null;

        /// <summary>
        /// Folder id 0 means the matter root.
        /// </summary>
        public UploadDoc(int matterId, int folderId, SessionManager session)
        {
            _webRequest = new WebRequestHelper();

            InitializeComponent();

            _matterId = matterId;
            _folderId = folderId;
            _session = session;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // AddRange appends to what is already listed, so a file chosen twice is listed twice.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                lstFiles.Items.AddRange(openFileDialog1.FileNames);
        }

        private async void btnUpload_Click(object sender, EventArgs e)
        {
            if (lstFiles.Items.Count == 0)
            {
                validateErrorMessage.Text = "Select the files to upload.";
                return;
            }

            string description = txtDescription.Text.Trim();

            // When the session does not require a description, an empty one is sent as is.
            if (_session.DocumentDescriptionRequired && description.Length == 0)
            {
                validateErrorMessage.Text = "Description required.";
                return;
            }

            List<MatterDocumentModel> matterDocuments = new List<MatterDocumentModel>();
            // One model per listed path, kept in list order so the byte loop below can pair them
            // by index.
            foreach (string filePath in lstFiles.Items)
            {
                string fileName = Path.GetFileName(filePath);
                // Folder 0 is sent as null (the matter root). Size is in KB rounded to two places,
                // e.g. 1536 bytes gives 1.5. The content type comes from the file name's
                // extension.
                matterDocuments.Add(new MatterDocumentModel
                {
                    MatterId = _matterId,
                    FolderId = _folderId > 0 ? (int?)_folderId : null,
                    Description = description,
                    Document = new DocumentModel
                    {
                        Name = fileName,
                        CustomerId = _session.CustomerId,
                        UploadedBy = _session.UserId,
                        ContentType = MimeMapping.GetMimeMapping(fileName),
                        Size = Math.Round(new FileInfo(filePath).Length / 1024m, 2)
                    }
                });
            }

            // Key is true when any name is taken; Value then lists the taken names.
            KeyValuePair<bool, string> existing = await _webRequest.DocumentsAlreadyExistingAsync(matterDocuments);

            // When any name is taken, the message lists the taken names and nothing is uploaded.
            if (existing.Key)
            {
                validateErrorMessage.Text = string.Format("Already exists: {0}", existing.Value);
                return;
            }

            // The contents are read and sent only once no name is taken.
            for (int i = 0; i < matterDocuments.Count; i++)
                matterDocuments[i].Document.FileByteArray = File.ReadAllBytes((string)lstFiles.Items[i]);

            await _webRequest.UploadMultipleDocumentsAsync(matterDocuments);

            // Called only after the upload call has completed.
            ReloadDocsAndFoldersDelegate();

            Close();
            this.Dispose();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstFiles = new ListBox();
            this.btnBrowse = new Button();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.btnClose = new Button();
            this.btnUpload = new Button();
            this.validateErrorMessage = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // lstFiles
            // 
            this.lstFiles.Location = new Point(16, 16);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(460, 120);
            this.lstFiles.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(484, 16);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(88, 28);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(16, 150);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description: ";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new Point(110, 146);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(366, 22);
            this.txtDescription.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(492, 190);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 31);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = SystemColors.Highlight;
            this.btnUpload.FlatStyle = FlatStyle.Popup;
            this.btnUpload.ForeColor = SystemColors.HighlightText;
            this.btnUpload.Location = new Point(396, 190);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(88, 28);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // 
            // validateErrorMessage
            // 
            this.validateErrorMessage.AutoSize = true;
            this.validateErrorMessage.ForeColor = Color.OrangeRed;
            this.validateErrorMessage.Location = new Point(13, 198);
            this.validateErrorMessage.Name = "validateErrorMessage";
            this.validateErrorMessage.Text = "...";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Upload Documents";
            // 
            // UploadDoc
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(588, 232);
            this.Controls.Add(this.validateErrorMessage);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadDoc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload Documents";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
