/// <summary>
/// A mutable pair of a string name and a byte array. The setters store what they are given and the
/// getters return the same references.
/// </summary>
internal sealed class NamedData
{
    private string name;

    private byte[] data;

    public string GetName()
    {
        return name;
    }

    public void SetName(string codeString)
    {
        name = codeString;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] bytes)
    {
        data = bytes;
    }
}
