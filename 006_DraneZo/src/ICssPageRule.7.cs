/*
 * COM-visible DOM interface for a CSS page rule. It exposes a read-write selector text and a
 * read-only style declaration, each carrying its serialized name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSPageRule")]
[Provider(ProviderKind.Dom)]
internal interface ICssPageRule : ICssRule2
{
    [SerialName("selectorText")]
    string SelectorText { get; set; }

    [SerialName("style")]
    CssStyleDeclaration2 Style { get; }
}
