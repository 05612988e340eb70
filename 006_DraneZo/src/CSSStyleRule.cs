/// <summary>
/// COM-visible script binding for a CSS style rule, exposing read-only selectorText and style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSStyleRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface CSSStyleRule : ICssRule
{
    [BindingName("selectorText")]
    string SelectorText
    {
        get;
    }
    [BindingName("style")]
    ICssStyleDeclaration2 Style
    {
        get;
    }
}
