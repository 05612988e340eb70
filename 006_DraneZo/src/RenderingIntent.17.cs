/// <summary>
/// Declares the script-visible SVGRenderingIntent constants 0 to 5, each DomName matching its
/// member name exactly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGRenderingIntent")]
[ComVisible((CompatibilityLevel)3)]
internal enum RenderingIntent
{
    /// <summary>
    /// Being 0, UNKNOWN is what an unassigned field of this enum reads as.
    /// </summary>
    [DomName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [DomName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [DomName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [DomName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [DomName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [DomName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
}
