/*
 * Script-visible SVG path data with two read-only asx lists: pathSegList and animatedPathSegList.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGAnimatedPathData")]
[ComType(ExposureLevel.All)]
internal interface ISVGAnimatedPathData
{
	[DomName("pathSegList")]
	asx PathSegList { get; }

	[DomName("animatedPathSegList")]
	asx AnimatedPathSegList { get; }
}
