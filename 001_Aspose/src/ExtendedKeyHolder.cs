/*
 * Holds five parts of an ASN.1 structure and writes them back as a DER sequence. The constructor
 * requires the first three parts and accepts null for the last two. Open writes the three required
 * parts in order, then the fourth and fifth as optional elements tagged 0 and 1. The static
 * factories return null for null input and pass an existing holder through unchanged. Otherwise
 * they build a holder from an Asn1Collection taken from an object or from a CellRangeExpression.
 */
using System;

internal sealed partial class ExtendedKeyHolder : WritableContent
{
    private readonly RangeReferenceSet references;
    private readonly KeyField keyField;
    private readonly ArgsContext firstArgs;
    private readonly ArgsContext secondArgs;
    private readonly OrderedKeyMap keyMap;

    public ExtendedKeyHolder(RangeReferenceSet references, KeyField keyField, ArgsContext firstArgs, ArgsContext secondArgs, OrderedKeyMap keyMap)
    {
        // A null required part throws ArgumentNullException, with the parameter name read from the
        // string table; secondArgs and keyMap are stored even when null.
        this.references = references ?? throw new ArgumentNullException(StringTable.GetString(-301971995));
        this.keyField = keyField ?? throw new ArgumentNullException(StringTable.GetString(-301972014));
        this.firstArgs = firstArgs ?? throw new ArgumentNullException(StringTable.GetString(-301972017));
        this.secondArgs = secondArgs;
        this.keyMap = keyMap;
    }

    public static ExtendedKeyHolder FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        // An object that is already a holder is returned as is, not rebuilt.
        ExtendedKeyHolder holder = obj as ExtendedKeyHolder;
        if (holder != null)
        {
            return holder;
        }
        return new ExtendedKeyHolder(Asn1Collection.FromObject(obj));
    }

    public static ExtendedKeyHolder FromSource(CellRangeExpression source, bool explicitly)
    {
        return new ExtendedKeyHolder(Asn1Collection.FromStream(source, explicitly));
    }

    /// <summary>
    /// Differs from FromSource only in calling Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ExtendedKeyHolder FromSourceStrict(CellRangeExpression source, bool explicitly)
    {
        return new ExtendedKeyHolder(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public RangeReferenceSet GetFirstPart()
    {
        return references;
    }

    public KeyField GetSecondPart()
    {
        return keyField;
    }

    public ArgsContext GetThirdPart()
    {
        return firstArgs;
    }

    public ArgsContext GetFourthPart()
    {
        return secondArgs;
    }

    public OrderedKeyMap GetFifthPart()
    {
        return keyMap;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(5);
        vector.Add(new WritableContent[] { references, keyField, firstArgs });
        // The two optional parts get different context tags, so in the encoded sequence either can
        // appear without the other and still be told apart.
        vector.AddOptionalTagged(true, 0, (WritableContent)secondArgs);
        vector.AddOptionalTagged(true, 1, (WritableContent)keyMap);
        return new DerSequence(vector);
    }
}
