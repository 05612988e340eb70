using SourceSan;

namespace Aspose.Html.Dom.Svg
{
    /// <summary>
    /// Represents SVGUnitTypes enumeration.
    /// </summary>
    [JsEnum("SVGUnitTypes")]
    [ScriptEnum]
    internal enum SVGUnitTypes : ushort
    {
        /// <summary>
        /// SVG_UNIT_TYPE_UNKNOWN.
        /// </summary>
        [JsEnum("SVG_UNIT_TYPE_UNKNOWN")]
        SVG_UNIT_TYPE_UNKNOWN = 0,

        /// <summary>
        /// SVG_UNIT_TYPE_USERSPACEONUSE.
        /// </summary>
        [JsEnum("SVG_UNIT_TYPE_USERSPACEONUSE")]
        SVG_UNIT_TYPE_USERSPACEONUSE = 1,

        /// <summary>
        /// SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
        /// </summary>
        [JsEnum("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
        SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2
    }
}
