/*
 * Describes one shared folder: its path and name, optional parent and shared-folder ids, separate
 * user and owner ids, an optional access byte, timestamps, and subfolder and file counts.
 */
namespace Galnoras.Data
{    
    using System;
    
    public class SharedFolder
    {        
        public decimal Id { get; set; }
        public Nullable<decimal> ParentId { get; set; }
        public Nullable<decimal> SharedFolderId { get; set; }
        public decimal UserId { get; set; }
        public decimal OwnerId { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public Nullable<byte> Access { get; set; }
        public Nullable<System.DateTime> CreatedOn { get; set; }
        public Nullable<System.DateTime> ModifiedOn { get; set; }
        /// <summary>
        /// The two counts are plain ints, so they default to zero rather than null.
        /// </summary>
        public int SubfolderCount { get; set; }
        public int FileCount { get; set; }
    }
}
