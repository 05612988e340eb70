/// <summary>
/// Unit types tagged SVGUnitTypes, whose values 0 to 2 match the SVG DOM constants for unknown,
/// userSpaceOnUse and objectBoundingBox; each member carries its constant name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssName("SVGUnitTypes")]
[JsAccess(JsExposureKind.All)]
internal enum SvgUnitType : int
{
    [CssName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,
    [CssName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,
    [CssName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
