/// <summary>
/// Tests whether a single een item matches.
/// </summary>
internal interface IMatcher
{
    bool Matches(een item);
}
