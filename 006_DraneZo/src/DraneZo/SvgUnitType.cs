/*
 * Mirrors the SVGUnitTypes DOM constants: 0 for unknown, 1 for userSpaceOnUse and 2 for
 * objectBoundingBox.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace DraneZo;

[ComVisible(true)]
[Exposed]
[DomName("SVGUnitTypes")]
[RemoteAccess(AccessFlags.All)]
internal enum SvgUnitType : int
{
    [DomName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,

    [DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,

    /// <summary>
    /// With objectBoundingBox, coordinates are fractions of the referencing element's bounding box;
    /// for example, 0.5 lies halfway across it.
    /// </summary>
    [DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
