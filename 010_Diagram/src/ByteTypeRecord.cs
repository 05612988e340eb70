/// <summary>
/// Text node for ConnectionType whose opacity is always 122.
/// </summary>
internal sealed class ByteTypeRecord : TextNodeBase
{
    public ByteTypeRecord() : base(0, "ConnectionType", 16564)
    {
    }
    override protected byte GetOpacity()
    {
        return 122;
    }
}
