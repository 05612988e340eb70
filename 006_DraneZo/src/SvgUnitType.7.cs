/*
 * COM-visible SVGUnitTypes constants, each exposed through DomProperty under its DOM name, with
 * unknown as zero, userSpaceOnUse as one and objectBoundingBox as two.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("SVGUnitTypes")]
[ComVersionAttribute(ComVersion.Version3)]
internal enum SvgUnitType
{
    [DomProperty("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN,
    [DomProperty("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE,
    [DomProperty("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}
