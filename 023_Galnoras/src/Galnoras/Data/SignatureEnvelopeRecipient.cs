/*
 * Holds one recipient of an envelope: identity, role, signing order, status, signing-session
 * details, delegation and authentication data. It is a plain property bag, and its only code is
 * the constructor. The constructor starts SignatureEnvelopeFields as an empty HashSet, while the
 * role and envelope references start null. Numbers such as SignatureEnvelopeId and SignatureRoleId
 * sit beside their object references, and this class does not keep the two in step.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureEnvelopeRecipient
    {
        private decimal id;
        private decimal signatureEnvelopeId;
        private decimal signatureRoleId;
        private string firstName;
        private string lastName;
        /// <summary>
        /// Order is a short, so it holds -32768 through 32767. Nothing here stops two recipients
        /// from having the same Order.
        /// </summary>
        private short order;
        private string email;
        /// <summary>
        /// StatusId is a bare short with no enumeration in view. Changing it does not touch
        /// StatusMessage or StatusDateTime.
        /// </summary>
        private short statusId;
        private string statusMessage;
        /// <summary>
        /// Nullable, so a recipient whose status time was never set reads null rather than
        /// DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> statusDateTime;
        /// <summary>
        /// Null when nothing was delegated. When set, it is only a number, and no recipient object
        /// is loaded from it.
        /// </summary>
        private System.Nullable<decimal> delegatedRecipientId;
        private string signatureFingerprint;
        private string signatureHost;
        private string signatureLocation;
        private string signatureBrowser;
        /// <summary>
        /// A nullable long, matching SignatureField.UserId, so a recipient may have no user.
        /// UserGuid is a separate string and is not derived from this value.
        /// </summary>
        private System.Nullable<long> userId;
        private string privateKey;
        private System.Nullable<decimal> signatureId;
        private string userGuid;
        private string guid;
        private System.Nullable<System.DateTime> notificationDateTime;
        /// <summary>
        /// As with the field's Data, the getter returns the stored array, so edits to the returned
        /// bytes show up here.
        /// </summary>
        private byte[] authData;
        private string comment;
        private SignatureRole signatureRole;
        private System.Collections.Generic.ICollection<SignatureEnvelopeField> signatureEnvelopeFields;
        private SignatureEnvelope signatureEnvelope;
    
        public SignatureEnvelopeRecipient()
        {
            // The set is assigned through the property setter, so an override of
            // SignatureEnvelopeFields runs during construction. SignatureEnvelopeField does not
            // override Equals, so the HashSet compares by reference, and one field instance added
            // twice is counted once.
            this.SignatureEnvelopeFields = new System.Collections.Generic.HashSet<SignatureEnvelopeField>();
        }
    
        public decimal Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public decimal SignatureEnvelopeId
        {
            get { return this.signatureEnvelopeId; }
            set { this.signatureEnvelopeId = value; }
        }

        public decimal SignatureRoleId
        {
            get { return this.signatureRoleId; }
            set { this.signatureRoleId = value; }
        }

        public string FirstName
        {
            get { return this.firstName; }
            set { this.firstName = value; }
        }

        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = value; }
        }

        public short Order
        {
            get { return this.order; }
            set { this.order = value; }
        }

        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        public short StatusId
        {
            get { return this.statusId; }
            set { this.statusId = value; }
        }

        public string StatusMessage
        {
            get { return this.statusMessage; }
            set { this.statusMessage = value; }
        }

        public System.Nullable<System.DateTime> StatusDateTime
        {
            get { return this.statusDateTime; }
            set { this.statusDateTime = value; }
        }

        public System.Nullable<decimal> DelegatedRecipientId
        {
            get { return this.delegatedRecipientId; }
            set { this.delegatedRecipientId = value; }
        }

        public string SignatureFingerprint
        {
            get { return this.signatureFingerprint; }
            set { this.signatureFingerprint = value; }
        }

        public string SignatureHost
        {
            get { return this.signatureHost; }
            set { this.signatureHost = value; }
        }

        public string SignatureLocation
        {
            get { return this.signatureLocation; }
            set { this.signatureLocation = value; }
        }

        public string SignatureBrowser
        {
            get { return this.signatureBrowser; }
            set { this.signatureBrowser = value; }
        }

        public System.Nullable<long> UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public string PrivateKey
        {
            get { return this.privateKey; }
            set { this.privateKey = value; }
        }

        public System.Nullable<decimal> SignatureId
        {
            get { return this.signatureId; }
            set { this.signatureId = value; }
        }

        public string UserGuid
        {
            get { return this.userGuid; }
            set { this.userGuid = value; }
        }

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public System.Nullable<System.DateTime> NotificationDateTime
        {
            get { return this.notificationDateTime; }
            set { this.notificationDateTime = value; }
        }

        public byte[] AuthData
        {
            get { return this.authData; }
            set { this.authData = value; }
        }

        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }
    
        public virtual SignatureRole SignatureRole
        {
            get { return this.signatureRole; }
            set { this.signatureRole = value; }
        }

        /// <summary>
        /// A SignatureEnvelopeField added here keeps its own RecipientId and
        /// SignatureEnvelopeRecipient unchanged, so each side of the link has to be set on its own.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<SignatureEnvelopeField> SignatureEnvelopeFields
        {
            get { return this.signatureEnvelopeFields; }
            set { this.signatureEnvelopeFields = value; }
        }

        public virtual SignatureEnvelope SignatureEnvelope
        {
            get { return this.signatureEnvelope; }
            set { this.signatureEnvelope = value; }
        }
    }
}
