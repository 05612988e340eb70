/*
 * Script-facing SVGUnitTypes enumeration of three unit kinds, numbered 0 to 2, with each DomName
 * matching its C# name.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("SVGUnitTypes")]
[Exposure(ExposureLevel.All)]
internal enum SvgUnitType : int
{
    /// <summary>
    /// Zero is the unknown type, so default(SvgUnitType) reads as unknown.
    /// </summary>
    [DomName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,

    [DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,

    [DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2
}
