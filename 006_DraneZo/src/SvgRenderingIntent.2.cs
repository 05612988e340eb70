/*
 * DOM-exposed SVGRenderingIntent constants, each member carrying a DomName equal to its own name;
 * values run 0 to 5 with UNKNOWN at zero, so the enum default is UNKNOWN.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("SVGRenderingIntent")]
[Exposure(ExposureLevel.All)]
internal enum SvgRenderingIntent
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
