/// <summary>
/// Looks up an IMatchChecker by its string name.
/// </summary>
internal interface IBackendProvider
{
    IMatchChecker GetMatcher(string name);
}
