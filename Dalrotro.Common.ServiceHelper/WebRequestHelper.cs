/*
 * Wraps a remote JSON web API: each public method turns its arguments into a relative path, with
 * values as segments, or a model object, and hands it to a private helper. The async helpers
 * prefix /api/lxservices/, send through a fresh HttpClient on the base address read at
 * construction, throw on an error status and deserialize the JSON reply into the requested type.
 * The synchronous helper posts through WebClient and ignores the reply. Calls share only the base
 * address and the process-wide TLS setting the async helpers assign.
 */
using Dalrotro.Common.Configuration;
using Dalrotro.Common.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Dalrotro.Common.ServiceHelper
{
    public class WebRequestHelper
    {
        /// <summary>
        /// Only parsed when a request is made, so a null or non-absolute value fails on the first
        /// call rather than at construction.
        /// </summary>
        private readonly string _baseAddress = "";

        /// <summary>
        /// Web Request Helper
        /// </summary>
        public WebRequestHelper()
        {
            // Read once here; a later change to ApplicationConfiguration.ServiceUri does not reach
            // an existing instance.
            _baseAddress = ApplicationConfiguration.ServiceUri;
        }

        #region Account

        public async Task<UserModel> ValidateUserAsync(string username, string password)
        {            
            // Same POST as ValidateUser: the credentials travel in a UserModel body and the reply
            // is read back as a UserModel.
            return await DoPostRequestAsync<UserModel>("ValidateUserPost", new UserModel() { Username = username, Password = password });            
        }

        public async Task UpdateOfficePluginPath(long userId, string officePluginPath)
        {
            // The reply is parsed as bool and discarded; a failed call still surfaces as the
            // exception DoPostRequestAsync throws on an error status.
            await DoPostRequestAsync<bool>("UpdateOfficePluginPath", new UserModel() { UserId = userId, MSOfficePluginPath = officePluginPath });
        }

        public async Task EnableOfficeAddIn(long userId, int officeAddInTypeId, bool enable)
        {
            // string.Format renders the values as segments, so userId 7, type 2 and enable true
            // give "EnableOfficeAddIn/7/2/True".
            string requestUri = string.Format("EnableOfficeAddIn/{0}/{1}/{2}", userId, officeAddInTypeId, enable);
            await DoGetRequestAsync<bool>(requestUri);
        }
		
        public async Task<UserModel> ValidateUser(string username, string password)
        {
            return await DoPostRequestAsync<UserModel>("ValidateUserPost", new UserModel() { Username = username, Password = password });
        }
        #endregion

        #region Document

        public async Task<MatterDocumentModel> GetMatterDocumentByDocumentId(long documentId)
        {
            string requestUri = string.Format("GetMatterDocumentByDocumentId/{0}", documentId);
            return await DoGetRequestAsync<MatterDocumentModel>(requestUri);
        }

        public async Task<MatterDocumentModel> GetMatterDocument(long matterDocumentId)
        {
            string requestUri = string.Format("GetMatterDocument/{0}", matterDocumentId);
            return await DoGetRequestAsync<MatterDocumentModel>(requestUri);
        }

        public async Task<MatterDocumentModel> GetMatterDocument(string matterDocumentGuid)
        {
            // The GUID string is percent-escaped, and null becomes empty, giving a path that ends
            // in a bare slash.
            string requestUri = string.Format("GetMatterDocumentByMatterDocumentGuid/{0}", Uri.EscapeDataString(matterDocumentGuid ?? string.Empty));
            return await DoGetRequestAsync<MatterDocumentModel>(requestUri);
        }

        public async Task<DocumentModel> GetDocumentDetails(long documentId)
        {
            string requestUri = string.Format("GetDocumentDetails/{0}", documentId);
            return await DoGetRequestAsync<DocumentModel>(requestUri);
        }

        public async Task<bool> RenameDocument(long documentId, string documentName)
        {
            // Escaping keeps names with spaces or slashes inside one segment: document 12 named
            // "Q1/Plan A" gives "RenameDocument/12/Q1%2FPlan%20A".
            string requestUri = string.Format("RenameDocument/{0}/{1}", documentId, Uri.EscapeDataString(documentName ?? string.Empty));
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<bool> RenameFolder(int folderId, string folderName)
        {
            string requestUri = string.Format("RenameFolder/{0}/{1}", folderId, Uri.EscapeDataString(folderName ?? string.Empty));
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<bool> CreateDocumentAccessRequest(long matterDocumentId, long userId)
        {
            string requestUri = string.Format("CreateDocumentAccessRequest/{0}/{1}", matterDocumentId, userId);
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<bool> SetDocumentLock(long matterDocumentId, long userId)
        {
            string requestUri = string.Format("SetDocumentLock/{0}/{1}", matterDocumentId, userId);
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<bool> SetDocumentLockByMatterDocumentGuid(string matterDocumentGuid, long userId)
        {
            string requestUri = string.Format("SetDocumentLockByMatterDocumentGuid/{0}/{1}", Uri.EscapeDataString(matterDocumentGuid ?? string.Empty), userId);
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<bool> CreateFolder(int matterId, long userId, string name)
        {
            // This overload creates the folder by GET with the name as last segment;
            // CreateFolder(FolderModel) instead POSTs the whole model and reads an int back.
            string requestUri = string.Format("CreateFolder/{0}/{1}/{2}", matterId, userId, Uri.EscapeDataString(name ?? string.Empty));
            return await DoGetRequestAsync<bool>(requestUri);
        }

        public async Task<DocumentListingModel> SearchDocuments(MatterDocumentModel documentFilterModel)
        {
            return await DoPostRequestAsync<DocumentListingModel>("SearchDocuments", documentFilterModel);
        }

        public async Task<DocumentListingModel> GetFoldersAndDocs(long customerId, int matterId, int folderId = 0)
        {
            // The optional folderId is always sent, so leaving it out requests
            // ".../{customerId}/{matterId}/0".
            string requestUri = string.Format("GetFoldersAndDocs/{0}/{1}/{2}", customerId, matterId, folderId);
            return await DoGetRequestAsync<DocumentListingModel>(requestUri);
        }

        public async Task<DocumentListingModel> GetFoldersAndDocsByFolderId(int folderId)
        {
            string requestUri = string.Format("GetFoldersAndDocsByFolderId/{0}", folderId);
            return await DoGetRequestAsync<DocumentListingModel>(requestUri);
        }

        public async Task<RevisionAndPreviewModel> GetDocumentRevisions(long matterDocumentId)
        {
            // The service path segment is GetRevisions, not this method's name.
            string requestUri = string.Format("GetRevisions/{0}", matterDocumentId);
            return await DoGetRequestAsync<RevisionAndPreviewModel>(requestUri);
        }

        public async Task<FolderModel> GetParentFolder(int folderId)
        {
            string requestUri = string.Format("GetParentFolder/{0}", folderId);
            return await DoGetRequestAsync<FolderModel>(requestUri);
        }

        public async Task<List<DropDownItem>> SearchMatter(long customerId, long userId, string searchValue)
        {
            string requestUri = string.Format("SearchMatter/{0}/{1}/{2}", customerId, userId, Uri.EscapeDataString(searchValue ?? string.Empty));
            return await DoGetRequestAsync<List<DropDownItem>>(requestUri);
        }

        public async Task<List<DropDownItem>> GetRecentMatters(long customerId, long userId)
        {
            string requestUri = string.Format("GetRecentMatters/{0}/{1}", customerId, userId);
            return await DoGetRequestAsync<List<DropDownItem>>(requestUri);
        }

        public async Task<DropDownItem> GetMatter(int matterId)
        {
            string requestUri = string.Format("GetMatter/{0}", matterId);
            return await DoGetRequestAsync<DropDownItem>(requestUri);
        }

        public async Task<List<DropDownItem>> SearchContact(long customerId, string searchValue)
        {
            string requestUri = string.Format("SearchContact/{0}/{1}", customerId, Uri.EscapeDataString(searchValue ?? string.Empty));
            return await DoGetRequestAsync<List<DropDownItem>>(requestUri);
        }

        public async Task<int> CreateFolder(FolderModel folder)
        {
            return await DoPostRequestAsync<int>("CreateFolder", folder);
        }

        public async Task<bool> FolderExistsAsync(FolderModel folder)
        {
            return await DoPostRequestAsync<bool>("FolderExistsAsync", folder);
        }

        public async Task<FolderModel> GetFolder(int folderId)
        {
            string requestUri = string.Format("GetFolder/{0}", folderId);
            return await DoGetRequestAsync<FolderModel>(requestUri);
        }

        public async Task<FolderModel> GetFolderRecursive(int folderId)
        {
            string requestUri = string.Format("GetFolderRecursive/{0}", folderId);
            return await DoGetRequestAsync<FolderModel>(requestUri);
        }

        public async Task<List<DropDownItem>> GetFolders(long customerId, int matterId, bool onlyRootFolders = false)
        {
            // The flag renders as "True" or "False"; customer 3, matter 8 with the default gives
            // "GetFolders/3/8/False".
            string requestUri = string.Format("GetFolders/{0}/{1}/{2}", customerId, matterId, onlyRootFolders);
            return await DoGetRequestAsync<List<DropDownItem>>(requestUri);
        }

        public async Task<List<DropDownItem>> GetSubFolders(int folderId)
        {
            string requestUri = string.Format("GetSubFolders/{0}", folderId);
            return await DoGetRequestAsync<List<DropDownItem>>(requestUri);
        }

        public async Task<bool> UploadNewDocumentAsync(MatterDocumentModel matterDocument)
        {
            return await DoPostRequestAsync<bool>("UploadNewDocument", matterDocument);
        }

        public async Task<bool> UploadMultipleDocumentsAsync(List<MatterDocumentModel> matterDocuments)
        {
            // The whole list goes out as one JSON array in a single request.
            return await DoPostRequestAsync<bool>("UploadMultipleDocuments", matterDocuments);
        }

        public async Task<bool> DocumentExistsAsync(MatterDocumentModel matterDocument)
        {
            return await DoPostRequestAsync<bool>("DocumentExistsAsync", matterDocument);
        }

        public async Task<bool> DocumentExistsAsync(int matterId, int folderId, string documentName)
        {
            // Only matter, folder and document name are filled in; every other member is
            // serialized with the defaults the models carry, so the service receives the same
            // shape as from the full-model overload.
            return await DoPostRequestAsync<bool>("DocumentExistsAsync",
                new MatterDocumentModel()
                {
                    MatterId = matterId,
                    FolderId = folderId,
                    Document = new DocumentModel()
                    {
                        Name = documentName
                    }
                });
        }

        public async Task<KeyValuePair<bool, string>> DocumentsAlreadyExistingAsync(List<MatterDocumentModel> matterDocuments)
        {
            // The reply must be JSON that Json.NET can read as a key/value pair, such as an object
            // with Key and Value members.
            return await DoPostRequestAsync<KeyValuePair<bool, string>>("DocumentsAlreadyExistingAsync", matterDocuments);
        }

        public async Task<bool> UpdateExistingDocumentAsync(MatterDocumentModel matterDocument)
        {
            return await DoPostRequestAsync<bool>("UpdateExistingDocumentAsync", matterDocument);
        }

        public void UpdateExistingDocument(MatterDocumentModel matterDocument)
        {
            // Blocks the caller until the upload finishes and returns no reply value; an error
            // status surfaces as a WebException from WebClient.
            DoPostRequest("UpdateExistingDocumentAsync", matterDocument);
        }
		
        public async Task<string> UpdateDocumentRequests(long documentId)
        {
            string requestUri = string.Format("UpdateDocumentRequests/{0}", documentId);
            // The body must be valid JSON for a string, such as quoted text; a bare unquoted reply
            // makes the deserializer throw.
            return await DoGetRequestAsync<string>(requestUri);
        }

        #endregion

        #region Web Requests

        /// <summary>
        /// Used by every POST method except UpdateExistingDocument: serializes data as UTF-8 JSON,
        /// posts it and deserializes the JSON reply into T.
        /// </summary>
        private async Task<T> DoPostRequestAsync<T>(string webMethodName, object data)
        {
            // Assignment replaces rather than adds to the enabled protocols, and the setting is
            // process-wide, so after any call the process offers only TLS 1.2 wherever these
            // defaults apply.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The leading slash makes the path absolute, so any path in the base address is
            // dropped: a base whose path is /app/ still sends to /api/lxservices/..., keeping only
            // scheme, host and port.
            string requestUri = string.Format("/api/lxservices/{0}", webMethodName);
            // A new client is built and disposed for each call, so no headers or settings carry
            // over between requests.
            using (var client = new HttpClient() { BaseAddress = new Uri(_baseAddress) })
            {
                var myContent = JsonConvert.SerializeObject(data);
                var buffer = Encoding.UTF8.GetBytes(myContent);
                var byteContent = new ByteArrayContent(buffer);
                byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // An error status throws HttpRequestException rather than being read as an answer.
                var result = await client.PostAsync(requestUri, byteContent);
                result.EnsureSuccessStatusCode();
                var resultContent = await result.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(resultContent);
            }
        }

        /// <summary>
        /// Synchronous counterpart used only by UpdateExistingDocument; it does not set the TLS
        /// protocol itself and relies on whatever the process has set, such as by an earlier async
        /// call.
        /// </summary>
        private void DoPostRequest(string webMethodName, object data)
        {
            string requestUri = string.Format("/api/lxservices/{0}", webMethodName);
            using (var client = new WebClient { BaseAddress = _baseAddress })
            {
                client.Headers.Add("Content-Type", "application/json");
                // Lets WebClient answer an authentication challenge with the current user's
                // default credentials, which the HttpClient helpers do not do.
                client.UseDefaultCredentials = true;
                var myContent = JsonConvert.SerializeObject(data);
                byte[] buffer = Encoding.UTF8.GetBytes(myContent);

                // UploadData without a method argument sends POST; the reply bytes are returned
                // but dropped, and an error status throws WebException.
                client.UploadData(requestUri, buffer);
            }
        }

        /// <summary>
        /// Used by every GET method: the caller's string, already holding its path segments,
        /// becomes the tail of /api/lxservices/, and the JSON reply is deserialized into T.
        /// </summary>
        private async Task<T> DoGetRequestAsync<T>(string webMethodName)
        {
            // Same process-wide TLS 1.2 assignment as in DoPostRequestAsync, repeated so GET calls
            // made before any POST also use it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string requestUri = string.Format("/api/lxservices/{0}", webMethodName);
            using (var client = new HttpClient() { BaseAddress = new Uri(_baseAddress) })
            {
                var response = await client.GetAsync(requestUri);
                response.EnsureSuccessStatusCode();
                var resultContent = await response.Content.ReadAsStringAsync();
                // As with POST, an error status has thrown above and an empty body gives default(T).
                return JsonConvert.DeserializeObject<T>(resultContent);
            }
        }
        #endregion
    }

}
