/*
 * Nullable text box settings supplied when creating a field, where null leaves a setting
 * unspecified.
 */
namespace DraneZo.LowCode
{
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        public bool? Multiline { get; set; }
        public bool? SpellCheck { get; set; }
        public bool? ForceCombs { get; set; }
        public int? MaxLen { get; set; }
    }
}
