/*
 * Represents a folder within a matter, with its creator, optional parent folder, matter details,
 * full path, and optional lists of child folders and documents, which let folders form a tree.
 * FolderNameWithParent combines the folder's name with its direct parent's name.
 */
using System;
using System.Collections.Generic;

namespace Dalrotro.Common.Data
{
    public class FolderModel
    {
        public int FolderId { get; set; }
        public int MatterId { get; set; }
        public string Name { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Null for a top-level folder.
        /// </summary>
        public int? ParentFolderId { get; set; }
        public long? CreatedBy { get; set; }

        #region Relations
        public UserModel User { get; set; }
        public FolderModel ParentFolder { get; set; }
        public MatterModel Matter { get; set; }
        #endregion

        public string MatterTitle { get; set; }
        public string MatterCode { get; set; }
        public string FolderNameWithParent
        {
            get
            {
                // Only the direct parent is used: parent "Contracts" and name "Drafts" give
                // "/Contracts/Drafts", and with no parent or an unnamed parent the result is just
                // Name, with no leading slash.
                return ParentFolder != null && ParentFolder.Name != null ? "/" + ParentFolder.Name + "/" + Name : Name;
            }
        }
        public string FullPath { get; set; }

        public List<FolderModel> ChildFolders { get; set; }
        public List<MatterDocumentModel> ChildDocuments { get; set; }
    }
}
