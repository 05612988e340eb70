/// <summary>
/// A COM-visible, read-write contract for nodes that have element children, covering the
/// collection, the first and last child, the count, and selector queries.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IElementParent : IElementTraversal {
    [DomName("children")]
    HtmlCollection Children2 {
        get;
    }
    Element3 FirstElementChild {
        get;
    }
    Element3 LastElementChild {
        get;
    }
    int ChildElementCount {
        get;
    }
    [DomName("querySelector")]
    [NullableMarker]
    Element3 QuerySelector(string selectors);
    [DomName("querySelectorAll")]
    neq QuerySelectorAll(string selectors);
}
