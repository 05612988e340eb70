/// <summary>
/// Frame host, exposed to scripts and COM, that returns the computed style declaration of an
/// element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level3)]
internal interface IComputedStyleWindow : IFrameHost
{
	[DomName("getComputedStyle")]
	ICssStyleDeclaration GetComputedStyle(Element2 element);
	/// <summary>
	/// This overload shares the DOM name of the one-argument form, and its extra string names a
	/// pseudo-element.
	/// </summary>
	[DomName("getComputedStyle")]
	ICssStyleDeclaration GetComputedStyle(Element2 element, string pseudoElement);
}
