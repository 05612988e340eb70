/*
 * Optional text box creation settings; null means unset, distinct from false or zero.
 */
namespace DraneZo.Plugins;

public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
{
    public bool? Multiline { get; set; }

    public bool? SpellCheck { get; set; }

    public bool? ForceCombs { get; set; }

    public int? MaxLen { get; set; }
}
