/// <summary>
/// Tries to match a value within a context and returns the match through an out parameter.
/// </summary>
internal interface IObjectMatcher
{
    bool TryMatch(mmy context, object value, out uxf match);
}
