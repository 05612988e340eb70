internal partial struct QuoteKind : System.IEquatable<QuoteKind> {
    /// <summary>
    /// False marks SingleQuote and true marks DoubleQuote, so default(QuoteKind) equals
    /// SingleQuote.
    /// </summary>
    private readonly bool isDouble;

    private QuoteKind(bool isDouble) {
        this.isDouble = isDouble;
    }
    public static readonly QuoteKind SingleQuote = new QuoteKind(false);
    public static readonly QuoteKind DoubleQuote = new QuoteKind(true);

    public override string ToString() {
        // Each kind maps to its own fixed StringTable entry instead of a literal.
        return isDouble ? StringTable.Lookup(2080138057) : StringTable.Lookup(2080138043);
    }

    public bool Equals(QuoteKind other) {
        return isDouble == other.isDouble;
    }
    public override bool Equals(object obj) {
        if (Guard.IsNull(obj)) {
            return false;
        } else {
            // Only a boxed QuoteKind can match; any other type returns false rather than throwing.
            return obj is QuoteKind ?
                Equals((QuoteKind)obj) :
                false;
        }
    }
    public override int GetHashCode() {
        // Hashes the same flag Equals compares, so equal kinds always share a hash.
        return isDouble.GetHashCode();
    }
    public static bool operator ==(QuoteKind left, QuoteKind right) {
        return left.Equals(right);
    }
    public static bool operator !=(QuoteKind left, QuoteKind right) {
        return !left.Equals(right);
    }
    public static explicit operator char(QuoteKind kind) {
        // Goes through ToChar rather than reading the field.
        return kind.ToChar();
    }
    /// <summary>
    /// Only an apostrophe or a double quote converts; for any other character, such as 'a', the
    /// exception message is formatted with the character and its numeric code, 97.
    /// </summary>
    public static explicit operator QuoteKind(char value) {
        if (value == '\'') {
            return SingleQuote;
        }

        if (value == '"') {
            return DoubleQuote;
        }

        throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080348362), value, string.Format(StringTable.Lookup(2080138090), value, (int)value));
    }
}
