/// <summary>
/// COM-visible rule exposed to script as CSSStyleRule, adding read-only selector text and a style
/// declaration to ICssRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSStyleRule")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface ICssStyleRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText { get; }
    [DomName("style")]
    ICssStyleDeclaration2 Style { get; }
}
