internal sealed partial class ExpressionPair2 : WritableContent {
    private readonly AsnSequenceWrapper first;
    private readonly NameReference second;
    public ExpressionPair2(AsnSequenceWrapper first, NameReference second) {
        this.first = first;
        this.second = second;
    }
    /// <summary>
    /// This overload wraps a plain string in a NameReference before storing it.
    /// </summary>
    public ExpressionPair2(AsnSequenceWrapper first, string second) : this(first, new NameReference(second)) {
    }
    /// <summary>
    /// Returns null for null input and the same instance when the source is already a pair. Any
    /// other source is converted with Asn1Collection.FromObject and wrapped in a new pair.
    /// </summary>
    public static ExpressionPair2 FromObject(object source) {
        if (source == null) {
            return null;
        }
        ExpressionPair2 pair = source as ExpressionPair2;
        if (pair != null) {
            return pair;
        }
        return new ExpressionPair2(Asn1Collection.FromObject(source));
    }
    public static ExpressionPair2 FromSource(CellRangeExpression source, bool explicitTag) {
        return new ExpressionPair2(Asn1Collection.FromStream(source, explicitTag));
    }
    /// <summary>
    /// Differs from FromSource only in reading through Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ExpressionPair2 FromAlternate(CellRangeExpression source, bool explicitTag) {
        return new ExpressionPair2(Asn1Collection.FromStreamOptional(source, explicitTag));
    }
    public AsnSequenceWrapper GetFirst() {
        return first;
    }
    public NameReference GetSecond() {
        return second;
    }
    /// <summary>
    /// Encodes the pair as a two-element DER sequence, with first always placed before second.
    /// </summary>
    public override BinaryObject Open() {
        Asn1Vector vector = new Asn1Vector(2);
        vector.Add((WritableContent)first, (WritableContent)second);
        return new DerSequence(vector);
    }
}
