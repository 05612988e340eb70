/*
 * Holds seven ASN.1 components (source integer, target, key, value, alias, context and filter) and
 * encodes them again as a DER sequence in Open. The public constructor rejects null for every
 * component except value and filter. The static factories either return an existing instance or
 * build one from an Asn1Collection read from the object or expression.
 */
using System;
internal sealed partial class ChartDataBinding : WritableContent
{
    private readonly Asn1Integer source;
    private readonly KeyParameterPair target;
    private readonly FunctionWrapper key;
    private readonly Chain value;
    private readonly FunctionWrapper alias;
    private readonly BodyBlock context;
    private readonly Chain filter;

    public ChartDataBinding(Asn1Integer source, KeyParameterPair target, FunctionWrapper key, Chain value, FunctionWrapper alias, BodyBlock context, Chain filter)
    {
        this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301965863));
        this.target = target ?? throw new ArgumentNullException(StringTable.xjd(-301965866));
        this.key = key ?? throw new ArgumentNullException(StringTable.xjd(-301965885));
        this.value = value;
        this.alias = alias ?? throw new ArgumentNullException(StringTable.xjd(-301966024));
        this.context = context ?? throw new ArgumentNullException(StringTable.xjd(-301966027));
        this.filter = filter;
    }

    /// <summary>
    /// Null maps to null and an existing ChartDataBinding is returned as it is; anything else goes
    /// through Asn1Collection.FromObject.
    /// </summary>
    public static ChartDataBinding FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (obj is ChartDataBinding)
        {
            return (ChartDataBinding)obj;
        }
        return new ChartDataBinding(Asn1Collection.FromObject(obj));
    }

    public static ChartDataBinding Create(CellRangeExpression expression, bool explicitTag)
    {
        return new ChartDataBinding(Asn1Collection.FromStream(expression, explicitTag));
    }

    /// <summary>
    /// Differs from Create only in reading through FromStreamOptional.
    /// </summary>
    public static ChartDataBinding CreateAlternate(CellRangeExpression expression, bool explicitTag)
    {
        return new ChartDataBinding(Asn1Collection.FromStreamOptional(expression, explicitTag));
    }

    public Asn1Integer GetSource()
    {
        return source;
    }

    public KeyParameterPair GetTarget()
    {
        return target;
    }

    public Chain GetValue()
    {
        return value;
    }

    public FunctionWrapper GetKey()
    {
        return key;
    }

    public BodyBlock GetContext()
    {
        return context;
    }

    public FunctionWrapper GetAlias()
    {
        return alias;
    }

    public Chain GetFilter()
    {
        return filter;
    }

    public override BinaryObject Open()
    {
        // Components go in a fixed order. Value and filter are added with tag numbers 0 and 1 and
        // a false flag, while source, target, key, alias and context are added without tags; the
        // capacity of 7 matches the field count.
        Asn1Vector vector = new Asn1Vector(7);
        vector.aguv(new WritableContent[] { source, target, key });
        vector.aguv(false, 0, value);
        vector.aguv(alias, context);
        vector.aguv(false, 1, filter);
        return new DerSequence(vector);
    }
}
