/// <summary>
/// Script-bound rendering intents; each member's binding name is identical to its own identifier.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("SVGRenderingIntent")]
[ComPolicy(CompatibilityMode.Full)]
internal enum SVGRenderingIntent : int
{
    /// <summary>
    /// This is the zero value, so default(SVGRenderingIntent) is UNKNOWN.
    /// </summary>
    [BindingName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN = 0,
    [BindingName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO = 1,
    /// <summary>
    /// PERCEPTUAL through ABSOLUTE_COLORIMETRIC take the values 2 to 5 in declaration order.
    /// </summary>
    [BindingName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL = 2,
    [BindingName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC = 3,
    [BindingName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION = 4,
    [BindingName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC = 5,
}
