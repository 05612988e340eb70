/// <summary>
/// Checks a name and value against a pattern, with options, over a start and length range.
/// </summary>
internal interface IMatchChecker
{
    bool IsMatch(string name, string value, string pattern, umj options, int start, int length);
}
