using System.Globalization;

namespace DraneZo.Forms
{
    /// <summary>
    /// Provides properties to configure the non-standard signature appearance.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        /// <summary>
        /// Default point size used when the caller never sets FontSize; the setter accepts any
        /// value, including zero or negative, without checks.
        /// </summary>
        private double fontSize = 10d;

        private Color foregroundColor = ApproximateMath.fivf;

        private Color backgroundColor = ApproximateMath.fivg;

        private bool showContactInfo = true;

        private bool showReason = true;

        private bool showLocation = true;

        private string dateSignedAtLabel = "Date Signed:";

        private string contactInfoLabel = "Contact Info:";

        private string reasonLabel = "Reason:";

        private string locationLabel = "Location:";

        private string digitalSignedLabel = "Digitally signed by";

        /// <summary>
        /// Default order of subject name parts. It is consulted only when UseDigitalSubjectFormat
        /// is turned on, which is false by default.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat = new SubjectNameElements[6]
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C
        };

        /// <summary>
        /// HH is the 24-hour clock, so the default output has no AM/PM marker. Month names come
        /// from the Culture property.
        /// </summary>
        private string dateTimeLocalFormat = "MMM dd, yyyy HH:mm:ss";

        /// <summary>
        /// Kept as given; change it only together with whatever reads DateTimeFormat.
        /// </summary>
        private string dateTimeFormat = "iii";

        /// <summary>
        /// The invariant culture keeps default date text independent of the machine's regional
        /// settings.
        /// </summary>
        private CultureInfo culture = CultureInfo.InvariantCulture;

        private string fontFamilyName = "Arial";

        private bool useDigitalSubjectFormat;

        /// <summary>
        /// Left at the enum's default value unless the caller sets it.
        /// </summary>
        private Rotation rotation;

        /// <summary>
        /// Gets or sets used font family in generated appearance.
        /// </summary>
        public string FontFamilyName
        {
            get
            {
                return fontFamilyName;
            }
            set
            {
                fontFamilyName = value;
            }
        }

        /// <summary>
        /// Gets or sets font size in generated appearance.
        /// </summary>
        public double FontSize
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

        /// <summary>
        /// Gets or sets foreground color in generated appearance.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return foregroundColor;
            }
            set
            {
                foregroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets background color in generated appearance.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
            }
        }

        /// <summary>
        /// Show or hide signature contact indformation in generated appearance.
        /// </summary>
        public bool ShowContactInfo
        {
            get
            {
                return showContactInfo;
            }
            set
            {
                showContactInfo = value;
            }
        }

        /// <summary>
        /// Shows or hides signature reason in generated appearance.
        /// </summary>
        public bool ShowReason
        {
            get
            {
                return showReason;
            }
            set
            {
                showReason = value;
            }
        }

        /// <summary>
        /// Sets the appearance of signature in the document 
        /// </summary>
        public Rotation Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        /// <summary>
        /// Show or hide signature location indformation in generated appearance.
        /// </summary>
        public bool ShowLocation
        {
            get
            {
                return showLocation;
            }
            set
            {
                showLocation = value;
            }
        }

        /// <summary>
        /// Get or set label of contact info property of appearance.
        /// </summary>
        public string ContactInfoLabel
        {
            get
            {
                return contactInfoLabel;
            }
            set
            {
                contactInfoLabel = value;
            }
        }

        /// <summary>
        /// Get or set label of reason property of appearance.
        /// </summary>
        public string ReasonLabel
        {
            get
            {
                return reasonLabel;
            }
            set
            {
                reasonLabel = value;
            }
        }

        /// <summary>
        /// Get or set label of location property of appearance.
        /// </summary>
        public string LocationLabel
        {
            get
            {
                return locationLabel;
            }
            set
            {
                locationLabel = value;
            }
        }

        /// <summary>
        /// Get or set label of static and fixed part "Digitally signed by:" of appearance.
        /// </summary>
        public string DigitalSignedLabel
        {
            get
            {
                return digitalSignedLabel;
            }
            set
            {
                digitalSignedLabel = value;
            }
        }

        /// <summary>
        /// Show or hide signature digital signing culprit name indformation in generated appearance.
        /// </summary>
        public bool UseDigitalSubjectFormat
        {
            get
            {
                return useDigitalSubjectFormat;
            }
            set
            {
                useDigitalSubjectFormat = value;
            }
        }

        /// <summary>
        /// Get or set details for digital signing culprit name indformation in generated appearance.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat
        {
            // Returns the stored array itself, not a copy, so changing its elements changes this
            // appearance.
            get
            {
                return digitalSubjectFormat;
            }
            // Stores the caller's array by reference. Later edits to that array show through here,
            // and null is accepted.
            set
            {
                digitalSubjectFormat = value;
            }
        }

        /// <summary>
        /// Get or set label of "Date signed at" indformation in generated appearance.
        /// </summary>
        public string DateSignedAtLabel
        {
            get
            {
                return dateSignedAtLabel;
            }
            set
            {
                dateSignedAtLabel = value;
            }
        }

        /// <summary>
        /// Get or set format datetime to show in local time for signed date.
        /// </summary>
        public string DateTimeLocalFormat
        {
            get
            {
                return dateTimeLocalFormat;
            }
            set
            {
                dateTimeLocalFormat = value;
            }
        }

        /// <summary>
        /// Get or set format datetime for signed date. (Default value is 'iii')
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                return dateTimeFormat;
            }
            set
            {
                dateTimeFormat = value;
            }
        }

        /// <summary>
        /// Get or set culture for datetime format.
        /// </summary>
        public CultureInfo Culture
        {
            // May be set to null; nothing here restores the invariant default.
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }
    }
}
