/*
 * Runs a dialog that either creates a folder or renames one. The first constructor takes a
 * FolderModel that says where a new folder goes, and the second fetches an existing folder by id
 * and turns off Save when none is found. On Save, the trimmed name must be non-empty and must not
 * be taken among the folder's siblings, then the folder is renamed or created. After that
 * ReloadFolderDelegate gets the parent id, and the dialog closes and disposes itself. Each
 * validation message goes to one label, and the dialog stays open until a save succeeds or Close
 * is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.ServiceHelper;

namespace Dalrotro.Common.PluginUtils
{
    /// <summary>
    /// Dialog that creates a folder in a matter, or renames an existing folder. After a save the
    /// host reloads the parent folder, 0 meaning the matter root.
    /// </summary>
    public class NewFolderWindow : Form
    {
        /// <summary>
        /// One helper per dialog; it serves the lookup, the name check and the save.
        /// </summary>
        WebRequestHelper _webRequest;

        /// <summary>
        /// The folder to create (FolderId 0) or the one loaded for a rename; null when no folder
        /// was selected for a rename.
        /// </summary>
        FolderModel _folder;

        public delegate void ReloadFolder(int folderId);
        /// <summary>
        /// Called only after a successful save, with the parent folder id (0 when the parent is
        /// null).
        /// </summary>
        public ReloadFolder ReloadFolderDelegate;

        private Label lblFolderName;
        private TextBox txtFolderName;
        private Button btnClose;
        private Button btnSave;
        /// <summary>
        /// Shows the latest validation message; it is overwritten, not appended.
        /// </summary>
        private Label validateErrorMessage;

        private IContainer components = null;

        /// <summary>
        /// Creates a folder in folder.MatterId under folder.ParentFolderId.
        /// </summary>
        public NewFolderWindow(FolderModel folder)
        {
            _webRequest = new WebRequestHelper();

            // Creates the controls, so it runs before any line below touches them.
            InitializeComponent();

            _folder = folder;
        }

        /// <summary>
        /// Renames the folder, showing its current name. Folder id 0 means nothing was selected.
        /// </summary>
        public NewFolderWindow(int folderId)
        {
            _webRequest = new WebRequestHelper();

            InitializeComponent();

            // Set after InitializeComponent, which would otherwise leave the title "New Folder".
            this.Text = "Rename Folder";
            // Fetched on a pool thread: the request resumes on the UI thread's context, which
            // waiting here would hold.
            _folder = folderId > 0 ? Task.Run(() => _webRequest.GetFolder(folderId)).Result : null;

            // An id of 0 or a lookup that returns null leaves _folder null, so Save is turned off
            // and btnSave_Click never reads a null folder here.
            if (_folder == null)
            {
                validateErrorMessage.Text = "No folder is selected.";
                btnSave.Enabled = false;
                return;
            }

            txtFolderName.Text = _folder.Name;
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // Trimmed, so "  " counts as empty and " Pleadings " is saved as "Pleadings".
            string folderName = txtFolderName.Text.Trim();

            if (folderName.Length == 0)
            {
                validateErrorMessage.Text = "Folder name required.";
                return;
            }

            // The check covers the same matter and parent; the folder being renamed is left out.
            bool folderAlreadyExists = await _webRequest.FolderExistsAsync(new FolderModel { FolderId = _folder.FolderId, MatterId = _folder.MatterId, ParentFolderId = _folder.ParentFolderId, Name = folderName });

            // On a taken name nothing is saved and the dialog stays open for another try.
            if (folderAlreadyExists)
            {
                validateErrorMessage.Text = string.Format("There already exists a folder named '{0}'.", folderName);
                return;
            }

            // A FolderId above 0 comes only from the rename constructor, so it selects a rename;
            // the create model is built without a FolderId.
            if (_folder.FolderId > 0)
                await _webRequest.RenameFolder(_folder.FolderId, folderName);
            else
                await _webRequest.CreateFolder(new FolderModel { MatterId = _folder.MatterId, ParentFolderId = _folder.ParentFolderId, CreatedBy = _folder.CreatedBy, Name = folderName });

            // A folder at the matter root has ParentFolderId null, so the host is told to reload
            // 0.
            ReloadFolderDelegate(_folder.ParentFolderId ?? 0);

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
            this.lblFolderName = new Label();
            this.txtFolderName = new TextBox();
            this.btnClose = new Button();
            this.btnSave = new Button();
            this.validateErrorMessage = new Label();
            this.SuspendLayout();
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new Point(22, 27);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Text = "Folder Name: ";
            // 
            // txtFolderName
            // 
            this.txtFolderName.Location = new Point(130, 23);
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.Size = new Size(340, 22);
            this.txtFolderName.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(390, 78);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 31);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = SystemColors.Highlight;
            this.btnSave.FlatStyle = FlatStyle.Popup;
            this.btnSave.ForeColor = SystemColors.HighlightText;
            this.btnSave.Location = new Point(294, 78);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(88, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // validateErrorMessage
            // 
            this.validateErrorMessage.AutoSize = true;
            this.validateErrorMessage.ForeColor = Color.OrangeRed;
            this.validateErrorMessage.Location = new Point(127, 52);
            this.validateErrorMessage.Name = "validateErrorMessage";
            this.validateErrorMessage.Text = "...";
            // 
            // NewFolderWindow
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(490, 120);
            this.Controls.Add(this.validateErrorMessage);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.txtFolderName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFolderWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Folder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
