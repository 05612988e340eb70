/*
 * Script-visible SVG rendering intents, each carrying its script constant name through odl. Values
 * 0 to 5 run from unknown and auto through perceptual, relative colorimetric, saturation and
 * absolute colorimetric.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("SVGRenderingIntent")]
[pmt(kar.All)]
internal enum RenderingIntent : int
{
    [odl("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [odl("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [odl("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [odl("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [odl("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [odl("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
