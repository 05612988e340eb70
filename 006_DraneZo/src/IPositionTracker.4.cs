/// <summary>
/// Tracks an int position and an int mark, with reset, advance, skip, two SetPosition overloads,
/// and queries for a line number and a description.
/// </summary>
internal interface IPositionTracker
{
    void Reset();

    int Advance(int count);

    int GetPosition();

    int GetMark();

    void SetPosition(int position);

    /// <summary>
    /// This overload takes no value, so the position it sets comes from the implementation rather
    /// than the caller.
    /// </summary>
    void SetPosition();

    void SetMark(int mark);

    void Skip(int count);

    int GetLineNumber();

    string GetDescription();
}
