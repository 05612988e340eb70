/*
 * Records where one envelope field appears on a document page: page number, position, size, font
 * overrides, alignment and tab order. Every member is a plain property over a private field.
 * Document and SignatureEnvelopeField references sit alongside the DocumentId and FieldId numbers.
 * The class never copies a value between a number and its reference, so keeping them consistent is
 * left to callers.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureEnvelopeFieldLocation
    {
        private decimal id;
        private decimal fieldId;
        /// <summary>
        /// Page is an int with no lower bound checked, so 0 and negative values are stored as
        /// given.
        /// </summary>
        private int page;
        /// <summary>
        /// Position and size are decimals with no unit conversion or bounds check here, and a width
        /// or height of 0 is accepted.
        /// </summary>
        private decimal locationX;
        private decimal locationY;
        /// <summary>
        /// Unlike FieldId, this is nullable, so a location can have no document number while
        /// EnvelopeDocumentGuid still holds a string.
        /// </summary>
        private System.Nullable<decimal> documentId;
        private string guid;
        private string envelopeDocumentGuid;
        private decimal locationWidth;
        private decimal locationHeight;
        private string fontName;
        /// <summary>
        /// The font members are nullable or reference types, so null marks a setting that was never
        /// given, which is distinct from false or 0. SignatureField declares the same set of font
        /// members.
        /// </summary>
        private System.Nullable<decimal> fontSize;
        private System.Nullable<bool> fontBold;
        private System.Nullable<bool> fontItalic;
        private System.Nullable<bool> fontUnderline;
        private string fontColor;
        /// <summary>
        /// A byte, so only values from 0 through 255 fit, and an unset location reads as 0.
        /// </summary>
        private byte alignment;
        /// <summary>
        /// Null when no tab order was given. When present, it is an ordinary int, and nothing
        /// checks that it is unique across locations.
        /// </summary>
        private System.Nullable<int> userTabOrder;
        private Document document;
        private SignatureEnvelopeField signatureEnvelopeField;
    
        public SignatureEnvelopeFieldLocation()
        {
        }
    
        public decimal Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public decimal FieldId
        {
            get { return this.fieldId; }
            set { this.fieldId = value; }
        }

        public int Page
        {
            get { return this.page; }
            set { this.page = value; }
        }

        public decimal LocationX
        {
            get { return this.locationX; }
            set { this.locationX = value; }
        }

        public decimal LocationY
        {
            get { return this.locationY; }
            set { this.locationY = value; }
        }

        public System.Nullable<decimal> DocumentId
        {
            get { return this.documentId; }
            set { this.documentId = value; }
        }

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public string EnvelopeDocumentGuid
        {
            get { return this.envelopeDocumentGuid; }
            set { this.envelopeDocumentGuid = value; }
        }

        public decimal LocationWidth
        {
            get { return this.locationWidth; }
            set { this.locationWidth = value; }
        }

        public decimal LocationHeight
        {
            get { return this.locationHeight; }
            set { this.locationHeight = value; }
        }

        public string FontName
        {
            get { return this.fontName; }
            set { this.fontName = value; }
        }

        public System.Nullable<decimal> FontSize
        {
            get { return this.fontSize; }
            set { this.fontSize = value; }
        }

        public System.Nullable<bool> FontBold
        {
            get { return this.fontBold; }
            set { this.fontBold = value; }
        }

        public System.Nullable<bool> FontItalic
        {
            get { return this.fontItalic; }
            set { this.fontItalic = value; }
        }

        public System.Nullable<bool> FontUnderline
        {
            get { return this.fontUnderline; }
            set { this.fontUnderline = value; }
        }

        public string FontColor
        {
            get { return this.fontColor; }
            set { this.fontColor = value; }
        }

        public byte Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        public System.Nullable<int> UserTabOrder
        {
            get { return this.userTabOrder; }
            set { this.userTabOrder = value; }
        }
    
        /// <summary>
        /// Virtual, like the field reference below, so a derived class may override how either one
        /// is read or written.
        /// </summary>
        public virtual Document Document
        {
            get { return this.document; }
            set { this.document = value; }
        }

        public virtual SignatureEnvelopeField SignatureEnvelopeField
        {
            get { return this.signatureEnvelopeField; }
            set { this.signatureEnvelopeField = value; }
        }
    }
}
