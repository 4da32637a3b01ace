/*
 * Exercises LxFoldersAndDocumentsControl the way a host does, then checks what the list, labels,
 * dialogs and host delegates show. Each test calls Browse to build a fresh control on a shown
 * form, with every host delegate appending to a list that later assertions read. The tests drive
 * the control through mouse events invoked by reflection, button clicks and context-menu items,
 * then poll with Ui.Until until the row names reach an expected string. For dialogs the control
 * opens modally, a Ui.OnDialog handler is registered before the click that opens the dialog, and
 * its task is awaited afterwards. _web reads and changes service data directly, outside the
 * control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.PluginUtils;
using Dalrotro.Common.ServiceHelper;
using Xunit;

namespace Dalrotro.Common.Tests
{
    /// <summary>
    /// The control's jobs as a host runs them, with its dialogs as the control opens them, against
    /// the document service stand-in.
    /// </summary>
    public class ControlTests : StandInTest
    {
        /// <summary>
        /// Talks to the service directly, both to change data before a refresh and to check what a
        /// dialog saved.
        /// </summary>
        readonly WebRequestHelper _web = new WebRequestHelper();
        /// <summary>
        /// Each list below records, in call order, the calls the control makes to one host
        /// delegate.
        /// </summary>
        readonly List<string> _summaries = new List<string>();
        readonly List<bool> _progress = new List<bool>();
        readonly List<string> _folderNames = new List<string>();
        readonly List<string> _opened = new List<string>();
        /// <summary>
        /// Replaced with a fresh list on every GetSelectedDocDelegate call, so it always holds the
        /// latest ticked set the host received.
        /// </summary>
        List<DocumentListModel> _ticked;
        /// <summary>
        /// Reassigned by each Browse call; the helpers below always act on the latest control.
        /// </summary>
        LxFoldersAndDocumentsControl _control;

        /// <summary>
        /// Places the control on a shown window with the host's delegates and session, and lists
        /// the matter's root.
        /// </summary>
        async Task Browse(int matterId, string search = null)
        {
            _control = new LxFoldersAndDocumentsControl { Dock = DockStyle.Fill };
            _control.UserSession = new SessionManager { UserId = 1, CustomerId = 1, FirstName = "Alice", OfficeAppType = OfficeApplicationType.Word };
            _control.SetSearchSummaryDelegate = _summaries.Add;
            _control.ShowProgressBarDelegate = _progress.Add;
            _control.SetFolderNameDelegate = (id, name) => _folderNames.Add(id + " " + name);
            _control.OpenDocumentDelegate = (documentId, matterDocumentId) => _opened.Add(documentId + " " + matterDocumentId);
            _control.GetSelectedDocDelegate = docs => _ticked = docs.ToList();
            var host = new Form { Width = 1200, Height = 600 };
            host.Controls.Add(_control);
            host.Show();
            // Name carries the search text; when it is null the matter's root folder is listed,
            // and when it is set the listing holds matches, as the search test shows.
            _control.Filter = new MatterDocumentModel { MatterId = matterId, Name = search };
            await _control.SetFoldersAsync(_control.Filter);
        }

        /// <summary>
        /// Looked up again on every access, so it always refers to the control's current ListView.
        /// </summary>
        ListView List { get { return Ui.Get<ListView>(_control, "lstFolders"); } }

        /// <summary>
        /// Row texts are joined in display order, so a comparison checks both the set of rows and
        /// their order, e.g. folders before documents.
        /// </summary>
        string Names { get { return string.Join(", ", List.Items.Cast<ListViewItem>().Select(i => i.Text)); } }

        ListViewItem Item(string name)
        {
            // Single throws if no row, or more than one row, has this text, so a missing or
            // duplicated name fails the test here.
            return List.Items.Cast<ListViewItem>().Single(i => i.Text == name);
        }

        async Task Open(string folder, string expected)
        {
            ListViewItem item = Item(folder);
            item.Selected = item.Focused = true;
            // OnDoubleClick is protected, so it is invoked by reflection to raise DoubleClick on
            // the selected, focused row without a real mouse.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(List, new object[] { EventArgs.Empty });
            // Opening loads asynchronously, so the method waits until the listing matches the
            // folder's expected contents.
            await Ui.Until(() => Names == expected);
        }

        /// <summary>
        /// Right-clicks the row (or empty space for null) and clicks the context menu item.
        /// </summary>
        void Menu(string name, string menuItem)
        {
            // Selects only the named row; a null name leaves no row selected, so the action sees
            // an empty selection.
            foreach (ListViewItem row in List.Items) row.Selected = row.Text == name;
            if (name != null) Item(name).Focused = true;
            // Raises a right-button MouseClick at (5,5) through the protected OnMouseClick, as the
            // earlier double-click does.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(List, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            // The menu is closed so it does not stay open, and the item's handler is then run
            // directly by PerformClick.
            Ui.Get<ContextMenuStrip>(_control, "contextMenuStrip1").Close();
            Ui.Get<ToolStripMenuItem>(_control, menuItem).PerformClick();
        }

        static async Task Save(Form dialog, string box, string text, string button, string message)
        {
            Ui.Get<TextBox>(dialog, box).Text = text;
            Ui.Click(dialog, button);
            Label label = Ui.Get<Label>(dialog, "validateErrorMessage");
            // StartsWith allows extra text after the expected prefix, such as the further names in
            // a longer message.
            await Ui.Until(() => label.Text.StartsWith(message));
        }

        [Fact]
        public void BrowseListsTheMatterRootWithCountsForTheHost()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                // The control's image list must hold 17 images, so that the row image indices
                // checked below are valid.
                Assert.Equal(17, Ui.Get<ImageList>(_control, "imageList1").Images.Count);
                Assert.Equal("Pleadings, Correspondence, Engagement letter.docx, Case budget.xlsx", Names);
                // Folders use image 1, a .docx uses 4 and a .xlsx uses 2.
                Assert.Equal(new[] { 1, 1, 4, 2 }, List.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                Assert.Equal(new[] { "Engagement letter.docx", "Alice Archer", "10/01/2026", "24.50 KB" }, Item("Engagement letter.docx").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // The control's own label and the host's summary give the same counts in different
                // wording.
                Assert.Equal("4 item | Folder(s): 2 | Doc(s): 2", Ui.Get<Label>(_control, "lblSummary").Text);
                Assert.Equal("Item(s): 4 | Folder(s): 2 | Document(s): 2", _summaries.Last());
                // The progress bar is shown once and hidden once for a single listing.
                Assert.Equal(new[] { true, false }, _progress);
            });
        }

        [Fact]
        public void FoldersOpenGoBackToTheParentAndRefresh()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                await Open("Pleadings", "Drafts, Statement of claim.docx");
                await Open("Drafts", "Defence draft.docx");
                // Each opened folder reports its id and name to the host; going back reports
                // nothing.
                Assert.Equal(new[] { "1 Pleadings", "2 Drafts" }, _folderNames);

                Ui.Click(_control, "btnBack");
                await Ui.Until(() => Names == "Drafts, Statement of claim.docx");
                Ui.Click(_control, "btnBack");
                await Ui.Until(() => Names == "Pleadings, Correspondence, Engagement letter.docx, Case budget.xlsx");

                // The rename goes straight to the service, so the new name can only appear after
                // Refresh fetches the listing again.
                await _web.RenameDocument(2, "Costs.xlsx");
                Ui.Click(_control, "btnRefresh");
                await Ui.Until(() => Names == "Pleadings, Correspondence, Engagement letter.docx, Costs.xlsx");
            });
        }

        [Fact]
        public void SearchListsMatchesWithFolderMatterAndClientUntilBack()
        {
            Ui.Run(async () =>
            {
                await Browse(2, "AGREEMENT");
                Assert.Equal("Share purchase agreement.docx, Signed agreement.pdf", Names);
                Assert.Equal(new[] { "Signed agreement.pdf", "Signed", "Bob Baker", "20/02/2026", "2.00 MB", "COR-002", "Contoso Ltd" },
                    Item("Signed agreement.pdf").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // Search results have three more columns than a folder listing: Folder, Matter and
                // Client.
                Assert.Equal(new[] { "Name", "Folder", "Created By", "Date", "Size", "Matter", "Client" }, List.Columns.Cast<ColumnHeader>().Select(c => c.Text));

                Ui.Click(_control, "btnBack");
                await Ui.Until(() => Names == "Contracts, Term sheet.pdf");
                // Going back from the search restores the matter's root listing and its 4 columns.
                Assert.Equal(4, List.Columns.Count);
            });
        }

        [Fact]
        public void NewFolderIsCreatedInTheOpenFolderUnlessItsNameIsEmptyOrTaken()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                await Open("Pleadings", "Drafts, Statement of claim.docx");
                Task dialog = Ui.OnDialog<NewFolderWindow>(async form =>
                {
                    // A name made only of spaces counts as empty.
                    await Save(form, "txtFolderName", "  ", "btnSave", "Folder name required.");
                    // "drafts" collides with the existing "Drafts", so the name check ignores
                    // case.
                    await Save(form, "txtFolderName", "drafts", "btnSave", "There already exists a folder named 'drafts'.");
                    Ui.Get<TextBox>(form, "txtFolderName").Text = "Motions";
                    Ui.Click(form, "btnSave");
                    await Ui.Until(() => form.IsDisposed);
                });
                Ui.Click(_control, "btnNewFolder");
                await dialog;
                // The new folder is sorted in among the folders, ahead of the documents.
                await Ui.Until(() => Names == "Drafts, Motions, Statement of claim.docx");
            });
        }

        [Fact]
        public void RenameFolderShowsTheNewNameAndNeedsASelectedFolder()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                Task dialog = Ui.OnDialog<NewFolderWindow>(form =>
                {
                    // With no row selected, the rename dialog opens already showing this error and
                    // is closed without saving.
                    Assert.Equal("No folder is selected.", Ui.Get<Label>(form, "validateErrorMessage").Text);
                    Ui.Click(form, "btnClose");
                    return Task.CompletedTask;
                });
                Menu(null, "renameFolderToolStripMenuItem");
                await dialog;

                dialog = Ui.OnDialog<NewFolderWindow>(async form =>
                {
                    // NewFolderWindow also serves for renaming and is filled in with the selected
                    // folder's current name.
                    Assert.Equal("Correspondence", Ui.Get<TextBox>(form, "txtFolderName").Text);
                    Ui.Get<TextBox>(form, "txtFolderName").Text = "Letters";
                    Ui.Click(form, "btnSave");
                    await Ui.Until(() => form.IsDisposed);
                });
                Menu("Correspondence", "renameFolderToolStripMenuItem");
                await dialog;
                await Ui.Until(() => Names == "Pleadings, Letters, Engagement letter.docx, Case budget.xlsx");
            });
        }

        [Fact]
        public void RenameDocumentKeepsTheExtensionAndRefusesEmptyAndTakenNames()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                // A rename the service refuses, of a document it no longer holds, keeps the dialog open.
                // Shown first: a dialog shown right after another closes may still be inside the
                // closed one's modal loop, which Mono then ends at once.
                Task dialog = Ui.OnDialog<RenameDocument>(async form =>
                {
                    await Save(form, "txtDocumentName", "Memo", "btnSaveName", "The document could not be renamed to 'Memo.docx'.");
                    Ui.Click(form, "btnClose");
                });
                // Document 99 is not held by the service, so the save is refused and the message
                // is expected with the extension appended.
                new RenameDocument(new DocumentListModel { DocumentId = 99, MatterId = 1, DocumentName = "Removed.docx" }).ShowDialog();
                await dialog;

                dialog = Ui.OnDialog<RenameDocument>(async form =>
                {
                    // The box shows the name without its extension; on save ".docx" is appended
                    // again, as the later check on the service confirms.
                    Assert.Equal("Engagement letter", Ui.Get<TextBox>(form, "txtDocumentName").Text);
                    await Save(form, "txtDocumentName", " ", "btnSaveName", "Document name required.");
                    // The taken-name check ignores case, matching "engagement LETTER.docx" against
                    // "Engagement letter.docx".
                    await Save(form, "txtDocumentName", "engagement LETTER", "btnSaveName", "There alredy exists a document named 'engagement LETTER.docx'.");
                    Ui.Get<TextBox>(form, "txtDocumentName").Text = "Letter of engagement";
                    Ui.Click(form, "btnSaveName");
                    await Ui.Until(() => form.IsDisposed);
                });
                Menu("Engagement letter.docx", "renameDocumentToolStripMenuItem");
                await dialog;
                Assert.Equal("Letter of engagement.docx", (await _web.GetDocumentDetails(1)).Name);
            });
        }

        [Fact]
        public void ViewRevisionsListsEachRevision()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                await Open("Pleadings", "Drafts, Statement of claim.docx");
                Menu("Statement of claim.docx", "viewRevisionsToolStripMenuItem");
                // Menu returns only after the click handler has run, so the revisions window must
                // be shown without blocking; it is then found among the open forms.
                DocumentRevisions revisions = Application.OpenForms.OfType<DocumentRevisions>().Single();
                DataGridView grid = Ui.Get<DataGridView>(revisions, "dataGridView1");
                // Columns 0, 1 and 3 hold the name, author and size; column 2 holds the date as a
                // DateTime value, checked next.
                Assert.Equal(new[] { "Statement of claim.docx Alice Archer 52.0", "Statement of claim.docx Bob Baker 56.0" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value + " " + r.Cells[3].Value));
                Assert.Equal(new DateTime(2026, 2, 1, 10, 0, 0), grid.Rows[0].Cells[2].Value);
                Assert.Equal("2 Revisions", Ui.Get<Label>(revisions, "lblMessage").Text);
                Ui.Click(revisions, "btnClose");
                // Closing the revisions window also disposes it.
                Assert.True(revisions.IsDisposed);
            });
        }

        [Fact]
        public void ViewInfoShowsTheDocumentDetails()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                string[] shown = null;
                Task dialog = Ui.OnDialog<ViewItemInfo>(form =>
                {
                    // The label texts are captured while the dialog is open and asserted after it
                    // closes, so a failed assertion cannot leave the modal dialog open.
                    shown = new[] { "lblName", "lblSize", "lblUploadedBy", "lblUploadedDate", "lblMatter", "lblClient", "lblRevisions", "lblLocked" }
                        .Select(label => Ui.Get<Label>(form, label).Text).ToArray();
                    Ui.Click(form, "btnClose");
                    return Task.CompletedTask;
                });
                Menu("Engagement letter.docx", "toolStripViewInfo");
                await dialog;
                Assert.Equal(new[] { "Engagement letter.docx", "24.50 KB", "Alice Archer", "10/01/2026", "LIT-001 - Northwind v Tailspin", "Northwind Traders", "1", "No" }, shown);
            });
        }

        [Fact]
        public void UploadSendsNewFilesToTheOpenFolderAndRefusesTakenNamesAndMissingDescriptions()
        {
            // A unique temporary folder holds a 2048-byte new file and a file whose name is
            // already used in Pleadings.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string notice = Path.Combine(folder, "Notice.docx"), taken = Path.Combine(folder, "Statement of claim.docx");
            File.WriteAllBytes(notice, new byte[2048]);
            File.WriteAllBytes(taken, new byte[10]);
            Ui.Run(async () =>
            {
                await Browse(1);
                // Set after Browse on the control's session, so the upload dialog now requires a
                // description.
                _control.UserSession.DocumentDescriptionRequired = true;
                await Open("Pleadings", "Drafts, Statement of claim.docx");
                Task dialog = Ui.OnDialog<UploadDoc>(async form =>
                {
                    ListBox files = Ui.Get<ListBox>(form, "lstFiles");
                    files.Items.AddRange(new object[] { notice, taken });
                    await Save(form, "txtDescription", "", "btnUpload", "Description required.");
                    await Save(form, "txtDescription", "Served notice", "btnUpload", "Already exists: Statement of claim.docx");
                    // The refused attempt uploads nothing, not even the file whose name was free.
                    Assert.False(await _web.DocumentExistsAsync(1, 1, "Notice.docx"));
                    files.Items.Remove(taken);
                    Ui.Click(form, "btnUpload");
                    await Ui.Until(() => form.IsDisposed);
                });
                Ui.Click(_control, "btnUpload");
                await dialog;
                await Ui.Until(() => Names == "Drafts, Statement of claim.docx, Notice.docx");
                // The service returns the new matter document under id 10.
                MatterDocumentModel uploaded = await _web.GetMatterDocument(10);
                // The 2048-byte file is recorded with size 2, the size in KB, and its full byte
                // content is sent, in the open folder with the description.
                Assert.Equal(new object[] { "Notice.docx", 1, "Served notice", 2m, 2048 },
                    new object[] { uploaded.Document.Name, uploaded.FolderId, uploaded.Description, uploaded.Document.Size, uploaded.Document.FileByteArray.Length });
            });
            // Cleanup runs only after Ui.Run has returned.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OpenHandsAllowedDocumentsToTheHostAndRefusesOthers()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                Menu("Engagement letter.docx", "openToolStripMenuItem");
                await Ui.Until(() => _opened.Count == 1);
                // The host receives the document id and the matter document id, here both 1.
                Assert.Equal("1 1", _opened.Single());

                // The .xlsx is not handed to the host; a form titled "LxDocs" is shown instead and
                // closed by the handler.
                Task message = Ui.OnDialog<Form>(form => { form.Close(); return Task.CompletedTask; }, "LxDocs");
                Menu("Case budget.xlsx", "openToolStripMenuItem");
                await message;
                Assert.Single(_opened);
            });
        }

        [Fact]
        public void TickedDocumentsReachTheHostUntilRemoved()
        {
            Ui.Run(async () =>
            {
                await Browse(1);
                // Checkboxes must be turned on before rows can be ticked.
                _control.SetCheckboxPreference(true);
                Item("Pleadings").Checked = true;
                Item("Engagement letter.docx").Checked = true;
                Item("Case budget.xlsx").Checked = true;
                // Ticked folders are not passed to the host; only the ticked documents are, in row
                // order.
                Assert.Equal(new[] { "Engagement letter.docx", "Case budget.xlsx" }, _ticked.Select(d => d.DocumentName));

                Item("Case budget.xlsx").Checked = false;
                _control.RemoveDocument((DocumentListModel)Item("Engagement letter.docx").Tag);
                // Unticking one document and removing the other leaves the host with an empty
                // list, and the removed document's row is no longer ticked.
                Assert.Empty(_ticked);
                Assert.False(Item("Engagement letter.docx").Checked);
            });
        }
    }
}
