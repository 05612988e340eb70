using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The options of changing a text field in a PDF form programmatically.
    /// </summary>
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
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

        /// <summary>
        /// Base settings apply to every field type. The text-box settings below apply only to a
        /// TextBoxField and are skipped silently for other types.
        /// </summary>
        internal override void ApplyToField(Field field)
        {
            base.ApplyToField(field);
            var textField = field as TextBoxField;
            if (textField != null)
            {
                // A null property means the field's current value is kept, so only values that
                // were set are written.
                if (Multiline.HasValue)
                    textField.Multiline = Multiline.Value;
                if (SpellCheck.HasValue)
                    textField.SpellCheck = SpellCheck.Value;
                if (ForceCombs.HasValue)
                    textField.ForceCombs = ForceCombs.Value;
                if (MaxLen.HasValue)
                    textField.MaxLen = MaxLen.Value;
            }

            // Changes are committed for every field, including non-text fields where only base
            // settings changed.
            field.CommitChanges(field);
        }
    }
}
