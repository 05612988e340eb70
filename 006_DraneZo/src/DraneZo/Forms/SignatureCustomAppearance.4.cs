/*
 * Holds the settings for a signature's visible appearance: font, colors, rotation, which optional
 * fields show, the label text for each, the order of the signer's subject-name elements, and the
 * date formats and culture. Every property reads and writes its backing field directly with no
 * checks, so null strings, a null culture or an empty subject-format array are stored as given.
 * Defaults come from the field initializers, which run before the empty constructor body.
 */
using System.Globalization;

namespace DraneZo.Forms
{
    /// <summary>
    /// Signature appearance options
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        /// <summary>
        /// Stays at the enum's default value until Rotation is set.
        /// </summary>
        private Rotation rotation;
        /// <summary>
        /// Off by default; this flag and the ordering in digitalSubjectFormat are stored separately
        /// and can be set independently.
        /// </summary>
        private bool useDigitalSubjectFormat;
        /// <summary>
        /// The initial font name, like the labels and date formats below, is fetched from
        /// StringTable by numeric id each time an instance is built.
        /// </summary>
        private string fontFamilyName = StringTable.GetString(1487069044);
        private double fontSize = 10d;
        private Color foregroundColor = FloatComparer.DefaultForegroundColor;
        private Color backgroundColor = FloatComparer.DefaultBackgroundColor;
        /// <summary>
        /// All three optional fields start out shown.
        /// </summary>
        private bool showContactInfo = true;
        private bool showReason = true;
        private bool showLocation = true;
        private string dateSignedAtLabel = StringTable.GetString(1487017303);
        private string contactInfoLabel = StringTable.GetString(1487506642);
        private string reasonLabel = StringTable.GetString(1487447469);
        private string locationLabel = StringTable.GetString(1487321315);
        private string digitalSignedLabel = StringTable.GetString(1487506464);
        /// <summary>
        /// Each instance gets its own array, but the DigitalSubjectFormat getter returns this same
        /// array, so a caller who edits its elements changes this instance's settings.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat = new SubjectNameElements[]
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C
        };
        private string dateTimeLocalFormat = StringTable.GetString(1487506442);
        private string dateTimeFormat = StringTable.GetString(1487506536);
        /// <summary>
        /// Defaults to the invariant culture rather than the current thread's culture.
        /// </summary>
        private CultureInfo culture = CultureInfo.InvariantCulture;

        public SignatureCustomAppearance()
        {
        }

        public string FontFamilyName
        {
            get { return fontFamilyName; }
            set { fontFamilyName = value; }
        }

        public double FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public Color ForegroundColor
        {
            get { return foregroundColor; }
            set { foregroundColor = value; }
        }

        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public bool ShowContactInfo
        {
            get { return showContactInfo; }
            set { showContactInfo = value; }
        }

        public bool ShowReason
        {
            get { return showReason; }
            set { showReason = value; }
        }

        public bool ShowLocation
        {
            get { return showLocation; }
            set { showLocation = value; }
        }

        public string ContactInfoLabel
        {
            get { return contactInfoLabel; }
            set { contactInfoLabel = value; }
        }

        public string ReasonLabel
        {
            get { return reasonLabel; }
            set { reasonLabel = value; }
        }

        public string LocationLabel
        {
            get { return locationLabel; }
            set { locationLabel = value; }
        }

        public string DigitalSignedLabel
        {
            get { return digitalSignedLabel; }
            set { digitalSignedLabel = value; }
        }

        public bool UseDigitalSubjectFormat
        {
            get { return useDigitalSubjectFormat; }
            set { useDigitalSubjectFormat = value; }
        }

        public SubjectNameElements[] DigitalSubjectFormat
        {
            get { return digitalSubjectFormat; }
            // Keeps the caller's array reference rather than a copy, so later changes the caller
            // makes to that array show through here.
            set { digitalSubjectFormat = value; }
        }

        public string DateSignedAtLabel
        {
            get { return dateSignedAtLabel; }
            set { dateSignedAtLabel = value; }
        }

        public string DateTimeLocalFormat
        {
            get { return dateTimeLocalFormat; }
            set { dateTimeLocalFormat = value; }
        }

        public string DateTimeFormat
        {
            get { return dateTimeFormat; }
            set { dateTimeFormat = value; }
        }

        public CultureInfo Culture
        {
            get { return culture; }
            set { culture = value; }
        }

        public Rotation Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }
}
