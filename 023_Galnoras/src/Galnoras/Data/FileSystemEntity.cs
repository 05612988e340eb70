/*
 * Flat record that can describe either a file or a folder, told apart by IsFolder, with owner,
 * location, access, size, timestamps, counts, version and file type. It has no navigation
 * references.
 */
using System;
namespace Galnoras.Data
{
    public class FileSystemEntity
    {
        public decimal Id { get; set; }

        public long UserId { get; set; }

        public long OwnerId { get; set; }

        /// <summary>
        /// Nullable, so an entry may carry no parent folder id.
        /// </summary>
        public Nullable<decimal> ParentFolderId { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public Nullable<byte> Access { get; set; }

        public Nullable<long> Size { get; set; }

        public Nullable<System.DateTime> ModifiedOn { get; set; }

        public Nullable<System.DateTime> CreatedOn { get; set; }

        public Nullable<int> SubfolderCount { get; set; }

        public Nullable<int> FileCount { get; set; }

        public bool IsFolder { get; set; }

        public Nullable<int> Version { get; set; }

        public string FileType { get; set; }
    }
}
