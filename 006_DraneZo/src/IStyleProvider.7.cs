/// <summary>
/// COM-visible, bindable DOM interface adding script-named getOverrideStyle to IStyleSheetHost for
/// element styles.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IStyleProvider : IStyleSheetHost
{
    [JsName("getOverrideStyle")]
    ICssStyleDeclaration GetOverrideStyle(Element4 element, string pseudoElement);
}
