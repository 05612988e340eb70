/*
 * Script-visible SVGUnitTypes constants, each with its DOM name. By declaration order UNKNOWN is
 * 0, USERSPACEONUSE is 1 and OBJECTBOUNDINGBOX is 2, the numbering the SVG DOM uses.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGUnitTypes")]
[ComType(ExposureLevel.All)]
internal enum SvgUnitType
{
	[DomName("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN,
	[DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE,
	[DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}
