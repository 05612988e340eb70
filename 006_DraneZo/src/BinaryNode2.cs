/// <summary>
/// Node binding that keeps a parameter as its link and holds a byte array, which is handed out and
/// replaced by reference.
/// </summary>
internal sealed class BinaryNode2 : NodeBinding2
{
    internal byte[] Data;

    public BinaryNode2(AttributeType type, PclParameter parameter, byte[] data) : base(type)
    {
        link = parameter;
        Data = data;
    }

    public byte[] GetData()
    {
        return Data;
    }

    public void SetData(byte[] data)
    {
        Data = data;
    }
}
