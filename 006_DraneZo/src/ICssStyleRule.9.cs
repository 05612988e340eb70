/*
 * Script-facing CSS style rule that exposes a read-only selector string and its declaration block
 * as style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("CSSStyleRule")]
[Attribute2((IAttributeValue2)3)]
internal interface ICssStyleRule : ICssRule
{
    [BindingName("selectorText")]
    string SelectorText
    {
        get;
    }

    [BindingName("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}
