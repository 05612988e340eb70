/*
 * Models an ASN.1 sequence with three required parts, a header integer and two ByteBuffer7 values,
 * followed by nine tagged parts. Open assembles them into a DerSequence in a fixed order and gives
 * each tagged part a number from 0 to 8. The static Wrap methods turn arbitrary objects or
 * CellRangeExpression sources into instances and reuse an existing StreamHandle when one is
 * passed.
 */
using System;

internal sealed partial class StreamHandle : WritableContent
{
    private readonly Asn1Integer header;

    private readonly ByteBuffer7 primary;

    private readonly ByteBuffer7 secondary;

    private readonly ArgsContext style;

    private readonly FunctionWrapper mode;

    private readonly BodyBlock levelOne;

    private readonly BodyBlock levelTwo;

    private readonly BodyBlock levelThree;

    private readonly BodyBlock levelFour;

    private readonly BodyBlock levelFive;

    private readonly ExtensionA border;

    private readonly Asn1Collection extras;

    /// <summary>
    /// The integer is converted with Asn1Integer.axft before the shared null checks run.
    /// </summary>
    public StreamHandle(int headerValue, ByteBuffer7 primary, ByteBuffer7 secondary) : this(Asn1Integer.axft(headerValue), primary, secondary)
    {
    }

    private StreamHandle(Asn1Integer header, ByteBuffer7 primary, ByteBuffer7 secondary)
    {
        // All three required parts are checked for null before any of them is stored, so a failed
        // check leaves no partly built instance.
        if (header == null)
        {
            throw new ArgumentNullException("keyDerivationFunc");
        }
        if (primary == null)
        {
            throw new ArgumentNullException("encryptionScheme");
        }
        if (secondary == null)
        {
            throw new ArgumentNullException("macFunc");
        }
        this.header = header;
        this.primary = primary;
        this.secondary = secondary;
    }

    /// <summary>
    /// Built once when the type is initialized, from DerSequence.btpo through ConfigDefaults.bsds.
    /// </summary>
    public static readonly ByteBuffer7 DefaultKey = new ByteBuffer7(ConfigDefaults.bsds(DerSequence.btpo));

    public static readonly int KindOne = 1;

    public static readonly int KindTwo = 2;

    /// <summary>
    /// Returns null for null and the same instance for a StreamHandle. Any other value goes through
    /// Asn1Collection.FromObject.
    /// </summary>
    public static StreamHandle Wrap(object value)
    {
        if (value == null)
        {
            return null;
        }
        StreamHandle handle = value as StreamHandle;
        if (handle != null)
        {
            return handle;
        }
        return new StreamHandle(Asn1Collection.FromObject(value));
    }

    /// <summary>
    /// The explicitly flag is passed straight to Asn1Collection.FromStream. WrapAlternate does the
    /// same through FromStreamOptional.
    /// </summary>
    public static StreamHandle WrapSource(CellRangeExpression source, bool explicitly)
    {
        return new StreamHandle(Asn1Collection.FromStream(source, explicitly));
    }

    public static StreamHandle WrapAlternate(CellRangeExpression source, bool explicitly)
    {
        return new StreamHandle(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public Asn1Integer GetHeader()
    {
        return this.header;
    }

    public ByteBuffer7 GetPrimary()
    {
        return this.primary;
    }

    public ByteBuffer7 GetSecondary()
    {
        return this.secondary;
    }

    public ArgsContext GetStyle()
    {
        return this.style;
    }

    public FunctionWrapper GetMode()
    {
        return this.mode;
    }

    public BodyBlock GetLevelOne()
    {
        return this.levelOne;
    }

    public BodyBlock GetLevelTwo()
    {
        return this.levelTwo;
    }

    public BodyBlock GetLevelThree()
    {
        return this.levelThree;
    }

    public BodyBlock GetLevelFour()
    {
        return this.levelFour;
    }

    public BodyBlock GetLevelFive()
    {
        return this.levelFive;
    }

    public ExtensionA GetBorder()
    {
        return this.border;
    }

    public override BinaryObject Open()
    {
        // The vector is sized for twelve entries: three untagged entries followed by nine tagged
        // ones.
        Asn1Vector vector = new Asn1Vector(12);
        vector.aguv(new WritableContent[]
        {
            this.header,
            this.primary,
            this.secondary
        });
        // Tags 0 to 8 follow field order from style to extras. Changing this order or these
        // numbers changes the encoding.
        vector.aguv(true, 0, this.style);
        vector.aguv(true, 1, this.mode);
        vector.aguv(true, 2, this.levelOne);
        vector.aguv(true, 3, this.levelTwo);
        vector.aguv(true, 4, this.levelThree);
        vector.aguv(true, 5, this.levelFour);
        vector.aguv(true, 6, this.levelFive);
        vector.aguv(true, 7, this.border);
        vector.aguv(true, 8, this.extras);
        return new DerSequence(vector);
    }
}
