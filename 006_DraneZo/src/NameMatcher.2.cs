/// <summary>
/// Accepts only the exact string that ResourceStrings.gjzz(1337803286) returns, compared
/// case-sensitively by string.Equals; null never matches, and IsEnabled always returns false.
/// </summary>
internal sealed class NameMatcher : adp
{
    public override bool MatchesName(string name)
    {
        if (name != null)
        {
            bool matches = ResourceStrings.gjzz(1337803286).Equals(name);
            return matches;
        }
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return false;
    }
}
