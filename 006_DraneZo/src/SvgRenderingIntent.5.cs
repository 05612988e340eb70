/// <summary>
/// COM-visible enum tagged SVGRenderingIntent whose six members have explicit values 0 to 5 and
/// ElementName attributes that repeat their own names. Unlike RenderingIntent, 0 here is UNKNOWN
/// and the perceptual member is 2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ElementMarker]
[global::ElementName("SVGRenderingIntent")]
[global::ExtensionKind((global::ElementKind)3)]
internal enum SvgRenderingIntent
{
    [ElementName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [ElementName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [ElementName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [ElementName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [ElementName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [ElementName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
