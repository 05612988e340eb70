internal sealed partial class DataFieldDescriptor : WritableContent
{
    /// <summary>
    /// Unwraps each ValueWrapper3 filter through GetInner, passing null on for a null filter, then
    /// defers to the Chain constructor so both overloads apply the same checks.
    /// </summary>
    public DataFieldDescriptor(ByteSource owner, FunctionWrapper source, ValueWrapper3 sourceFilter, FunctionWrapper destination, BodyBlock options, ValueWrapper3 destinationFilter) : this(owner, source, ((sourceFilter != null) ? sourceFilter.GetInner() : null), destination, options, ((destinationFilter != null) ? destinationFilter.GetInner() : null))
    {
    }

    public DataFieldDescriptor(ByteSource owner, FunctionWrapper source, Chain sourceFilter, FunctionWrapper destination, BodyBlock options, Chain destinationFilter)
    {
        // Owner, source, destination and options are required and throw ArgumentNullException when
        // null. The two filters may be null.
        this.owner = (owner ?? throw new global::System.ArgumentNullException(StringTable.GetString(-301988303)));
        this.source = (source ?? throw new global::System.ArgumentNullException(StringTable.GetString(-301988306)));
        this.sourceFilter = sourceFilter;
        this.destination = (destination ?? throw new global::System.ArgumentNullException(StringTable.GetString(-301988325)));
        this.options = (options ?? throw new global::System.ArgumentNullException(StringTable.GetString(-301988336)));
        this.destinationFilter = destinationFilter;
        // The version integer is taken from the owner: HighVersion when owner.IsTagged() is true,
        // otherwise LowVersion. It is fixed for the object's lifetime because the field is
        // read-only.
        this.mode = (owner.IsTagged() ? Asn1Integer.HighVersion : Asn1Integer.LowVersion);
    }

    public static DataFieldDescriptor FromObject(object value)
    {
        // Null yields null, and an existing descriptor is returned as the same instance. Any other
        // object goes through Asn1Collection.FromObject and is passed to the collection
        // constructor.
        bool flag = value == null;
        DataFieldDescriptor result;
        if (flag)
        {
            result = null;
        }
        else
        {
            DataFieldDescriptor descriptor = value as DataFieldDescriptor;
            result = ((descriptor != null) ? descriptor : new DataFieldDescriptor(Asn1Collection.FromObject(value)));
        }
        return result;
    }

    public static DataFieldDescriptor FromSource(CellRangeExpression expression, bool isExplicit)
    {
        return new DataFieldDescriptor(Asn1Collection.FromStream(expression, isExplicit));
    }

    /// <summary>
    /// Differs from FromSource only in reading through Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static DataFieldDescriptor FromSourceLinked(CellRangeExpression expression, bool isExplicit)
    {
        return new DataFieldDescriptor(Asn1Collection.FromStreamOptional(expression, isExplicit));
    }

    public Chain GetSourceFilter()
    {
        return this.sourceFilter;
    }

    public FunctionWrapper GetSource()
    {
        return this.source;
    }

    public FunctionWrapper GetDestination()
    {
        return this.destination;
    }

    public BodyBlock GetOptions()
    {
        return this.options;
    }

    /// <summary>
    /// Returns the same reference as GetOptions. Likewise, GetDestinationCopy returns the
    /// destination field itself rather than a copy, and the Value getters return the same filter
    /// fields.
    /// </summary>
    public BodyBlock GetOptionsValue()
    {
        return this.options;
    }

    public FunctionWrapper GetDestinationCopy()
    {
        return this.destination;
    }

    public Chain GetSourceFilterValue()
    {
        return this.sourceFilter;
    }

    public ByteSource GetOwner()
    {
        return this.owner;
    }

    public Chain GetDestinationFilter()
    {
        return this.destinationFilter;
    }

    public Chain GetDestinationFilterValue()
    {
        return this.destinationFilter;
    }

    public Asn1Integer GetMode()
    {
        return this.mode;
    }

    public override BinaryObject Open()
    {
        // Encodes the fields as a DER sequence in a fixed order. The order is version, owner,
        // source, the source filter under tag number 0, destination, options, and the destination
        // filter under tag number 1. A reader has to expect the same order and tag numbers.
        Asn1Vector vector = new Asn1Vector(7);
        vector.Add(this.mode);
        vector.Add(this.owner);
        vector.Add(this.source);
        vector.Add(false, 0, this.sourceFilter);
        vector.Add(this.destination);
        vector.Add(this.options);
        vector.Add(false, 1, this.destinationFilter);
        return new DerSequence(vector);
    }

    private readonly Asn1Integer mode;

    private readonly ByteSource owner;

    private readonly FunctionWrapper source;

    private readonly Chain sourceFilter;

    private readonly FunctionWrapper destination;

    private readonly BodyBlock options;

    private readonly Chain destinationFilter;
}
