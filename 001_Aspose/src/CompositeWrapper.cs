/*
 * Pairs an ObjectIdentifier with a piece of WritableContent. When Open is called, it encodes the
 * pair as a two-element DerSequence with the identifier first. Both parts are fixed at
 * construction and must be non-null.
 */
using System;

internal sealed partial class CompositeWrapper :
    WritableContent {
    readonly ObjectIdentifier identifier;

    readonly WritableContent content;

    public CompositeWrapper(ObjectIdentifier number, WritableContent def) {
        identifier = number ?? throw new ArgumentNullException(StringTable.xjd(-301960505));
        content = def ?? throw new ArgumentNullException(StringTable.xjd(-301960644));
    }

    /// <summary>
    /// Null gives null, and an existing instance is returned as it is. Anything else is converted
    /// with Asn1Collection.FromObject and wrapped from that collection.
    /// </summary>
    public static CompositeWrapper FromObject(object c) {

        if (c == null) {
            return null;
        }

        var e = c as CompositeWrapper;
        if (e != null) {
            return e;
        }

        return new CompositeWrapper(Asn1Collection.FromObject(c));
    }

    public static CompositeWrapper FromReader(CellRangeExpression c, bool e) {
        return new CompositeWrapper(Asn1Collection.FromStream(c, e));
    }

    /// <summary>
    /// Same as FromReader, but reads through Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static CompositeWrapper FromReaderStrict(CellRangeExpression c, bool e) {
        return new CompositeWrapper(Asn1Collection.FromStreamOptional(c, e));
    }

    public ObjectIdentifier GetFirst() {
        return identifier;
    }

    public WritableContent GetSecond() {
        return content;
    }

    public BinaryObject GetSecondAsValue() {
        return content.Open();
    }

    public override BinaryObject Open() {
        return new DerSequence(identifier, content);
    }
}
