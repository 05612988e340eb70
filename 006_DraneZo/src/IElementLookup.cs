/// <summary>
/// Script-exposed lookup, tagged getElementById, that returns an Element6 for an id string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserApiAttribute]
[ScopeAttribute((ElementKind)3)]
internal interface IElementLookup {
    [TagAttribute("getElementById")]
    [ExposedAttribute]
    Element6 QuerySelector(string id);
}
