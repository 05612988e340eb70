/// <summary>
/// Keeps bytes in one growable in-memory array behind the position-based reads and writes that jeg
/// declares. Each write first calls EnsureCapacity, which grows the array to the larger of the
/// needed size and twice its length, copying the old contents; one byte written at position 300
/// into the initial 256 bytes yields 512. Reads copy straight out without growing. The StreamWriter
/// export flushes the writer first so its pending text precedes the raw bytes.
/// </summary>
internal sealed class ByteBuffer3 : jeg
{
    private byte[] buffer;

    public ByteBuffer3() : base(0, 2147483647, true)
    {
        this.buffer = new byte[initialCapacity];
    }
    private static int initialCapacity = 256;
    protected override void WriteByte(int position, byte value)
    {
        this.EnsureCapacity(position + 1);
        this.buffer[position] = value;
    }

    protected override int WriteBlock(int position, byte[] source, int offset, int count)
    {
        this.EnsureCapacity(position + count);
        System.Array.Copy(source, offset, this.buffer, position, count);
        return count;
    }

    protected override int __n2ea6b9fffeddc88fc6cc3846(int position)
    {
        return this.buffer[position];
    }

    protected override int __n2ea6b9fffeddc88fc6cc3846(int position, byte[] target, int offset, int count)
    {
        System.Array.Copy(this.buffer, position, target, offset, count);
        return count;
    }

    public override void Clear()
    {
        this.buffer = null;
    }

    public override int __ndffe8878afaed1db3724fd11(System.IO.StreamWriter writer, int offset, int count)
    {
        writer.Flush();
        writer.BaseStream.Write(this.buffer, offset, count);
        return count;
    }

    private void EnsureCapacity(int required)
    {
        if (required <= this.buffer.Length)
        {
            return;
        }

        required = System.Math.Max(required, this.buffer.Length * 2);
        byte[] grown = new byte[required];
        System.Array.Copy(this.buffer, 0, grown, 0, this.buffer.Length);
        this.buffer = grown;
    }
}
