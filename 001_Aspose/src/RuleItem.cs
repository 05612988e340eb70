/// <summary>
/// Pairs a required AlgorithmId3 with optional AlgorithmParams and encodes them as a DER sequence.
/// The two-argument constructor throws ArgumentNullException for a null algorithm, while the
/// parameters may be null. FromObject returns null for null and returns an existing RuleItem
/// unchanged; any other object is built from Asn1Collection.FromObject. Create and CreateOptional
/// build one from a CellRangeExpression. Open adds the algorithm, then the parameters through
/// AddOptional, to a two-slot vector.
/// </summary>
internal sealed class RuleItem : WritableContent
{
    private readonly AlgorithmId3 algorithm;

    private readonly AlgorithmParams parameters;

    public RuleItem(AlgorithmId3 algorithmId)
    : this(algorithmId, (AlgorithmParams)null)
    {
    }

    public RuleItem(AlgorithmId3 algorithmId, AlgorithmParams algorithmParams)
    {
        algorithm = algorithmId ?? throw new System.ArgumentNullException(StringTable.GetString(-301957769));
        parameters = algorithmParams;
    }

    public static RuleItem FromObject(object source)
    {
        if (source == null)
        {
            return null;
        }
        RuleItem item = source as RuleItem;
        if (item != null)
        {
            return item;
        }
        return new RuleItem(Asn1Collection.FromObject(source));
    }

    public static RuleItem Create(CellRangeExpression expression, bool explicitly)
    {
        return new RuleItem(Asn1Collection.FromStream(expression, explicitly));
    }

    public static RuleItem CreateOptional(CellRangeExpression expression, bool explicitly)
    {
        return new RuleItem(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public AlgorithmId3 GetAlgorithm()
    {
        return algorithm;
    }

    public AlgorithmParams GetParameters()
    {
        return parameters;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(2);
        vector.Add((WritableContent)algorithm);
        vector.AddOptional((WritableContent)parameters);
        return new DerSequence(vector);
    }
}
