/*
 * Folder record holding path, name, access, counts and optional links to a shared folder and
 * storage preferences. It also has navigation references to two folder collections, two single
 * folders, its user, its storage preferences and its documents.
 */
using System;
using System.Collections.Generic;
namespace Galnoras.Data
{
    public class Folder
    {
        public decimal Id { get; set; }

        public Nullable<decimal> ParentId { get; set; }

        public string Path { get; set; }

        public Nullable<byte> Access { get; set; }

        public Nullable<decimal> SharedFolderId { get; set; }

        public long UserId { get; set; }

        public Nullable<System.DateTime> CreatedOn { get; set; }

        public Nullable<System.DateTime> ModifiedOn { get; set; }

        /// <summary>
        /// Unlike in FileSystemEntity, these counts are not nullable here, so a new Folder starts
        /// at zero.
        /// </summary>
        public int SubfolderCount { get; set; }

        public int FileCount { get; set; }

        public string Name { get; set; }

        public string RestorePath { get; set; }

        public Nullable<decimal> StoragePreferencesId { get; set; }

        public string ProviderId { get; set; }

        /// <summary>
        /// Starts all three collections as empty HashSets, so callers can add items right away
        /// without checking for null.
        /// </summary>
        public Folder()
        {
            this.Folders1 = new HashSet<Folder>();
            this.Folders11 = new HashSet<Folder>();
            this.Documents = new HashSet<Document>();
        }

        public virtual ICollection<Folder> Folders1 { get; set; }

        public virtual Folder Folder1 { get; set; }

        public virtual ICollection<Folder> Folders11 { get; set; }

        public virtual Folder Folder2 { get; set; }

        public virtual User User { get; set; }

        public virtual StoragePreferences StoragePreferences { get; set; }

        public virtual ICollection<Document> Documents { get; set; }
    }
}
