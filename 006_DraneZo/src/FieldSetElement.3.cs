/// <summary>
/// Sealed DOM element type, visible to COM and bound under the CSS name HTMLFieldSetElement, that
/// keeps one private lnu state field.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[CssName("HTMLFieldSetElement")]
[Binding(DomVersion.Level1)]
internal sealed class FieldSetElement : xc
{
    private lnu elementState;
}
