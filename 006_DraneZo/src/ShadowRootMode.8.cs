/// <summary>
/// Open and Closed modes stored as 0 and 1, each tagged with a lowercase Binding string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("ShadowRootMode")]
[ComponentFlags(SpecLevel.Level3)]
internal enum ShadowRootMode : int
{
	[Binding("open")]
	Open = 0,

	[Binding("closed")]
	Closed = 1,
}
