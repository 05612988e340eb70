/*
 * Script-exposed style sheet host returning an override style declaration for an element and
 * pseudo-element, under the DOM name getOverrideStyle.
 */
#pragma warning disable 1591
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IStyleOverride : IStyleSheetHost
{
	[DomName("getOverrideStyle")]
	ICssStyleDeclaration2 GetOverrideStyle(ContainerElement element, string pseudoElement);
}
