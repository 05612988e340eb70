namespace DraneZo.LowCode
{
    /// <summary>
    /// Class is used to specify options for creation new check form fields.
    /// </summary>
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Checked
        /// </summary>
        public bool? Checked { get; set; }

        /// <summary>
        /// Style of checkbox.
        /// </summary>
        public DraneZo.Forms.BoxStyle? Style { get; set; }
    }
}
