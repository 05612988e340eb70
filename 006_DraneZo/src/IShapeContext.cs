/// <summary>
/// Shape context with a settable pen, a validity check, and creation of brushes and fonts from a
/// text stream holder.
/// </summary>
internal interface IShapeContext
{
    IIdentifierEncoder GetPen();
    void SetPen(IIdentifierEncoder pen);
    bool IsValid();
    Brush2 CreateBrush(ITextStreamHolder holder);
    FontResult CreateFont(ITextStreamHolder holder, FontOptions options);
    Brush2 GetBrush();
}
