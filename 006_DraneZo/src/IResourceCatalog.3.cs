/// <summary>
/// Lists resource names and returns a text buffer holding the resource map.
/// </summary>
internal interface IResourceCatalog
{
    string[] GetNames();
    ITextBuffer GetResourceMap();
}
