/// <summary>
/// Abstract base that stores three byte arrays and a PackedHeader3 for a decoder. Each has a plain
/// getter and setter pair with no checks, so any of them stays null until it is set. Subclasses
/// must supply CanDecode, and ReadHeader, which reads from a BinaryReader.
/// </summary>
internal abstract class DecoderBase : BinaryRecord10
{
    private byte[] firstBuffer;
    private byte[] secondBuffer;
    private byte[] thirdBuffer;
    private PackedHeader3 header;
    protected abstract bool CanDecode();
    protected abstract void ReadHeader(System.IO.BinaryReader reader);

    internal byte[] GetFirstBuffer()
    {
        return firstBuffer;
    }

    internal void SetFirstBuffer(byte[] value)
    {
        firstBuffer = value;
    }

    internal byte[] GetSecondBuffer()
    {
        return secondBuffer;
    }

    internal void SetSecondBuffer(byte[] value)
    {
        secondBuffer = value;
    }

    internal byte[] GetThirdBuffer()
    {
        return thirdBuffer;
    }

    internal void SetThirdBuffer(byte[] value)
    {
        thirdBuffer = value;
    }

    internal PackedHeader3 GetHeader()
    {
        return header;
    }

    internal void SetHeader(PackedHeader3 value)
    {
        header = value;
    }
}
