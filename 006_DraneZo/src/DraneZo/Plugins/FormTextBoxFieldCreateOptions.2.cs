namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options that describes the details of the text box field to be added to a form.
    /// </summary>
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        #region Fields

        /// <summary>
        /// Gets and sets an option that specifies whether form field is multiline.
        /// </summary>
        public bool? Multiline { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies whether spellchecking is enabled.
        /// </summary>
        public bool? SpellCheck { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies distribution of chars in fields.
        /// </summary>
        public bool? ForceCombs { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies maximum lenght of text field.
        /// </summary>
        public int? MaxLen { get; set; }

        #endregion
    }
}
