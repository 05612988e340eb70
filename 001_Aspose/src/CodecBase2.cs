/// <summary>
/// Abstract contract for a byte reader and writer built on CellCollection. Subclasses must supply
/// positioning, primitive reads and writes, block transfers and bit checks, which are declared here
/// without bodies; only IsOpen has a default.
/// </summary>
internal abstract class CodecBase2 : CellCollection
{
    internal abstract byte[] ReadByte(int red);

    internal abstract int ReadInt(int red);

    internal abstract int ReadShort(int red);

    internal abstract int ReadBlock(int ix, byte[] pr, int xi, int red, int pixelformat, int startX, int height);

    internal abstract int WriteBlock(int ix, byte[] pr, int xi, int red, int pixelformat, int startX, int height);

    internal abstract int Position();

    internal abstract int ReadBytes(int pixelformat, byte[] pr, int start, int len);

    internal abstract int SeekTo(int red);

    internal abstract int Skip(int red);

    internal abstract void WriteBytes(int red, byte[] pr, int start, int len);

    internal abstract void WriteTriple(int startIndex, int start, int count);

    internal abstract byte ReadSByte(int red);

    internal abstract byte PeekByte(int red);

    internal abstract int ReadUShort(int red);

    internal abstract int ReadUInt(int red);

    internal abstract bool CheckBit(int val, int ok);

    internal abstract byte ReadFlag(int red);

    internal abstract void WriteByte(int red, byte ok);

    protected CodecBase2()
    {
    }

    /// <summary>
    /// Returns false unless a subclass overrides it, so a base instance always reports itself as
    /// not open.
    /// </summary>
    internal virtual bool IsOpen()
    {
        return false;
    }
}
