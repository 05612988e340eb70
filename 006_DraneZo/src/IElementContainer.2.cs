/// <summary>
/// Exposes an element's child elements to script: the children list, the first and last element
/// child, the child count, and querySelector and querySelectorAll lookups. querySelector is marked
/// as able to return null.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.DualInterface)]
internal interface IElementContainer : IElementTraversal
{
    [ScriptName("children")]
    NodeList Children { get; }
    HtmlElement FirstElementChild { get; }
    HtmlElement LastElementChild { get; }
    int ChildElementCount { get; }
    [ScriptName("querySelector")]
    [CanReturnNull]
    HtmlElement QuerySelector(string selectors);
    [ScriptName("querySelectorAll")]
    StaticNodeList QuerySelectorAll(string selectors);
}
