/*
 * Script binding for the SVG filter primitive standard attributes, with read-only x, y, width and
 * height of type gth and a result of type apg.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("SVGFilterPrimitiveStandardAttributes")]
[Binding((DomVersion)3)]
internal interface IFilterPrimitiveAttributes
{
    [CssName("x")]
    gth X { get; }

    [CssName("y")]
    gth Y { get; }

    [CssName("width")]
    gth Width { get; }

    [CssName("height")]
    gth Height { get; }

    [CssName("result")]
    apg Result { get; }
}
