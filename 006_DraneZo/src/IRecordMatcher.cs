/// <summary>
/// Try-style lookups for an element, filling a value holder or a match by ref.
/// </summary>
internal interface IRecordMatcher
{
    bool TryGetHolder(Element2 element, ref IValueHolder6 holder);
    bool TryGetMatch(Element2 element, ref MatchValue match);
}
