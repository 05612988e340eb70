/// <summary>
/// Cursor over token nodes with an index, active and enabled flags, a mode, a range set from a
/// node, start, end and positional access, reset, and cloning or copying state.
/// </summary>
internal interface ITokenCursor
{
    int GetIndex();

    bool IsActive();

    void SetActive(bool value);

    bool IsEnabled();

    void SetEnabled(bool value);

    PdfObjectType GetMode();

    void SetMode(PdfObjectType mode);

    void SetRange(ITokenNode node);

    ITokenNode GetStart();

    ITokenNode GetEnd();

    ITokenNode GetAt(int index);

    void Reset();

    ITokenCursor Clone();

    void CopyFrom(ITokenCursor other);
}
