using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the checkbox form field creation options.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Nullable so that "not set" (null) differs from unchecked (false).
        /// </summary>
        private bool? _checked;

        /// <summary>
        /// Null means no style was chosen.
        /// </summary>
        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets the value indicating the field is checked or not.
        /// </summary>
        public bool? Checked
        {
            get
            { return _checked; }
            set
            { _checked = value; }
        }

        /// <summary>
        /// Gets or sets the parameter indicating a box style.
        /// </summary>
        public BoxStyle? Style
        {
            get
            { return _style; }
            set
            { _style = value; }
        }
    }
}
