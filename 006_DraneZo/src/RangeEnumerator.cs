/// <summary>
/// Range sequence that is its own enumerator: both GetEnumerator overloads return this, so any two
/// enumerations share one position. It keeps the requested bounds and flags and hands MoveNext,
/// Reset and Dispose to a BufferedArrayReader. That reader is built from the values' bzva result
/// and is given this instance, and SetCurrent is the internal way to change Current.
/// </summary>
internal sealed class RangeEnumerator : System.Collections.Generic.IEnumerable<SegmentInfo3>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<SegmentInfo3>, System.Collections.IEnumerator, System.IDisposable {
    public readonly IntRect Source;
    public readonly long Start;
    public readonly long End;
    public readonly bool IncludeStart;
    public readonly bool IncludeEnd;
    public readonly bool IsFullRange;
    private readonly FeatureBase _reader;
    private SegmentInfo3 _current;
    public RangeEnumerator(IIndexedValues values, IntRect source, long start, long end, bool includeStart, bool includeEnd) {
        Source = source;
        Start = start;
        End = end;
        IncludeStart = includeStart;
        IncludeEnd = includeEnd;
        // The range is full only when start is 0 and end equals the value reported by
        // __n3f3a5f4ae99caaa1b7f6928c; for example, start 0 and end 10 against a reported 10.
        IsFullRange = start == 0L && end == values.__n3f3a5f4ae99caaa1b7f6928c();
        // Only values that are fbq are accepted; any other type throws NotSupportedException with
        // the runtime type in the message.
        if ((object)values is fbq) {
            _reader = new BufferedArrayReader(((fbq)(object)values).bzva(), this);
            return;
        }
        throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580340152), (object)values.GetType()));
    }
    object System.Collections.IEnumerator.Current {
        get {
            return Current;
        }
    }
    public SegmentInfo3 Current {
        get {
            return _current;
        }
    }
    internal void SetCurrent(SegmentInfo3 current) {
        _current = current;
    }
    public System.Collections.Generic.IEnumerator<SegmentInfo3> GetEnumerator() {
        return this;
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return this;
    }
    public bool MoveNext() {
        return _reader.__n9a7ea0a680829a5faff69b27();
    }
    public void Reset() {
        _reader.Refresh();
    }
    public void Dispose() {
        _reader.Dispose();
    }
}
