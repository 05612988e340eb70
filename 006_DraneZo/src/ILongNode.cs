/// <summary>
/// Node contract that adds long-valued accessors: value, offset and target can be set, while
/// length, kind, validity, parent, position and indexed ranges are read-only; ResetLong is also
/// offered.
/// </summary>
internal interface ILongNode : INode2, IDocumentContext
{
    long GetLongValue();
    void SetLongValue(long value);
    long GetLongOffset();
    void SetLongOffset(long offset);
    long GetLongLength();
    ITextReader2 GetLongKind();
    bool IsLongValid();
    INameValueMap GetLongParent();
    long GetLongPosition();
    IFontInfo2 GetLongRange(int index, int flags);
    INameValueMap GetLongTarget();
    void SetLongTarget(INameValueMap target);
    void ResetLong();
}
