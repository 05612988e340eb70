/*
 * Defines a reusable signing setup owned by a user, made of timing values, signing order flags,
 * email text, a watermark and the allowed signature kinds. Its documents, fields, recipients and
 * tags sit in four collections that the constructor fills with empty sets, so callers can add
 * items at once.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SignatureTemplate
    {
        /// <summary>
        /// All four collections start as empty HashSet instances; setting one to null through its
        /// setter would bring null checks back for anyone reading it.
        /// </summary>
        public SignatureTemplate()
        {
            this.SignatureTemplateDocuments = new HashSet<SignatureTemplateDocument>();
            this.SignatureTemplateFields = new HashSet<SignatureTemplateField>();
            this.SignatureTemplateRecipients = new HashSet<SignatureTemplateRecipient>();
            this.SignatureTemplateTags = new HashSet<SignatureTemplateTag>();
        }
    
        public decimal Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ReminderTime, StepExpireTime and ExpireTime are decimals, and this type fixes no unit
        /// for them.
        /// </summary>
        public decimal ReminderTime { get; set; }
        public decimal StepExpireTime { get; set; }
        public decimal ExpireTime { get; set; }
        public bool OwnerShouldSign { get; set; }
        public bool OrderedSignature { get; set; }
        /// <summary>
        /// The owner appears both as the numeric UserId with the User reference and as the UserGuid
        /// string, and nothing here keeps them in step.
        /// </summary>
        public long UserId { get; set; }
        public System.DateTime CreatedDateTime { get; set; }
        /// <summary>
        /// CreatedDateTime is always present, while StatusDateTime is nullable and can stay unset.
        /// </summary>
        public Nullable<System.DateTime> StatusDateTime { get; set; }
        public string Guid { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        public string UserGuid { get; set; }
        /// <summary>
        /// Watermark text and image are separate properties, so either one, both or neither may be
        /// set.
        /// </summary>
        public string WaterMarkText { get; set; }
        public byte[] WaterMarkImage { get; set; }
        public bool EnableTypedSignature { get; set; }
        public bool EnableUploadedSignature { get; set; }
    
        public virtual ICollection<SignatureTemplateDocument> SignatureTemplateDocuments { get; set; }
        public virtual ICollection<SignatureTemplateField> SignatureTemplateFields { get; set; }
        public virtual ICollection<SignatureTemplateRecipient> SignatureTemplateRecipients { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<SignatureTemplateTag> SignatureTemplateTags { get; set; }
    }
}
