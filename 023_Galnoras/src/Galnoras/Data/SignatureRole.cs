/*
 * Describes a role by name and four permission flags, and links it to the template recipients that
 * use it.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SignatureRole
    {
        /// <summary>
        /// The recipients collection starts as an empty HashSet, so a new role never has a null
        /// collection, and adding the same object twice leaves one entry.
        /// </summary>
        public SignatureRole()
        {
            this.SignatureTemplateRecipients = new HashSet<SignatureTemplateRecipient>();
        }
    
        public decimal Id { get; set; }
        public string Name { get; set; }
        public bool CanEdit { get; set; }
        public bool CanSign { get; set; }
        public bool CanDelegate { get; set; }
        public bool CanAnnotate { get; set; }
        public string Guid { get; set; }
    
        public virtual ICollection<SignatureTemplateRecipient> SignatureTemplateRecipients { get; set; }
    }
}
