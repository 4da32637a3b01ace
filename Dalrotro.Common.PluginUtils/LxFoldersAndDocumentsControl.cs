/*
 * A WinForms control that lists one matter's folders and documents, loaded through
 * WebRequestHelper, and lets the user browse, search, open, rename and upload. SetFoldersAsync (a
 * search or a matter listing) and GetSubFoldersAsync (one folder's contents) both end in
 * SetFoldersAndDocuments, which rebuilds the list. Folder rows get image index 1 and their int
 * FolderId as Tag, and document rows get their DocumentListModel as Tag; the handlers tell the two
 * apart that way. The host must set UserSession, Filter, SetSearchSummaryDelegate and
 * ShowProgressBarDelegate before any load, because they are used without null checks.
 * _selectedFolderId, _documentFilter and _selectedDocs are shared by the navigation, menu and
 * dialog handlers.
 */
using Dalrotro.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.ServiceHelper;
using Dalrotro.Common.Formatting;

namespace Dalrotro.Common.PluginUtils
{
    public partial class LxFoldersAndDocumentsControl : UserControl
    {
        /// <summary>
        /// One helper is created in the constructor and used for every server call in this control.
        /// </summary>
        WebRequestHelper _webRequest;
        #region Delegates
        public delegate void OpenDocument(long documentId, long matterDocumentId);
        /// <summary>
        /// The Open menu calls this after fetching the document, with no null check, so the host
        /// must set it before that menu is used.
        /// </summary>
        public OpenDocument OpenDocumentDelegate;

        public delegate void SetSearchSummary(string summary);
        /// <summary>
        /// Each SetFoldersAsync call passes "Loading..." here, and each list rebuild passes the
        /// item counts; it is never null-checked.
        /// </summary>
        public SetSearchSummary SetSearchSummaryDelegate;

        public delegate void ShowProgressBar(bool showProgress);
        /// <summary>
        /// Each load passes true here and SetFoldersAndDocuments passes false once the rows are
        /// built.
        /// </summary>
        public ShowProgressBar ShowProgressBarDelegate;

        public delegate void SetFolderName(int folderId, string folderName);
        /// <summary>
        /// A click on a focused folder row passes its id and text; a left-clicked folder row that
        /// is selected but not focused passes (0, "").
        /// </summary>
        public SetFolderName SetFolderNameDelegate;

        public delegate void GetSelectedDocuments(List<DocumentListModel> matterDocuments);
        /// <summary>
        /// This is the only host delegate that is null-checked; it gets the same _selectedDocs list
        /// instance each time.
        /// </summary>
        public GetSelectedDocuments GetSelectedDocDelegate;
        #endregion

        #region Properties
        /// <summary>
        /// Root reloads read MatterId from here, in GetSubFoldersAsync(0) and
        /// RefreshDocsAndFoldersAsync.
        /// </summary>
        public MatterDocumentModel Filter { get; set; }

        /// <summary>
        /// This holds the last document returned by MatterDocument and keeps returning it after the
        /// selection moves to a folder or is cleared.
        /// </summary>
        DocumentListModel _selectedMatterDocument;
        /// <summary>
        /// 0 means the matter's root. Clicks, double-clicks, back navigation and the
        /// SelectedFolderId setter change it.
        /// </summary>
        int _selectedFolderId = 0;

        /// <summary>
        /// This is the last filter given to SetFoldersAsync, and it stays null until the first
        /// load; the new folder, upload and refresh actions do nothing useful without it.
        /// </summary>
        MatterDocumentModel _documentFilter;

        public int SelectedFolderId
        {
            get
            {
                // A positive remembered id is returned as is.
                if (_selectedFolderId > 0)
                    return _selectedFolderId;
                else
                {
                    // Otherwise the getter reads the list view's own Tag, not a row's Tag, when a
                    // row with image index other than 2 is selected, and stores the result in the
                    // field.
                    if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].ImageIndex != 2
                        && Convert.ToInt32(lstFolders.Tag) > 0)
                    {
                        _selectedFolderId = Convert.ToInt32(lstFolders.Tag);
                    }
                    return _selectedFolderId;
                }
            }
            set
            {
                _selectedFolderId = value;
            }
        }

        /// <summary>
        /// Checked documents, kept in the order they were checked; Contains checks stop duplicates.
        /// </summary>
        private List<DocumentListModel> _selectedDocs = new List<DocumentListModel>();

        public void SetCheckboxPreference(bool showCheckBoxes)
        {
            // With checkboxes on, checking rows raises ItemChecked, which fills _selectedDocs.
            lstFolders.CheckBoxes = showCheckBoxes;
        }
        public DocumentListModel MatterDocument
        {
            get { 
                // Only a selected non-folder row with a Tag replaces the cached document.
                if(lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 
                    && lstFolders.SelectedItems[0].ImageIndex != 1 && lstFolders.SelectedItems[0].Tag != null)
                {
                    _selectedMatterDocument = (DocumentListModel)lstFolders.SelectedItems[0].Tag;
                }
                return _selectedMatterDocument;
            }
        }

        public bool ShowNewButton
        {
            set
            {
                btnNewFolder.Visible = value;
            }
        }

        /// <summary>
        /// This supplies CustomerId, UserId and OfficeAppType to loads, new folders, uploads and
        /// the open check.
        /// </summary>
        public SessionManager UserSession {get;set;}

        #endregion

        #region Constructor
        public LxFoldersAndDocumentsControl()
        {
            InitializeComponent();
            _webRequest = new WebRequestHelper();
        }
        #endregion

        #region GetSubFolders
        /// <summary>
        /// These void overloads exist so that they can be passed as NewFolderWindow.ReloadFolder.
        /// They await the reload, so the UI thread stays free to finish it.
        /// </summary>
        async void GetSubFolders()
        {
            await SetFoldersAsync(_documentFilter);
        }

        async void GetSubFolders(int folderId)
        {
            await GetSubFoldersAsync(folderId);
        }

        /// <summary>
        /// A positive id lists that folder; 0 or less lists the matter root using Filter.MatterId.
        /// Neither _selectedFolderId nor _documentFilter is changed here, so callers set the
        /// current folder themselves.
        /// </summary>
        public async Task GetSubFoldersAsync(int folderId)
        {
            DocumentListingModel foldersAndDoc;
            ShowProgressBarDelegate(true);
            if (folderId > 0)
                foldersAndDoc = await _webRequest.GetFoldersAndDocsByFolderId(folderId);
            else
                foldersAndDoc = await _webRequest.GetFoldersAndDocs(UserSession.CustomerId, Filter.MatterId, 0);


            // The column layout left by the last SetFoldersAsync call is kept, so after a search
            // the folder contents are shown with the search columns.
            SetFoldersAndDocuments(foldersAndDoc.Folders, foldersAndDoc.MatterDocuments);
        }
        #endregion

        /// <summary>
        /// Rows are matched by reference, because Tag is typed object. The list is then also
        /// cleaned directly, whether or not unchecking raised ItemChecked.
        /// </summary>
        public void RemoveDocument(DocumentListModel document)
        {
            foreach (ListViewItem item in lstFolders.Items)
            {
                if(item.ImageIndex != 1 && item.Tag == document)
                    item.Checked = false;
            }

            if (_selectedDocs.Contains(document))
                _selectedDocs.Remove(document);
        }

        #region SetFoldersAsync
        /// <summary>
        /// The filter passed in becomes the remembered filter, and its Document is replaced with
        /// one holding CustomerId and the search text from the filter's Name. The caller's object
        /// is changed.
        /// </summary>
        public async Task SetFoldersAsync(MatterDocumentModel filter)
        {
            _documentFilter = filter;
            // This replaces Document on the caller's object, so a reused filter keeps its Name as
            // the search text.
            filter.Document = new DocumentModel { CustomerId = UserSession.CustomerId, Name = filter.Name };

            // The old rows are cleared before the request so stale entries are not shown while it
            // runs.
            lstFolders.Items.Clear();
            lstFolders.SuspendLayout();

            // The presence of colMatter marks all three search columns as present.
            bool extraColumnsExists = lstFolders.Columns.ContainsKey("colMatter");
            if(string.IsNullOrEmpty(filter.Document.Name) & extraColumnsExists) {
                lstFolders.Columns.Remove(lstFolders.Columns["colFolder"]);
                lstFolders.Columns.Remove(lstFolders.Columns["colMatter"]);
                lstFolders.Columns.Remove(lstFolders.Columns["colClient"]);
            }

            // Folder goes in at index 1 so a search row reads Name, Folder, Created By, Date,
            // Size, Matter, Client, matching the seven values SetFoldersAndDocuments builds.
            if(!string.IsNullOrEmpty(filter.Document.Name) && !extraColumnsExists) {
                lstFolders.Columns.Insert(1, new ColumnHeader() { Name = "colFolder", Text = "Folder" });
                lstFolders.Columns.Add(new ColumnHeader() { Name = "colMatter", Text = "Matter" });
                lstFolders.Columns.Add(new ColumnHeader() { Name = "colClient", Text = "Client" });
            }            

            lstFolders.ResumeLayout();

            SetSearchSummaryDelegate("Loading. Please Wait.....");
            ShowProgressBarDelegate(true);
            // This empty default means no search text and MatterId 0 leave the list empty with
            // counts of 0.
            DocumentListingModel foldersAndDocs = new DocumentListingModel { Folders = new List<FolderModel>(), MatterDocuments = new List<DocumentListModel>() };
            if (!string.IsNullOrEmpty(filter.Document.Name))
            {
                filter.Document.SearchExtension = "";
                foldersAndDocs = await _webRequest.SearchDocuments(filter);

            }
            else if (string.IsNullOrEmpty(filter.Document.Name) && filter.MatterId > 0)
            {
                // A null or non-positive FolderId becomes 0, the root; for example, null gives 0
                // and 7 gives 7.
                int folderId = filter.FolderId.HasValue && filter.FolderId.Value > 0 ? filter.FolderId.Value : 0;
                foldersAndDocs = await _webRequest.GetFoldersAndDocs(UserSession.CustomerId, filter.MatterId, folderId);
            }
            
            SetFoldersAndDocuments(foldersAndDocs.Folders, foldersAndDocs.MatterDocuments);
        }

        /// <summary>
        /// Folders are added before documents. Folder rows always have four values with "-" as the
        /// size. For example, 3 folders and 5 documents send "Item(s): 8 | Folder(s): 3 |
        /// Document(s): 5" to the host and show "8 item | Folder(s): 3 | Doc(s): 5" on the label.
        /// </summary>
        void SetFoldersAndDocuments(List<FolderModel> folders, List<DocumentListModel> matterDocuments)
        {
            lstFolders.Items.Clear();
            int folderCount = 0, docCount = 0;
            ListViewItem item;
            if (folders != null && folders.Count > 0)
            {
                folderCount = folders.Count;
                foreach (var folder in folders)
                {
                    item = new ListViewItem(new string[] {folder.Name, folder.User != null ? folder.User.FullName : "", DateFormatter.DateToDisplay(folder.CreatedDate),
                                "-"},1);
                    item.Tag = folder.FolderId;
                    lstFolders.Items.Add(item);
                }

            }

            if (matterDocuments != null && matterDocuments.Count > 0)
            {
                docCount = matterDocuments.Count;
                foreach (var doc in matterDocuments)
                {
                    // The row shape follows the current columns, so document rows have seven
                    // values while the search columns are present and four otherwise.
                    bool extraColExists = lstFolders.Columns.ContainsKey("colMatter");
                    if(!extraColExists) {
                        item = new ListViewItem(new string[] { doc.DocumentName, doc.UploadedBy,
                        DateFormatter.DateToDisplay(doc.UploadedDate), doc.DocumentSizeDisplay}, PluginUtils.GetImageIndex(doc.DocumentName));
                    }
                    else {
                        item = new ListViewItem(new string[] { doc.DocumentName, doc.ParentFolderName, doc.UploadedBy,
                        DateFormatter.DateToDisplay(doc.UploadedDate), doc.DocumentSizeDisplay, doc.MatterCode, doc.ContactName}, PluginUtils.GetImageIndex(doc.DocumentName));
                    }
                    

                    item.Tag = doc;
                    lstFolders.Items.Add(item);
                }
            }

            string text = string.Format("Item(s): {0} | Folder(s): {1} | Document(s): {2}",
                                                        folderCount + docCount, folderCount, docCount);

            lblSummary.Text = string.Format("{0} item | Folder(s): {1} | Doc(s): {2}", folderCount + docCount, folderCount, docCount);
            SetSearchSummaryDelegate(text);
            ShowProgressBarDelegate(false);
        }

        #endregion

        /// <summary>
        /// A left click on a folder row records it only if the row is focused. A right click
        /// records a folder from an int Tag, then shows the document items or only Rename Folder
        /// depending on the focused row's image index, and opens the menu at the cursor.
        /// </summary>
        private void lstFolders_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].ImageIndex == 1)
                    {
                        if (lstFolders.SelectedItems[0].Focused)
                        {
                            _selectedFolderId = (int)lstFolders.SelectedItems[0].Tag;
                            SetFolderNameDelegate(_selectedFolderId, lstFolders.FocusedItem.Text);
                        }
                        else
                        {
                            lstFolders.SelectedItems[0].Focused = false;
                            SetFolderNameDelegate(0, "");
                        }
                    }
                    break;

                case MouseButtons.Right:
                    if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].Focused)
                    {
                        if (lstFolders.SelectedItems[0].Tag.GetType() == typeof(int))
                        {
                            _selectedFolderId = (int)lstFolders.SelectedItems[0].Tag;
                            SetFolderNameDelegate(_selectedFolderId, lstFolders.FocusedItem.Text);
                        }
                    }

                    // With no row selected the else branch runs, so Rename Folder acts on whatever
                    // _selectedFolderId already holds.
                    if (lstFolders.SelectedItems!= null && lstFolders.SelectedItems.Count > 0 && lstFolders.FocusedItem.ImageIndex != 1)
                    {
                        renameFolderToolStripMenuItem.Visible = false;
                        renameDocumentToolStripMenuItem.Visible = true;

                        openToolStripMenuItem.Visible = true;
                        viewRevisionsToolStripMenuItem.Visible = true;
                        toolStripViewInfo.Visible = true;

                    }
                    else
                    {
                        renameFolderToolStripMenuItem.Visible = true;
                        renameDocumentToolStripMenuItem.Visible = false;
                        openToolStripMenuItem.Visible = false;
                        viewRevisionsToolStripMenuItem.Visible = false;
                        toolStripViewInfo.Visible = false;
                    }
                    contextMenuStrip1.Show(Cursor.Position);
                    break;
            }
        }

        /// <summary>
        /// Only folder rows navigate. A row with a Tag and an image other than 1 returns here, and
        /// a missing Tag gives id 0, which also returns.
        /// </summary>
        private async void lstFolders_DoubleClick(object sender, EventArgs e)
        {
            if (lstFolders.FocusedItem != null && lstFolders.FocusedItem.Tag != null && lstFolders.FocusedItem.ImageIndex != 1)
                return;

            int folderId = lstFolders.FocusedItem != null && lstFolders.FocusedItem.Tag != null ? Convert.ToInt32(lstFolders.FocusedItem.Tag) : 0;
            if (folderId == 0)
                return;

            if (lstFolders.SelectedItems == null)
                return;

            if (lstFolders.SelectedItems.Count == 0)
                return;

            // The current folder is set and announced before the contents load.
            string folderName = lstFolders.FocusedItem.Text;
            _selectedFolderId = folderId;
            SetFolderNameDelegate(folderId, folderName);
            await GetSubFoldersAsync(folderId);
        }

        private async void btnBack_Click(object sender, EventArgs e)
        {
            await RefreshDocsAndFoldersAsync();
        }

        /// <summary>
        /// Back asks the server for the current folder's parent. A parent with a positive id
        /// becomes current after its contents load; otherwise the matter root is reloaded with a
        /// fresh filter, which replaces _documentFilter and drops any search text and search
        /// columns.
        /// </summary>
        public async Task RefreshDocsAndFoldersAsync()
        {
            if (this.SelectedFolderId > 0)
            {
                var parentFolder = await _webRequest.GetParentFolder(this.SelectedFolderId);
                if (parentFolder != null && parentFolder.FolderId > 0)
                {
                    await GetSubFoldersAsync(parentFolder.FolderId);
                    this.SelectedFolderId = parentFolder.FolderId;
                }
                else
                {
                    await SetFoldersAsync(new MatterDocumentModel { MatterId = this.Filter.MatterId, FolderId = 0 });
                    this.SelectedFolderId = 0;
                }
            }
            else
            {
                await SetFoldersAsync(new MatterDocumentModel { MatterId = this.Filter.MatterId, FolderId = 0 });
                this.SelectedFolderId = 0;
            }
        }

        /// <summary>
        /// Rows whose DocumentListModel has DocumentId 0 are ignored. The row text, which is the
        /// document name, is checked against the session's Office application type before anything
        /// is fetched.
        /// </summary>
        private async void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstFolders.SelectedItems == null)
                return;

            if (lstFolders.SelectedItems.Count == 0)
                return;

            long documentId = lstFolders.SelectedItems[0].Tag != null ? ((DocumentListModel)lstFolders.SelectedItems[0].Tag).DocumentId : 0;
            if (documentId == 0)
                return;

            long matterDocumentId = ((DocumentListModel)lstFolders.SelectedItems[0].Tag).MatterDocumentId;
            string documentName = lstFolders.SelectedItems[0].Text;
            bool allowedToOpen = PluginUtils.IsThisFileAllowedToOpen(documentName, UserSession.OfficeAppType);
            
            if(!allowedToOpen)
            {
                MessageBox.Show("Can't Open. Not a valid " + UserSession.OfficeAppType.ToString() + " document.", "LxDocs");
                return;
            }

            // GetMatterDocument is awaited before the host is told the ids; its return value is
            // not used here.
            await _webRequest.GetMatterDocument(matterDocumentId);
            OpenDocumentDelegate(documentId, matterDocumentId);
        }

        private void toolStripViewInfo_Click(object sender, EventArgs e)
        {
            if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].ImageIndex != 1)
            {
                DocumentListModel doc = (DocumentListModel)lstFolders.SelectedItems[0].Tag;
                ViewItemInfo viewItemInfo = new ViewItemInfo(doc);
                // This is a modal dialog, whereas View Revisions opens a window that does not
                // block.
                viewItemInfo.ShowDialog();
            }
        }

        private void viewRevisionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].ImageIndex != 1)
            {
                DocumentListModel doc = (DocumentListModel)lstFolders.SelectedItems[0].Tag;
                DocumentRevisions revisions = new DocumentRevisions(doc);
                revisions.Show();
            }
        }

        private void lstFolders_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The new folder goes under _selectedFolderId (0 means the root) of the remembered
        /// filter's matter, and the dialog reloads this control through GetSubFolders.
        /// </summary>
        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            if (_documentFilter != null && _documentFilter.MatterId > 0)
            {
                NewFolderWindow newFolder = new NewFolderWindow(new FolderModel
                {
                    CreatedBy = UserSession.UserId,
                    MatterId = _documentFilter.MatterId,
                    ParentFolderId = _selectedFolderId
                });
                newFolder.ReloadFolderDelegate = new NewFolderWindow.ReloadFolder(GetSubFolders);
                newFolder.ShowDialog();
            }
            else
                MessageBox.Show("Please select any matter to create a new folder.", "LxDocs");

        }

        private async void btnRefresh_Click(object sender, EventArgs e)
        {
            await RefreshDocumentsAsync();
        }

        void RefreshDocuments()
        {
            // The Task constructor takes an Action here, so the returned Task is discarded.
            // RunSynchronously returns once RefreshDocumentsAsync reaches its first await that
            // does not complete at once, and the rest of the reload continues later.
            Task task = new Task(() => RefreshDocumentsAsync());
            task.RunSynchronously();
        }
        /// <summary>
        /// The current folder is reloaded if one is set; otherwise the last filter is run again,
        /// including its search text. Nothing happens without a matter.
        /// </summary>
        async Task RefreshDocumentsAsync()
        {
            if (_documentFilter != null && _documentFilter.MatterId > 0)
            {
                if (_selectedFolderId > 0)
                    await GetSubFoldersAsync(_selectedFolderId);
                else
                    await SetFoldersAsync(_documentFilter);
            }
        }

        private async void renameDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The name is read from the server so the rename dialog starts from the stored name,
            // not the row text; the row itself is not updated here.
            long documentId = lstFolders.SelectedItems[0].Tag != null ? ((DocumentListModel)lstFolders.SelectedItems[0].Tag).DocumentId : 0;
            DocumentModel model = await _webRequest.GetDocumentDetails(documentId);

            if (lstFolders.SelectedItems != null && lstFolders.SelectedItems.Count > 0 && lstFolders.SelectedItems[0].ImageIndex != 1)
            {
                DocumentListModel matterDoc = (DocumentListModel)lstFolders.SelectedItems[0].Tag;
                matterDoc.DocumentName = model.Name;
                RenameDocument renameDoc = new RenameDocument(matterDoc);
                renameDoc.ShowDialog();
            }
        }

        private void renameFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This renames the last folder recorded by a click, which may differ from the selected
            // row.
            NewFolderWindow renameFolder = new NewFolderWindow(_selectedFolderId);
            renameFolder.ReloadFolderDelegate = new NewFolderWindow.ReloadFolder(GetSubFolders);
            renameFolder.ShowDialog();
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (_documentFilter == null)
            {
                MessageBox.Show("You've not selected any matter to upload the document.");
            }
            else if (_documentFilter.MatterId == 0)
            {
                MessageBox.Show("You've not selected any matter to upload the document.");
            }
            else
            {
                // The upload goes into SelectedFolderId, and the dialog refreshes this list
                // afterwards through RefreshDocuments.
                UploadDoc upload = new UploadDoc(_documentFilter.MatterId, this.SelectedFolderId, this.UserSession);
                upload.ReloadDocsAndFoldersDelegate = new UploadDoc.ReloadDocsAndFolders(RefreshDocuments);
                upload.ShowDialog();
            }
        }

        private void lstFolders_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Folder rows are skipped, so only DocumentListModel tags reach the cast below.
            if (e.Item.ImageIndex == 1)
                return;

            bool isChecked = e.Item.Checked;
            DocumentListModel doc = (DocumentListModel)e.Item.Tag;

            if (isChecked)
            {
                if (!_selectedDocs.Contains(doc))
                    _selectedDocs.Add(doc);
            }
            else
            {
                if (_selectedDocs.Contains(doc))
                    _selectedDocs.Remove(doc);
            }

            if (GetSelectedDocDelegate != null)
                GetSelectedDocDelegate(_selectedDocs);
        }
    }
}
