internal sealed class TypedTokenException : ParseException {
    public int TokenType;
    public TypedTokenException(int tokenType, IMatrix2<Checkpoint> position) : base((IBufferCursor)position) {
        TokenType = tokenType;
    }
    /// <summary>
    /// The message is concatenated in this order: prefix, base message, separator, numeric token
    /// type, suffix.
    /// </summary>
    public override string ToString() {
        object[] parts = new object[5];
        parts[0] = StringTable5.Lookup(-844754810);
        parts[1] = GetBaseMessage();
        parts[2] = StringTable5.Lookup(-844754906);
        parts[3] = TokenType;
        parts[4] = StringTable5.Lookup(-844758521);
        return string.Concat(parts);
    }
}
