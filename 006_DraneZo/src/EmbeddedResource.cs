/// <summary>
/// Holds a name and a byte array through plain get and set methods, storing each value as given
/// with no checks.
/// </summary>
internal sealed class EmbeddedResource
{
    private string name;

    private byte[] data;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }
}
