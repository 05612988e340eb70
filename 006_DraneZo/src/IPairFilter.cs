/// <summary>
/// Tests whether a pair of integers matches and returns a bool.
/// </summary>
internal interface IPairFilter
{
    bool Matches(global::System.Int32 first, global::System.Int32 second);
}
