internal sealed partial class ChannelTriple : WritableContent
{
    /// <summary>
    /// The three tags are readonly, so they keep whatever the constructor stores in them.
    /// </summary>
    private readonly Asn1Tag first;

    private readonly Asn1Tag second;

    private readonly Asn1Tag third;

    /// <summary>
    /// Null gives null, and an existing ChannelTriple comes back as the same instance; anything
    /// else is converted with Asn1Collection.FromObject and wrapped in a new one.
    /// </summary>
    public static ChannelTriple Wrap(object obj)
    {
        ChannelTriple result;
        if (obj == null)
        {
            result = null;
        }
        else
        {
            ChannelTriple triple = obj as ChannelTriple;
            if (triple != null)
            {
                result = triple;
            }
            else
            {
                result = new ChannelTriple(Asn1Collection.FromObject(obj));
            }
        }

        return result;
    }

    /// <summary>
    /// WrapWithFlag and WrapVariant differ only in whether the collection is read through
    /// FromStream or FromStreamOptional.
    /// </summary>
    public static ChannelTriple WrapWithFlag(CellRangeExpression expression, bool flag)
    {
        return new ChannelTriple(Asn1Collection.FromStream(expression, flag));
    }

    public static ChannelTriple WrapVariant(CellRangeExpression expression, bool flag)
    {
        return new ChannelTriple(Asn1Collection.FromStreamOptional(expression, flag));
    }

    public Asn1Tag GetFirstChannel()
    {
        return this.first;
    }

    public Asn1Tag GetSecondChannel()
    {
        return this.second;
    }

    public Asn1Tag GetThirdChannel()
    {
        return this.third;
    }

    /// <summary>
    /// Encodes the three tags as a DER sequence in first, second, third order.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(new WritableContent[]
        {
                this.first,
                this.second,
                this.third
        });
    }
}
