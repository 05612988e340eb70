using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("SVGRenderingIntent")]
[ComponentFlags(SpecLevel.Level3)]
internal enum RenderingIntent2 : int
{
    /// <summary>
    /// Rendering Intent Unknown
    /// </summary>
    [Binding("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,

    /// <summary>
    /// Rendering Intent Auto
    /// </summary>
    [Binding("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,

    /// <summary>
    /// Rendering Intent Perceptual
    /// </summary>
    [Binding("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,

    /// <summary>
    /// Relative Colorimetric Rendering Intent
    /// </summary>
    [Binding("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,

    /// <summary>
    /// Rendering Intent Saturation
    /// </summary>
    [Binding("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,

    /// <summary>
    /// Rendering Intent ABSOLUTE_COLORIMETRIC
    /// </summary>
    [Binding("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
}
