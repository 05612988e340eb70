/*
 * Declares a COM-visible, fxe-tagged SVG filter primitive shape with x, y, width, height and
 * result properties. All five are read-only, with no setters.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("SVGFilterPrimitiveStandardAttributes")]
[jcd((oad)3)]
internal interface ISvgFilterPrimitiveAttributes
{
    [fxe("x")]
    kwe X { get; }

    [fxe("y")]
    kwe Y { get; }

    [fxe("width")]
    kwe Width { get; }

    [fxe("height")]
    kwe Height { get; }

    [fxe("result")]
    efh Result { get; }
}
