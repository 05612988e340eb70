internal sealed partial class Token3 {
    /// <summary>
    /// Both constructors start baseValue and computedValue from the given slices. Only
    /// computedValue is widened later by SetDimension or SetPercentage.
    /// </summary>
    private TokenSlice baseValue;
    private TokenSlice computedValue;
    private int flags;
    private TokenSlice reference;
    /// <summary>
    /// Set only by the numeric constructor; the slice-only constructor leaves it 0.
    /// </summary>
    private readonly double number;
    public TokenKind6 Kind;
    public Token3(TokenKind6 kind, double value, TokenSlice text) : this(kind, text, text) {
        number = value;
    }
    public Token3(TokenKind6 kind, TokenSlice baseText, TokenSlice computedText) {
        Kind = kind;
        baseValue = baseText;
        computedValue = computedText;
    }
    public static readonly Token3 EndOfFile = new Token3(TokenKind6.EOF);
    public TokenSlice GetBaseValue() {
        return baseValue;
    }
    public double GetNumber() {
        return number;
    }
    /// <summary>
    /// Reads index 0 of the base slice, so the token needs non-empty base text.
    /// </summary>
    public int GetFirstByte() {
        return baseValue[0];
    }
    public TokenSlice GetReference() {
        return reference;
    }
    /// <summary>
    /// Turns a number into a dimension and keeps the unit as reference. The computed slice is
    /// rebuilt from the same buffer over the union of the number's and the unit's spans, so it
    /// covers both. Returns this for chaining.
    /// </summary>
    internal Token3 SetDimension(TokenSlice unit) {
        reference = unit;
        Kind = TokenKind6.Dimension;
        IntRange5 range = IntRange5.Union(computedValue.GetSpan(), unit.GetSpan());
        computedValue = computedValue.GetBuffer().gfcx(range);
        return this;
    }
    /// <summary>
    /// Same widening as SetDimension, but the kind becomes Percentage.
    /// </summary>
    internal Token3 SetPercentage(TokenSlice unit) {
        reference = unit;
        Kind = TokenKind6.Percentage;
        IntRange5 range = IntRange5.Union(computedValue.GetSpan(), unit.GetSpan());
        computedValue = computedValue.GetBuffer().gfcx(range);
        return this;
    }
    public string GetBaseText() {
        return baseValue.ToText();
    }
    public TokenSlice GetComputedValue() {
        return computedValue;
    }
    public string GetComputedText() {
        return computedValue.ToText();
    }
    /// <summary>
    /// Flag bits used here: 1 relative, 16 auto, 32 fixed, 256 none. The mask 48 equals 16 | 32, so
    /// IsFixedOrAuto is true if either bit is set.
    /// </summary>
    public bool IsRelative() {
        return (flags & 1) != 0;
    }
    public bool IsFixedOrAuto() {
        return (flags & 48) != 0;
    }
    public bool IsAuto() {
        return (flags & 16) != 0;
    }
    public bool IsFixed() {
        return (flags & 32) != 0;
    }
    public bool IsNone() {
        return (flags & 256) != 0;
    }
    public bool IsNotNone() {
        return !IsNone();
    }
    internal void SetRelative() {
        flags |= 1;
    }
    /// <summary>
    /// AddFlag and AddMode both OR the raw NumberFlags value into the same field and clear no bits.
    /// </summary>
    internal void AddFlag(NumberFlags flag) {
        flags |= (int)flag;
    }
    internal void AddMode(NumberFlags mode) {
        flags |= (int)mode;
    }
    /// <summary>
    /// Combines the kind name and the base slice's span.
    /// </summary>
    private string GetDebugText() {
        return StringDecoder2.GetString(1580383344) + Kind.ToString() + StringDecoder2.GetString(1580383239) + baseValue.GetSpan().ToString();
    }
}
