/*
 * Accumulates a record: the constructor writes the header into mainStream and derives per-byte
 * flags, AppendText adds UTF-16 text to a separate stream while adjusting counter and recordType,
 * and FlushRecord walks buffered bytes backward, comparing them with the secondary KeyStream.
 * SetSecondary must run before FlushRecord on a non-empty record, because FlushRecord reads that
 * stream. ChangeMarker is static and shared by all instances.
 */
using System.IO;
using System.Text;

internal sealed class RecordBuilder4
{
    internal static int ChangeMarker;
    private byte recordType;
    private byte[] flags;
    private int counter;
    private KeyStream primary;
    private KeyStream secondary;
    private MemoryStream mainStream = new MemoryStream();
    private byte flagValue = byte.MaxValue;
    private MemoryStream textStream = new MemoryStream();

    internal RecordBuilder4(KeyStream primary, byte[] header, bool first, bool second)
    {
        // recordType and flagValue take the first two header bytes only when first and second
        // differ; otherwise they keep 0 and 255, and the header then needs at least two bytes.
        if (first != second)
        {
            this.recordType = header[0];
            this.flagValue = header[1];
        }
        this.mainStream.Write(header, 0, header.Length);
        if (this.ComputeFlags(header))
        {
            this.counter = 10;
        }
        // The primary stream gets aatb(0) whenever aatb() reports false, before it is stored.
        if (!primary.aatb())
        {
            primary.aatb(0);
        }
        this.primary = primary;
    }

    internal bool ComputeFlags(byte[] data)
    {
        this.flags = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            // Each flag keeps only the top bit of its header byte and adds bit 1, so header byte
            // 0x85 gives 0x82.
            this.flags[i] = (byte)(data[i] & 128);
            this.flags[i] |= 2;
        }
        return (this.flags[0] & 8) == 8;
    }

    internal bool AppendText(byte[] buffer, string text)
    {
        // Encoding.Unicode writes two bytes per basic character, so the stream stays under 16
        // bytes, and true is returned, for up to 7 such characters in total.
        buffer = Encoding.Unicode.GetBytes(text);
        this.textStream.Write(buffer, 0, buffer.Length);
        this.AdvanceCounter();
        if (this.textStream.Length < 16L)
        {
            return true;
        }
        return false;
    }

    internal KeyStream SetSecondary(int[] values, KeyStream secondary)
    {
        this.secondary = secondary;
        return this.primary;
    }

    internal void FlushRecord(bool reset)
    {
        if (reset)
        {
            this.recordType = 0;
        }
        if (this.mainStream.Length > 0L)
        {
            // Half the buffer length plus one bytes are examined, backward from the last; 6
            // buffered bytes check indexes 5 down to 2.
            int steps = (int)this.mainStream.Length / 2 + 1;
            byte[] array = this.mainStream.ToArray();
            if (aig.tnm == 255)
            {
                aig.tnm = 128;
            }
            int index = array.Length - 1;
            for (int i = 0; i < steps; i++)
            {
                if (array[index] == 255)
                {
                    this.counter++;
                }
                // The array from secondary.aatd() is read at the same indexes as the buffer, so it
                // must be at least as long.
                if (array[index] != (byte)this.secondary.aatd()[index])
                {
                    RecordBuilder4.ChangeMarker = 128;
                }
                index--;
            }
        }
    }

    internal void ApplyTextSettings(string text, bool apply)
    {
        RecordCipher cipher = new RecordCipher(this);
        int[] array = cipher.bvcb(5u, 5u);
        if (array.Length >= 10)
        {
            this.flagValue = (byte)array[9];
        }
    }

    private void AdvanceCounter()
    {
        // The counter grows by 5 except when it equals 10; recordType is a byte, so decrementing 0
        // wraps to 255.
        if (this.counter != 10)
        {
            this.counter += 5;
        }
        this.recordType -= 1;
    }

    internal MemoryStream GetMainStream()
    {
        return this.mainStream;
    }

    internal byte GetRecordType()
    {
        return this.recordType;
    }

    internal byte GetFlagValue()
    {
        return this.flagValue;
    }

    internal MemoryStream GetTextStream()
    {
        return this.textStream;
    }

    internal KeyStream GetPrimary()
    {
        return this.primary;
    }

    internal KeyStream GetSecondary()
    {
        return this.secondary;
    }
}
