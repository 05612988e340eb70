/// <summary>
/// Assigns a SourceValue to the range from start to end.
/// </summary>
internal interface IRangeSetter
{
    void SetRange(int start, int end, SourceValue value);
}
