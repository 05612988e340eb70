/// <summary>
/// Collects DER sequences in one vector, each holding either an identifier alone or an identifier
/// paired with a value; integers are wrapped by Asn1Integer.ValueOf. GetItems returns that same
/// vector.
/// </summary>
internal sealed class RecordReader2
{
    private readonly Asn1Vector items = new Asn1Vector();

    public RecordReader2()
    {
    }

    public void AddShape(ObjectIdentifier id)
    {
        items.Add(DerSequence.FromSingle(id));
    }

    public void AddShapeById(ObjectIdentifier id, int value)
    {
        AddShapeWithKind(id, Asn1Integer.ValueOf(value));
    }

    public void AddShapeWithKind(ObjectIdentifier id, WritableContent value)
    {
        items.Add(DerSequence.FromPair(id, value));
    }

    public Asn1Vector GetItems()
    {
        return items;
    }
}
