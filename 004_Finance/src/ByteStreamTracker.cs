/// <summary>
/// Keeps a copy of an input byte array together with a byte-wide countdown, a second byte, a
/// per-byte mask, a counter and two CryptoBlock references, and gathers UTF-16 text in a separate
/// stream. The constructor fills the buffer and mask, and it primes the primary context when that
/// context's flag is off. SetSecondaryContext must run before UpdateState, which compares the tail
/// of the buffer with the secondary context's codes and sets shared status values in ConfigDefaults
/// and ChecksumWriter. AppendEncodedText calls Advance, which moves the counter and the countdown
/// on each append.
/// </summary>
internal sealed class ByteStreamTracker
{
    private byte countdown;

    private System.IO.MemoryStream buffer = new System.IO.MemoryStream();

    private byte secondaryByte = byte.MaxValue;

    private byte[] mask;

    private int counter;

    private CryptoBlock primaryContext;

    private CryptoBlock secondaryContext;

    private System.IO.MemoryStream encoded = new System.IO.MemoryStream();

    internal ByteStreamTracker(CryptoBlock context, byte[] data, bool first, bool second)
    {
        // The first two bytes seed countdown and secondaryByte only when exactly one of the two
        // flags is true, and in that case data needs at least two bytes.
        if (first != second)
        {
            countdown = data[0];
            secondaryByte = data[1];
        }
        buffer.Write(data, 0, data.Length);
        if (ComputeMask(data))
        {
            counter = 10;
        }
        if (!context.GetFlag())
        {
            context.ComputeCheck(0);
        }
        primaryContext = context;
    }

    internal bool ComputeMask(byte[] data)
    {
        mask = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            // Keeps only the top bit of each input byte and then sets bit 1, so each mask byte is
            // either 0x02 or 0x82.
            mask[i] = (byte)(data[i] & 0x80u);
            mask[i] = (byte)(mask[i] | 2u);
        }
        return mask.Length > 0 && (mask[0] & 8) == 8;
    }

    internal bool AppendEncodedText(byte[] bytes, string text)
    {
        bytes = System.Text.Encoding.Unicode.GetBytes(text);
        encoded.Write(bytes, 0, bytes.Length);
        Advance();
        if (encoded.Length < 16)
        {
            return true;
        }
        return false;
    }

    internal CryptoBlock SetSecondaryContext(int[] codes, CryptoBlock context)
    {
        secondaryContext = context;
        return primaryContext;
    }

    internal void UpdateState(bool reset)
    {
        if (reset)
        {
            countdown = 0;
        }
        if (buffer.Length <= 0)
        {
            return;
        }
        // Walks about half the buffer from its end: a 6-byte buffer gives count 4 and checks
        // indexes 5, 4, 3 and 2.
        int count = (int)buffer.Length / 2 + 1;
        byte[] bytes = buffer.ToArray();
        if (ConfigDefaults.DefaultFlags == byte.MaxValue)
        {
            ConfigDefaults.DefaultFlags = 128;
        }
        int index = bytes.Length - 1;
        for (int i = 0; i < count; i++)
        {
            if (bytes[index] == byte.MaxValue)
            {
                counter++;
            }
            if (bytes[index] != (byte)secondaryContext.GetCodes()[index])
            {
                ChecksumWriter.StatusCode = 128;
            }
            index--;
        }
    }

    internal void ComputeTable(string text, bool flag)
    {
        ChecksumWriter writer = new ChecksumWriter(this);
        int[] table = writer.BuildSignature(5u, 5u);
        if (table.Length >= 10)
        {
            secondaryByte = (byte)table[9];
        }
    }

    private void Advance()
    {
        if (counter != 10)
        {
            counter += 5;
        }
        // This is a byte decrement, so in the default unchecked context 0 wraps to 255.
        countdown--;
    }

    internal System.IO.MemoryStream GetBufferStream()
    {
        return buffer;
    }

    internal byte GetCountdownByte()
    {
        return countdown;
    }

    internal byte GetSecondaryByte()
    {
        return secondaryByte;
    }

    internal System.IO.MemoryStream GetEncodedStream()
    {
        return encoded;
    }

    internal CryptoBlock GetPrimaryContext()
    {
        return primaryContext;
    }

    internal CryptoBlock GetSecondaryContext()
    {
        return secondaryContext;
    }
}
