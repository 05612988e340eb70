/// <summary>
/// Base for font lookups in which subclasses must supply the direct search, while the fallback
/// search fails unless a subclass overrides it.
/// </summary>
internal abstract class LookupBase : IFontLookup
{

    public abstract bool TryFindFont(string fontName, IDocumentNodeMap nodeMap, FontFlags3 flags, bool optionA, bool optionB, out ITextCursor cursor, out IFontHost host, out string resolvedName);

    public virtual bool TryFindFontWithFallback(string fontName, IDocumentNodeMap nodeMap, FontFlags3 flags, bool optionA, bool optionB, IReadable source, out ITextCursor cursor, out IFontHost host, out string resolvedName)
    {
        cursor = null;
        host = null;
        resolvedName = null;
        return false;
    }
}
