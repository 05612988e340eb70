/*
 * Describes one field placed on a signature document. It holds the field's input rules (mandatory
 * flag, regular expression, acceptable values), its default, tooltip and guidance text, and its
 * owning document and recipient as Guid strings rather than references. It also holds the page
 * locations where the field is drawn.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureDocumentField
    {
        public SignatureDocumentField()
        {
            // Starts with an empty set so locations can be added to a new field at once. The
            // location type does not override Equals, so the set drops only a repeat of the same
            // instance.
            this.SignatureDocumentFieldLocations = new HashSet<SignatureDocumentFieldLocation>();
        }
    
        public int Id { get; set; }
        public bool Mandatory { get; set; }
        public string Name { get; set; }
        public Nullable<decimal> SignatureFieldId { get; set; }
        public string Guid { get; set; }
        public int FieldType { get; set; }
        public string DefaultValue { get; set; }
        public string AcceptableValues { get; set; }
        public string Tooltip { get; set; }
        public Nullable<short> RecipientOrder { get; set; }
        public byte[] Data { get; set; }
        public string DocumentGuid { get; set; }
        public string RecipientGuid { get; set; }
        public bool LockDuringSign { get; set; }
        public string RegularExpression { get; set; }
        public string GuidanceText { get; set; }
        public string GroupName { get; set; }
        public string Settings { get; set; }
    
        public virtual ICollection<SignatureDocumentFieldLocation> SignatureDocumentFieldLocations { get; set; }
    }
}
