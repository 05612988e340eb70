/*
 * Exposes read-only wkm lists of required features, required extensions and system languages under
 * their SVG attribute names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Expose]
[Marker]
[InteropTarget(InteropVersion.Version3)]
internal interface ISwitchConditions
{
	[SvgName("requiredFeatures")]
	wkm RequiredFeatures { get; }

	[SvgName("requiredExtensions")]
	wkm RequiredExtensions { get; }

	[SvgName("systemLanguage")]
	wkm SystemLanguage { get; }
}
