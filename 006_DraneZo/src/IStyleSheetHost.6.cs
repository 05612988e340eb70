/// <summary>
/// Exposes its style sheet list to scripts as styleSheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider((ProviderKind)3)]
internal interface IStyleSheetHost
{
    [SerialName("styleSheets")]
    szo StyleSheets { get; }
}
