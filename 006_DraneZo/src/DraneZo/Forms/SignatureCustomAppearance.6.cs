using System.Globalization;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a custom appearance for signature.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        /// <summary>
        /// Has no initializer, so it starts at the default value of Rotation until the property is
        /// set.
        /// </summary>
        private Rotation rotation;
        private bool useDigitalSubjectFormat = false;
        private string fontFamilyName = "Helvetica";
        private double fontSize = 10.0;
        private Color foregroundColor = AngleUtil.DefaultForegroundColor;
        private Color backgroundColor = AngleUtil.DefaultBackgroundColor;
        private bool showContactInfo = true;
        private bool showReason = true;
        private bool showLocation = true;
        /// <summary>
        /// The default labels carry their own trailing space, and the others their colon too, so
        /// text placed right after them stays separated.
        /// </summary>
        private string dateSignedAtLabel = "Date: ";
        private string contactInfoLabel = "Contact: ";
        private string reasonLabel = "Reason: ";
        private string locationLabel = "Location: ";
        private string digitalSignedLabel = "Digitally signed by ";
        /// <summary>
        /// Default order of subject name elements: CN, O, L, OU, S, then C. The property returns
        /// and stores this array by reference, so changing its items changes this instance's
        /// format.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat = new SubjectNameElements[6]
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C,
        };
        /// <summary>
        /// "zzz" writes the signed UTC offset in hours and minutes, such as +02:00. The ":" between
        /// HH, mm and ss is the time separator of the culture used, while "." is written as a
        /// literal.
        /// </summary>
        private string dateTimeLocalFormat = "yyyy.MM.dd HH:mm:ss zzz";
        private string dateTimeFormat = "yyyy.MM.dd HH:mm:ss zzz";
        /// <summary>
        /// The invariant culture keeps formatted dates the same whatever the machine's regional
        /// settings.
        /// </summary>
        private CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Specify whether to use custom format for digital subject name.
        /// </summary>
        /// <remarks>
        /// Default value: false.
        /// </remarks>
        public bool UseDigitalSubjectFormat
        {
            get { return useDigitalSubjectFormat; }
            set { useDigitalSubjectFormat = value; }
        }

        /// <summary>
        /// Gets or sets the font family name for IPdfDigitalSignature.
        /// </summary>
        public string FontFamilyName
        {
            get { return fontFamilyName; }
            set { fontFamilyName = value; }
        }

        /// <summary>
        /// Gets or sets the font size for IPdfDigitalSignature.
        /// </summary>
        public double FontSize
        {
            get { return fontSize; }
            // Stored as given, with no range check, so zero or a negative size is accepted.
            set { fontSize = value; }
        }

        /// <summary>
        /// Gets or sets the font color for IPdfDigitalSignature.
        /// </summary>
        public Color ForegroundColor
        {
            get { return foregroundColor; }
            set { foregroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the font background color for IPdfDigitalSignature.
        /// </summary>
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        /// <summary>
        /// Specify whether the existing certificate contact info should be shown.
        /// </summary>
        public bool ShowContactInfo
        {
            get { return showContactInfo; }
            set { showContactInfo = value; }
        }

        /// <summary>
        /// Specify whether the existing certificate reason should be shown.
        /// </summary>
        public bool ShowReason
        {
            get { return showReason; }
            set { showReason = value; }
        }

        /// <summary>
        /// Specify whether the existing certificate location should be shown.
        /// </summary>
        public bool ShowLocation
        {
            get { return showLocation; }
            set { showLocation = value; }
        }

        /// <summary>
        /// Gets or sets the Date Signed At label for IPdfDigitalSignature.
        /// </summary>
        public string DateSignedAtLabel
        {
            get { return dateSignedAtLabel; }
            set { dateSignedAtLabel = value; }
        }

        /// <summary>
        /// Gets or sets a contact info label for IPdfDigitalSignature.
        /// </summary>
        public string ContactInfoLabel
        {
            get { return contactInfoLabel; }
            set { contactInfoLabel = value; }
        }

        /// <summary>
        /// Gets or sets the reason label for IPdfDigitalSignature.
        /// </summary>
        public string ReasonLabel
        {
            get { return reasonLabel; }
            set { reasonLabel = value; }
        }

        /// <summary>
        /// Gets or sets the location label for IPdfDigitalSignature.
        /// </summary>
        public string LocationLabel
        {
            get { return locationLabel; }
            set { locationLabel = value; }
        }

        /// <summary>
        /// Gets or sets the digital signed label for IPdfDigitalSignature.
        /// </summary>
        public string DigitalSignedLabel
        {
            get { return digitalSignedLabel; }
            set { digitalSignedLabel = value; }
        }

        /// <summary>
        /// Gets or sets the digital subject format for IPdfDigitalSignature.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat
        {
            get { return digitalSubjectFormat; }
            // Null or an empty array is stored as given; no copy is taken.
            set { digitalSubjectFormat = value; }
        }

        /// <summary>
        /// Gets or sets the date time local format for IPdfDigitalSignature.
        /// </summary>
        public string DateTimeLocalFormat
        {
            get { return dateTimeLocalFormat; }
            set { dateTimeLocalFormat = value; }
        }

        /// <summary>
        /// Gets or sets the date time format for IPdfDigitalSignature.
        /// </summary>
        public string DateTimeFormat
        {
            get { return dateTimeFormat; }
            set { dateTimeFormat = value; }
        }

        /// <summary>
        /// Gets or sets the culture for IPdfDigitalSignature.
        /// </summary>
        public CultureInfo Culture
        {
            get { return culture; }
            // Null is stored as given, replacing the invariant default.
            set { culture = value; }
        }

        /// <summary>
        /// Gets or sets the Rotation for IPdfDigitalSignature.
        /// </summary>
        public Rotation Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }
}
