/*
 * COM-visible, scriptable enum tagged SVGRenderingIntent, whose values 0 to 5 match the
 * rendering-intent constants that the SVG DOM defines.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGRenderingIntent")]
[Scope(ElementKind.All)]
internal enum RenderingIntent : int
{
    /// <summary>
    /// Each member's Tag repeats its own name exactly, so the script name and the C# name agree.
    /// </summary>
    [Tag("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [Tag("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [Tag("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [Tag("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [Tag("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [Tag("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
