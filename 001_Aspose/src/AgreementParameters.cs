internal sealed partial class AgreementParameters : WritableContent
{
    private readonly CellReference4 primary;

    private readonly FunctionWrapper secondary;

    private readonly ByteBuffer4 tertiary;

    public AgreementParameters(CellReference4 primaryValue, FunctionWrapper secondaryValue, ByteBuffer4 tertiaryValue)
    {
        primary = primaryValue;
        // Only the first value may be null. The other two throw ArgumentNullException here, so
        // every instance carries both.
        secondary = secondaryValue ?? throw new System.ArgumentNullException(StringTable.xjd(-301988579));
        tertiary = tertiaryValue ?? throw new System.ArgumentNullException(StringTable.xjd(-301988598));
    }

    /// <summary>
    /// Returns null for null and the same object when it is already of this type. Any other value
    /// is turned into a new instance built from Asn1Collection.FromObject(value).
    /// </summary>
    public static AgreementParameters FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        AgreementParameters parameters = value as AgreementParameters;
        if (parameters != null)
        {
            return parameters;
        }
        return new AgreementParameters(Asn1Collection.FromObject(value));
    }

    public static AgreementParameters FromSource(CellRangeExpression source, bool isExplicit)
    {
        return new AgreementParameters(Asn1Collection.FromStream(source, isExplicit));
    }

    /// <summary>
    /// Works like FromSource but reads through Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static AgreementParameters FromAlternateSource(CellRangeExpression source, bool isExplicit)
    {
        return new AgreementParameters(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public CellReference4 PrimaryValue()
    {
        return primary;
    }

    public FunctionWrapper SecondaryValue()
    {
        return secondary;
    }

    public ByteBuffer4 TertiaryValue()
    {
        return tertiary;
    }

    /// <summary>
    /// Encodes the three values as a DER sequence in field order. The first is added with the extra
    /// arguments false and 0, and the other two are added plainly, so the element order must stay
    /// primary, secondary, tertiary.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.aguv(false, 0, (WritableContent)(object)primary);
        vector.aguv((WritableContent)(object)secondary);
        vector.aguv((WritableContent)(object)tertiary);
        return new DerSequence(vector);
    }
}
