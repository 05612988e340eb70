/*
 * Exposes the SVG filter primitive standard attributes to script as read-only x, y, width and
 * height lengths plus a result value, each under its DOM name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[JsName("SVGFilterPrimitiveStandardAttributes")]
[ComInterfaceKind(VersionLevel.ProviderDefined)]
internal interface ISvgFilterPrimitiveAttributes
{
    [JsName("x")]
    SvgLength X { get; }

    [JsName("y")]
    SvgLength Y { get; }

    [JsName("width")]
    SvgLength Width { get; }

    [JsName("height")]
    SvgLength Height { get; }

    /// <summary>
    /// In SVG, result names this primitive's output so that later primitives in the same filter can
    /// refer to it.
    /// </summary>
    [JsName("result")]
    SvgResult Result { get; }
}
