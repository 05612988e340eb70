internal sealed partial class Key : WritableContent
{
    /// <summary>
    /// The DER form is built once at the end of the constructor from the other fields, and Open
    /// returns this cached value.
    /// </summary>
    private readonly Asn1Collection encoded;

    private readonly Asn1Integer countValue;

    private readonly Asn1Integer header;

    private readonly FunctionWrapper alignment;

    private readonly ConfigDefaults bounds;

    private readonly BinaryOperandPair format;

    private readonly ConfigDefaults border;

    private readonly ValueWrapper fill;

    private readonly ByteBuffer4 leftMargin;

    private readonly ByteBuffer4 rightMargin;

    private readonly OrderedKeyMap protection;

    public Key(Asn1Integer countValue, Asn1Integer header, FunctionWrapper alignment, ConfigDefaults bounds, BinaryOperandPair format, ConfigDefaults border, ValueWrapper fill, ByteBuffer4 leftMargin, ByteBuffer4 rightMargin, OrderedKeyMap protection)
    {
        this.countValue = countValue;
        this.header = header;
        this.alignment = alignment;
        this.bounds = bounds;
        // format is stored as returned by hda.bgxt, so the getter and the encoding both see that
        // result rather than the argument.
        this.format = hda.bgxt(format);
        this.border = border;
        this.fill = fill;
        this.leftMargin = leftMargin;
        this.rightMargin = rightMargin;
        this.protection = protection;
        // Must stay last, because BuildSequence reads every other field and a field assigned after
        // it would not appear in encoded.
        encoded = BuildSequence();
    }

    /// <summary>
    /// A null argument yields default(Key), which is null for a class; an existing Key is returned
    /// unchanged, and anything else is parsed through Asn1Collection.FromObject.
    /// </summary>
    public static Key FromObject(object o)
    {
        if (o is null)
        {
            return default(Key);
        }
        if (o is Key result)
        {
            return result;
        }
        return new Key(Asn1Collection.FromObject(o));
    }

    public static Key Wrap(CellRangeExpression obj, bool declaredExplicit)
    {
        return new Key(Asn1Collection.FromStream(obj, declaredExplicit));
    }

    public static Key WrapReadOnly(CellRangeExpression obj, bool declaredExplicit)
    {
        return new Key(Asn1Collection.FromStreamOptional(obj, declaredExplicit));
    }

    /// <summary>
    /// The count comes from countValue.axfx(), not from how many fields are set.
    /// </summary>
    public int Count()
    {
        return countValue.axfx();
    }

    public Asn1Integer GetHeader()
    {
        return header;
    }

    public FunctionWrapper GetAlignment()
    {
        return alignment;
    }

    public ConfigDefaults GetBounds()
    {
        return bounds;
    }

    public BinaryOperandPair GetFormat()
    {
        return format;
    }

    public ConfigDefaults GetBorder()
    {
        return border;
    }

    public ValueWrapper GetFill()
    {
        return fill;
    }

    public ByteBuffer4 GetLeftMargin()
    {
        return leftMargin;
    }

    public ByteBuffer4 GetRightMargin()
    {
        return rightMargin;
    }

    public OrderedKeyMap GetProtection()
    {
        return protection;
    }

    public override BinaryObject Open()
    {
        return encoded;
    }

    private Asn1Collection BuildSequence()
    {
        // Ten slots in fixed order 0 to 9. The first argument of aguv is true only for bounds and
        // border, so those two are added differently from the rest, and changing any index or the
        // order changes the encoded bytes.
        Asn1Vector vector = new Asn1Vector(10);
        vector.aguv(false, 0, countValue);
        vector.aguv(false, 1, header);
        vector.aguv(false, 2, alignment);
        vector.aguv(true, 3, bounds);
        vector.aguv(false, 4, format);
        vector.aguv(true, 5, border);
        vector.aguv(false, 6, fill);
        vector.aguv(false, 7, leftMargin);
        vector.aguv(false, 8, rightMargin);
        vector.aguv(false, 9, protection);
        return new DerSequence(vector);
    }
}
