/// <summary>
/// Element contract that exposes its style declaration under the name style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.Full)]
internal interface ElementWithStyle
{
	[SerialName("style")]
	CssStyleDeclaration2 Style { get; }
}
