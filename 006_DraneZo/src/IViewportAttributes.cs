/*
 * Script-exposed, read-only interface publishing an animated viewBox rectangle and a
 * preserveAspectRatio value under their DOM names.
 */
#pragma warning disable 1591
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IViewportAttributes
{
	[DomName("viewBox")]
	AnimatedRect ViewBox { get; }

	[DomName("preserveAspectRatio")]
	AnimatedAspectRatio PreserveAspectRatio { get; }
}
