/// <summary>
/// Stateful matcher over text or coordinates that can chain to another matcher, with reset, finish
/// and position calls.
/// </summary>
internal interface IStringMatcher
{
    void Reset();
    bool Matches(string text);
    bool Matches(float x, float y);
    void Finish();
    void Chain(IStringMatcher next);
    int GetPosition();
}
