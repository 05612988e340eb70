/// <summary>
/// Extracts a civ from a PDF element and its resources, and also returns text through an out
/// parameter.
/// </summary>
internal interface IPageContentReader
{
    civ Extract(IResourceDictionary resources, IPdfElement element, bool recursive, bool strict, out string text);
}
