using SourceSan;

namespace Aspose.Html.Dom.Svg
{
    /// <summary>
    /// Represents SVGRenderingIntent enumeration.
    /// </summary>
    [ScriptEnum]
    [JsEnum("SVGRenderingIntent")]
    internal enum SVGRenderingIntent : ushort
    {
        /// <summary>
        /// RENDERING_INTENT_UNKNOWN.
        /// </summary>
        [JsEnum("RENDERING_INTENT_UNKNOWN")]
        RENDERING_INTENT_UNKNOWN = 0,

        /// <summary>
        /// RENDERING_INTENT_AUTO.
        /// </summary>
        [JsEnum("RENDERING_INTENT_AUTO")]
        RENDERING_INTENT_AUTO = 1,

        /// <summary>
        /// RENDERING_INTENT_PERCEPTUAL.
        /// </summary>
        [JsEnum("RENDERING_INTENT_PERCEPTUAL")]
        RENDERING_INTENT_PERCEPTUAL = 2,

        /// <summary>
        /// RENDERING_INTENT_RELATIVE_COLORIMETRIC.
        /// </summary>
        [JsEnum("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
        RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,

        /// <summary>
        /// RENDERING_INTENT_SATURATION.
        /// </summary>
        [JsEnum("RENDERING_INTENT_SATURATION")]
        RENDERING_INTENT_SATURATION = 4,

        /// <summary>
        /// RENDERING_INTENT_ABSOLUTE_COLORIMETRIC.
        /// </summary>
        [JsEnum("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
        RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
    }
}
