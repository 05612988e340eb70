/// <summary>
/// Script-visible CSS style rule extending a general rule, exposing read-only selector text and
/// style declaration under the script names selectorText and style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSStyleRule")]
[ComInterfaceType(ComponentPriority.High)]
internal interface ICssStyleRule : ICssRule
{
    [ScriptName("selectorText")]
    string SelectorText
    {
        get;
    }
    [ScriptName("style")]
    ICssStyleDeclaration2 Style
    {
        get;
    }
}
