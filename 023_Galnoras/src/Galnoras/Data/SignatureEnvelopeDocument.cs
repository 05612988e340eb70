/*
 * Holds one record linking an envelope to a document, as plain get/set properties over private
 * fields with no logic of its own. The number properties (EnvelopeId, DocumentId,
 * OriginalDocumentId) and the Document and SignatureEnvelope object references are set separately.
 * Nothing here makes a number match the Id of the object it sits beside.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureEnvelopeDocument
    {
        private decimal envelopeId;
        private decimal documentId;
        /// <summary>
        /// When never set, this reads as default(DateTime), which is DateTime.MinValue, because the
        /// type is not nullable. The timestamps on the field and recipient classes are nullable
        /// instead.
        /// </summary>
        private System.DateTime assignedDateTime;
        private int order;
        private decimal originalDocumentId;
        /// <summary>
        /// Both hash strings are stored exactly as assigned, and no code in this class computes or
        /// compares them.
        /// </summary>
        private string originalDocumentMD5;
        private int originalDocumentPagesCount;
        private string guid;
        private string finalDocumentMD5;
        private string name;
        private Document document;
        private SignatureEnvelope signatureEnvelope;
    
        public SignatureEnvelopeDocument()
        {
        }
    
        public decimal EnvelopeId
        {
            get { return this.envelopeId; }
            set { this.envelopeId = value; }
        }

        public decimal DocumentId
        {
            get { return this.documentId; }
            set { this.documentId = value; }
        }

        public System.DateTime AssignedDateTime
        {
            get { return this.assignedDateTime; }
            set { this.assignedDateTime = value; }
        }

        public int Order
        {
            get { return this.order; }
            set { this.order = value; }
        }

        public decimal OriginalDocumentId
        {
            get { return this.originalDocumentId; }
            set { this.originalDocumentId = value; }
        }

        public string OriginalDocumentMD5
        {
            get { return this.originalDocumentMD5; }
            set { this.originalDocumentMD5 = value; }
        }

        public int OriginalDocumentPagesCount
        {
            get { return this.originalDocumentPagesCount; }
            set { this.originalDocumentPagesCount = value; }
        }

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public string FinalDocumentMD5
        {
            get { return this.finalDocumentMD5; }
            set { this.finalDocumentMD5 = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    
        /// <summary>
        /// The two reference properties are virtual, so a derived class can override their
        /// accessors. None of the scalar properties are virtual.
        /// </summary>
        public virtual Document Document
        {
            get { return this.document; }
            set { this.document = value; }
        }

        public virtual SignatureEnvelope SignatureEnvelope
        {
            get { return this.signatureEnvelope; }
            set { this.signatureEnvelope = value; }
        }
    }
}
