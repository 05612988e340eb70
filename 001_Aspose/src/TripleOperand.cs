/*
 * Holds three Asn1Tag values and encodes them as a DER sequence. primary is required and added
 * plain, while secondary and tertiary are added with aguv(true, 0, ...) and aguv(true, 1, ...).
 * FromObject returns null for null, an existing instance as is, and otherwise parses through
 * Asn1Collection.FromObject.
 */
using System;

internal sealed partial class TripleOperand : WritableContent
{
    private readonly Asn1Tag primary;

    private readonly Asn1Tag secondary;

    private readonly Asn1Tag tertiary;

    public TripleOperand(Asn1Tag primary, Asn1Tag secondary, Asn1Tag tertiary)
    {
        // A null primary throws ArgumentNullException before any field is set.
        this.primary = primary ??
            throw new ArgumentNullException(StringTable.xjd(-301987763));
        this.secondary = secondary;
        this.tertiary = tertiary;
    }

    public static TripleOperand FromObject(object o)
    {
        if (o is null)
        {
            return default(TripleOperand);
        }
        if (o is TripleOperand result)
        {
            return result;
        }
        return new TripleOperand(Asn1Collection.FromObject(o));
    }

    public static TripleOperand Wrap(CellRangeExpression obj, bool declaredExplicit)
    {
        return new TripleOperand(Asn1Collection.FromStream(obj, declaredExplicit));
    }

    public static TripleOperand WrapReadOnly(CellRangeExpression obj, bool declaredExplicit)
    {
        return new TripleOperand(Asn1Collection.FromStreamOptional(obj, declaredExplicit));
    }

    public Asn1Tag GetPrimary()
    {
        return primary;
    }

    public Asn1Tag GetSecondary()
    {
        return secondary;
    }

    public Asn1Tag GetTertiary()
    {
        return tertiary;
    }

    public override BinaryObject Open()
    {
        Asn1Vector c = new Asn1Vector(3);
        c.aguv(primary);
        c.aguv(true, 0, secondary);
        c.aguv(true, 1, tertiary);
        return new DerSequence(c);
    }
}
