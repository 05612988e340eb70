/*
 * SVG filter primitive attributes under their serial names: read-only x, y, width and height as
 * SvgLength values, plus a ler result.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("SVGFilterPrimitiveStandardAttributes")]
[Provider(ProviderKind.Abstract)]
internal interface ISvgPrimitiveAttributes
{
    [SerialName("x")]
    SvgLength X { get; }

    [SerialName("y")]
    SvgLength Y { get; }

    [SerialName("width")]
    SvgLength Width { get; }

    [SerialName("height")]
    SvgLength Height { get; }

    [SerialName("result")]
    ler Result { get; }
}
