/// <summary>
/// CSS style rule exposed under the DOM name CSSStyleRule. It adds read-only selector text and its
/// style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed, DomName("CSSStyleRule"), RemoteAccess(AccessFlags.Implements | AccessFlags.Exposed)]
internal interface ICssStyleRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText { get; }
    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
