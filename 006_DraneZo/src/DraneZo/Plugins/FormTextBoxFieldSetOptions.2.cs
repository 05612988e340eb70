using DraneZo.Forms;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options that describes the details of the text box field to be updated in a form.
    /// </summary>
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
    {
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

        /// <summary>
        /// Common options and Rect are applied first. The text box settings apply only when the
        /// target is a TextBoxField; for other field kinds they are ignored without error.
        /// </summary>
        internal override void ApplyToField(Field targetField)
        {
            base.ApplyToField(targetField);

            TextBoxField textBoxField = targetField as TextBoxField;
            if (textBoxField != null)
            {
                if (this.Multiline != null)
                {
                    textBoxField.Multiline = (bool)this.Multiline;
                }
                if (this.SpellCheck != null)
                {
                    textBoxField.SpellCheck = (bool)this.SpellCheck;
                }
                if (this.ForceCombs != null)
                {
                    textBoxField.ForceCombs = (bool)this.ForceCombs;
                }
                if (this.MaxLen != null)
                {
                    textBoxField.MaxLen = (int)this.MaxLen;
                }
            }

            // Called for every target field, text box or not, after all options have been applied.
            targetField.Save(targetField);
        }
    }
}
