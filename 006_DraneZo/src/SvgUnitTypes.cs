/// <summary>
/// Script-visible SVG unit type constants, with unknown at zero, userSpaceOnUse at one and
/// objectBoundingBox at two, each exposed under its own constant name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("SVGUnitTypes")]
[ComInterfaceType(ComponentPriority.High)]
internal enum SvgUnitTypes
{
    [ScriptName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,
    [ScriptName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,
    [ScriptName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2
}
