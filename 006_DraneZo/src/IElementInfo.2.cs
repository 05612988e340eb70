/// <summary>
/// Describes an element by tag name, namespace URI and prefix, and reaches its children by position
/// through the Item indexer or by key.
/// </summary>
internal interface IElementInfo
{
    string GetTagName();

    string GetNamespaceUri();

    string GetPrefix();

    int GetChildCount();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    IMetadataInfo this[int index] {get; }

    IMetadataInfo GetChild(string key);
}
