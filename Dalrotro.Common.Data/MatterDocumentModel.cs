/*
 * Places one stored document in a matter, optionally inside a folder, and carries its lock state
 * and related objects.
 */
namespace Dalrotro.Common.Data
{
    public class MatterDocumentModel
    {
        public long MatterDocumentId { get; set; }
        /// <summary>
        /// Null when the document is not in any folder.
        /// </summary>
        public int? FolderId { get; set; }
        public string Description { get; set; }
        public string TrackedTime { get; set; }
        public long DocumentId { get; set; }
        public int MatterId { get; set; }
        public string GUID { get; set; }
        /// <summary>
        /// IsLocked can be true, false, or have no value, and LockedDate is held as text rather
        /// than as a DateTime.
        /// </summary>
        public bool? IsLocked { get; set; }
        public long? LockedBy { get; set; }
        public string LockedDate { get; set; }
        public string Name { get; set; }

        #region Rel
        public DocumentModel Document { get; set; }
        public MatterModel Matter { get; set; }
        public FolderModel Folder { get; set; }
        /// <summary>
        /// The user object for LockedBy; it may be null when not loaded.
        /// </summary>
        public UserModel LockedByUser { get; set; }
        #endregion
    }
}
