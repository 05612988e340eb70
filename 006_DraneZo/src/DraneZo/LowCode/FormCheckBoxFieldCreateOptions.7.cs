using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for creating a checkbox field.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Nullable so that an unset value can be told apart from false or from a chosen style.
        /// </summary>
        private bool? _checked;
        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets the checked.
        /// </summary>
        public bool? Checked { get => _checked; set => _checked = value; }
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        public BoxStyle? Style { get => _style; set => _style = value; }
    }
}
