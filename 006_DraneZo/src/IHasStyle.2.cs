/*
 * Script binding exposing an element's read-only style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding((DomVersion)3)]
internal interface IHasStyle
{
    [CssName("style")]
    ICssStyleDeclaration Style { get; }
}
