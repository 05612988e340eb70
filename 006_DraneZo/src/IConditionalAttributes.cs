/*
 * Script-exposed, read-only interface publishing three string lists under the DOM names
 * requiredFeatures, requiredExtensions and systemLanguage.
 */
#pragma warning disable 1591
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IConditionalAttributes
{
	[DomName("requiredFeatures")]
	StringList RequiredFeatures { get; }

	[DomName("requiredExtensions")]
	StringList RequiredExtensions { get; }

	[DomName("systemLanguage")]
	StringList SystemLanguage { get; }
}
