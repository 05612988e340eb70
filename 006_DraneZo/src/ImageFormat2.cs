/// <summary>
/// COM-visible image format choice with two values: SVG as 0 and SVGZ as 1.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ApiVersion(ApiVersionKind.Level3)]

internal enum ImageFormat2 : int

{
	SVG = 0,

	SVGZ = 1,

}
