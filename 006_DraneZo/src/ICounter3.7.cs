/// <summary>
/// Counter with step, offset and optional limit settings, plus queries for the current value,
/// maximum, position and label.
/// </summary>
internal interface ICounter3
{
    void Reset();
    int Advance(int count);
    int Current();
    int Maximum();
    void SetLimit(int limit);
    void ClearLimit();
    void SetStep(int step);
    void SetOffset(int offset);
    int Position();
    string Label();
}
