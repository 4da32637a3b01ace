// Stand-in for the document service that WebRequestHelper calls at /api/lxservices/{method}.
// The real service can't be had here, so this small replacement answers the methods the library
// calls, and only those, from data it keeps in memory: loaded from seed.json at Start, and really
// changed by renames, new folders, uploads and locks. A "not found" answers an empty body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Dalrotro.Common.Data;
using Newtonsoft.Json;

namespace LxServices
{
    /// <summary>
    /// The data the stand-in holds; seed.json has the same shape.
    /// </summary>
    public class Store
    {
        public CustomerModel Customer;
        public List<UserModel> Users;
        public List<ContactModel> Contacts;
        public List<MatterModel> Matters;
        public List<FolderModel> Folders;
        public List<DocumentModel> Documents;
        public List<MatterDocumentModel> MatterDocuments;
        public List<DocumentRevisionModel> Revisions;
        public List<DocumentAccessRequestModel> Requests = new List<DocumentAccessRequestModel>();
    }

    public class LxServicesStandIn
    {
        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, Func<string[], string, object>> _methods;
        Store _data;

        public LxServicesStandIn(int port)
        {
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));

            // Keyed by HTTP method and web method name; each gets the path segments after the
            // name and the request body.
            _methods = new Dictionary<string, Func<string[], string, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["POST ValidateUserPost"] = (a, body) =>
                {
                    UserModel login = Body<UserModel>(body);
                    UserModel user = _data.Users.FirstOrDefault(u => u.Username == login.Username && u.Password == login.Password);
                    if (user == null) return null;
                    UserModel answer = UserOf(user.UserId);
                    answer.Customer = Copy(_data.Customer);
                    return answer;
                },
                ["POST UpdateOfficePluginPath"] = (a, body) =>
                {
                    UserModel change = Body<UserModel>(body);
                    UserModel user = _data.Users.FirstOrDefault(u => u.UserId == change.UserId);
                    if (user == null) return null;
                    user.MSOfficePluginPath = change.MSOfficePluginPath;
                    return true;
                },
                ["GET EnableOfficeAddIn"] = (a, body) =>
                {
                    UserModel user = _data.Users.FirstOrDefault(u => u.UserId == long.Parse(a[0]));
                    if (user == null) return null;
                    bool enable = bool.Parse(a[2]);
                    switch ((OfficeApplicationType)int.Parse(a[1]))
                    {
                        case OfficeApplicationType.Word: user.EnableMSWordAddIn = enable; break;
                        case OfficeApplicationType.Excel: user.EnableMSExcelAddIn = enable; break;
                        case OfficeApplicationType.PPT: user.EnablePPTAddIn = enable; break;
                        case OfficeApplicationType.Outlook: user.EnableOutlookAddIn = enable; break;
                    }
                    return true;
                },
                ["GET GetMatterDocument"] = (a, body) => Full(MatterDocument(long.Parse(a[0]))),
                ["GET GetMatterDocumentByDocumentId"] = (a, body) => Full(_data.MatterDocuments.FirstOrDefault(m => m.DocumentId == long.Parse(a[0]))),
                ["GET GetMatterDocumentByMatterDocumentGuid"] = (a, body) => Full(_data.MatterDocuments.FirstOrDefault(m => m.GUID == a[0])),
                ["GET GetDocumentDetails"] = (a, body) => DocumentOf(long.Parse(a[0])),
                ["GET RenameDocument"] = (a, body) =>
                {
                    DocumentModel document = Document(long.Parse(a[0]));
                    if (document == null) return false;
                    document.Name = a[1];
                    return true;
                },
                ["GET RenameFolder"] = (a, body) =>
                {
                    FolderModel folder = Folder(int.Parse(a[0]));
                    if (folder == null) return false;
                    folder.Name = a[1];
                    return true;
                },
                ["GET SetDocumentLock"] = (a, body) => Lock(MatterDocument(long.Parse(a[0])), long.Parse(a[1])),
                ["GET SetDocumentLockByMatterDocumentGuid"] = (a, body) => Lock(_data.MatterDocuments.FirstOrDefault(m => m.GUID == a[0]), long.Parse(a[1])),
                ["GET CreateDocumentAccessRequest"] = (a, body) =>
                {
                    MatterDocumentModel matterDocument = MatterDocument(long.Parse(a[0]));
                    long userId = long.Parse(a[1]);
                    if (matterDocument == null || matterDocument.IsLocked != true || matterDocument.LockedBy == userId) return false;
                    _data.Requests.Add(new DocumentAccessRequestModel
                    {
                        AccessRequestId = _data.Requests.Count + 1,
                        MatterDocumentId = matterDocument.MatterDocumentId,
                        AccessRequestedBy = userId,
                        RequestedDate = DateTime.Now
                    });
                    return true;
                },
                ["GET UpdateDocumentRequests"] = (a, body) =>
                {
                    List<string> requesters = new List<string>();
                    foreach (MatterDocumentModel matterDocument in _data.MatterDocuments.Where(m => m.DocumentId == long.Parse(a[0])))
                    {
                        matterDocument.IsLocked = false;
                        matterDocument.LockedBy = null;
                        matterDocument.LockedDate = null;
                        foreach (DocumentAccessRequestModel request in _data.Requests.Where(r => r.MatterDocumentId == matterDocument.MatterDocumentId && !r.LockReleased))
                        {
                            request.LockReleased = true;
                            requesters.Add(UserOf(request.AccessRequestedBy).FullName);
                        }
                    }
                    return string.Join(", ", requesters.Distinct());
                },
                ["GET CreateFolder"] = (a, body) =>
                {
                    int matterId = int.Parse(a[0]);
                    if (FolderTaken(new FolderModel { MatterId = matterId, Name = a[2] })) return false;
                    AddFolder(new FolderModel { MatterId = matterId, CreatedBy = long.Parse(a[1]), Name = a[2] });
                    return true;
                },
                ["POST CreateFolder"] = (a, body) => AddFolder(Body<FolderModel>(body)).FolderId,
                ["POST FolderExistsAsync"] = (a, body) => FolderTaken(Body<FolderModel>(body)),
                ["GET GetFoldersAndDocs"] = (a, body) => Ours(a[0]) ? Listing(int.Parse(a[1]), int.Parse(a[2])) : null,
                ["GET GetFoldersAndDocsByFolderId"] = (a, body) =>
                {
                    FolderModel folder = Folder(int.Parse(a[0]));
                    return folder == null ? null : Listing(folder.MatterId, folder.FolderId);
                },
                ["POST SearchDocuments"] = (a, body) =>
                {
                    MatterDocumentModel filter = Body<MatterDocumentModel>(body);
                    return new DocumentListingModel
                    {
                        Folders = new List<FolderModel>(),
                        MatterDocuments = _data.MatterDocuments
                            .Where(m => filter.MatterId <= 0 || m.MatterId == filter.MatterId)
                            .Where(m => Document(m.DocumentId).CustomerId == filter.Document.CustomerId
                                && Document(m.DocumentId).Name.IndexOf(filter.Document.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                            .Select(Row).ToList()
                    };
                },
                ["GET GetRevisions"] = (a, body) => new RevisionAndPreviewModel
                {
                    DocumentRevisions = _data.Revisions.Where(r => r.MatterDocumentId == long.Parse(a[0])).OrderBy(r => r.RevisionId).Select(r =>
                    {
                        DocumentRevisionModel revision = Copy(r);
                        revision.Document.User = UserOf(r.Document.UploadedBy);
                        return revision;
                    }).ToList()
                },
                ["GET GetParentFolder"] = (a, body) =>
                {
                    FolderModel folder = Folder(int.Parse(a[0]));
                    return folder == null ? null : Copy(Folder(folder.ParentFolderId));
                },
                ["GET GetFolder"] = (a, body) =>
                {
                    FolderModel folder = Folder(int.Parse(a[0]));
                    if (folder == null) return null;
                    FolderModel answer = Copy(folder);
                    answer.ParentFolder = Copy(Folder(folder.ParentFolderId));
                    answer.Matter = MatterOf(folder.MatterId);
                    answer.User = UserOf(folder.CreatedBy);
                    return answer;
                },
                ["GET GetFolderRecursive"] = (a, body) =>
                {
                    FolderModel folder = Folder(int.Parse(a[0]));
                    return folder == null ? null : Tree(folder);
                },
                ["GET GetFolders"] = (a, body) => !Ours(a[0]) ? null : _data.Folders
                    .Where(f => f.MatterId == int.Parse(a[1]) && (!bool.Parse(a[2]) || !f.ParentFolderId.HasValue))
                    .Select(f => new DropDownItem { Value = f.FolderId, Text = f.Name }).ToList(),
                ["GET GetSubFolders"] = (a, body) => _data.Folders.Where(f => f.ParentFolderId == int.Parse(a[0]))
                    .Select(f => new DropDownItem { Value = f.FolderId, Text = f.Name }).ToList(),
                ["GET SearchMatter"] = (a, body) => !Ours(a[0]) ? null : _data.Matters
                    .Where(m => m.MatterCode.IndexOf(a[2], StringComparison.OrdinalIgnoreCase) >= 0 || m.MatterTitle.IndexOf(a[2], StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(MatterItem).ToList(),
                ["GET GetRecentMatters"] = (a, body) => !Ours(a[0]) ? null : _data.Matters
                    .OrderByDescending(m => _data.Revisions.Where(r => MatterDocument(r.MatterDocumentId).MatterId == m.MatterId)
                        .Select(r => r.Date).DefaultIfEmpty(DateTime.MinValue).Max())
                    .Select(MatterItem).ToList(),
                ["GET GetMatter"] = (a, body) =>
                {
                    MatterModel matter = _data.Matters.FirstOrDefault(m => m.MatterId == int.Parse(a[0]));
                    return matter == null ? null : MatterItem(matter);
                },
                ["GET SearchContact"] = (a, body) => !Ours(a[0]) ? null : _data.Contacts
                    .Where(c => c.Name.IndexOf(a[1], StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(c => new DropDownItem { Value = (int)c.ContactId, Text = c.Name }).ToList(),
                ["POST UploadNewDocument"] = (a, body) => Upload(new List<MatterDocumentModel> { Body<MatterDocumentModel>(body) }),
                ["POST UploadMultipleDocuments"] = (a, body) => Upload(Body<List<MatterDocumentModel>>(body)),
                ["POST DocumentExistsAsync"] = (a, body) => NameTaken(Body<MatterDocumentModel>(body)),
                ["POST DocumentsAlreadyExistingAsync"] = (a, body) =>
                {
                    List<string> taken = Body<List<MatterDocumentModel>>(body).Where(NameTaken).Select(m => m.Document.Name).ToList();
                    return new KeyValuePair<bool, string>(taken.Count > 0, string.Join(", ", taken));
                },
                ["POST UpdateExistingDocumentAsync"] = (a, body) =>
                {
                    MatterDocumentModel change = Body<MatterDocumentModel>(body);
                    MatterDocumentModel matterDocument = change.MatterDocumentId > 0 ? MatterDocument(change.MatterDocumentId)
                        : !string.IsNullOrEmpty(change.GUID) ? _data.MatterDocuments.FirstOrDefault(m => m.GUID == change.GUID)
                        : _data.MatterDocuments.FirstOrDefault(m => SamePlace(m, change) && NameIs(m, change.Document.Name));
                    if (matterDocument == null) return false;
                    DocumentModel document = Document(matterDocument.DocumentId);
                    document.FileByteArray = change.Document.FileByteArray;
                    document.Size = change.Document.Size;
                    document.UploadedBy = change.Document.UploadedBy;
                    document.UploadedDate = DateTime.Now;
                    AddRevision(matterDocument, document);
                    return true;
                },
            };
        }

        /// <summary>
        /// Loads the seed data afresh and starts answering on a background thread, one request at
        /// a time.
        /// </summary>
        public void Start()
        {
            using (StreamReader seed = new StreamReader(typeof(LxServicesStandIn).Assembly.GetManifestResourceStream("LxServices.seed.json")))
                _data = JsonConvert.DeserializeObject<Store>(seed.ReadToEnd());
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            // "/api/lxservices/{method}/{segment}..." with each segment unescaped.
            string[] path = context.Request.RawUrl.Split('?')[0].Split('/').Skip(3).Select(Uri.UnescapeDataString).ToArray();
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            object answer = null;
            Func<string[], string, object> method;
            if (path.Length > 0 && _methods.TryGetValue(context.Request.HttpMethod + " " + path[0], out method))
            {
                try { answer = method(path.Skip(1).ToArray(), body); }
                catch (Exception e) { context.Response.StatusCode = 500; Console.Error.WriteLine(e); }
            }
            else
                context.Response.StatusCode = 404;

            byte[] bytes = answer == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static T Body<T>(string body)
        {
            return JsonConvert.DeserializeObject<T>(body);
        }

        /// <summary>
        /// A detached copy, so that filling an answer's relations never changes the data.
        /// </summary>
        static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        bool Ours(string customerId)
        {
            return long.Parse(customerId) == _data.Customer.CustomerId;
        }

        DocumentModel Document(long documentId)
        {
            return _data.Documents.FirstOrDefault(d => d.DocumentId == documentId);
        }

        /// <summary>
        /// The folder of that id; null for a null id (the matter root).
        /// </summary>
        FolderModel Folder(int? folderId)
        {
            return _data.Folders.FirstOrDefault(f => f.FolderId == folderId);
        }

        MatterDocumentModel MatterDocument(long matterDocumentId)
        {
            return _data.MatterDocuments.FirstOrDefault(m => m.MatterDocumentId == matterDocumentId);
        }

        /// <summary>
        /// The user without the password.
        /// </summary>
        UserModel UserOf(long? userId)
        {
            UserModel user = Copy(_data.Users.FirstOrDefault(u => u.UserId == userId));
            if (user != null) user.Password = null;
            return user;
        }

        DocumentModel DocumentOf(long documentId)
        {
            DocumentModel document = Copy(Document(documentId));
            if (document != null) document.User = UserOf(document.UploadedBy);
            return document;
        }

        MatterModel MatterOf(int matterId)
        {
            MatterModel matter = Copy(_data.Matters.FirstOrDefault(m => m.MatterId == matterId));
            matter.Contact = Copy(_data.Contacts.FirstOrDefault(c => c.ContactId == matter.ClientId));
            return matter;
        }

        DropDownItem MatterItem(MatterModel matter)
        {
            return new DropDownItem { Value = matter.MatterId, Text = matter.MatterTitle, Code = matter.MatterCode, SecondayText = MatterOf(matter.MatterId).Contact.Name };
        }

        MatterDocumentModel Full(MatterDocumentModel matterDocument)
        {
            if (matterDocument == null) return null;
            MatterDocumentModel answer = Copy(matterDocument);
            answer.Document = DocumentOf(matterDocument.DocumentId);
            answer.Matter = MatterOf(matterDocument.MatterId);
            answer.Folder = Copy(Folder(matterDocument.FolderId));
            answer.LockedByUser = UserOf(matterDocument.LockedBy);
            return answer;
        }

        DocumentListModel Row(MatterDocumentModel matterDocument)
        {
            DocumentModel document = Document(matterDocument.DocumentId);
            MatterModel matter = MatterOf(matterDocument.MatterId);
            FolderModel folder = Folder(matterDocument.FolderId);
            return new DocumentListModel
            {
                MatterDocumentId = matterDocument.MatterDocumentId,
                DocumentId = document.DocumentId,
                DocumentName = document.Name,
                DocumentSize = document.Size,
                UploadedDate = document.UploadedDate,
                UploadedById = document.UploadedBy,
                UploadedBy = UserOf(document.UploadedBy).FullName,
                MatterId = matter.MatterId,
                MatterTitle = matter.MatterTitle,
                MatterCode = matter.MatterCode,
                ContactId = matter.ClientId,
                ContactName = matter.Contact.Name,
                FolderId = matterDocument.FolderId,
                FolderName = folder?.Name,
                ParentFolderName = folder?.Name,
                RevisionCount = _data.Revisions.Count(r => r.MatterDocumentId == matterDocument.MatterDocumentId),
                IsLocked = matterDocument.IsLocked == true
            };
        }

        /// <summary>
        /// The direct subfolders and documents of a folder; folder id 0 is the matter root.
        /// </summary>
        DocumentListingModel Listing(int matterId, int folderId)
        {
            return new DocumentListingModel
            {
                Folders = _data.Folders.Where(f => f.MatterId == matterId && (f.ParentFolderId ?? 0) == folderId).Select(f =>
                {
                    FolderModel folder = Copy(f);
                    folder.User = UserOf(f.CreatedBy);
                    return folder;
                }).ToList(),
                MatterDocuments = _data.MatterDocuments.Where(m => m.MatterId == matterId && (m.FolderId ?? 0) == folderId).Select(Row).ToList()
            };
        }

        FolderModel Tree(FolderModel folder)
        {
            FolderModel answer = Copy(folder);
            answer.ChildFolders = _data.Folders.Where(f => f.ParentFolderId == folder.FolderId).Select(Tree).ToList();
            answer.ChildDocuments = _data.MatterDocuments.Where(m => m.FolderId == folder.FolderId).Select(m =>
            {
                MatterDocumentModel child = Copy(m);
                child.Document = DocumentOf(m.DocumentId);
                return child;
            }).ToList();
            return answer;
        }

        /// <summary>
        /// Another folder of the same matter and parent (null or 0: the root) with that name.
        /// </summary>
        bool FolderTaken(FolderModel folder)
        {
            return _data.Folders.Any(f => f.FolderId != folder.FolderId && f.MatterId == folder.MatterId
                && (f.ParentFolderId ?? 0) == (folder.ParentFolderId ?? 0) && string.Equals(f.Name, folder.Name, StringComparison.OrdinalIgnoreCase));
        }

        FolderModel AddFolder(FolderModel folder)
        {
            FolderModel added = new FolderModel
            {
                FolderId = _data.Folders.Select(f => f.FolderId).DefaultIfEmpty().Max() + 1,
                MatterId = folder.MatterId,
                ParentFolderId = folder.ParentFolderId > 0 ? folder.ParentFolderId : null,
                Name = folder.Name,
                CreatedBy = folder.CreatedBy,
                CreatedDate = DateTime.Now
            };
            _data.Folders.Add(added);
            return added;
        }

        /// <summary>
        /// Locks the document for the user; refused while another user holds the lock.
        /// </summary>
        object Lock(MatterDocumentModel matterDocument, long userId)
        {
            if (matterDocument == null) return null;
            if (matterDocument.IsLocked == true && matterDocument.LockedBy != userId) return false;
            matterDocument.IsLocked = true;
            matterDocument.LockedBy = userId;
            matterDocument.LockedDate = DateTime.Now.ToString("s");
            return true;
        }

        static bool SamePlace(MatterDocumentModel a, MatterDocumentModel b)
        {
            return a.MatterId == b.MatterId && (a.FolderId ?? 0) == (b.FolderId ?? 0);
        }

        bool NameIs(MatterDocumentModel matterDocument, string name)
        {
            return string.Equals(Document(matterDocument.DocumentId).Name, name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the matter and folder of the model (null or 0: the root) hold a document of
        /// its Document.Name.
        /// </summary>
        bool NameTaken(MatterDocumentModel matterDocument)
        {
            return _data.MatterDocuments.Any(m => SamePlace(m, matterDocument) && NameIs(m, matterDocument.Document.Name));
        }

        /// <summary>
        /// Stores every document, or none when any name is taken in its matter and folder.
        /// </summary>
        bool Upload(List<MatterDocumentModel> matterDocuments)
        {
            if (matterDocuments.Any(NameTaken)) return false;
            foreach (MatterDocumentModel upload in matterDocuments)
            {
                DocumentModel document = new DocumentModel
                {
                    DocumentId = _data.Documents.Select(d => d.DocumentId).DefaultIfEmpty().Max() + 1,
                    CustomerId = upload.Document.CustomerId,
                    Name = upload.Document.Name,
                    ContentType = upload.Document.ContentType,
                    Size = upload.Document.Size,
                    FileByteArray = upload.Document.FileByteArray,
                    UploadedBy = upload.Document.UploadedBy,
                    UploadedDate = DateTime.Now,
                    Guid = Guid.NewGuid().ToString(),
                    IsActive = true
                };
                _data.Documents.Add(document);
                MatterDocumentModel matterDocument = new MatterDocumentModel
                {
                    MatterDocumentId = _data.MatterDocuments.Select(m => m.MatterDocumentId).DefaultIfEmpty().Max() + 1,
                    DocumentId = document.DocumentId,
                    MatterId = upload.MatterId,
                    FolderId = upload.FolderId > 0 ? upload.FolderId : null,
                    Description = upload.Description,
                    GUID = Guid.NewGuid().ToString()
                };
                _data.MatterDocuments.Add(matterDocument);
                AddRevision(matterDocument, document);
            }
            return true;
        }

        /// <summary>
        /// Records the document as it is now as the matter document's newest revision.
        /// </summary>
        void AddRevision(MatterDocumentModel matterDocument, DocumentModel document)
        {
            _data.Revisions.Add(new DocumentRevisionModel
            {
                RevisionId = _data.Revisions.Select(r => r.RevisionId).DefaultIfEmpty().Max() + 1,
                DocumentId = document.DocumentId,
                MatterDocumentId = matterDocument.MatterDocumentId,
                Date = document.UploadedDate,
                Document = new DocumentModel { DocumentId = document.DocumentId, Name = document.Name, Size = document.Size, UploadedDate = document.UploadedDate, UploadedBy = document.UploadedBy }
            });
        }
    }
}
