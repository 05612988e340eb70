/// <summary>
/// Resource holding one mutable string; BuildEntries returns a single descriptor pairing a fixed
/// name with the current value, and BuildLinkEntries always returns an empty array.
/// </summary>
internal sealed class NamedStringValue2 : IResources
{
    private string value;

    internal NamedStringValue2(string text) 
    {
        value = text;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string text)
    {
        value = text;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        ItemDescriptor2[] parametersInfo = new ItemDescriptor2[1];
        parametersInfo[0] = new ItemDescriptor2(StringDecoder2.GetString(1580719538), value);
        return parametersInfo;
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
