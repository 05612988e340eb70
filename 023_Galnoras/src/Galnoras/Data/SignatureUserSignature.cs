/*
 * Entity for one stored signature profile. It holds name, company and position details, text
 * initials, and the signature and initials as raw bytes or as references to image files. Both
 * UserId and RecipientId are nullable, so neither link is required, and the User navigation gives
 * the linked user.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureUserSignature
    {
        public SignatureUserSignature()
        {
        }
    
        public decimal Id { get; set; }
        public Nullable<long> UserId { get; set; }
        public Nullable<decimal> RecipientId { get; set; }
        public string Name { get; set; }
        public Nullable<decimal> InitialsImageFileId { get; set; }
        public Nullable<decimal> SignatureImageFileId { get; set; }
        public string CompanyName { get; set; }
        public string Position { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string TextInitials { get; set; }
        public System.DateTime CreatedTimeStamp { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// Raw image bytes are kept next to the nullable file ids, and nothing in this class
        /// requires either form to be set.
        /// </summary>
        public byte[] SignatureData { get; set; }
        public byte[] InitialsData { get; set; }
    
        public virtual User User { get; set; }
    }
}
