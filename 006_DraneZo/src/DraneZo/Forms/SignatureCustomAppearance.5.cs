using System.Drawing;

namespace DraneZo.Forms
{
    /// <summary>
    /// Specifies the properties for defining the custom appearance of digital signature information.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        private string font_family_name = "Helvetica";
        /// <summary>
        /// No range check is made here. Zero, negative or NaN sizes are stored as given.
        /// </summary>
        private double font_size = 10;
        private Color foreground_color = Color.Black;
        private Color background_color = Color.White;
        private bool show_contact_info = true;
        private bool show_reason = true;
        private bool show_location = true;
        /// <summary>
        /// Each default label carries its own colon and trailing space. The setters store any
        /// string unchanged, including null or empty.
        /// </summary>
        private string contact_info_label = "Contact: ";
        private string reason_label = "Reason: ";
        private string location_label = "Location: ";
        private string digital_sign_label = "Digitally signed by: ";
        private string date_signed_at_label = "Date: ";
        private bool use_digital_subject_format = false;
        /// <summary>
        /// The getter returns this same array, not a copy. Edits made through DigitalSubjectFormat
        /// reorder this instance's elements, and a null or empty array is stored without a check.
        /// </summary>
        private SubjectNameElements[] digital_subject_format = new SubjectNameElements[6]
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C
        };

        /// <summary>
        /// "f" is the standard full date with short time pattern. Its month and day names and its
        /// order come from Culture, so this text changes when Culture changes.
        /// </summary>
        private string local_date_time_format = "f";
        /// <summary>
        /// "O" is the standard round-trip pattern. It gives ISO 8601 text with fractional seconds
        /// and an offset, and it reads the same under every culture.
        /// </summary>
        private string date_time_format = "O";
        /// <summary>
        /// Rotation.None is the default, so the stamp is not rotated unless this is set.
        /// </summary>
        private Rotation rotation_ = Rotation.None;
        /// <summary>
        /// InvariantCulture keeps the default output the same on every machine, whatever the local
        /// locale. Under it, "f" yields English names.
        /// </summary>
        private System.Globalization.CultureInfo culture_ = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Name of the font.
        /// </summary>
        public string FontFamilyName { get => font_family_name; set => font_family_name = value; }

        /// <summary>
        /// Size of the font. The default value is 10.0.
        /// </summary>
        public double FontSize { get => font_size; set => font_size = value; }

        /// <summary>
        /// Font color. Color.Black by default.
        /// </summary>
        public Color ForegroundColor { get => foreground_color; set => foreground_color = value; }

        /// <summary>
        /// Background color. Color.White by default.
        /// </summary>
        public Color BackgroundColor { get => background_color; set => background_color = value; }

        /// <summary>
        /// Shows contact information in the digital signature's text stamp.
        /// </summary>
        public bool ShowContactInfo { get => show_contact_info; set => show_contact_info = value; }

        /// <summary>
        /// Shows digital signature reason information in the digital signature's text stamp.
        /// </summary>
        public bool ShowReason { get => show_reason; set => show_reason = value; }

        /// <summary>
        /// Shows digital signature location info in the digital signature's text stamp.
        /// </summary>
        public bool ShowLocation { get => show_location; set => show_location = value; }

        /// <summary>
        /// User-specified label for contact information.
        /// </summary>
        public string ContactInfoLabel { get => contact_info_label; set => contact_info_label = value; }

        /// <summary>
        /// User-specified label for digital signature reason.
        /// </summary>
        public string ReasonLabel { get => reason_label; set => reason_label = value; }

        /// <summary>
        /// User-specified label for digital signature location.
        /// </summary>
        public string LocationLabel { get => location_label; set => location_label = value; }

        /// <summary>
        /// User-specified digital signature label.
        /// </summary>
        public string DigitalSignedLabel { get => digital_sign_label; set => digital_sign_label = value; }

        /// <summary>
        /// Use custom signer subject format.
        /// </summary>
        public bool UseDigitalSubjectFormat { get => use_digital_subject_format; set => use_digital_subject_format = value; }

        /// <summary>
        /// Specify signer subject format when <see cref="UseDigitalSubjectFormat"/> is true.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat { get => digital_subject_format; set => digital_subject_format = value; }

        /// <summary>
        /// User-specified label for date when digitally signed.
        /// </summary>
        public string DateSignedAtLabel { get => date_signed_at_label; set => date_signed_at_label = value; }

        /// <summary>
        /// Local date time format used when building the signature text info.
        /// </summary>
        public string DateTimeLocalFormat { get => local_date_time_format; set => local_date_time_format = value; }

        /// <summary>
        /// Date time format used when building the signature text info.
        /// </summary>
        public string DateTimeFormat { get => date_time_format; set => date_time_format = value; }

        /// <summary>
        /// Culture info for applying date time and text string formatting.
        /// </summary>
        public System.Globalization.CultureInfo Culture { get => culture_; set => culture_ = value; }

        /// <summary>
        /// Angle of the rendered text stamp.
        /// </summary>
        public Rotation Rotation { get => rotation_; set => rotation_ = value; }
    }
}
