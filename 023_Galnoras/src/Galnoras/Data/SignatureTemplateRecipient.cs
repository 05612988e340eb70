/*
 * Entity for one recipient slot in a signature template. It links the template to a signature
 * role, and it holds the fields placed for that recipient, with a nickname, an order and a Guid
 * string.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureTemplateRecipient
    {
        public SignatureTemplateRecipient()
        {
            // The constructor starts the field collection as an empty set, so a new recipient's
            // fields are never null.
            this.SignatureTemplateFields = new HashSet<SignatureTemplateField>();
        }
    
        public decimal Id { get; set; }
        public decimal SignatureTemplateId { get; set; }
        public decimal SignatureRoleId { get; set; }
        public string Nickname { get; set; }
        public short Order { get; set; }
        public string Guid { get; set; }
    
        public virtual SignatureRole SignatureRole { get; set; }
        public virtual ICollection<SignatureTemplateField> SignatureTemplateFields { get; set; }
        public virtual SignatureTemplate SignatureTemplate { get; set; }
    }
}
