/*
 * Abstract base for a record holding three byte buffers and a StreamCursor, each exposed through a
 * plain get/set pair and null until set. Subclasses decide whether their content is valid and how
 * to fill themselves from a BinaryReader.
 */
using System.IO;

internal abstract class BufferedSectionBase : IBinaryRecord
{
    private byte[] primaryBuffer;
    private byte[] secondaryBuffer;
    private byte[] tertiaryBuffer;
    private StreamCursor state;

    protected BufferedSectionBase()
    {
    }

    internal byte[] GetPrimaryBuffer() => 
        this.primaryBuffer;
    internal void SetPrimaryBuffer(byte[] value)
    {
        this.primaryBuffer = value;
    }

    internal byte[] GetSecondaryBuffer() => 
        this.secondaryBuffer;
    internal void SetSecondaryBuffer(byte[] value)
    {
        this.secondaryBuffer = value;
    }

    internal byte[] GetTertiaryBuffer() => 
        this.tertiaryBuffer;
    internal void SetTertiaryBuffer(byte[] value)
    {
        this.tertiaryBuffer = value;
    }

    internal StreamCursor GetState() => 
        this.state;
    internal void SetState(StreamCursor value)
    {
        this.state = value;
    }

    protected abstract bool IsValid();
    protected abstract void ReadFrom(BinaryReader p0);
}
