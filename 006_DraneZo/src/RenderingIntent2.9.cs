/// <summary>
/// SVGRenderingIntent constants with full JsAccess exposure, numbered from 0 for
/// RENDERING_INTENT_UNKNOWN up to 5 for RENDERING_INTENT_ABSOLUTE_COLORIMETRIC. Each member's
/// CssName matches its own spelling.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("SVGRenderingIntent")]
[JsAccess(JsExposureKind.Full)]
internal enum RenderingIntent2
{
    /// <summary>
    /// UNKNOWN sits at 0, so a default-initialised value reads as unknown.
    /// </summary>
    [CssName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN,
    [CssName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO,
    [CssName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL,
    [CssName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC,
    [CssName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION,
    [CssName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC
}
