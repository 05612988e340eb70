/*
 * Pairs an object identifier with a Chain value and encodes the two, identifier first, as a DER
 * sequence when opened. The factory methods either pass through an existing instance or build one
 * from a collection read from an object or a stream.
 */
using System;

internal sealed partial class ConnectorPair : WritableContent
{
    private readonly ObjectIdentifier _labelTask;

    private readonly Chain _labelCookie;

    public ConnectorPair(ObjectIdentifier labelTask, Chain labelCookie)
    {
        // Both parts are required because Open writes each of them into the sequence.
        this._labelTask = labelTask ?? throw new ArgumentNullException(nameof(labelTask));
        this._labelCookie = labelCookie ?? throw new ArgumentNullException(nameof(labelCookie));
    }

    public static ConnectorPair FromObject(object obj)
    {
        // Null input gives null rather than an exception, and an existing instance is returned as
        // is; anything else is converted to a collection first.
        if (obj == null)
        {
            return null;
        }
        if (obj is ConnectorPair)
        {
            return (ConnectorPair)obj;
        }
        return new ConnectorPair(Asn1Collection.FromObject(obj));
    }

    public static ConnectorPair CreateFrom(CellRangeExpression obj, bool explicitly)
    {
        return new ConnectorPair(Asn1Collection.FromStream(obj, explicitly));
    }

    public static ConnectorPair CreateWith(CellRangeExpression obj, bool explicitly)
    {
        // Unlike CreateFrom, this reads the collection with the optional variant of the stream
        // reader.
        return new ConnectorPair(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    public ObjectIdentifier GetFirst()
    {
        return this._labelTask;
    }

    public Chain GetSecond()
    {
        return this._labelCookie;
    }

    public override BinaryObject Open()
    {
        // The element order here (identifier, then Chain) is the encoded order and must match how
        // the pair is read back.
        return new DerSequence(new WritableContent[]
        {
            this._labelTask,
            this._labelCookie
        });
    }
}
