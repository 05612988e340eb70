/*
 * The numeric values 0 to 5 are set explicitly and each member's DomName matches its C# name, so
 * reordering the members would not change what script or COM sees under the SVGRenderingIntent
 * name.
 */
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[Exposed]
[DomName("SVGRenderingIntent")]
[ComType(ExposureLevel.Full)]
enum RenderingIntent3
{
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
