/*
 * Appears to script as SVGUnitTypes, with values matching the SVG DOM constants: unknown is 0,
 * userSpaceOnUse is 1 and objectBoundingBox is 2.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptType]
[ScriptName("SVGUnitTypes")]
[ScriptAccess(ScriptAccessKinds.All)]
internal enum SvgUnitType
{
	[ScriptName("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN = 0,
	[ScriptName("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE = 1,
	[ScriptName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2
}
