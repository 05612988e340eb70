/// <summary>
/// COM-visible DOM binding with a client-only getElementById that returns a DomElement for a
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ElementKind((ApiLevel)3)]
internal interface IDocumentElementFinder
{
    [SvgElement("getElementById")]
    [ClientOnly]
    DomElement GetElementById(string p0);
}
