/// <summary>
/// Resolves a StyleKey on its own, with a context, or with a source and name as well.
/// </summary>
internal interface IStyleResolver
{
    ResolvedStyle Resolve(StyleKey key);
    ResolvedStyle Resolve(StyleKey key, StyleContext context);
    ResolvedStyle Resolve(StyleSource source, string name, StyleKey key, StyleContext context);
}
