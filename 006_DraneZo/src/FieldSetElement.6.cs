/// <summary>
/// Script-visible HTMLFieldSetElement, derived from LinkElement, holding one private htd field.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("HTMLFieldSetElement")]
[ComVisible((CompatibilityLevel)1)]
internal sealed class FieldSetElement : LinkElement
{
    private htd data;
}
