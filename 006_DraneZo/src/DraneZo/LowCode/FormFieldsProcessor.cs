using DraneZo;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options class for text box form field creation
    /// </summary>
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether this field is multiline
        /// </summary>
        public bool? Multiline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field spell check
        /// </summary>
        public bool? SpellCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field force combs
        /// </summary>
        public bool? ForceCombs { get; set; }

        /// <summary>
        ///  Gets or sets maximum allowed amount of characters in text box
        /// </summary>
        public int? MaxLen { get; set; }
    }

    /// <summary>
    /// Options class for text box form field setups
    /// </summary>
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether this field is multiline
        /// </summary>
        public bool? Multiline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field spell check
        /// </summary>
        public bool? SpellCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field force combs
        /// </summary>
        public bool? ForceCombs { get; set; }

        /// <summary>
        ///  Gets or sets maximum allowed amount of characters in text box
        /// </summary>
        public int? MaxLen { get; set; }

        /// <summary>
        /// Applies only the properties that were set: a null option leaves the field's current
        /// value untouched, so callers can change one flag without restating the others.
        /// </summary>
        internal override void ApplyTo(Field field)
        {
            base.ApplyTo(field);
            // Fields that are not text boxes still get the common settings from the base class,
            // and the text-box-only options are silently ignored.
            if (field is TextBoxField textField)
            {
                if (Multiline != null)
                    textField.Multiline = Multiline.Value;
                if (SpellCheck != null)
                    textField.SpellCheck = SpellCheck.Value;
                if (ForceCombs != null)
                    textField.ForceCombs = ForceCombs.Value;
                if (MaxLen != null)
                    textField.MaxLen = MaxLen.Value;
            }
            // Runs after every property is assigned so the field is refreshed once with its final
            // state, including when the field is not a text box.
            field.RefreshField(field);
        }
    }


}
