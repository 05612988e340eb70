/*
 * Changes an existing field in three steps: base settings first, then each non-null text box
 * property overwrites the matching TextBoxField property, then field.UpdateField.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
    {
        public bool? Multiline { get; set; }

        public bool? SpellCheck { get; set; }

        public bool? ForceCombs { get; set; }

        public int? MaxLen { get; set; }

        internal override void ApplyToField(Field field)
        {
            base.ApplyToField(field);
            // A field that is not a TextBoxField gives null here, so all four text box settings
            // are skipped, yet the base settings and UpdateField still run.
            var textBoxField = field as TextBoxField;
            if (textBoxField != null)
            {
                // Null leaves the field's current value alone; for example Multiline = null with
                // MaxLen = 10 changes only MaxLen.
                if (Multiline != null)
                {
                    textBoxField.Multiline = (bool)Multiline;
                }

                if (SpellCheck != null)
                {
                    textBoxField.SpellCheck = (bool)SpellCheck;
                }

                if (ForceCombs != null)
                {
                    textBoxField.ForceCombs = (bool)ForceCombs;
                }

                if (MaxLen != null)
                {
                    textBoxField.MaxLen = (int)MaxLen;
                }
            }

            field.UpdateField(field);
        }
    }
}
