/*
 * Wraps a raw byte array as a read-only node whose key is empty, whose __nffe9dc188f2578eaab895e81
 * override returns 0 and whose Accept does nothing; its text form decodes the bytes.
 */
using System.Text;
internal sealed class ChunkMessage : NumberFormatterBase
{
    private byte[] data;

    public override bool IsReadOnly()
    {
        return true;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    public override string GetKey()
    {
        return string.Empty;
    }

    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        return 0;
    }

    public override void Accept(IGraphicsContext3 graphics)
    {
    }

    public override string ToString()
    {
        // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET Core
        // and later; GetString throws ArgumentNullException if SetData was never called or was
        // given null.
        return Encoding.Default.GetString(data);
    }
}
