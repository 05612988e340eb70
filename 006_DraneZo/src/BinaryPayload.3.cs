/// <summary>
/// Holds a byte array, an ElementTag header and an int offset behind plain get/set pairs with no
/// checks. The offset starts at int.MinValue, which marks it as not yet set.
/// </summary>
internal sealed class BinaryPayload
{
    private byte[] data;

    private ElementTag header;

    private int offset = int.MinValue;

    public BinaryPayload()
    {
        // No parameters are present in constructor
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] a)
    {
        data = a;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int a)
    {
        offset = a;
    }

    public ElementTag GetHeader()
    {
        return header;
    }

    public void SetHeader(ElementTag a)
    {
        header = a;
    }
}
