/// <summary>
/// Script-visible mixin that binds getElementById, which looks up a DomElement by its element id
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Mixin)]
internal interface IDocumentLookup
{
    [BindingName("getElementById")]
    [ExecutionHint]
    DomElement GetElementById(string elementId);
}
