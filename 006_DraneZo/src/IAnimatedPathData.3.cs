/// <summary>
/// Exposes two read-only gpl path segment lists, a base one and an animated one, each under its own
/// Binding name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("SVGAnimatedPathData")]
[ComponentFlags(SpecLevel.Level3)]
internal interface IAnimatedPathData
{
	[Binding("pathSegList")]
	gpl PathSegList
	{
		get;
	}

	[Binding("animatedPathSegList")]
	gpl AnimatedPathSegList
	{
		get;
	}

}
