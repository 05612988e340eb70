/// <summary>
/// Exposes one ItemDescriptor2, pairing a StringDecoder2 string with the position field, and an
/// empty ItemDescriptor4 array.
/// </summary>
internal sealed class ServiceDefinition : IResources
{
    private AbsolutePosition position;

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[]
        {
            new ItemDescriptor2(StringDecoder2.GetString(1580719538), position)
        };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
