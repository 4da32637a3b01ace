/*
 * Groups the folders and the document rows shown together in one listing.
 */
using System.Collections.Generic;

namespace Dalrotro.Common.Data
{
    public class DocumentListingModel
    {
        public List<FolderModel> Folders { get; set; }
        public List<DocumentListModel> MatterDocuments { get; set; }
    }
}
