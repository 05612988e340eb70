/*
 * Pairs a required object identifier with an optional content value and turns the pair into a
 * CompositeComponent when opened. The static helpers return an existing instance or build a new
 * one from a collection.
 */
using System;

internal sealed partial class ElementItem : WritableContent
{
    private readonly ObjectIdentifier identifier;
    private readonly WritableContent value;
    public ElementItem(ObjectIdentifier c, WritableContent e)
    {
        this.identifier = c ?? throw new ArgumentNullException(StringTable.GetString(-301966524));
        this.value = e;
    }

    public static ElementItem FromObject(object c)
    {
        // A null input returns null, and an existing ElementItem is returned as it is rather than
        // copied.
        if (c == null)
            return null;

        ElementItem e = c as ElementItem;
        if (e != null)
            return e;

        return new ElementItem(Asn1Collection.FromObject(c));
    }

    public static ElementItem FromSequence(CellRangeExpression c, bool e)
    {
        return new ElementItem(Asn1Collection.FromStream(c, e));
    }

    public static ElementItem FromTagged(CellRangeExpression c, bool e)
    {
        return new ElementItem(Asn1Collection.FromStreamOptional(c, e));
    }

    public ObjectIdentifier GetFirst()
    {
        return this.identifier;
    }

    public WritableContent GetSecond()
    {
        return this.value;
    }
    public override BinaryObject Open()
    {
        // When a value is present it is wrapped with ExpressionFactory using 0; without one, only
        // the identifier is emitted.
        if (this.value != null)
            return new CompositeComponent(this.identifier, new ExpressionFactory(0, this.value));

        return new CompositeComponent(this.identifier);
    }
}
