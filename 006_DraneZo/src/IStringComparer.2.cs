/// <summary>
/// Stateful matcher that can reset, match strings or pairs of floats, commit, copy state from
/// another matcher, and report a score.
/// </summary>
internal interface IStringComparer
{
    void Reset();
    bool Matches(string p0);
    bool Matches(float p0, float p1);
    void Commit();
    void CopyFrom(IStringComparer p0);
    int GetScore();
}
