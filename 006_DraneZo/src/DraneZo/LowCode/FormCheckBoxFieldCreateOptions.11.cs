using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A check box field.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Both values default to null, which stays distinct from false or from any chosen style.
        /// </summary>
        private bool? isChecked;
        private BoxStyle? style;

        /// <summary>
        /// Gets or sets a value indicating whether the checkbox is checked or not.
        /// </summary>
        public bool? Checked { get { return isChecked; } set { isChecked = value; } }

        /// <summary>
        /// Gets or sets a style of the checkbox.
        /// </summary>
        public BoxStyle? Style { get { return style; } set { style = value; } }
    }
}
