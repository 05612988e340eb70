/*
 * Rendering intents exposed to COM under the name SVGRenderingIntent, each member tagged with an
 * identical upper-case interop name. Implicit values run from UNKNOWN at 0 to
 * ABSOLUTE_COLORIMETRIC at 5, so the default is UNKNOWN.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Expose]
[SvgName("SVGRenderingIntent")]
[InteropTarget(InteropVersion.Level3)]
internal enum RenderingIntent2
{
	[SvgName("RENDERING_INTENT_UNKNOWN")]
	RENDERING_INTENT_UNKNOWN,
	[SvgName("RENDERING_INTENT_AUTO")]
	RENDERING_INTENT_AUTO,
	[SvgName("RENDERING_INTENT_PERCEPTUAL")]
	RENDERING_INTENT_PERCEPTUAL,
	[SvgName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
	RENDERING_INTENT_RELATIVE_COLORIMETRIC,
	[SvgName("RENDERING_INTENT_SATURATION")]
	RENDERING_INTENT_SATURATION,
	[SvgName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
	RENDERING_INTENT_ABSOLUTE_COLORIMETRIC
}
