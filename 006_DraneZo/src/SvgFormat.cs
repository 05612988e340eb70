using System.Runtime.InteropServices;

/// <summary>
/// SVGZ is gzip-compressed SVG. Plain SVG is zero, so it is the default.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ElementType(ElementKind.Dom)]
internal enum SvgFormat {
    SVG = 0,
    SVGZ = 1
}
