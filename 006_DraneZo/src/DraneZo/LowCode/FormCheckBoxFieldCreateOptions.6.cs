using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options class to check box field creation
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Represents whether checkbox is checked
        /// </summary>
        public bool? Checked { get; set; } = null;
        /// <summary>
        /// Represents style of checkbox
        /// </summary>
        public BoxStyle? Style { get; set; } = null;
    }
}
