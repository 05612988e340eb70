using DraneZo.Forms;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for filling text box form field values via Pdf.Form plugin.
    /// </summary>
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? multiline;
        private bool? spellCheck;
        private bool? forceCombs;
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

        /// <summary>
        /// Base options, including Rect, are applied first, so only the text box settings below can
        /// override them.
        /// </summary>
        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);

            var textBoxField = field as TextBoxField;
            // For a field that is not a TextBoxField, the text box settings are skipped without
            // error, but ApplyBorder still runs for every field.
            if (textBoxField != null)
            {
                // Each setting is written only when it has a value, so null leaves the field's
                // existing value untouched.
                if (Multiline.HasValue)
                {
                    textBoxField.Multiline = Multiline.Value;
                }

                if (SpellCheck.HasValue)
                {
                    textBoxField.SpellCheck = SpellCheck.Value;
                }

                if (ForceCombs.HasValue)
                {
                    textBoxField.ForceCombs = ForceCombs.Value;
                }

                if (MaxLen.HasValue)
                {
                    textBoxField.MaxLen = MaxLen.Value;
                }
            }

            field.ApplyBorder(field);
        }
    }
}
