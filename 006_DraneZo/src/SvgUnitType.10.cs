/// <summary>
/// Scriptable SVGUnitTypes constants unknown, userSpaceOnUse and objectBoundingBox, numbered zero
/// to two, each exposed to script under its attribute name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("SVGUnitTypes")]
[ElementKindAttribute(ApiLevel.Public)]
internal enum SvgUnitType
{
    [SvgElementAttribute("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,

    [SvgElementAttribute("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,

    [SvgElementAttribute("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
