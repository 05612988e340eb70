internal sealed partial class CompositeRecord3 : WritableContent
{
    /// <summary>
    /// Fixed value shared by every instance and written first in the encoding.
    /// </summary>
    private readonly ExtensionA identifier;
    private readonly BodyBlock primary;
    private readonly BodyBlock secondary;
    private readonly BodyBlock tertiary;
    private readonly Asn1Integer offset;
    private readonly FunctionWrapper flags;
    private readonly BodyBlock trailer;
    /// <summary>
    /// Stores the parts as given; the identifier is always DefaultIdentifier.
    /// </summary>
    public CompositeRecord3(BodyBlock primary, BodyBlock secondary, BodyBlock tertiary, Asn1Integer offset, FunctionWrapper flags, BodyBlock trailer)
    {
        identifier = DefaultIdentifier;
        this.primary = primary;
        this.secondary = secondary;
        this.tertiary = tertiary;
        this.offset = offset;
        this.flags = flags;
        this.trailer = trailer;
    }
    /// <summary>
    /// Converts the offset through Asn1Integer.Create and delegates to the main constructor.
    /// </summary>
    public CompositeRecord3(BodyBlock primary, BodyBlock secondary, BodyBlock tertiary, long offset, FunctionWrapper flags, BodyBlock trailer) : this(primary, secondary, tertiary, Asn1Integer.Create(offset), flags, trailer)
    {

    }
    private static readonly ExtensionA DefaultIdentifier = new ExtensionA(StringTable.Get(-301987170));

    /// <summary>
    /// Returns null for null and the same instance for a CompositeRecord3; otherwise it builds a
    /// record from the collection produced by Asn1Collection.FromObject.
    /// </summary>
    public static CompositeRecord3 FromObject(object source)
    {
        if (source == null)
        {
            return null;
        }
        CompositeRecord3 record = source as CompositeRecord3;
        if (record != null)
        {
            return record;
        }

        return new CompositeRecord3(Asn1Collection.FromObject(source));
    }

    public static CompositeRecord3 FromSourceChecked(CellRangeExpression source, bool explicitTag)
    {
        return new CompositeRecord3(Asn1Collection.FromStream(source, explicitTag));
    }

    /// <summary>
    /// Same as FromSourceChecked except that the collection comes from
    /// Asn1Collection.FromStreamOptional rather than FromStream.
    /// </summary>
    public static CompositeRecord3 FromSourceUnchecked(CellRangeExpression source, bool explicitTag)
    {
        return new CompositeRecord3(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public BodyBlock GetPrimary()
    {
        return primary;
    }

    public BodyBlock GetSecondary()
    {
        return secondary;
    }

    public BodyBlock GetTertiary()
    {
        return tertiary;
    }

    public Asn1Integer GetOffset()
    {
        return offset;
    }

    public FunctionWrapper GetFlags()
    {
        return flags;
    }

    public BodyBlock GetTrailer()
    {
        return trailer;
    }

    public override BinaryObject Open()
    {
        // The vector is sized for exactly the seven fields added below. The order is fixed:
        // identifier, then three blocks added with tag numbers 0, 1 and 2, then offset, flags and
        // trailer.
        Asn1Vector vector = new Asn1Vector(7);
        vector.Add(identifier);
        vector.Add(true, 0, primary);
        vector.Add(true, 1, secondary);
        vector.Add(true, 2, tertiary);
        vector.Add(offset);
        vector.Add(flags);
        vector.Add(trailer);
        return new DerSequence(vector);
    }
}
