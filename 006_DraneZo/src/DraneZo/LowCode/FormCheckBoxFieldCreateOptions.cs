using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents chech box field form type creation options.
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.FormFieldCreateOptions" />
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Gets or sets the state of the button.
        /// </summary>
        /// <value>
        /// If set to <c>true</c> check box will be checked otherwise - unchecked.
        /// </value>
        public bool? Checked { get; set; }
        /// <summary>
        /// Gets or sets the check box style.
        /// </summary>
        /// <value>
        /// The box style.
        /// </value>
        public BoxStyle? Style { get; set; }
    }
}
