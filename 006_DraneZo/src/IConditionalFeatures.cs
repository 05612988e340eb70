/*
 * Exposes to script three read-only string lists: the SVG conditional attributes requiredFeatures,
 * requiredExtensions and systemLanguage.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[NoInterfaceObject]
[ExtensionKind(ElementKind.Public)]
internal interface IConditionalFeatures
{
	[ElementName("requiredFeatures")]
	SvgStringList RequiredFeatures
	{
		get;
	}

	[ElementName("requiredExtensions")]
	SvgStringList RequiredExtensions
	{
		get;
	}

	[ElementName("systemLanguage")]
	SvgStringList SystemLanguage
	{
		get;
	}
}
#pragma warning restore CS1591
