/*
 * Applies the base field settings first. If the field is a TextBoxField, it then applies each text
 * box setting that was given. UpdateFieldState is called last for every field type.
 */
using DraneZo.Forms;

namespace DraneZo.Plugins;

public class FormTextBoxFieldSetOptions : FormFieldSetOptions
{
    public bool? Multiline { get; set; }

    public bool? SpellCheck { get; set; }

    public bool? ForceCombs { get; set; }

    public int? MaxLen { get; set; }


    internal override void ApplyTo(Field field)
    {
        base.ApplyTo(field);

        // For any other field type, the four text box settings are skipped without error.
        TextBoxField textBoxField = field as TextBoxField;
        if (textBoxField != null)
        {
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

        // Runs after all settings have been written, whether or not the field is a text box.
        field.UpdateFieldState(field);
    }
}
