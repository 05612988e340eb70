/*
 * Wraps a non-empty DerSequence of RuleContext items, and every constructor rejects empty or null
 * input. The static helpers return an existing instance or build one from a collection, a stream
 * or a keyed map entry. Open returns the sequence itself, and ToString lists one item per line
 * after a header.
 */
using System;
using System.Text;

internal sealed class ItemCollection11 : WritableContent
{
    private readonly DerSequence items;
    private ItemCollection11(Asn1Collection c)
    {
        if (c.Count < 1)
            throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301728683));

        // Each element is converted through RuleContext.GetInstance while the sequence is built.
        this.items = DerSequence.FromMapped(c, RuleContext.GetInstance);
    }

    public ItemCollection11(RuleContext c)
    {
        this.items = DerSequence.FromSingle(c ?? throw new ArgumentNullException(StringTable.GetString(-301728702)));
    }

    public ItemCollection11(RuleContext[] c)
    {
        // A null array or any null element raises ArgumentNullException, while an empty array
        // raises ArgumentException.
        if (ArrayCopier.IsNullOrContainsNull(c))
            throw new ArgumentNullException(StringTable.GetString(-301728321), StringTable.GetString(-301979681));
        if (c.Length < 1)
            throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301728332));

        this.items = DerSequence.FromArray(c);
    }

    public static ItemCollection11 FromObject(object c)
    {
        if (c == null)
            return null;

        ItemCollection11 e = c as ItemCollection11;
        if (e != null)
            return e;

        return new ItemCollection11(Asn1Collection.FromObject(c));
    }

    public static ItemCollection11 FromSequence(CellRangeExpression c, bool e)
    {
        return new ItemCollection11(Asn1Collection.FromStream(c, e));
    }

    public static ItemCollection11 FromTaggedSequence(CellRangeExpression c, bool e)
    {
        return new ItemCollection11(Asn1Collection.FromStreamOptional(c, e));
    }

    public static ItemCollection11 FromEncodedObject(OrderedKeyMap c)
    {
        // Looks up the entry under ConstantKey16 and converts whatever it finds through
        // FromObject.
        return FromObject(OrderedKeyMap.FindTextValue(c, OrderedKeyMap.ConstantKey16));
    }

    public override BinaryObject Open()
    {
        return this.items;
    }

    public override string ToString()
    {
        StringBuilder c = new StringBuilder(StringTable.GetString(-301728351));
        c.AppendLine();
        foreach (RuleContext g in this.items)
        {
            // Each item follows a fixed prefix from the string table and gets its own line.
            c.Append(StringTable.GetString(-301354186)).Append(g).AppendLine();
        }
        return c.ToString();
    }
}
