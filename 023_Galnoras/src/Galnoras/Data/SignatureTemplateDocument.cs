/*
 * Places a document in a template at a position given by Order, with its assignment date, Guid and
 * name, and keeps the id, page count and MD5 of an original document.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SignatureTemplateDocument
    {
        public SignatureTemplateDocument()
        {
            // The field locations collection starts as an empty set, so it is never null on a new
            // instance.
            this.SignatureTemplateFieldLocations = new HashSet<SignatureTemplateFieldLocation>();
        }
    
        public decimal TemplateId { get; set; }
        public decimal DocumentId { get; set; }
        public System.DateTime AssignedDate { get; set; }
        public int Order { get; set; }
        public string Guid { get; set; }
        public int OriginalDocumentPagesCount { get; set; }
        public decimal OriginalDocumentId { get; set; }
        public string OriginalDocumentMD5 { get; set; }
        /// <summary>
        /// This int id differs in type from the decimal TemplateId and DocumentId; field locations
        /// point back through an int TemplateDocumentId and a TemplateDocumentGuid.
        /// </summary>
        public int SignatureTemplateDocumentId { get; set; }
        public string Name { get; set; }
    
        public virtual Document Document { get; set; }
        public virtual SignatureTemplate SignatureTemplate { get; set; }
        public virtual ICollection<SignatureTemplateFieldLocation> SignatureTemplateFieldLocations { get; set; }
    }
}
