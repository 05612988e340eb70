/// <summary>
/// SerializerFactory whose only override returns a fixed name from StringDecoder2.
/// </summary>
internal sealed class NamedRule2 : SerializerFactory
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579334595);
    }
}
