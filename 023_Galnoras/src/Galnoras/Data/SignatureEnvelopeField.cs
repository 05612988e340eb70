/*
 * Describes one field placed in an envelope and assigned to a recipient, as settable properties
 * with no validation. The constructor starts SignatureEnvelopeFieldLocations as an empty HashSet,
 * so callers can add locations without a null check. The recipient and envelope references start
 * null. EnvelopeId and RecipientId sit beside the SignatureEnvelope and SignatureEnvelopeRecipient
 * references, and setting one never updates the other.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class SignatureEnvelopeField
    {
        private decimal id;
        private decimal envelopeId;
        private decimal recipientId;
        private bool mandatory;
        /// <summary>
        /// Order is a decimal here, whereas the envelope document uses int and the recipient uses
        /// short. So a value such as 1.5 fits only in this class.
        /// </summary>
        private decimal order;
        private string name;
        /// <summary>
        /// Stored as a plain string; nothing in this class compiles it or matches it against Data.
        /// </summary>
        private string regularExpression;
        private string getDataFrom;
        private System.Nullable<System.DateTime> fillTimeStamp;
        /// <summary>
        /// The getter returns the stored array itself, so writing into the returned bytes also
        /// changes this object's data.
        /// </summary>
        private byte[] data;
        /// <summary>
        /// Nullable, so a field need not carry this number at all. Only the number is kept; there
        /// is no SignatureField reference property.
        /// </summary>
        private System.Nullable<decimal> signatureFieldId;
        private string guid;
        /// <summary>
        /// A plain int with no range check, so any value, including a negative one, is accepted.
        /// </summary>
        private int fieldType;
        private string defaultValue;
        private string acceptableValues;
        private string tooltip;
        private string guidanceText;
        private string groupName;
        private string settings;
        private bool lockDuringSign;
        private System.Collections.Generic.ICollection<SignatureEnvelopeFieldLocation> signatureEnvelopeFieldLocations;
        private SignatureEnvelopeRecipient signatureEnvelopeRecipient;
        private SignatureEnvelope signatureEnvelope;
    
        public SignatureEnvelopeField()
        {
            // The set is assigned through the property rather than the field, so a derived class
            // that overrides SignatureEnvelopeFieldLocations sees this call during construction.
            // SignatureEnvelopeFieldLocation does not override Equals, so the HashSet compares by
            // reference. Adding the same instance twice leaves Count at 1, while two separate
            // objects that both have Id 5 give Count 2.
            this.SignatureEnvelopeFieldLocations = new System.Collections.Generic.HashSet<SignatureEnvelopeFieldLocation>();
        }
    
        public decimal Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public decimal EnvelopeId
        {
            get { return this.envelopeId; }
            set { this.envelopeId = value; }
        }

        public decimal RecipientId
        {
            get { return this.recipientId; }
            set { this.recipientId = value; }
        }

        public bool Mandatory
        {
            get { return this.mandatory; }
            set { this.mandatory = value; }
        }

        public decimal Order
        {
            get { return this.order; }
            set { this.order = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string RegularExpression
        {
            get { return this.regularExpression; }
            set { this.regularExpression = value; }
        }

        public string GetDataFrom
        {
            get { return this.getDataFrom; }
            set { this.getDataFrom = value; }
        }

        public System.Nullable<System.DateTime> FillTimeStamp
        {
            get { return this.fillTimeStamp; }
            set { this.fillTimeStamp = value; }
        }

        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        public System.Nullable<decimal> SignatureFieldId
        {
            get { return this.signatureFieldId; }
            set { this.signatureFieldId = value; }
        }

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public int FieldType
        {
            get { return this.fieldType; }
            set { this.fieldType = value; }
        }

        public string DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }

        public string AcceptableValues
        {
            get { return this.acceptableValues; }
            set { this.acceptableValues = value; }
        }

        public string Tooltip
        {
            get { return this.tooltip; }
            set { this.tooltip = value; }
        }

        public string GuidanceText
        {
            get { return this.guidanceText; }
            set { this.guidanceText = value; }
        }

        public string GroupName
        {
            get { return this.groupName; }
            set { this.groupName = value; }
        }

        public string Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }

        public bool LockDuringSign
        {
            get { return this.lockDuringSign; }
            set { this.lockDuringSign = value; }
        }

        public virtual System.Collections.Generic.ICollection<SignatureEnvelopeFieldLocation> SignatureEnvelopeFieldLocations
        {
            get { return this.signatureEnvelopeFieldLocations; }
            // The setter accepts null or any ICollection and replaces the initial set, so code
            // that reads this later cannot assume it is non-null.
            set { this.signatureEnvelopeFieldLocations = value; }
        }

        public virtual SignatureEnvelopeRecipient SignatureEnvelopeRecipient
        {
            get { return this.signatureEnvelopeRecipient; }
            set { this.signatureEnvelopeRecipient = value; }
        }

        public virtual SignatureEnvelope SignatureEnvelope
        {
            get { return this.signatureEnvelope; }
            set { this.signatureEnvelope = value; }
        }
    }
}
