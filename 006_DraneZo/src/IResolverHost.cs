/// <summary>
/// Declares resolving a mapped font by name and query, and checking a table entry by index and
/// name.
/// </summary>
internal interface IResolverHost {
    MappedFont ResolveFont(string fontName, FontQuery query);

    bool CheckEntry(int index, string name, OpenTypeTable table);
}
