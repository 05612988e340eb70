using DraneZo.Forms;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for creating a text box form field via Pdf.Form plugin.
    /// </summary>
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// All four settings are nullable, so an unset value stays distinct from an explicit false
        /// or 0.
        /// </summary>
        private bool? multiline;
        private bool? spellCheck;
        private bool? forceCombs;
        /// <summary>
        /// No range check is made here. Any int, including zero or a negative number, is stored as
        /// given.
        /// </summary>
        private int? maxLen;

        /// <summary>
        /// Gets or sets a value indicating whether the field is a multiline field.
        /// </summary>
        public bool? Multiline
        {
            get { return multiline; }
            set { multiline = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text typed into the field shall be checked for misspellings.
        /// </summary>
        public bool? SpellCheck
        {
            get { return spellCheck; }
            set { spellCheck = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the field is a comb field.
        /// </summary>
        public bool? ForceCombs
        {
            get { return forceCombs; }
            set { forceCombs = value; }
        }

        /// <summary>
        /// Gets or sets the maximum length of the field’s text, in characters.
        /// </summary>
        public int? MaxLen
        {
            get { return maxLen; }
            set { maxLen = value; }
        }
    }
}
