/// <summary>
/// Describes a reference to a named symbol with an optional qualifier, index and span. The
/// constructor rejects a null name. The span's Start field is read as the length, and ToString
/// prefixes the name with that length when it is positive.
/// </summary>
internal sealed class SymbolReference2 {
    private string name;
    private string qualifier;
    private int index;
    private IntRange4 span;
    public SymbolReference2(string name, string qualifier = null, int index = -1, IntRange4 span = default) {
        SetName(name);
        if (Name() == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579576901));
        }
        SetQualifier(qualifier);
        SetIndex(index);
        SetSpan(span);
    }
    internal string Name() {
        return name;
    }
    private void SetName(string value) {
        name = value;
    }
    internal string Qualifier() {
        return qualifier;
    }
    private void SetQualifier(string value) {
        qualifier = value;
    }
    /// <summary>
    /// The default of -1 marks an absent index, while 0 counts as present.
    /// </summary>
    internal bool HasIndex() {
        return Index() >= 0;
    }
    internal int Index() {
        return index;
    }
    private void SetIndex(int value) {
        index = value;
    }
    /// <summary>
    /// A default span has Start 0, so it reports no length.
    /// </summary>
    internal bool HasLength() {
        return Span().Start > 0;
    }
    internal IntRange4 Span() {
        return span;
    }
    private void SetSpan(IntRange4 value) {
        span = value;
    }
    internal int Length() {
        return Span().Start;
    }
    /// <summary>
    /// One past the span's End, so an End of 9 returns 10.
    /// </summary>
    internal int End() {
        return Span().End + 1;
    }
    public override string ToString() {
        // A zero or negative length yields the bare name. Otherwise a decoded prefix, the length
        // and a decoded separator come before the name.
        if (Length() <= 0) {
            return Name();
        }
        return StringDecoder2.GetString(1579576926) + Length().ToString() + StringDecoder2.GetString(1580445852) + Name();
    }
    public ErrorContextException Copy() {
        return new ErrorContextException(this);
    }
}
