/// <summary>
/// SVG animated path data with separate pathSegList and animatedPathSegList views, exposed to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("SVGAnimatedPathData")]
[Provider(ProviderKind.Full)]
internal interface SvgAnimatedPathData
{
	[SerialName("pathSegList")]
	PathData PathSegList { get; }

	[SerialName("animatedPathSegList")]
	PathData AnimatedPathSegList { get; }
}
