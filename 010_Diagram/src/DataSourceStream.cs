/// <summary>
/// Holds a byte block and a UTF-16 text buffer tied to two EncodedBuffer parents, and updates a
/// counter and two flag bytes as text is added and the block is checked. The constructor copies the
/// bytes into writeStream, may take both flag bytes from the first two input bytes, and registers
/// the primary parent. AttachParent must then supply the secondary parent before Finish, which
/// compares the tail of writeStream with that parent's values. Each AppendUnicodeText call grows
/// textStream and steps the counter and flagByte.
/// </summary>
internal sealed class DataSourceStream
{
    private byte flagByte;
    private byte[] maskedBytes;
    private System.IO.MemoryStream writeStream = new System.IO.MemoryStream();
    /// <summary>
    /// Starts at 0xFF and keeps that value unless the constructor's two flags differ or ApplyStyle
    /// finds at least ten prefix values.
    /// </summary>
    private byte secondFlag = 0xFF;
    private int counter;
    private EncodedBuffer primaryParent;
    private EncodedBuffer secondaryParent;
    private System.IO.MemoryStream textStream = new System.IO.MemoryStream();

    internal DataSourceStream(EncodedBuffer buffer, byte[] bytes, bool m1, bool m2)
    {
        // The flag bytes are read only when exactly one of m1 and m2 is set, and in that case the
        // input needs at least two bytes.
        if (m1 != m2)
        {
            flagByte = bytes[0];
            secondFlag = bytes[1];
        }

        writeStream.Write(bytes, 0, bytes.Length);
        if (MaskBytes(bytes))
            counter = 10;

        if (!buffer.IsFlagged())
            buffer.ComputeOffset(0);
        primaryParent = buffer;
    }

    internal bool MaskBytes(byte[] bytes)
    {
        // Each result keeps only the top bit of its source byte and also sets 0x02, so 0xC5
        // becomes 0x82 and 0x41 becomes 0x02. An empty array throws at maskedBytes[0].
        maskedBytes = new byte[bytes.Length];

        for (int i = 0; i < bytes.Length; i++)
        {
            maskedBytes[i] = (byte)(bytes[i] & 0x80);
            maskedBytes[i] |= 2;
        }
        return ((maskedBytes[0] & 8) == 8);
    }

    internal bool AppendUnicodeText(byte[] temp, string str)
    {
        temp = System.Text.Encoding.Unicode.GetBytes(str);
        textStream.Write(temp, 0, temp.Length);
        AdvanceCounter();

        // Returns true while the accumulated UTF-16 text is under 16 bytes, which is fewer than
        // eight code units in total. Appending "abc" three times gives 6, 12 and then 18 bytes, so
        // the third call returns false.
        if (textStream.Length < 16)
            return true;

        return false;
    }

    internal EncodedBuffer AttachParent(int[] ints, EncodedBuffer buffer)
    {
        // Stores the secondary parent that Finish compares against, and hands back the primary
        // parent.
        secondaryParent = buffer;
        return primaryParent;
    }

    internal void Finish(bool isLocked)
    {
        if (isLocked)
        {
            flagByte = 0;
        }

        if (writeStream.Length > 0)
        {
            // Only the last ver bytes are compared, walking backwards. A 4-byte block gives ver 3
            // and checks indexes 3, 2 and 1.
            int ver = (int)writeStream.Length / 2 + 1;
            byte[] data = writeStream.ToArray();

            if (ReaderSettings.GetDefaultValue() == 0xFF)
            {
                ReaderSettings.SetDefaultValue(0x80);
            }
            int j = data.Length - 1;

            for (int i = 0; i < ver; i++)
            {
                if (data[j] == 255)
                {
                    counter++;
                }

                // Needs the secondary parent from AttachParent, and that parent's values must
                // reach index j.
                if (data[j] != (byte)secondaryParent.GetValues()[j])
                {
                    ConfigStore.LastMismatchCode = 0x80;
                }
                j--;
            }
        }
    }

    internal void ApplyStyle(string tempSTR, bool createAloowed)
    {
        var store = new ConfigStore(this);
        int[] tempInts = store.ReadPrefix(5, 5);

        // ReadPrefix(5, 5) must yield at least ten values for secondFlag to change, and the tenth
        // value is truncated to a byte.
        if (tempInts.Length >= 10)
            secondFlag = (byte)tempInts[9];
    }

    private void AdvanceCounter()
    {
        // A counter of exactly 10 is held there, and any other value grows by 5. In an unchecked
        // context flagByte wraps from 0 to 255.
        if (counter != 10)
            counter += 5;
        flagByte--;
    }

    internal System.IO.MemoryStream GetWriteStream()
    {
        return writeStream;
    }

    internal byte GetFlagByte()
    {
        return flagByte;
    }

    internal byte GetSecondFlag()
    {
        return secondFlag;
    }

    internal System.IO.MemoryStream GetTextStream()
    {
        return textStream;
    }

    internal EncodedBuffer GetPrimaryParent()
    {
        return primaryParent;
    }

    internal EncodedBuffer GetSecondaryParent()
    {
        return secondaryParent;
    }
}
