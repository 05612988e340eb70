/// <summary>
/// Read-only list exposed to script as CSSValueList, with an int length and an int indexer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSValueList")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface ICssValueList
{
    [DomName("length")]
    int Length { get; }
    /// <summary>
    /// IndexerName makes Item the compiled name of the indexer, which is the name non-C# callers
    /// such as COM clients see.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    CssValue this[int index] { get; }
}
