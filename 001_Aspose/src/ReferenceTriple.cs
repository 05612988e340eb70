internal sealed partial class ReferenceTriple : WritableContent
{
    /// <summary>
    /// All three parts are readonly, so they are set only when an instance is constructed.
    /// </summary>
    private readonly GroupInfo primary;

    private readonly Asn1Integer secondary;

    private readonly ArgsContext tertiary;

    /// <summary>
    /// Returns null for null and the same instance for an existing ReferenceTriple; any other
    /// object is converted with Asn1Collection.FromObject and wrapped.
    /// </summary>
    public static ReferenceTriple FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        ReferenceTriple triple = obj as ReferenceTriple;
        if (triple != null)
        {
            return triple;
        }

        return new ReferenceTriple(Asn1Collection.FromObject(obj));
    }

    public static ReferenceTriple FromSource(CellRangeExpression source, bool isExplicit)
    {
        return new ReferenceTriple(Asn1Collection.FromStream(source, isExplicit));
    }

    /// <summary>
    /// Differs from FromSource only in reading through Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ReferenceTriple FromSourceStrict(CellRangeExpression source, bool isExplicit)
    {
        return new ReferenceTriple(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public GroupInfo GetPrimary()
    {
        return primary;
    }

    public Asn1Integer GetSecondary()
    {
        return secondary;
    }

    public ArgsContext GetTertiary()
    {
        return tertiary;
    }

    /// <summary>
    /// Encodes the three parts in fixed order as entries 0, 1 and 2 of a DER sequence, each added
    /// with a true flag.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.Add(true, 0, primary);
        vector.Add(true, 1, secondary);
        vector.Add(true, 2, tertiary);
        return new DerSequence(vector);
    }
}
