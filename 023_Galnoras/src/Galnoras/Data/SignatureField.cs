/*
 * Describes a reusable field definition with sizing limits, font defaults, a type, default and
 * acceptable values, and an owning user. Unlike the envelope classes, it has no navigation
 * references or collections, only scalar properties over private fields. Its constructor sets
 * nothing. Many of its property names also appear on SignatureEnvelopeField and
 * SignatureEnvelopeFieldLocation, but no code here copies values into those classes.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureField
    {
        private decimal id;
        /// <summary>
        /// The sizes are nullable, while MinGraphSizeW and MinGraphSizeH are plain ints that read 0
        /// when unset. Nothing checks that a size is at least its minimum, so GraphSizeW 10 with
        /// MinGraphSizeW 40 is kept as is.
        /// </summary>
        private System.Nullable<int> graphSizeW;
        private System.Nullable<int> graphSizeH;
        private string getDataFrom;
        private string name;
        private string regularExpression;
        private string guid;
        /// <summary>
        /// IsSystem is false by default and sits beside a nullable UserId. This class does not tie
        /// the two together, so both can be set at once.
        /// </summary>
        private bool isSystem;
        private System.Nullable<long> userId;
        private string fontName;
        /// <summary>
        /// Each font member is nullable, so each can be left unset on its own. FontColor is a free
        /// string with no format check.
        /// </summary>
        private System.Nullable<decimal> fontSize;
        private System.Nullable<bool> fontBold;
        private System.Nullable<bool> fontItalic;
        private System.Nullable<bool> fontUnderline;
        private string fontColor;
        private int fieldType;
        private string defaultValue;
        /// <summary>
        /// AcceptableValues and DefaultValue are separate strings. Nothing here tests DefaultValue
        /// against AcceptableValues or RegularExpression.
        /// </summary>
        private string acceptableValues;
        /// <summary>
        /// Alignment is a byte, which limits it to 0 through 255; SignatureEnvelopeFieldLocation
        /// uses the same type.
        /// </summary>
        private byte alignment;
        private int minGraphSizeW;
        private int minGraphSizeH;
    
        public SignatureField()
        {
        }
    
        public decimal Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public System.Nullable<int> GraphSizeW
        {
            get { return this.graphSizeW; }
            set { this.graphSizeW = value; }
        }

        public System.Nullable<int> GraphSizeH
        {
            get { return this.graphSizeH; }
            set { this.graphSizeH = value; }
        }

        public string GetDataFrom
        {
            get { return this.getDataFrom; }
            set { this.getDataFrom = value; }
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

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public bool IsSystem
        {
            get { return this.isSystem; }
            set { this.isSystem = value; }
        }

        public System.Nullable<long> UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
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

        public byte Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        public int MinGraphSizeW
        {
            get { return this.minGraphSizeW; }
            set { this.minGraphSizeW = value; }
        }

        public int MinGraphSizeH
        {
            get { return this.minGraphSizeH; }
            set { this.minGraphSizeH = value; }
        }
    }
}
