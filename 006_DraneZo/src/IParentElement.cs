/// <summary>
/// Bindable extension of element navigation for child elements: a children collection, first and
/// last child, count and selector queries.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IParentElement : IElementNavigation
{
    [JsName("children")]
    ElementCollection Children { get; }

    Element4 FirstElementChild { get; }

    Element4 LastElementChild { get; }

    int ChildElementCount { get; }

    /// <summary>
    /// Marked CanReturnNull, so callers must handle a null result.
    /// </summary>
    [JsName("querySelector")]
    [CanReturnNull]
    Element4 QuerySelector(string selectors);

    [JsName("querySelectorAll")]
    NodeList QuerySelectorAll(string selectors);
}
