/*
 * SVG unit types exposed to script. The implicit values 0, 1 and 2 follow the order of the DOM
 * constant names, with unknown first.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGUnitTypes")]
[ApiVersion(ApiVersionKind.Version3)]
internal enum SvgUnitType
{
    [DomName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN,
    [DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE,
    [DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}
