/// <summary>
/// Exposes requiredFeatures, requiredExtensions and systemLanguage as read-only string lists under
/// their DOM names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IFeatureRequirements
{
	[CssName("requiredFeatures")]
	IStringList RequiredFeatures { get; }

	[CssName("requiredExtensions")]
	IStringList RequiredExtensions { get; }

	[CssName("systemLanguage")]
	IStringList SystemLanguage { get; }
}
