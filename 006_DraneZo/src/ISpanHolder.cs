/// <summary>
/// COM-visible holder of start and end line segments with settable offset and padding quantities.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface ISpanHolder
{
    LineSegment2 GetStart();

    void SetStart(LineSegment2 start);

    LineSegment2 GetEnd();

    void SetEnd(LineSegment2 end);

    Quantity3 GetOffset();

    void SetOffset(Quantity3 offset);

    Quantity3 GetPadding();

    void SetPadding(Quantity3 padding);
}
