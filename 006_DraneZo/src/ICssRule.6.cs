/// <summary>
/// A style rule serialized as CSSStyleRule, giving read-only selector text and its declaration
/// block.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("CSSStyleRule")]
[Provider((ProviderKind)3)]
internal interface ICssRule : ICssRule2
{
    [SerialName("selectorText")]
    string SelectorText { get; }
    [SerialName("style")]
    CssStyleDeclaration2 Style { get; }
}
