/*
 * Script-exposed CSSPageRule binding that inherits ICssRule. It adds a readable and writable
 * selectorText string and a read-only style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("CSSPageRule")]
[Attribute2(IAttributeValue2.InterfaceIsIInspectable)]
internal interface ICssPageRule : ICssRule
{
    [BindingName("selectorText")]
    string SelectorText { get; set; }

    [BindingName("style")]
    ICssStyleDeclaration Style { get; }
}
