/// <summary>
/// Adds start and end index accessors to IGlyphInfo, describing a range.
/// </summary>
internal interface IRangeProvider3 : IGlyphInfo
{
    int GetStartIndex();
    int GetEndIndex();
}
