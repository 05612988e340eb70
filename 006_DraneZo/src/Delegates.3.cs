/// <summary>
/// Declares five delegate signatures: two return bool, two return nothing, and one builds a
/// NodeBase from a key and a value.
/// </summary>
internal delegate bool PairPredicate(long first, long second, string name);

internal delegate void ItemHandler<T>(T item);

internal delegate NodeBase NodeFactory(IMetadataKey key, object value);

internal delegate bool NameMatcher(string name, string pattern);

internal delegate void ElementHandler(IDocumentCollection documents, int index);
