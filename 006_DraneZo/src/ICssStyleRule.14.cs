/// <summary>
/// Script-visible CSSStyleRule exposing a rule's selector text and its style as selectorText and
/// style.
/// </summary>
[Scriptable]
[SvgElement("CSSStyleRule")]
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal interface ICssStyleRule : ICssRule
{
    [SvgElement("selectorText")]
    string SelectorText { get; }
    [SvgElement("style")]
    ComputedStyle Style { get; }
}
