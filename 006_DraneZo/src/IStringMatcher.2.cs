/// <summary>
/// Exposes its pattern string and tests a match against a paint context.
/// </summary>
internal interface IStringMatcher
{
    string GetPattern();
    bool Matches(IPaintContext context);
}
