/// <summary>
/// COM-visible script binding for getOverrideStyle, which returns a CSS declaration for an element
/// and a pseudo-element name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IOverrideStyleProvider : IHasStyleSheets
{
    [BindingName("getOverrideStyle")]
    ICssStyleDeclaration2 GetOverrideStyle(DomElement element, string pseudoElement);
}
