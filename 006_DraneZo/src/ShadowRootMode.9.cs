/// <summary>
/// Script-visible shadow root modes, exposed to scripts as "open" and "closed".
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("ShadowRootMode")]
[ComVisible((CompatibilityLevel)3)]
internal enum ShadowRootMode
{
	[DomName("open")]
	Open,
	[DomName("closed")]
	Closed
}
