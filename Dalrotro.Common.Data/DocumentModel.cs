/*
 * Holds a stored document's metadata, uploader and optional raw bytes. The name parts are derived
 * from Name on every read: for "brief.docx", DocumentNameWithoutExtension gives "brief" and
 * FileExtension gives ".docx".
 */
using System;
using System.IO;

namespace Dalrotro.Common.Data
{
    public class DocumentModel
    {
        public long DocumentId { get; set; }
        public long CustomerId { get; set; }
        public string Name { get; set; }
        public string ContentType { get; set; }
        public string DocumentNameWithoutExtension { get { return Path.GetFileNameWithoutExtension(Name); } }
        public string DocumentGuid { get; set; }
        public string FileExtension { get { return Path.GetExtension(Name); } }
        public string SearchExtension { get; set; }
        public string Guid { get; set; }
        public long UploadedBy { get; set; }
        public UserModel User { get; set; }
        public DateTime UploadedDate { get; set; }
        /// <summary>
        /// Decimal size; no unit conversion is done here.
        /// </summary>
        public decimal Size { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The file content itself; it can be null when only metadata is loaded.
        /// </summary>
        public byte[] FileByteArray { get; set; }
    }
}
