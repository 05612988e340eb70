using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Both values are nullable, so null is kept distinct from false and from any explicit style.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Determines if checkbox is checked by default
        /// </summary>
        public bool? Checked { get; set; }

        /// <summary>
        /// <see cref="BoxStyle"/>
        /// </summary>
        public BoxStyle? Style { get; set; }
    }
}
