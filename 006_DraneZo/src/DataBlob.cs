/// <summary>
/// Holds a byte array, exposing it raw through GetData and SetData and as text in which every byte
/// is formatted with one decoded format string and the results are concatenated. BuildEntries
/// returns that text as a single entry, and BuildLinkEntries returns an empty array.
/// </summary>
internal sealed class DataBlob : IResources, IIdentified2
{
    private byte[] _bytesFragment;

    internal DataBlob(byte[] bytes)
    {
        _bytesFragment = bytes;
    }

    public byte[] GetData()
    {
        return _bytesFragment;
    }

    public void SetData(byte[] newValue)
    {
        _bytesFragment = newValue;
    }

    public string GetText()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (byte b in _bytesFragment)
        {
            sb.Append(string.Format(StringDecoder2.GetString(1580672682), b));
        }
        return sb.ToString();
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[]
        {
            new ItemDescriptor2(StringDecoder2.GetString(1580719538), GetText()),
        };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[] { };
    }
}
