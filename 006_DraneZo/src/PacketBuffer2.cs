/*
 * Accumulates an input packet and UTF-16 text output in two memory streams while a small state
 * counter and a flag byte change as data arrives. The constructor copies the packet and may take
 * the flag and terminator from its first two bytes. SetTarget must be called before Validate,
 * which compares the tail of the input against the target's integer buffer.
 */
using System.IO;
using System.Text;

#nullable enable
internal sealed class PacketBuffer2
{
    private readonly MemoryStream inputBuffer = new MemoryStream();
    private byte flagByte;
    private byte terminator = 255;
    private byte[] mask;
    private int state;
    private readonly BufferState2 sourceSet;
    private BufferState2 targetSet;
    private readonly MemoryStream outputBuffer = new MemoryStream();
    internal PacketBuffer2(BufferState2 source, byte[] data, bool first, bool second)
    {
        // The header is read only when exactly one of the two flags is set, and then data needs at
        // least two bytes; otherwise the terminator stays 255 and the flag byte 0.
        if (first != second)
        {
            this.flagByte = data[0];
            this.terminator = data[1];
        }
        this.inputBuffer.Write(data, 0, data.Length);
        if (this.BuildMask(data))
        {
            this.state = 10;
        }
        if (!source.GetFlagEnabled())
        {
            BufferState2.ComputeOffset(0);
        }
        this.sourceSet = source;
    }
    internal bool BuildMask(byte[] data)
    {
        // Each mask byte keeps only the high bit of its data byte and sets bit 2, so 0x9C becomes
        // 0x82; empty data throws when mask[0] is read.
        this.mask = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            this.mask[i] = (byte)(data[i] & 128);
            this.mask[i] |= 2;
        }
        return (this.mask[0] & 8) == 8;
    }
    internal bool AppendText(byte[] buffer, string text)
    {
        buffer = System.Text.Encoding.Unicode.GetBytes(text);
        this.outputBuffer.Write(buffer, 0, buffer.Length);
        this.Advance();
        // Encoding.Unicode uses two bytes per character, so this stays true until eight characters
        // in total have been written.
        if (this.outputBuffer.Length < 16L)
        {
            return true;
        }
        return false;
    }
    internal BufferState2 SetTarget(int[] values, BufferState2 target)
    {
        this.targetSet = target;
        return this.sourceSet;
    }
    internal void Validate(bool reset)
    {
        if (reset)
        {
            this.flagByte = 0;
        }
        if (this.inputBuffer.Length > 0L)
        {
            // Half the length plus one bytes are checked from the end backwards: six bytes give
            // four checks, at indexes 5 down to 2.
            int count = (int)(this.inputBuffer.Length / 2) + 1;
            byte[] bytes = this.inputBuffer.ToArray();
            if (RuntimeState.GetCounter() == 255)
            {
                RuntimeState.SetCounter(128);
            }
            int index = bytes.Length - 1;
            for (int i = 0; i < count; i++)
            {
                if (bytes[index] == 255)
                {
                    this.state++;
                }
                if (bytes[index] != (byte)this.targetSet.GetIntBuffer()[index])
                {
                    RuntimeState.SetThreadDepth(128);
                }
                index--;
            }
        }
    }
    internal void Process(string text, bool flag)
    {
        SignatureReader reader = new SignatureReader(this);
        int[] signature = reader.ReadSignature(5u, 5u);
        if (signature.Length >= 10)
        {
            this.terminator = (byte)signature[9];
        }
    }
    private void Advance()
    {
        if (this.state != 10)
        {
            this.state += 5;
        }
        // A byte decrement wraps from 0 to 255 in the default unchecked context.
        this.flagByte--;
    }
    internal MemoryStream GetInputBuffer()
    {
        return this.inputBuffer;
    }
    internal byte GetFlagByte()
    {
        return this.flagByte;
    }
    internal byte GetTerminator()
    {
        return this.terminator;
    }
    internal MemoryStream GetOutputBuffer()
    {
        return this.outputBuffer;
    }
    internal BufferState2 GetSourceSet()
    {
        return this.sourceSet;
    }
    internal BufferState2 GetTargetSet()
    {
        return this.targetSet;
    }
}
