/// <summary>
/// Picks an IResourceLoader for a text item: a disabled cursor gets an unresolved GenericElement
/// with no text; otherwise KindResolver resolves the text against the OpenType GSUB table, and the
/// resolved kind selects RunFactory, TypedElement2 or GenericElement.
/// </summary>
internal static class ObjectFactory3
{
    public static IResourceLoader CreateElement(ItemCursor cursor, string text)
    {
        if (!cursor.IsEnabled())
        {
            return new GenericElement(cursor, null, ElementKind6.Unresolved);
        }
        ElementKind6 kind;
        string resolved = KindResolver.Resolve(cursor.GetContext(), OpenTypeTableKind.GSUB, text, out kind);
        if (kind == ElementKind6.Sequence || kind == ElementKind6.Cluster)
        {
            return new RunFactory(cursor, resolved, kind);
        }
        if (kind == ElementKind6.Typed)
        {
            return new TypedElement2(cursor, resolved, kind);
        }
        return new GenericElement(cursor, resolved, kind);
    }
}
