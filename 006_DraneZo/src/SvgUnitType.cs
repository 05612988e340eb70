/// <summary>
/// Scriptable SVGUnitTypes binding with unknown, userSpaceOnUse and objectBoundingBox constants,
/// each tagged by its script name, with unknown at zero.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGUnitTypes")]
[Scope(ElementKind.All)]
internal enum SvgUnitType
{
	[Tag("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN = 0,
	[Tag("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE = 1,
	[Tag("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
