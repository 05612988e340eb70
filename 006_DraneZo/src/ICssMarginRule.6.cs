/// <summary>
/// CSSMarginRule as a COM-visible DOM interface extending ICssRule; its two read-only members map
/// to the DOM names name and style, and style returns an ICssStyleDeclaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSMarginRule")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ICssMarginRule : ICssRule
{
    [DomName("name")]
    string Name { get; }

    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
