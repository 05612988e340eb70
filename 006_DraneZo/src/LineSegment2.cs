/// <summary>
/// Holds a pair of Amount values exposed as Start and End, and the constructor and each setter
/// reject null. The constructor stores its first argument as the end and its second as the start.
/// Duplicate copies the object, then gives the copy new Amount instances built from each amount and
/// token, so the copy shares no Amount objects with the source. CloneHelper.CopyOf forwards to
/// Duplicate.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class LineSegment2 {
    private Amount start;
    private Amount end;
    public LineSegment2(Amount first, Amount second) {
        ArgumentGuard.ThrowIfNull(first, StringDecoder2.GetString(1580724628));
        ArgumentGuard.ThrowIfNull(second, StringDecoder2.GetString(1580725828));
        SetEnd(first);
        SetStart(second);
    }
    public Amount Start() {
        return start;
    }
    public void SetStart(Amount value) {
        ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        start = value;
    }
    public Amount End() {
        return end;
    }
    public void SetEnd(Amount value) {
        ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        end = value;
    }
    internal LineSegment2 Duplicate() {
        LineSegment2 copy = (LineSegment2)MemberwiseClone();
        // MemberwiseClone leaves both objects pointing at the same Amount instances; these two
        // calls replace them in the copy.
        copy.SetEnd(new Amount(End().GetAmount(), End().Token()));
        copy.SetStart(new Amount(Start().GetAmount(), Start().Token()));
        return copy;
    }
    internal static class CloneHelper {
        public static LineSegment2 CopyOf(LineSegment2 segment) {
            return segment.Duplicate();
        }
    }
}
