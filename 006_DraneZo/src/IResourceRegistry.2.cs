/// <summary>
/// Font program registry keyed by name. Register adds entries, Contains and Find each have forms
/// with and without LookupOptions, and Lookup, Resolve, Convert by key and Load are separate
/// lookups.
/// </summary>
internal interface IResourceRegistry
{
    FontEntryMap<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetHeaders();
    void Register(string name, FontProgram program);
    bool Contains(string name, LookupOptions options);
    bool Contains(string name);
    FontProgram Find(string name, LookupOptions options);
    FontProgram Find(string name);
    FontProgram Lookup(string name);
    FontProgram Resolve(string name);
    FontProgram Convert(ResourceKey key);
    IElementContext Load(string name);
}
