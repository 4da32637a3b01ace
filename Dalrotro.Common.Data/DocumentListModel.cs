/*
 * Describes one row of a document list: the document, its matter, client contact, folder and
 * parent folder, uploader, revision count and lock flag. Two read-only properties are derived: a
 * size string with a unit, and the file extension taken from DocumentName.
 */
using System;
using System.IO;

namespace Dalrotro.Common.Data
{
    public class DocumentListModel
    {
        public long MatterDocumentId { get; set; }
        public string DocumentName { get; set; }
        public decimal DocumentSize { get; set; }
        /// <summary>
        /// Treats DocumentSize as kilobytes: below 1024 it shows "{0:n}" plus " KB", otherwise the
        /// value divided by 1024 plus " MB"; with a culture such as en-US, 512 gives "512.00 KB"
        /// and 2048 gives "2.00 MB".
        /// </summary>
        public string DocumentSizeDisplay {
            get { 
                return DocumentSize < 1024 ?
                        string.Format("{0:n}", DocumentSize) + " KB" :
                        string.Format("{0:n}", DocumentSize / 1024) + " MB";
            }
        }
        public DateTime UploadedDate { get; set; }
        public long UploadedById { get; set; }
        public int MatterId { get; set; }
        public string MatterTitle { get; set; }
        public string MatterCode { get; set; }
        public long ContactId { get; set; }
        public string ContactName { get; set; }
        public int? FolderId { get; set; }
        public int? ParentFolderId { get; set; }
        public string FolderName { get; set; }
        public string ParentFolderName { get; set; }
        public string UploadedBy { get; set; }
        public int RevisionCount { get; set; }
        public long DocumentId { get; set; }
        /// <summary>
        /// Path.GetExtension returns the dot-prefixed extension, such as ".pdf", an empty string
        /// when the name has none, and null when DocumentName is null.
        /// </summary>
        public string Extension { get { return Path.GetExtension(DocumentName); } }
        public string DocumentIconCSS { get; set; }
        public bool IsLocked { get; set; }
    }
}
