using System.Drawing;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents custom appearance for a visible signature. 
    /// Can be used to render signature based on custom settings instead of text based rendition.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        /// <summary>
        /// Left at the Rotation enum's default value until set.
        /// </summary>
        private Rotation rotation;

        private string fontFamilyName = "Arial";
        private double fontSize = 10;
        private Color foregroundColor = ByteMatcher.bmgq;
        private Color backgroundColor = ByteMatcher.bmgr;
        /// <summary>
        /// Contact, reason and location are all shown by default.
        /// </summary>
        private bool showContactInfo = true;
        private bool showReason = true;
        private bool showLocation = true;
        private string dateSignedAtLabel = "Date Signed At:";
        private string contactInfoLabel = "Contact:";
        private string reasonLabel = "Reason:";
        private string locationLabel = "Location:";
        private string digitalSignedLabel = "Digitally signed by";
        /// <summary>
        /// False by default, so digitalSubjectFormat is not used until this is set.
        /// </summary>
        private bool useDigitalSubjectFormat;
        /// <summary>
        /// Each instance builds its own array in this order. The property hands out that same
        /// array, so editing its items changes the order for this appearance.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat = new[]
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C
        };
        /// <summary>
        /// K appends the time zone: an offset such as +02:00 for local times, Z for UTC, and
        /// nothing for unspecified kinds. The dots are literal separators.
        /// </summary>
        private string dateTimeLocalFormat = "yyyy.MM.dd HH:mm:ss K";
        /// <summary>
        /// In a custom format each / is replaced by the culture's date separator; with
        /// InvariantCulture it stays /.
        /// </summary>
        private string dateTimeFormat = "yyyy/MM/dd HH:mm:ss K";
        /// <summary>
        /// InvariantCulture keeps the rendered date text the same on every machine until Culture is
        /// changed.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// False by default, so text is drawn above the image.
        /// </summary>
        private bool isForegroundImage;

        /// <summary>
        /// Set rendering image as foreground. True - image will be drawn above text, false - text will be drawn above it.
        /// </summary>
        public bool IsForegroundImage
        {
            get => isForegroundImage;
            set => isForegroundImage = value;
        }

        /// <summary>
        /// All defaults come from the field initializers.
        /// </summary>
        public SignatureCustomAppearance()
        {
        }

        /// <summary>
        /// font redefinition
        /// </summary>
        public string FontFamilyName
        {
            get => fontFamilyName;
            set => fontFamilyName = value;
        }

        /// <summary>
        /// Gets or sets the size of the appearance font.
        /// </summary>
        public double FontSize
        {
            get => fontSize;
            set => fontSize = value;
        }

        /// <summary>
        /// Gets or sets the color of the appearance font.
        /// </summary>
        public Color ForegroundColor
        {
            get => foregroundColor;
            set => foregroundColor = value;
        }

        /// <summary>
        /// Gets or sets the background color of the custom appearance.
        /// </summary>
        public Color BackgroundColor
        {
            get => backgroundColor;
            set => backgroundColor = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the contact info should be shown.
        /// </summary>
        public bool ShowContactInfo
        {
            get => showContactInfo;
            set => showContactInfo = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reason should be shown.
        /// </summary>
        public bool ShowReason
        {
            get => showReason;
            set => showReason = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the location should be shown.
        /// </summary>
        public bool ShowLocation
        {
            get => showLocation;
            set => showLocation = value;
        }

        /// <summary>
        /// Gets or sets the label for the contact info.
        /// </summary>
        public string ContactInfoLabel
        {
            get => contactInfoLabel;
            set => contactInfoLabel = value;
        }

        /// <summary>
        /// Gets or sets the label for the reason.
        /// </summary>
        public string ReasonLabel
        {
            get => reasonLabel;
            set => reasonLabel = value;
        }

        /// <summary>
        /// Gets or sets the label for the location.
        /// </summary>
        public string LocationLabel
        {
            get => locationLabel;
            set => locationLabel = value;
        }

        /// <summary>
        /// Gets or sets the label for the "Digitally Signed" part of the appearance.
        /// </summary>
        public string DigitalSignedLabel
        {
            get => digitalSignedLabel;
            set => digitalSignedLabel = value;
        }

        /// <summary>
        /// If sets true then DigitalSubjectFormat value will be used to create the signature info,
        /// otherwise the default method will be used.
        /// <br/> 
        /// Default method uses one row with short string in the description below:
        /// </summary>
        /// <remarks>
        /// Digitally signed by: {Signing info. Short string.}
        /// Date Signed At: {yyyy.MM.dd HH:mm:ss K}
        /// Contact: {from the PKCS7Detached.ContactInfo property}
        /// Reason: {from the PKCS7Detached.Reason property}
        /// Location: {custom location info}
        /// </remarks>
        public bool UseDigitalSubjectFormat
        {
            get => useDigitalSubjectFormat;
            set => useDigitalSubjectFormat = value;
        }

        /// <summary>
        /// DigitalSubjectFormat defines the format of the info section.
        /// SubjectNameElements.CN - The common name of the Subject from the signing certificate.
        /// SubjectNameElements.O - The name of the organization of the Subject.
        /// SubjectNameElements.L - The name of the locality of the Subject.
        /// SubjectNameElements.OU - The name of the organizational unit of the Subject.
        /// SubjectNameElements.S - The state or province name of the Subject.
        /// SubjectNameElements.C - The two digit country code of the Subject.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat
        {
            get => digitalSubjectFormat;
            // Stored as given, without copying.
            set => digitalSubjectFormat = value;
        }

        /// <summary>
        /// Displays the date and time section label.
        /// Default value is "Date Signed At:".
        /// </summary>
        public string DateSignedAtLabel
        {
            get => dateSignedAtLabel;
            set => dateSignedAtLabel = value;
        }

        /// <summary>
        /// Displays the date and time section of the appearance format based on system date and time and region settings.
        /// </summary>
        public string DateTimeLocalFormat
        {
            get => dateTimeLocalFormat;
            set => dateTimeLocalFormat = value;
        }

        /// <summary>
        /// Displays the date and time section of the appearance format based on invariant settings (see the Culture property).
        /// </summary>
        public string DateTimeFormat
        {
            get => dateTimeFormat;
            set => dateTimeFormat = value;
        }

        /// <summary>
        /// The CultureInfo class defines culture-specific formatting for dates and times. 
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get => culture;
            set => culture = value;
        }

        /// <summary>
        /// Specifies the rotation angle of the signature appearance image.
        /// Supported values: 0°, 90°, 180°, or 270° clockwise.
        /// </summary>
        public Rotation Rotation
        {
            get => rotation;
            set => rotation = value;
        }
    }

}
