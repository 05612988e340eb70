/// <summary>
/// Adds, inserts, removes and clears segments, and extracts substrings by start and length.
/// </summary>
internal interface ITextLayout {
    void AddSegment(aazz segment);
    void InsertSegment(aazz segment);
    void RemoveSegment(aazz segment);
    void ClearSegments(aazz segment);
    string GetSubstring(int start, int length);
}
