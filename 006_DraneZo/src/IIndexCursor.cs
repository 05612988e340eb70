/// <summary>
/// A movable index within a counted range that can advance, shift by a delta, be set or be reset,
/// with a settable limit, an offset and a label.
/// </summary>
internal interface IIndexCursor {
    void Next();
    int Offset(int delta);
    int GetIndex();
    int GetCount();
    void SetIndex(int index);
    void ResetIndex();
    void SetLimit(int limit);
    void SetOffset(int offset);
    int GetLimit();
    string GetLabel();
}
