using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dalrotro.Common.Configuration;
using Dalrotro.Common.Data;
using Dalrotro.Common.ServiceHelper;
using Xunit;

namespace Dalrotro.Common.Tests
{
    /// <summary>
    /// WebRequestHelper as a caller uses it, against the document service stand-in.
    /// </summary>
    public class ServiceTests : StandInTest
    {
        readonly WebRequestHelper _web = new WebRequestHelper();

        [Fact]
        public async Task SignInGivesTheUserWithTheFirmOnlyForTheRightPassword()
        {
            UserModel user = await _web.ValidateUserAsync("alice", "alice-pass");
            Assert.Equal("Alice Archer", user.FullName);
            Assert.Equal("Harbour Street Chambers", user.Customer.Name);
            // A wrong password yields null rather than an exception.
            Assert.Null(await _web.ValidateUserAsync("alice", "wrong"));
            // An unknown user also yields null.
            Assert.Null(await _web.ValidateUser("nobody", "alice-pass"));
        }

        [Fact]
        public async Task AccountSettingsAreSeenOnTheNextSignIn()
        {
            // User 2 is Bob, as the sign-in below confirms.
            await _web.UpdateOfficePluginPath(2, "/opt/lx/plugin");
            // The add-in flag is set per application, with the enum sent as its integer value.
            await _web.EnableOfficeAddIn(2, (int)OfficeApplicationType.Excel, true);
            await _web.EnableOfficeAddIn(2, (int)OfficeApplicationType.Word, false);

            UserModel user = await _web.ValidateUser("bob", "bob-pass");
            Assert.Equal("/opt/lx/plugin", user.MSOfficePluginPath);
            Assert.True(user.EnableMSExcelAddIn);
            Assert.False(user.EnableMSWordAddIn);
        }

        [Fact]
        public async Task ALockRefusesOthersTakesTheirRequestsAndReleasesNamingThem()
        {
            // An access request on an unlocked document is refused.
            Assert.False(await _web.CreateDocumentAccessRequest(3, 2));
            Assert.True(await _web.SetDocumentLock(3, 1));
            Assert.False(await _web.SetDocumentLock(3, 2));
            // Once Alice (user 1) holds the lock, Bob's request is accepted.
            Assert.True(await _web.CreateDocumentAccessRequest(3, 2));
            Assert.Equal("Alice Archer", (await _web.GetMatterDocument(3)).LockedByUser.FullName);

            // The pending requesters' names are returned. A second call returns an empty string,
            // because the requests were consumed.
            Assert.Equal("Bob Baker", await _web.UpdateDocumentRequests(3));
            Assert.Equal("", await _web.UpdateDocumentRequests(3));
            string guid = (await _web.GetMatterDocument(3)).GUID;
            // The lock is looked up by GUID this time. Bob's lock now succeeds where it failed
            // above, which shows the earlier call also released Alice's lock.
            Assert.True(await _web.SetDocumentLockByMatterDocumentGuid(guid, 2));
            Assert.Equal(2, (await _web.GetMatterDocument(guid)).LockedBy);
        }

        [Fact]
        public async Task MattersAndContactsAreFoundByTextIdAndRecentActivity()
        {
            // A lower-case search term matches the client name, and Single() asserts that exactly
            // one matter matches.
            DropDownItem matter = (await _web.SearchMatter(1, 1, "contoso")).Single();
            Assert.Equal("COR-002", matter.Code);
            Assert.Equal("Contoso Ltd", matter.SecondayText);
            // The exact order of recent matters is asserted, not just their set.
            Assert.Equal(new[] { 2, 1, 3 }, (await _web.GetRecentMatters(1, 1)).Select(m => m.Value));
            Assert.Equal("Fabrikam patent filing", (await _web.GetMatter(3)).Text);
            // Contact search ignores case as well.
            Assert.Equal("Tailspin Toys", (await _web.SearchContact(1, "TAIL")).Single().Text);
        }

        [Fact]
        public async Task FoldersAreCreatedInBothFormsAndSeenByEveryQuery()
        {
            Assert.True(await _web.CreateFolder(1, 1, "Evidence"));
            // A name differing only in case counts as a duplicate and is refused.
            Assert.False(await _web.CreateFolder(1, 1, "evidence"));
            // The model form of CreateFolder returns the new folder's id, which is used by the
            // queries below.
            int folderId = await _web.CreateFolder(new FolderModel { MatterId = 1, ParentFolderId = 2, Name = "Exhibits", CreatedBy = 1 });

            Assert.True(await _web.FolderExistsAsync(new FolderModel { MatterId = 1, ParentFolderId = 2, Name = "EXHIBITS" }));
            // Existence is scoped to the parent folder, so the same name at the matter root is not
            // found.
            Assert.False(await _web.FolderExistsAsync(new FolderModel { MatterId = 1, Name = "Exhibits" }));
            Assert.Equal("Exhibits", (await _web.GetFolderRecursive(1)).ChildFolders.Single().ChildFolders.Single().Name);
            Assert.Equal(2, (await _web.GetParentFolder(folderId)).FolderId);
            Assert.Equal("/Drafts/Exhibits", (await _web.GetFolder(folderId)).FolderNameWithParent);
            // Only the matter's top-level folders are listed, in this order. They include the new
            // "Evidence" folder but not "Exhibits".
            Assert.Equal(new[] { "Pleadings", "Correspondence", "Evidence" }, (await _web.GetFolders(1, 1, true)).Select(f => f.Text));
            Assert.Equal("Exhibits", (await _web.GetSubFolders(2)).Single().Text);

            // A service that answers with an error status fails the call, GET and POST alike.
            _service.Stop();
            using (var failing = new HttpListener())
            {
                failing.Prefixes.Add(ApplicationConfiguration.ServiceUri);
                failing.Start();
                // Exactly two requests are answered, one for each call below. GetContext blocks
                // this pool thread until each request arrives.
                Task answers = Task.Run(() => { for (int i = 0; i < 2; i++) { HttpListenerResponse response = failing.GetContext().Response; response.StatusCode = 500; response.Close(); } });
                await Assert.ThrowsAsync<HttpRequestException>(() => _web.GetFolder(folderId));
                await Assert.ThrowsAsync<HttpRequestException>(() => _web.FolderExistsAsync(new FolderModel { MatterId = 1, Name = "Evidence" }));
            }
        }

        [Fact]
        public async Task DocumentsAreUploadedCheckedUpdatedAndRenamed()
        {
            var upload = new MatterDocumentModel { MatterId = 1, FolderId = 2, Document = new DocumentModel { Name = "Witness list.docx", CustomerId = 1, UploadedBy = 2, Size = 3 } };
            Assert.True(await _web.UploadNewDocumentAsync(upload));
            // Uploading the same name into the same folder again is refused.
            Assert.False(await _web.UploadNewDocumentAsync(upload));
            // The lookup by matter, folder and name ignores case.
            Assert.True(await _web.DocumentExistsAsync(1, 2, "witness LIST.docx"));
            // Without a folder, the lookup checks the matter root, where the document is not.
            Assert.False(await _web.DocumentExistsAsync(new MatterDocumentModel { MatterId = 1, Document = new DocumentModel { Name = "Witness list.docx" } }));

            var second = new MatterDocumentModel { MatterId = 1, FolderId = 2, Document = new DocumentModel { Name = "Expert report.pdf", CustomerId = 1, UploadedBy = 1, Size = 9 } };
            // The pair reports true with the first name that already exists.
            KeyValuePair<bool, string> existing = await _web.DocumentsAlreadyExistingAsync(new List<MatterDocumentModel> { upload, second });
            Assert.Equal(new KeyValuePair<bool, string>(true, "Witness list.docx"), existing);
            Assert.True(await _web.UploadMultipleDocumentsAsync(new List<MatterDocumentModel> { second }));

            DocumentListModel row = (await _web.GetFoldersAndDocsByFolderId(2)).MatterDocuments.Single(d => d.DocumentName == "Witness list.docx");
            Assert.True(await _web.UpdateExistingDocumentAsync(new MatterDocumentModel { MatterDocumentId = row.MatterDocumentId, Document = new DocumentModel { Size = 5, UploadedBy = 1 } }));
            // This update is called without await. The document is found by matter, folder and a
            // name differing in case, and the update adds a revision rather than a new document.
            _web.UpdateExistingDocument(new MatterDocumentModel { MatterId = 1, FolderId = 2, Document = new DocumentModel { Name = "WITNESS LIST.docx", Size = 7, UploadedBy = 2 } });
            List<DocumentRevisionModel> revisions = (await _web.GetDocumentRevisions(row.MatterDocumentId)).DocumentRevisions;
            // Revisions come back oldest first: the upload of size 3 by Bob, then 5 by Alice, then
            // 7 by Bob.
            Assert.Equal(new[] { "Bob Baker 3", "Alice Archer 5", "Bob Baker 7" }, revisions.Select(r => r.Document.User.FullName + " " + (int)r.Document.Size));

            Assert.True(await _web.RenameDocument(row.DocumentId, "Witnesses.docx"));
            Assert.Equal("Witnesses.docx", (await _web.GetDocumentDetails(row.DocumentId)).Name);
            // Folder 2 is "Drafts".
            Assert.Equal("Drafts", (await _web.GetMatterDocumentByDocumentId(row.DocumentId)).Folder.Name);
        }
    }
}
