/// <summary>
/// Reports a fixed name obtained from StringDecoder2.
/// </summary>
internal sealed class NameProvider8 : ProviderRegistry3
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1580928147);
    }
}
