/*
 * Plain record tying a document id and version number to a creation time, file name and Document.
 */
using System;
namespace Galnoras.Data
{
    public class DocumentVersion
    {
        public decimal DocumentId { get; set; }

        public int Version { get; set; }

        public System.DateTime CreatedOn { get; set; }

        public string FileName { get; set; }

        public virtual Document Document { get; set; }
    }
}
