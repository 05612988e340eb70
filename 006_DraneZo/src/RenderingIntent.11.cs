/*
 * COM-visible enum exposed to script as SVGRenderingIntent, with each member mapped to a DOM
 * constant of the same name. The values are implicit, running from 0 for unknown through 5 for
 * absolute colorimetric, so reordering members changes them.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("SVGRenderingIntent")]
[ComVersion(ComVersion.Version3)]
internal enum RenderingIntent
{
	[DomProperty("RENDERING_INTENT_UNKNOWN")]
	RENDERING_INTENT_UNKNOWN,
	[DomProperty("RENDERING_INTENT_AUTO")]
	RENDERING_INTENT_AUTO,
	[DomProperty("RENDERING_INTENT_PERCEPTUAL")]
	RENDERING_INTENT_PERCEPTUAL,
	[DomProperty("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
	RENDERING_INTENT_RELATIVE_COLORIMETRIC,
	[DomProperty("RENDERING_INTENT_SATURATION")]
	RENDERING_INTENT_SATURATION,
	[DomProperty("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
	RENDERING_INTENT_ABSOLUTE_COLORIMETRIC
}
