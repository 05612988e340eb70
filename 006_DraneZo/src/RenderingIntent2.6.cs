/// <summary>
/// Lists six rendering intents numbered 0 to 5 and serialized under SVGRenderingIntent; each
/// member's SerialName matches its own name, and the enum is exposed to a DOM provider.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("SVGRenderingIntent")]
[Provider(ProviderKind.Dom)]
internal enum RenderingIntent2 : int
{
    [SerialName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [SerialName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    [SerialName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [SerialName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [SerialName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [SerialName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
