/*
 * COM-visible enumeration of SVG rendering intents, each member tagged with its DOM constant name.
 * Values are implicit, running from RENDERING_INTENT_UNKNOWN at 0 to
 * RENDERING_INTENT_ABSOLUTE_COLORIMETRIC at 5, so the default value is UNKNOWN.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[ElementMarker]
[DomName("SVGRenderingIntent")]
[Config((ElementFlags)3)]
internal enum RenderingIntent2
{
  [DomName("RENDERING_INTENT_UNKNOWN")] RENDERING_INTENT_UNKNOWN,
  [DomName("RENDERING_INTENT_AUTO")] RENDERING_INTENT_AUTO,
  [DomName("RENDERING_INTENT_PERCEPTUAL")] RENDERING_INTENT_PERCEPTUAL,
  [DomName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")] RENDERING_INTENT_RELATIVE_COLORIMETRIC,
  [DomName("RENDERING_INTENT_SATURATION")] RENDERING_INTENT_SATURATION,
  /// <summary>
  /// Reordering or inserting members changes their implicit numbers.
  /// </summary>
  [DomName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")] RENDERING_INTENT_ABSOLUTE_COLORIMETRIC,
}
