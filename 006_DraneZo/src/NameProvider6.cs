/// <summary>
/// Returns a fixed name string from StringDecoder2 as this SerializerFactory's name.
/// </summary>
internal sealed class NameProvider6 : SerializerFactory
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579334648);
    }
}
