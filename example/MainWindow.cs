/*
 * Hosts LxFoldersAndDocumentsControl in an example window. The constructor hands the control the
 * session and routes its callbacks to the status label, progress bar and OpenDocument. On Load the
 * recent matters fill the combo box and the first matter is loaded. Changing the matter resets the
 * folder and loads that matter, while Search reloads the same matter with a name filter. Both set
 * the control's Filter and then pass it to SetFoldersAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.PluginUtils;
using Dalrotro.Common.ServiceHelper;

namespace Example
{
    /// <summary>
    /// The example host's window: a matter list, a search box, the control and a status line.
    /// </summary>
    public class MainWindow : Form
    {
        WebRequestHelper _webRequest;

        SessionManager _session;

        private Panel pnlTop;
        private ComboBox cmbMatters;
        private TextBox txtSearch;
        private Button btnSearch;
        private LxFoldersAndDocumentsControl lxFoldersAndDocuments;
        private Panel pnlStatus;
        private Label lblStatus;
        private ProgressBar progressBar1;

        private IContainer components = null;

        public MainWindow(SessionManager session)
        {
            _webRequest = new WebRequestHelper();

            InitializeComponent();

            _session = session;
            this.Text = "LxDocs | " + session.FullName;

            // Set before any load, since the control is loaded only later from Load.
            lxFoldersAndDocuments.UserSession = session;
            lxFoldersAndDocuments.SetCheckboxPreference(true);
            // The summary, folder and tick callbacks each overwrite the one status label, so it
            // shows whichever came last.
            lxFoldersAndDocuments.SetSearchSummaryDelegate = summary => lblStatus.Text = summary;
            lxFoldersAndDocuments.ShowProgressBarDelegate = show => progressBar1.Visible = show;
            lxFoldersAndDocuments.SetFolderNameDelegate = (folderId, folderName) => lblStatus.Text = "Folder: " + folderName;
            lxFoldersAndDocuments.GetSelectedDocDelegate = documents => lblStatus.Text = string.Format("{0} document(s) ticked", documents.Count);
            lxFoldersAndDocuments.OpenDocumentDelegate = OpenDocument;
        }

        private async void MainWindow_Load(object sender, EventArgs e)
        {
            List<DropDownItem> matters = await _webRequest.GetRecentMatters(_session.CustomerId, _session.UserId);
            cmbMatters.DisplayMember = "Text";
            cmbMatters.ValueMember = "Value";
            cmbMatters.DataSource = matters;
            // Subscribed after DataSource is set, so that the selection changes made by data
            // binding do not start a load.
            cmbMatters.SelectedIndexChanged += new EventHandler(this.cmbMatters_SelectedIndexChanged);
            // With no matters nothing is loaded; otherwise the first matter is loaded by calling
            // the handler directly.
            if (matters.Count > 0)
                cmbMatters_SelectedIndexChanged(cmbMatters, EventArgs.Empty);
        }

        private async void cmbMatters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous matter's folder id is cleared before the new matter's filter is set.
            lxFoldersAndDocuments.SelectedFolderId = 0;
            // SelectedValue is the Value of the chosen DropDownItem, bound through ValueMember.
            lxFoldersAndDocuments.Filter = new MatterDocumentModel { MatterId = (int)cmbMatters.SelectedValue };
            await lxFoldersAndDocuments.SetFoldersAsync(lxFoldersAndDocuments.Filter);
        }

        private async void btnSearch_Click(object sender, EventArgs e)
        {
            string text = txtSearch.Text.Trim();
            if (text.Length == 0)
            {
                MessageBox.Show(MessageManager._ENTER_TEXT, "LxDocs");
                return;
            }

            // SelectedValue is null when the matter list came back empty.
            if (cmbMatters.SelectedValue == null)
            {
                MessageBox.Show(MessageManager._PLEASE_SELECT_MATTER, "LxDocs");
                return;
            }

            // Same matter as the combo box, plus the search text as Name.
            lxFoldersAndDocuments.Filter = new MatterDocumentModel { MatterId = (int)cmbMatters.SelectedValue, Name = text };
            await lxFoldersAndDocuments.SetFoldersAsync(lxFoldersAndDocuments.Filter);
        }

        /// <summary>
        /// Only fetches the document's details and shows its name; nothing is opened or downloaded
        /// here.
        /// </summary>
        private async void OpenDocument(long documentId, long matterDocumentId)
        {
            DocumentModel document = await _webRequest.GetDocumentDetails(documentId);
            lblStatus.Text = "Opened: " + document.Name;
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
            this.pnlTop = new Panel();
            this.cmbMatters = new ComboBox();
            this.txtSearch = new TextBox();
            this.btnSearch = new Button();
            this.lxFoldersAndDocuments = new LxFoldersAndDocumentsControl();
            this.pnlStatus = new Panel();
            this.lblStatus = new Label();
            this.progressBar1 = new ProgressBar();
            this.pnlTop.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbMatters
            // 
            this.cmbMatters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMatters.Location = new Point(8, 8);
            this.cmbMatters.Name = "cmbMatters";
            this.cmbMatters.Size = new Size(320, 24);
            this.cmbMatters.TabIndex = 0;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new Point(344, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(240, 22);
            this.txtSearch.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(592, 6);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(88, 28);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.cmbMatters);
            this.pnlTop.Controls.Add(this.txtSearch);
            this.pnlTop.Controls.Add(this.btnSearch);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(1163, 40);
            // 
            // lxFoldersAndDocuments
            // 
            this.lxFoldersAndDocuments.Dock = DockStyle.Fill;
            this.lxFoldersAndDocuments.Name = "lxFoldersAndDocuments";
            this.lxFoldersAndDocuments.TabIndex = 3;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(8, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "...";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.progressBar1.Location = new Point(955, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(200, 20);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.Visible = false;
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Controls.Add(this.progressBar1);
            this.pnlStatus.Dock = DockStyle.Bottom;
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new Size(1163, 28);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1163, 568);
            this.Controls.Add(this.lxFoldersAndDocuments);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlStatus);
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LxDocs";
            this.Load += new EventHandler(this.MainWindow_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
