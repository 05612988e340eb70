/*
 * COM-visible, restricted interface with two read-only properties mapped to the DOM names viewBox
 * and preserveAspectRatio.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface ISvgViewBox
{
	[DomProperty("viewBox")]
	ViewBoxValue ViewBox { get; }

	[DomProperty("preserveAspectRatio")]
	AspectRatioValue PreserveAspectRatio { get; }
}
