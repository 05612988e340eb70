/// <summary>
/// Text state that matches by string or by point, with reset, clear, copy and length.
/// </summary>
internal interface ITextState2 {
    void Reset();
    bool IsMatch(string text);
    bool IsMatch(float x, float y);
    void Clear();
    void CopyFrom(ITextState2 other);
    int Length();
}
