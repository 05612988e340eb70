/// <summary>
/// Runs a selector string and returns a selector result.
/// </summary>
internal interface ISelectorQuery
{
    ISelectorResult Select(string selector);
}
