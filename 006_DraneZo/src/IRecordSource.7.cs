/// <summary>
/// Looks up a pattern matcher by key and integer index.
/// </summary>
internal interface IRecordSource {
IPatternMatcher2 Get(kxt key, int index);
}
