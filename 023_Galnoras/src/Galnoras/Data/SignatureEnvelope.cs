/*
 * Describes a signature envelope: its owner, status, timing values, email text, watermark, webhook
 * address and signing options. It also holds the envelope's documents, fields, recipients, audit
 * log entries and tags. The constructor gives each of these five collections an empty set, so a
 * new envelope can take children before any are assigned.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureEnvelope
    {
        public SignatureEnvelope()
        {
            this.SignatureEnvelopeDocuments = new HashSet<SignatureEnvelopeDocument>();
            this.SignatureEnvelopeFields = new HashSet<SignatureEnvelopeField>();
            this.SignatureEnvelopeRecipients = new HashSet<SignatureEnvelopeRecipient>();
            this.SignatureEnvelopeAuditLogs = new HashSet<SignatureEnvelopeAuditLog>();
            this.SignatureEnvelopeTags = new HashSet<SignatureEnvelopeTag>();
        }
    
        /// <summary>
        /// Id is a decimal, unlike the int Ids of the document types, and this class does not
        /// implement IEntity.
        /// </summary>
        public decimal Id { get; set; }
        public string Name { get; set; }
        public short StatusId { get; set; }
        public decimal ReminderTime { get; set; }
        public decimal StepExpireTime { get; set; }
        public decimal ExpireTime { get; set; }
        public bool OwnerShouldSign { get; set; }
        public bool OrderedSignature { get; set; }
        /// <summary>
        /// The owner appears three ways: the long UserId, the string UserGuid and the User
        /// navigation property. Nothing here keeps the three in step.
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// CreatedDateTime and UpdatedDateTime are non-nullable, so an envelope never given them
        /// holds DateTime.MinValue; of the three timestamps, only StatusDateTime may be null.
        /// </summary>
        public System.DateTime CreatedDateTime { get; set; }
        public Nullable<System.DateTime> StatusDateTime { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        public string UserGuid { get; set; }
        public string Guid { get; set; }
        public bool IsDemo { get; set; }
        /// <summary>
        /// The watermark text and the watermark image are stored as separate properties, and either
        /// reference may be null.
        /// </summary>
        public string WaterMarkText { get; set; }
        public byte[] WaterMarkImage { get; set; }
        public string WebhookCallback { get; set; }
        public bool AttachSignedDocument { get; set; }
        public bool IncludeViewLink { get; set; }
        public System.DateTime UpdatedDateTime { get; set; }
        public bool CanBeCommented { get; set; }
        public bool InPersonSign { get; set; }
        public bool EnableTypedSignature { get; set; }
        public bool EnableUploadedSignature { get; set; }
        public bool RequireUserAuthForSign { get; set; }
        public bool RequestUserAuthByPhoto { get; set; }
        public bool ShowRecipientCommentInSignedDocument { get; set; }
    
        public virtual ICollection<SignatureEnvelopeDocument> SignatureEnvelopeDocuments { get; set; }
        public virtual ICollection<SignatureEnvelopeField> SignatureEnvelopeFields { get; set; }
        public virtual ICollection<SignatureEnvelopeRecipient> SignatureEnvelopeRecipients { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<SignatureEnvelopeAuditLog> SignatureEnvelopeAuditLogs { get; set; }
        public virtual ICollection<SignatureEnvelopeTag> SignatureEnvelopeTags { get; set; }
    }
}
