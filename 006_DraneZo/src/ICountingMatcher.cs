/// <summary>
/// Extends IPatternMatcher2 with a count getter and separate Begin and End calls.
/// </summary>
internal interface ICountingMatcher : IPatternMatcher2
{
    int GetCount();
    void Begin();
    void End();
}
