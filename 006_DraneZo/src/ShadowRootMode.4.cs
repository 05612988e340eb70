using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("ShadowRootMode")]
[Exposure(ExposureLevel.All)]
internal enum ShadowRootMode
{
	/// <summary>
	/// Script sees the lowercase DomNames open and closed, not the C# member names.
	/// </summary>
	[DomName("open")]
	Open,
	[DomName("closed")]
	Closed
}
