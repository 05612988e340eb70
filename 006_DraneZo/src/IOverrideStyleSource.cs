/// <summary>
/// Adds getOverrideStyle, which returns a style declaration for an element and a pseudo-element
/// name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider((ProviderKind)3)]
internal interface IOverrideStyleSource : IStyleSheetHost
{
    [SerialName("getOverrideStyle")]
    CssStyleDeclaration2 GetOverrideStyle(ElementStore element, string pseudoElement);
}
