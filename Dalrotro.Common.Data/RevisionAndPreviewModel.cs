/*
 * Wraps the list of revisions for a document.
 */
using System.Collections.Generic;

namespace Dalrotro.Common.Data
{
    public class RevisionAndPreviewModel
    {
        public List<DocumentRevisionModel> DocumentRevisions { get; set; }
    }
}
