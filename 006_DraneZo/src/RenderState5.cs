/// <summary>
/// Holds the state of one element: two RangeTable4 brushes, an ErrorList pen, an EntryTable13
/// transform and an integer index. Each value can be read anywhere in the assembly through its
/// getter, but its setter is private to this class. Its kind name is a fixed string.
/// </summary>
internal sealed class RenderState5 : SizedElementBase {
    private RangeTable4 firstBrush;
    private RangeTable4 secondBrush;
    private ErrorList pen;
    private EntryTable13 transform;
    private int index;

    internal RangeTable4 GetFirstBrush() {
        return firstBrush;
    }

    private void SetFirstBrush(RangeTable4 value) {
        firstBrush = value;
    }

    internal RangeTable4 GetSecondBrush() {
        return secondBrush;
    }

    private void SetSecondBrush(RangeTable4 value) {
        secondBrush = value;
    }

    internal ErrorList GetPen()
    {
        return pen;
    }

    private void SetPen(ErrorList value)
    {
        pen = value;
    }

    internal EntryTable13 GetTransform() {
        return transform;
    }

    private void SetTransform(EntryTable13 value) {
        transform = value;
    }

    internal override string GetKindName() {
        return "XFAChunkField";
    }

    internal int GetIndex() {
        return index;
    }

    private void SetIndex(int value) {
        index = value;
    }
}
