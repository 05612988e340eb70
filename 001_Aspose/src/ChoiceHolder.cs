/*
 * Wraps an ASN.1 integer, with an optional collection that is appended after it. There are four
 * ways to build one: from an existing object, from a tagged expression, from an integer, or from
 * value elements. Open encodes it as a DER sequence of the integer, followed by the collection
 * when one is present.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class ChoiceHolder : WritableContent
{
    public static readonly Asn1Integer MinimumValue = Asn1Integer.Minimum;
    public static readonly Asn1Integer MaximumValue = Asn1Integer.Maximum;

    private readonly Asn1Integer primary;

    private readonly Asn1Collection items;

    /// <summary>
    /// Returns null for null and the same instance when the value is already a ChoiceHolder. Any
    /// other value is converted by Asn1Collection.FromObject and wrapped.
    /// </summary>
    public static ChoiceHolder FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is ChoiceHolder)
        {
            return (ChoiceHolder)value;
        }
        return new ChoiceHolder(Asn1Collection.FromObject(value));
    }

    public static ChoiceHolder FromTagged(CellRangeExpression expression, bool isExplicit)
    {
        return new ChoiceHolder(Asn1Collection.FromStream(expression, isExplicit));
    }

    public static ChoiceHolder FromStrict(CellRangeExpression expression, bool isExplicit)
    {
        return new ChoiceHolder(Asn1Collection.FromStreamOptional(expression, isExplicit));
    }

    public ChoiceHolder(BigInteger value)
        : this(new Asn1Integer(value))
    {
    }

    /// <summary>
    /// A null integer is rejected here, so primary is never null once construction succeeds.
    /// </summary>
    public ChoiceHolder(Asn1Integer value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301988396));
        }

        this.primary = value;
    }

    public ChoiceHolder(ValueElement element)
        : this(element != null ? new ValueElement[] { element } : null)
    {
    }

    /// <summary>
    /// Element-based holders always use MaximumValue as their integer. When the array is null,
    /// items stays null and Open encodes only the integer.
    /// </summary>
    public ChoiceHolder(ValueElement[] elements)
    {
        this.primary = MaximumValue;
        if (elements != null)
        {
            this.items = new DerSequence(elements);
        }
    }

    public Asn1Integer GetPrimary()
    {
        return primary;
    }

    /// <summary>
    /// The output sequence has two members when items is set and one member otherwise; the integer
    /// always comes first.
    /// </summary>
    public override BinaryObject Open()
    {
        if (items != null)
        {
            return new DerSequence((WritableContent)primary, (WritableContent)items);
        }
        return new DerSequence((WritableContent)primary);
    }
}
