/*
 * Links one revision of a stored document to its matter document, with the revision date and the
 * related document.
 */
using System;

namespace Dalrotro.Common.Data
{
    public class DocumentRevisionModel
    {
        public long RevisionId { get; set; }
        public long DocumentId { get; set; }
        public DateTime Date { get; set; }
        public long MatterDocumentId { get; set; }
        
        #region Relations
        public DocumentModel Document { get; set; }
        #endregion
    }
}
