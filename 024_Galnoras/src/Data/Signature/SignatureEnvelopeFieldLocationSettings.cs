/*
 * Describes where and how one envelope field is drawn: a page number, a position and size, font
 * name, color, size and style flags, an alignment byte, a force-new-field flag and the page's
 * width and height. Every property is a plain get/set over a private field with no checks.
 * SignatureEnvelopeFieldSettings inherits all of these, so each envelope field setting carries its
 * location too.
 */
namespace Galnoras.Data.Signature
{
    /// <summary>
    /// Has the same fields as SignatureFormFieldLocationSettings but shares no base with it, so a
    /// change to one does not reach the other.
    /// </summary>
    public class SignatureEnvelopeFieldLocationSettings
    {
        /// <summary>
        /// Page starts at 0 on a new instance, and no range against the document's pages is
        /// enforced here.
        /// </summary>
        private int page;
        /// <summary>
        /// Position and size are decimal, so fractional coordinates are kept exactly, while
        /// pageWidth and pageHeight below are whole ints. Nothing here relates one to the other.
        /// </summary>
        private decimal locationX;
        private decimal locationY;
        private decimal locationWidth;
        private decimal locationHeight;
        private string fontName;
        /// <summary>
        /// The color is held as a free string and the size as a decimal, and neither is checked.
        /// </summary>
        private string fontColor;
        private decimal fontSize;
        private bool fontBold;
        private bool fontItalic;
        private bool fontUnderline;
        private bool forceNewField;
        /// <summary>
        /// Align is a raw byte, and this class attaches no meaning to its values.
        /// </summary>
        private byte align;
        private int pageWidth;
        private int pageHeight;

        /// <summary>
        /// The empty constructor leaves every flag false, every number 0 and both strings null.
        /// </summary>
        public SignatureEnvelopeFieldLocationSettings()
        { }

        public int Page
        {
            get
            { 
                return page; 
            }
            set 
            { 
                page = value; 
            }
        }

        public decimal LocationX
        {
            get
            { 
                return locationX; 
            }
            set 
            { 
                locationX = value; 
            }
        }

        public decimal LocationY
        {
            get
            { 
                return locationY; 
            }
            set 
            { 
                locationY = value; 
            }
        }

        public decimal LocationWidth
        {
            get
            { 
                return locationWidth; 
            }
            set 
            { 
                locationWidth = value; 
            }
        }

        public decimal LocationHeight
        {
            get
            { 
                return locationHeight; 
            }
            set 
            { 
                locationHeight = value; 
            }
        }

        public string FontName
        {
            get
            { 
                return fontName; 
            }
            set 
            { 
                fontName = value; 
            }
        }

        public string FontColor
        {
            get
            { 
                return fontColor; 
            }
            set 
            { 
                fontColor = value; 
            }
        }

        public decimal FontSize
        {
            get
            { 
                return fontSize; 
            }
            set 
            { 
                fontSize = value; 
            }
        }

        public bool FontBold
        {
            get
            { 
                return fontBold; 
            }
            set 
            { 
                fontBold = value; 
            }
        }

        public bool FontItalic
        {
            get
            { 
                return fontItalic; 
            }
            set 
            { 
                fontItalic = value; 
            }
        }

        public bool FontUnderline
        {
            get
            { 
                return fontUnderline; 
            }
            set 
            { 
                fontUnderline = value; 
            }
        }

        public bool ForceNewField
        {
            get
            { 
                return forceNewField; 
            }
            set 
            { 
                forceNewField = value; 
            }
        }

        public byte Align
        {
            get
            { 
                return align; 
            }
            set 
            { 
                align = value; 
            }
        }

        public int PageWidth
        {
            get
            { 
                return pageWidth; 
            }
            set 
            { 
                pageWidth = value; 
            }
        }

        public int PageHeight
        {
            get
            { 
                return pageHeight; 
            }
            set 
            { 
                pageHeight = value; 
            }
        }
    }
}
