/*
 * Applies optional text box settings to an existing form field after the base field settings. A
 * property is copied only when it has a value and the field is a TextBoxField, so other field
 * types get just the base changes.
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
            
            if (field is TextBoxField textBoxField)
            {
                if (Multiline.HasValue)
                    textBoxField.Multiline = Multiline.Value;

                if (SpellCheck.HasValue)
                    textBoxField.SpellCheck = SpellCheck.Value;

                if (ForceCombs.HasValue)
                    textBoxField.ForceCombs = ForceCombs.Value;

                if (MaxLen.HasValue)
                    textBoxField.MaxLen = MaxLen.Value;
            }

            // Runs for every field type and comes last, after both the base and the text box
            // updates.
            field.ApplyFieldChanges(field);
        }
    }
}
