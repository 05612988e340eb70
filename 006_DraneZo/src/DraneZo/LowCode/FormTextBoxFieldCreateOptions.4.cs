/*
 * Nullable text box settings added on top of the general field creation options.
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
