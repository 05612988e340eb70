/// <summary>
/// Wraps a uint that can be changed. It is exposed as one entry pairing a StringDecoder2 key with
/// the value's decimal text, with no link entries. The same text is the id, so SetValue also
/// changes GetId; 42 gives "42".
/// </summary>
internal sealed class UintValueHolder : IResources, IIdentified2
{
    private uint value;

    internal UintValueHolder(uint a)
    {
        value = a;
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint a)
    {
        value = a;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        ItemDescriptor2[] a = new ItemDescriptor2[1];

        a[0] = new ItemDescriptor2(StringDecoder2.GetString(1580719538), value.ToString());

        return a;
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    public string GetId()
    {
        return value.ToString();
    }
}
