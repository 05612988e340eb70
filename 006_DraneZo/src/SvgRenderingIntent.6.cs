/*
 * Mirrors the SVGRenderingIntent constants: six values from 0 (unknown) through 5 (absolute
 * colorimetric), each tagged with an SvgElement name identical to the member name. Zero is the
 * enum default, so an unset field reads as RENDERING_INTENT_UNKNOWN.
 */
using System.Dynamic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("SVGRenderingIntent")]
[ElementKind(ApiLevel.Level3)]
internal enum SvgRenderingIntent
{
    [SvgElement("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,

    [SvgElement("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,

    [SvgElement("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,

    [SvgElement("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,

    [SvgElement("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,

    [SvgElement("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
}
