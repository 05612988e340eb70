/*
 * Holds an integer reference, a required Key and optional attributes, and encodes them as a DER
 * sequence. Instances come from the two public constructors or are parsed from an object, stream
 * or expression through Asn1Collection. Open writes reference then sheet, and adds options only
 * when they are present.
 */
using System;

internal sealed partial class CellRange4 : WritableContent
{
    private readonly Asn1Integer reference;
    private readonly Key sheet;
    private readonly AttributeSet options;

    public CellRange4(int reference, Key sheet, AttributeSet options) : this(Asn1Integer.FromInt32(reference), sheet, options)
    {
    }

    /// <summary>
    /// reference and sheet are required and throw ArgumentNullException when null; options may be
    /// null and are then left out of the encoding.
    /// </summary>
    public CellRange4(Asn1Integer reference, Key sheet, AttributeSet options)
    {
        if (reference == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301988713));
        }
        if (sheet == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301988724));
        }
        this.reference = reference;
        this.sheet = sheet;
        this.options = options;
    }

    /// <summary>
    /// null gives null and an existing instance is returned unchanged. Anything else is read as a
    /// collection and decoded into a new instance.
    /// </summary>
    public static CellRange4 FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        CellRange4 range = obj as CellRange4;
        if (range != null)
        {
            return range;
        }
        return new CellRange4(Asn1Collection.FromObject(obj));
    }

    public static CellRange4 FromSource(CellRangeExpression source, bool explicitTag)
    {
        return new CellRange4(Asn1Collection.FromStream(source, explicitTag));
    }

    public static CellRange4 FromSourceStrict(CellRangeExpression source, bool explicitTag)
    {
        return new CellRange4(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public Asn1Integer GetReference()
    {
        return this.reference;
    }

    public Key GetSheet()
    {
        return this.sheet;
    }

    public AttributeSet GetOptions()
    {
        return this.options;
    }

    /// <summary>
    /// Capacity 3 covers both required items plus the optional one; AddOptional skips a null
    /// options value.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.Add(this.reference, this.sheet);
        vector.AddOptional(this.options);
        return new DerSequence(vector);
    }
}
