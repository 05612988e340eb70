/// <summary>
/// Reports a fixed name taken from the encoded string table.
/// </summary>
internal sealed class LabelProvider14 : SerializerFactory
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579334606);
    }
}
