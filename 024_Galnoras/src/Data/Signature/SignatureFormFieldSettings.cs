/*
 * Declares two types for a form's fields. The first is a location class with page, position, size,
 * font, alignment and page-size values. The second inherits it and adds name, order, validation
 * text, default value, help text, group, type code and a settings string. Both are plain get/set
 * property bags with no checks or derived values. Only Mandatory starts as anything but its type
 * default, being set true by its field initializer.
 */
namespace Galnoras.Data.Signature
{
    /// <summary>
    /// Carries the same members as SignatureEnvelopeFieldLocationSettings but is a separate type
    /// with no common base. Code written for one cannot take the other, and a change to one does
    /// not reach the other.
    /// </summary>
    public class SignatureFormFieldLocationSettings
    {
        /// <summary>
        /// Page defaults to 0, and no check ties it to the document's page count.
        /// </summary>
        private int page;
        /// <summary>
        /// Location and size are decimal and so keep fractions exactly, while PageWidth and
        /// PageHeight are ints. Nothing here converts between them.
        /// </summary>
        private decimal locationX;
        private decimal locationY;
        private decimal locationWidth;
        private decimal locationHeight;
        /// <summary>
        /// Font name and color are free strings, so an unknown font or a malformed color is stored
        /// as given.
        /// </summary>
        private string fontName;
        private string fontColor;
        private decimal fontSize;
        private bool fontBold;
        private bool fontItalic;
        private bool fontUnderline;
        /// <summary>
        /// ForceNewField starts false like the other flags, and this class does not act on it.
        /// </summary>
        private bool forceNewField;
        /// <summary>
        /// Align is a raw byte with no meaning assigned in this class.
        /// </summary>
        private byte align;
        private int pageWidth;
        private int pageHeight;

        /// <summary>
        /// Empty, so every value on a new instance is its type's default: 0, false or null.
        /// </summary>
        public SignatureFormFieldLocationSettings()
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

    /// <summary>
    /// Differs from SignatureEnvelopeFieldSettings in two ways: it has no LockDuringSign, and
    /// Mandatory defaults to true through a field initializer instead of a constructor.
    /// </summary>
    public class SignatureFormFieldSettings : SignatureFormFieldLocationSettings
    {
        private string name;
        /// <summary>
        /// The initializer runs before the base constructor, so Mandatory is already true when any
        /// construction code runs. A caller must set it false to make a field optional.
        /// </summary>
        private bool mandatory = true;
        /// <summary>
        /// Order starts at 0 and is not checked for uniqueness across a form's fields.
        /// </summary>
        private int order;
        /// <summary>
        /// RegularExpression and AcceptableValues are stored as text only. Nothing here compiles
        /// the pattern or splits the values.
        /// </summary>
        private string regularExpression;
        private string acceptableValues;
        private string settings;
        private string defaultValue;
        private string tooltip;
        private string guidanceText;
        private string groupName;
        /// <summary>
        /// FieldType is a raw int code, and this class maps it to nothing.
        /// </summary>
        private int fieldType;

        public SignatureFormFieldSettings()
        { }

        public string Name
        {
            get
            { 
                return name; 
            }
            set 
            { 
                name = value; 
            }
        }

        public bool Mandatory
        {
            get
            { 
                return mandatory; 
            }
            set 
            { 
                mandatory = value; 
            }
        }

        public int Order
        {
            get
            { 
                return order; 
            }
            set 
            { 
                order = value; 
            }
        }

        public string RegularExpression
        {
            get
            { 
                return regularExpression; 
            }
            set 
            { 
                regularExpression = value; 
            }
        }

        public string AcceptableValues

        {
            get
            { 
                return acceptableValues; 
            }
            set 
            { 
                acceptableValues = value; 
            }
        }

        public string DefaultValue
        {
            get
            { 
                return defaultValue; 
            }
            set 
            { 
                defaultValue = value; 
            }
        }

        public string Tooltip
        {
            get
            { 
                return tooltip; 
            }
            set 
            { 
                tooltip = value; 
            }
        }

        public string GuidanceText
        {
            get
            { 
                return guidanceText; 
            }
            set 
            { 
                guidanceText = value; 
            }
        }

        public string GroupName
        {
            get
            { 
                return groupName; 
            }
            set 
            { 
                groupName = value; 
            }
        }

        public int FieldType
        {
            get
            { 
                return fieldType; 
            }
            set 
            { 
                fieldType = value; 
            }
        }

        public string Settings
        {
            get
            { 
                return settings; 
            }
            set 
            { 
                settings = value; 
            }
        }
    }
}
