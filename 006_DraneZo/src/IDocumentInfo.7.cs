/// <summary>
/// Returns IColorChannels settings and a title string.
/// </summary>
internal interface IDocumentInfo
{
    IColorChannels GetSettings();

    string GetTitle();
}
