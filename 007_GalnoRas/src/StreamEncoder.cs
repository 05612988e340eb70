/*
 * Keeps a copy of the constructor bytes in buffer and collects UTF-16 text in textBuffer. It also
 * tracks a mode byte, a fill byte and a counter that AppendText, Flush and ComputeMode update. Two
 * BlockProcessor contexts are involved. The primary is set in the constructor. The secondary must
 * be set through SetContext before Flush runs on a non-empty buffer.
 */
using System.IO;
using System.Text;

internal sealed class StreamEncoder
{
    private byte mode;
    private byte[] encoded;
    private System.IO.MemoryStream buffer = new MemoryStream();
    private int counter;
    private BlockProcessor primaryContext;
    private BlockProcessor secondaryContext;
    private byte fillByte = 0xFF;
    private System.IO.MemoryStream textBuffer = new MemoryStream();

    /// <summary>
    /// When exactly one of first and second is true, mode and fillByte come from the first two
    /// bytes of data, so data then needs at least two bytes. The context gets ComputeSquare(0) only
    /// when its flag is unset.
    /// </summary>
    internal StreamEncoder(BlockProcessor context, byte[] data, bool first, bool second)
    {
        if (first != second)
        {
            mode = data[0];
            fillByte = data[1];
        }
        buffer.Write(data, 0, data.Length); 
        if (EncodeBytes(data))
        {
            counter = 10;
        }
        if (!context.GetFlag())
        {
            context.ComputeSquare(0);
        }
        primaryContext = context;
    }

    internal bool EncodeBytes(byte[] data)
    {
        encoded = new byte[data.Length];
        for (int x = 0;x < data.Length;x++)
        {
            // Each output byte keeps only bit 7 of its input and always has bit 1 set. For
            // example, 0xC5 becomes 0x82 and 0x05 becomes 0x02.
            encoded[x] = (byte)(data[x] & 128);
            encoded[x] |= 2;
        }
        return (((encoded[0] & 8) == 8)); 
    }

    internal bool AppendText(byte[] data, string text)
    {
        data = (new UnicodeEncoding()).GetBytes(text);
        textBuffer.Write(data, 0, data.Length);
        Advance();
        // Text is stored two bytes per UTF-16 character, so this stays true until the accumulated
        // text reaches eight characters.
        return ((textBuffer.Length) < (((long)16)));
    }

    internal BlockProcessor SetContext(int[] values, BlockProcessor context)
    {
        secondaryContext = context;
        return primaryContext;
    }

    internal void Flush(bool reset)
    {
        if (reset)
        {
            mode = (byte)0;
        }
        if (buffer.Length > 0)
        {
            // Flush walks backwards from the last byte over half the length plus one. A 6-byte
            // buffer checks indexes 5, 4, 3 and 2. Each index is also used to read
            // secondaryContext.GetValues().
            int count = (int)buffer.Length / 2 + 1;
            byte[] bytes = buffer.ToArray();
            if (GlobalSettings.GetMode() == 0xFF)
            {
                GlobalSettings.SetMode(128);
            }
            var num = bytes.Length - 1;
            for (var i = 0; i < count; i++)
            {
                if (bytes[num] == 0xFF)
                {
                    counter += 1;
                }
                if (bytes[num] != ((byte)secondaryContext.GetValues()[num]))
                {
                    GlobalSettings.ResetCounter(128);
                }
                num--;
            }
        }
    }

    internal void ComputeMode(string text, bool flag)
    {
        ChecksumVerifier verifier = new ChecksumVerifier(this);
        int[] values = verifier.VerifyBytes(5, 5);
        if (values.Length >= 10)
        {
            fillByte = (byte)values[9];
        }
    }

    private void Advance()
    {
        // Once counter is exactly 10, it stops growing. The mode decrement wraps within a byte, so
        // 0 becomes 255.
        if (counter != 10)
        {
            counter += 5;
        }
        mode = (byte)(mode - 1);
    }
    
    internal MemoryStream GetBuffer()
    {
        return buffer;
    }

    internal byte GetMode()
    {
        return mode;
    }

    internal byte GetFillByte()
    {
        return fillByte;
    }

    internal MemoryStream GetTextBuffer()
    {
        return textBuffer;
    }

    internal BlockProcessor GetPrimaryContext()
    {
        return primaryContext;
    }

    internal BlockProcessor GetSecondaryContext()
    {
        return secondaryContext;
    }
}
