internal sealed partial class FormulaOperand : WritableContent
{
    /// <summary>
    /// All nine fields are read-only, and each getter returns its field unchanged. Open writes the
    /// fields in this declaration order.
    /// </summary>
    private readonly Asn1Integer primaryOperand;

    private readonly RefChoice secondaryOperand;

    private readonly CertificateWrapper expression;

    private readonly FunctionWrapper resultType;

    private readonly Asn1Integer tertiaryOperand;

    private readonly OperandPair3 operatorKind;

    private readonly Asn1Collection valueSource;

    private readonly ByteBuffer4 lowerBound;

    private readonly OrderedKeyMap upperBound;

    /// <summary>
    /// Null maps to null, and an existing FormulaOperand is returned as is. Anything else is first
    /// turned into an Asn1Collection and then wrapped in a new instance.
    /// </summary>
    public static FormulaOperand FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }

        FormulaOperand operand = value as FormulaOperand;
        if (operand != null)
        {
            return operand;
        }

        return new FormulaOperand(Asn1Collection.FromObject(value));
    }

    /// <summary>
    /// This method and FromSourceReadOnly both read an Asn1Collection from the source with the
    /// given explicit-tagging flag and wrap it. They differ only in calling FromStream or
    /// FromStreamOptional.
    /// </summary>
    public static FormulaOperand FromSource(CellRangeExpression source, bool explicitTagging)
    {
        return new FormulaOperand(Asn1Collection.FromStream(source, explicitTagging));
    }

    public static FormulaOperand FromSourceReadOnly(CellRangeExpression source, bool explicitTagging)
    {
        return new FormulaOperand(Asn1Collection.FromStreamOptional(source, explicitTagging));
    }

    public Asn1Integer GetPrimaryOperand()
    {
        return primaryOperand;
    }

    public RefChoice GetSecondaryOperand()
    {
        return secondaryOperand;
    }

    public CertificateWrapper GetExpression()
    {
        return expression;
    }

    public FunctionWrapper GetResultType()
    {
        return resultType;
    }

    public Asn1Integer GetTertiaryOperand()
    {
        return tertiaryOperand;
    }

    public OperandPair3 GetOperatorKind()
    {
        return operatorKind;
    }

    public Asn1Collection GetValueSource()
    {
        return valueSource;
    }

    public ByteBuffer4 GetLowerBound()
    {
        return lowerBound;
    }

    public OrderedKeyMap GetUpperBound()
    {
        return upperBound;
    }

    /// <summary>
    /// Emptiness depends on the unwrapped type. An element collection is empty when it holds no
    /// elements. A SecurityInfo is empty when its algorithm collection has no elements or, if that
    /// collection is null, when both parameters and optional part are null. Any other type counts
    /// as non-empty.
    /// </summary>
    internal static bool IsEmpty(CertificateWrapper wrapper)
    {
        WritableContent content = wrapper.Unwrap();
        ElementCollection3 collection = content as ElementCollection3;
        if (collection != null)
        {
            return collection.ToArray().Length == 0;
        }

        SecurityInfo info = content as SecurityInfo;
        if (info != null)
        {
            ElementCollection3 algorithm = info.GetAlgorithm();
            if (algorithm != null)
            {
                return algorithm.ToArray().Length == 0;
            }

            return info.GetParameters() == null && info.GetOptional() == null;
        }

        return false;
    }

    /// <summary>
    /// Builds a nine-slot vector and skips primaryOperand when its axfu(0) check returns true. The
    /// next six fields are appended through aguv and the last two through agux, and the vector is
    /// wrapped in a DER sequence, so the call order sets the encoded order.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(9);
        if (!primaryOperand.axfu(0))
        {
            vector.aguv(primaryOperand);
        }

        vector.aguv(secondaryOperand, expression, resultType, tertiaryOperand, operatorKind, valueSource);
        vector.agux(lowerBound, upperBound);
        return new DerSequence(vector);
    }
}
