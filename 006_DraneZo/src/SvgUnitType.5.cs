/*
 * COM-visible mirror of the SVGUnitTypes constants, each tagged with its script name. In SVG,
 * userSpaceOnUse reads lengths in user coordinates, while objectBoundingBox reads them as
 * fractions of the bounding box, so 0.5 means half its width.
 */
using System.Runtime.InteropServices;

[ComVisible(true), utq, rrz("SVGUnitTypes"), fjm(bhs.All)]
enum SvgUnitType
{
    [rrz("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,

    [rrz("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,

    [rrz("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
