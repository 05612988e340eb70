/// <summary>
/// DOM Level 3 style lookup exposed to scripts as getComputedStyle. It has two overloads, and the
/// second also takes a pseudo-element name as a string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IComputedStyleProvider : IDocumentAccessor
{
    [CssName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(ElementRef element);

    [CssName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(ElementRef element, string pseudoElement);
}
