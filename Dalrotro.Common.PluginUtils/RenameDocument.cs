/*
 * Lets the user rename a document while keeping its original extension. The constructor that takes
 * a DocumentListModel stores it and splits its name into an editable base name and a fixed
 * extension label. On Save the base name is trimmed and checked for emptiness. The service is then
 * asked whether that full name already exists in the same matter and folder, and only after that
 * is the rename requested through UpdateDocumentName. The form closes only when the rename reports
 * success; otherwise a message is shown and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using System.IO;
using System.Threading.Tasks;
using Dalrotro.Common.ServiceHelper;

namespace Dalrotro.Common.PluginUtils
{
    public class RenameDocument : Form
    {
        WebRequestHelper _webRequest;

        DocumentListModel _matterDocument;

        private Label lblOldDocumentName;
        private TextBox txtDocumentName;
        private Label lblDocumentNameCaption;
        private Label lblOldNameCaption;
        private Button btnClose;
        private Button btnSaveName;
        private Label lblExtension;
        private Label validateErrorMessage;

        private IContainer components = null;

        public RenameDocument()
        {
            _webRequest = new WebRequestHelper();
            InitializeComponent();
        }

        /// <summary>
        /// Example: for "Brief.docx" the text box gets "Brief" and the extension label gets
        /// ".docx".
        /// </summary>
        public RenameDocument(DocumentListModel matterDocument)
        {
            _webRequest = new WebRequestHelper();
            
            InitializeComponent();

            lblExtension.Text = Path.GetExtension(matterDocument.DocumentName);

            _matterDocument = matterDocument;

            lblOldDocumentName.Text = matterDocument.DocumentName;

            txtDocumentName.Text = Path.GetFileNameWithoutExtension(matterDocument.DocumentName);
        }

        /// <summary>
        /// Returns the service's success flag for renaming the stored document's DocumentId to the
        /// given full name, extension included.
        /// </summary>
        public async Task<bool> UpdateDocumentName(string documentName)
        {
            return await _webRequest.RenameDocument(_matterDocument.DocumentId, documentName);
        }

        private async void btnSaveName_Click(object sender, EventArgs e)
        {
            string documentName = _matterDocument.DocumentName;

            string extension = Path.GetExtension(documentName);

            lblExtension.Text = extension;

            // The extension always comes from the stored name, so the typed text cannot change it;
            // " Final " typed for "Brief.docx" becomes "Final.docx".
            string newDocumentName = txtDocumentName.Text.Trim();

            string documentNameWithExtension = newDocumentName + extension;

            // Input of only spaces trims to empty and is rejected here, before any service call.
            if(newDocumentName.Length == 0)
            {
                validateErrorMessage.Text = "Document name required.";
                return;
            }

            bool documentAlreadyExists = await _webRequest.DocumentExistsAsync(new MatterDocumentModel { MatterId = _matterDocument.MatterId,  FolderId = _matterDocument.FolderId, Document = new DocumentModel { Name = documentNameWithExtension } });

            if(documentAlreadyExists)
            {
                validateErrorMessage.Text = string.Format("There alredy exists a document named '{0}'.", documentNameWithExtension);
                return;
            }

            if (!await UpdateDocumentName(documentNameWithExtension))
            {
                validateErrorMessage.Text = string.Format("The document could not be renamed to '{0}'.", documentNameWithExtension);
                return;
            }

            // Reached only after both the existence check and the rename succeed.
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
            this.lblExtension = new Label();
            this.lblOldDocumentName = new Label();
            this.txtDocumentName = new TextBox();
            this.lblDocumentNameCaption = new Label();
            this.lblOldNameCaption = new Label();
            this.btnClose = new Button();
            this.btnSaveName = new Button();
            this.validateErrorMessage = new Label();
            this.SuspendLayout();
            // 
            // lblExtension
            // 
            this.lblExtension.AutoSize = true;
            this.lblExtension.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblExtension.Location = new Point(521, 27);
            this.lblExtension.Margin = new Padding(4, 0, 4, 0);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new Size(24, 20);
            this.lblExtension.TabIndex = 5;
            this.lblExtension.Text = "...";
            // 
            // lblOldDocumentName
            // 
            this.lblOldDocumentName.AutoSize = true;
            this.lblOldDocumentName.Location = new Point(138, 71);
            this.lblOldDocumentName.Margin = new Padding(4, 0, 4, 0);
            this.lblOldDocumentName.Name = "lblOldDocumentName";
            this.lblOldDocumentName.Size = new Size(20, 17);
            this.lblOldDocumentName.TabIndex = 4;
            this.lblOldDocumentName.Text = "...";
            // 
            // txtDocumentName
            // 
            this.txtDocumentName.Location = new Point(141, 23);
            this.txtDocumentName.Margin = new Padding(4);
            this.txtDocumentName.Name = "txtDocumentName";
            this.txtDocumentName.Size = new Size(372, 22);
            this.txtDocumentName.TabIndex = 3;
            // 
            // lblDocumentNameCaption
            // 
            this.lblDocumentNameCaption.AutoSize = true;
            this.lblDocumentNameCaption.Location = new Point(22, 27);
            this.lblDocumentNameCaption.Margin = new Padding(4, 0, 4, 0);
            this.lblDocumentNameCaption.Name = "lblDocumentNameCaption";
            this.lblDocumentNameCaption.Size = new Size(121, 17);
            this.lblDocumentNameCaption.TabIndex = 2;
            this.lblDocumentNameCaption.Text = "Document Name: ";
            // 
            // lblOldNameCaption
            // 
            this.lblOldNameCaption.AutoSize = true;
            this.lblOldNameCaption.Location = new Point(64, 71);
            this.lblOldNameCaption.Margin = new Padding(4, 0, 4, 0);
            this.lblOldNameCaption.Name = "lblOldNameCaption";
            this.lblOldNameCaption.Size = new Size(79, 17);
            this.lblOldNameCaption.TabIndex = 1;
            this.lblOldNameCaption.Text = "Old Name: ";
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(507, 119);
            this.btnClose.Margin = new Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 31);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnSaveName
            // 
            this.btnSaveName.BackColor = SystemColors.Highlight;
            this.btnSaveName.FlatStyle = FlatStyle.Popup;
            this.btnSaveName.ForeColor = SystemColors.HighlightText;
            this.btnSaveName.Location = new Point(411, 119);
            this.btnSaveName.Margin = new Padding(4);
            this.btnSaveName.Name = "btnSaveName";
            this.btnSaveName.Size = new Size(88, 28);
            this.btnSaveName.TabIndex = 0;
            this.btnSaveName.Text = "Save";
            this.btnSaveName.UseVisualStyleBackColor = false;
            this.btnSaveName.Click += new EventHandler(this.btnSaveName_Click);
            // 
            // validateErrorMessage
            // 
            this.validateErrorMessage.AutoSize = true;
            this.validateErrorMessage.ForeColor = Color.OrangeRed;
            this.validateErrorMessage.Location = new Point(13, 130);
            this.validateErrorMessage.Margin = new Padding(4, 0, 4, 0);
            this.validateErrorMessage.Name = "validateErrorMessage";
            this.validateErrorMessage.Size = new Size(20, 17);
            this.validateErrorMessage.TabIndex = 6;
            this.validateErrorMessage.Text = "...";
            // 
            // RenameDocument
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new Size(600, 154);
            this.Controls.Add(this.validateErrorMessage);
            this.Controls.Add(this.lblExtension);
            this.Controls.Add(this.lblOldDocumentName);
            this.Controls.Add(this.btnSaveName);
            this.Controls.Add(this.txtDocumentName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblDocumentNameCaption);
            this.Controls.Add(this.lblOldNameCaption);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDocument";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rename Document";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
