/*
 * Records one user's request for access to a matter document, with the related lock identifier,
 * the request date and whether the lock was released.
 */
using System;

namespace Dalrotro.Common.Data
{
    public class DocumentAccessRequestModel
    {
        public int AccessRequestId { get; set; }
        public long? LockId { get; set; }
        public long? AccessRequestedBy { get; set; }
        public long? MatterDocumentId { get; set; }
        public DateTime? RequestedDate { get; set; }
        /// <summary>
        /// Plain bool, so a new request starts with LockReleased false until something sets it.
        /// </summary>
        public bool LockReleased { get; set; }
        
        #region Relations
         /// <summary>
         /// Related objects for AccessRequestedBy and MatterDocumentId; they may be null when not
         /// loaded.
         /// </summary>
         public UserModel User { get; set; }
         public MatterDocumentModel MatterDocument { get; set; }
        #endregion
    }
}
