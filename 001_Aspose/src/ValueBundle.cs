internal sealed partial class ValueBundle : WritableContent
{
    /// <summary>
    /// The enumerable and read-only constructors leave a collection null when given null for it.
    /// </summary>
    private readonly Asn1Collection firstItems;
    private readonly Asn1Collection secondItems;
    private readonly dcx thirdSource;

    public ValueBundle(ebe[] first, gva[] second, dcx third)
    {
        // The ebe and gva arrays are used as WritableContent[] through array covariance.
        WritableContent[] items = first;
        this.firstItems = DerSequence.btpq(items);
        items = second;
        this.secondItems = DerSequence.btpq(items);
        this.thirdSource = third;
    }

    public ValueBundle(System.Collections.Generic.IEnumerable<ebe> first, System.Collections.Generic.IEnumerable<gva> second, dcx third)
    {
        if (first != null)
        {
            // aguv first gathers the sequence into an Asn1Vector, whereas the read-only
            // constructor passes its collection straight to btpp.
            this.firstItems = DerSequence.btpp(Asn1Vector.aguv((System.Collections.Generic.IEnumerable<WritableContent>)first));
        }
        if (second != null)
        {
            this.secondItems = DerSequence.btpp(Asn1Vector.aguv((System.Collections.Generic.IEnumerable<WritableContent>)second));
        }
        this.thirdSource = third;
    }

    public ValueBundle(
        System.Collections.Generic.IReadOnlyCollection<ebe> first,
        System.Collections.Generic.IReadOnlyCollection<gva> second,
        dcx third
    )
    {
        if (first != null)
        {
            this.firstItems = DerSequence.btpp((System.Collections.Generic.IReadOnlyCollection<WritableContent>)first);
        }
        if (second != null)
        {
            this.secondItems = DerSequence.btpp((System.Collections.Generic.IReadOnlyCollection<WritableContent>)second);
        }
        this.thirdSource = third;
    }

    public static ValueBundle FromObject(object source)
    {
        // Null gives null, and an existing ValueBundle is returned as it is. Anything else is
        // converted by Asn1Collection.FromObject and passed to another constructor.
        if (source == null)
        {
            return null;
        }
        ValueBundle bundle = source as ValueBundle;
        if (bundle != null)
        {
            return bundle;
        }
        return new ValueBundle(Asn1Collection.FromObject(source));
    }

    public static ValueBundle FromSource(CellRangeExpression source, bool explicitTag)
    {
        return new ValueBundle(Asn1Collection.FromStream(source, explicitTag));
    }

    public static ValueBundle FromSourceStrict(CellRangeExpression source, bool explicitTag)
    {
        // Differs from FromSource only in calling FromStreamOptional.
        return new ValueBundle(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public dcx GetThirdSource()
    {
        return this.thirdSource;
    }

    public override BinaryObject Open()
    {
        // Adds the three members with true and the indexes 0, 1 and 2, in that order, then turns
        // the vector into a DerSequence.
        Asn1Vector vector = new Asn1Vector(3);
        vector.aguv(true, 0, (WritableContent)this.firstItems);
        vector.aguv(true, 1, (WritableContent)this.secondItems);
        vector.aguv(true, 2, (WritableContent)this.thirdSource);
        return DerSequence.btpp(vector);
    }
}
