using System.Runtime.InteropServices;

/// <summary>
/// Specifies the rendering intent.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("SVGRenderingIntent")]
[ComponentVersion(AttributeTarget.Both)]
internal enum RenderingIntent : int
{
    /// <summary>
    /// Rendering intent is unknown.
    /// </summary>
    [ApiName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,

    /// <summary>
    /// The browser should choose a good profile for the given
    /// device, CSS 3, 6.6.
    /// </summary>
    [ApiName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,

    /// <summary>
    /// The intent to preserve visual appearance, CSS 3, 6.6.
    /// </summary>
    [ApiName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,

    /// <summary>
    /// The intent to replace out-of-gamut colors by similar in-gamut
    /// colors, CSS 3, 6.6.
    /// </summary>
    [ApiName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,

    /// <summary>
    /// The intent to preserve saturation at the expense of hue and lightness,
    /// CSS 3, 6.6.
    /// </summary>
    [ApiName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,

    /// <summary>
    /// The intent to preserve the colors exactly as specified in the
    /// color space, even if the resulting colors are negatively
    /// perceived, CSS 3, 6.6.
    /// </summary>
    [ApiName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
}
