/// <summary>
/// Exposes an array of names and an IDocumentBuilder loader.
/// </summary>
internal interface IResourceInfo
{
    string[] GetNames();
    IDocumentBuilder GetLoader();
}
