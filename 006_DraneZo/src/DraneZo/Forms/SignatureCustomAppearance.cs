using DraneZo;
using System;
using System.Drawing;
using System.Globalization;
using DraneZo.Text;
namespace DraneZo.Forms
{
    /// <summary>
    /// Plain holder of visible-appearance settings. No setter validates its value, so null labels,
    /// a zero or negative font size and an empty subject format are stored as given.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        public SignatureCustomAppearance()
        {

        }

        /// <summary>
        /// Left at default(Rotation) until set.
        /// </summary>
        Rotation _rotation;

        /// <summary>
        /// The font name and all labels below start from string-table resources and can each be
        /// replaced.
        /// </summary>
        string _fontFamilyName = StringTable2.GetString2(2122285970);
        /// <summary>
        /// Default font size is 10.
        /// </summary>
        Double _fontSize = 10d;
        Color _foregroundColor = CharTests.dzdh;
        Color _backgroundColor = CharTests.dzdi;

        /// <summary>
        /// All three optional lines start visible.
        /// </summary>
        bool _showContactInfo = true;
        bool _showReason = true;
        bool _showLocation = true;

        string _dateSignedAt = StringTable2.GetString2(2122271221);
        string _contactInfoLabel = StringTable2.GetString2(2121605560);
        string _reasonLabel = StringTable2.GetString2(2121650649);
        string _locationLabel = StringTable2.GetString2(2122047617);
        string _digitalSigned = StringTable2.GetString2(2121605542);
        
        /// <summary>
        /// The local and non-local date formats are kept separately. Each has its own default.
        /// </summary>
        string _dateTimeLocal = StringTable2.GetString2(2121605504);
        string _dateTimeFormat = StringTable2.GetString2(2121605630);

        /// <summary>
        /// The invariant culture is the default, so formatting with it does not change with the
        /// machine locale.
        /// </summary>
        CultureInfo _culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Gets or sets whether the image is treated as the foreground image.
        /// </summary>
        public Boolean IsForegroundImage
        {
            // An auto-property, so it is false until set.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the font family name.
        /// </summary>
        public String FontFamilyName
        {
            get
            {
                return _fontFamilyName;
            }
            set
            {
                _fontFamilyName = value;
            }
        }
        /// <summary>
        /// Gets or sets font size
        /// </summary>
        public Double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }
        /// <summary>
        /// Gets or sets the foreground color
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return _foregroundColor;
            }
            set
            {
                _foregroundColor = value;
            }
        }
        /// <summary>
        /// Gets or sets the background color
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the contact info should be show. The default is true.
        /// </summary>
        public Boolean ShowContactInfo
        {
            get
            {
                return _showContactInfo;
            }
            set
            {
                _showContactInfo = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the reason should be show. The default is true.
        /// </summary>
        public Boolean ShowReason
        {
            get
            {
                return _showReason;
            }
            set
            {
                _showReason = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the location should be show. The default is true.
        /// </summary>
        public Boolean ShowLocation
        {
            get
            {
                return _showLocation;
            }
            set
            {
                _showLocation = value;
            }
        }

        /// <summary>
        /// Gets or sets the contact info label
        /// </summary>
        public String ContactInfoLabel
        {
            get
            {
                return _contactInfoLabel;
            }
            set
            {
                _contactInfoLabel = value;
            }
        }
        /// <summary>
        /// Gets or sets the reason label 
        /// </summary>
        public String ReasonLabel
        {
            get
            {
                return _reasonLabel;
            }
            set
            {
                _reasonLabel = value;
            }
        }
        /// <summary>
        /// Gets or sets the location label
        /// </summary>
        public String LocationLabel
        {
            get
            {
                return _locationLabel;
            }
            set
            {
                _locationLabel = value;
            }
        }
        /// <summary>
        /// Gets or sets the digital signed label
        /// </summary>
        public String DigitalSignedLabel
        {
            get
            {
                return _digitalSigned;
            }
            set
            {
                _digitalSigned = value;
            }
        }
        /// <summary>
        /// Off by default. DigitalSubjectFormat is kept even while this is false.
        /// </summary>
        bool _nameFormat = false;
        public Boolean UseDigitalSubjectFormat
        {
            get
            {
                return _nameFormat;
            }
            set
            {
                _nameFormat = value;
            }
        }
        /// <summary>
        /// Default order is CN, O, L, OU, S, C. The setter stores the caller's array and the getter
        /// returns that same array, so later edits on either side are shared.
        /// </summary>
        SubjectNameElements[] _subjectFormatAttributes = { SubjectNameElements.CN, SubjectNameElements.O,
                SubjectNameElements.L, SubjectNameElements.OU, SubjectNameElements.S, SubjectNameElements.C };
        public SubjectNameElements[] DigitalSubjectFormat
        {
            get
            {
                return _subjectFormatAttributes;
            }
            set
            {
                _subjectFormatAttributes = value;
            }
        }



        /// <summary>
        /// Gets or sets the date signed at label
        /// </summary>
        public String DateSignedAtLabel
        {
            get
            {
                return _dateSignedAt;
            }
            set
            {
                _dateSignedAt = value;
            }
        }
        /// <summary>
        /// Gets or sets the local data time signed format
        /// </summary>
        public String DateTimeLocalFormat
        {
            get
            {
                return _dateTimeLocal;
            }
            set
            {
                _dateTimeLocal = value;
            }
        }
        /// <summary>
        /// Gets or sets the data time signed format
        /// </summary>
        public String DateTimeFormat
        {
            get
            {
                return _dateTimeFormat;
            }
            set
            {
                _dateTimeFormat = value;
            }
        }


        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            // Null is accepted and stored.
            set
            {
                _culture = value;
            }
        }

        public Rotation Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
            }
        }
    }
}
