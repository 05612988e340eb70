namespace DraneZo.LowCode
{
    /// <summary>
    /// The options for creating a text field in a PDF form programmatically.
    /// </summary>
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the field is multi-line.
        /// </summary>
        public bool? Multiline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field uses spell checking.
        /// </summary>
        public bool? SpellCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field must be divided equally in multiple blocks.
        /// </summary>
        public bool? ForceCombs { get; set; }

        /// <summary>
        /// Gets or sets the maximum length of the field value.
        /// </summary>
        public int? MaxLen { get; set; }
    }
}
