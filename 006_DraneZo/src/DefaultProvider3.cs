internal sealed class DefaultProvider3 : SerializerFactory
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579334458);
    }
}
