/*
 * Script-visible SVG unit types numbered 0 to 2, exposed to the DOM as SVGUnitTypes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGUnitTypes")]
[Priority(PriorityLevel.High)]
internal enum SvgUnitType
{
	/// <summary>
	/// Each DomName gives the script-facing name, which matches the member name exactly.
	/// </summary>
	[DomName("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN,
	[DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE,
	[DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}
