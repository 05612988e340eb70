/// <summary>
/// Plain holder for a string key and a byte array. The array is stored and returned by reference,
/// so changes made through either side are shared.
/// </summary>
internal sealed class KeyData
{
    private string key;

    private byte[] data;

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string value)
    {
        key = value;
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
