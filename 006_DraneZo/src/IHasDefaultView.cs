/// <summary>
/// Script-visible interface whose defaultView property returns the associated frame host.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible((CompatibilityLevel)3)]
internal interface IHasDefaultView : IFrameHost
{
	[DomName("defaultView")]
	IFrameHost DefaultView
	{
		get;
	}
}
