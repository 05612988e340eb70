/// <summary>
/// Holds two SegmentRecord values that are set once by the constructor and returned unchanged by
/// GetFirst and GetSecond.
/// </summary>
internal sealed class ItemPair2 {
    SegmentRecord first;
    SegmentRecord second;

    internal ItemPair2(SegmentRecord a, SegmentRecord b) {
        first = a;
        second = b;
    }

    public SegmentRecord GetFirst() {
        return first;
    }

    public SegmentRecord GetSecond() {
        return second;
    }
}
