/// <summary>
/// COM-visible host that returns a name-info context, a metadata provider as its settings, and an
/// enabled flag.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Level1)]
internal interface IDocumentHost3
{
    IXmlNameInfo GetContext();
    IMetadataProvider GetSettings();
    bool IsEnabled();
}
