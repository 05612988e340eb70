/*
 * COM-visible rendering intent enum whose members keep their script names and fixed values from
 * zero to five.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("SVGRenderingIntent")]
[jcd((oad)3)]
internal enum SvgRenderingIntent
{
    /// <summary>
    /// Unknown is zero, so an unset value reads as unknown rather than auto.
    /// </summary>
    [fxe("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [fxe("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [fxe("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [fxe("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [fxe("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [fxe("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5
}
