/*
 * Carries the optional checked state and box style for creating a checkbox form field, alongside
 * the shared field creation options.
 */
namespace DraneZo.LowCode
{
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Nullable, so an unset value stays distinct from an explicit false.
        /// </summary>
        private bool? isChecked;
        private DraneZo.Forms.BoxStyle? style;

        public bool? Checked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; }
        }

        public DraneZo.Forms.BoxStyle? Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
    }
}
