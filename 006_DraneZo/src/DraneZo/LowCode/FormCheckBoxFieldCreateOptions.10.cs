using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for creating a checkbox form field.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Nullable, so "not set" is kept apart from false and from any chosen style.
        /// </summary>
        private bool? _checked;
        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets whether the checkbox is checked.
        /// </summary>
        public bool? Checked
        {
            get => _checked;
            set => _checked = value;
        }

        /// <summary>
        /// Gets or sets a value that specifies the appearance of a checked box in a graphical representation.
        /// </summary>
        public BoxStyle? Style
        {
            get => _style;
            set => _style = value;
        }
    }
}
