/// <summary>
/// Scriptable DOM element class that keeps one private FormElement2 reference.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Scope(ElementKind.Class)]
[Tag("HTMLFieldSetElement")]
internal sealed class HtmlFieldSetElement : DomElement
{
    private FormElement2 form;
}
