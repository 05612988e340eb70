/// <summary>
/// Supplies a start index and computes an end index from a given start.
/// </summary>
internal interface IRangeProvider {
    int GetRangeStart();
    int GetRangeEnd(int start);
}
