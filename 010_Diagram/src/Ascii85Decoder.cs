/*
 * Decodes Ascii85 text into bytes. Characters '!' to 'u' are base-85 digits, and each group of
 * five is summed against descending powers into a big-endian uint. A 'z' at a group start stands
 * for four zero bytes, and a trailing partial group is padded, then trimmed. Any bad input throws.
 */
using System;
using System.IO;

internal static class Ascii85Decoder
{
    /// <summary>
    /// 85^4, 85^3, 85^2, 85 and 1, indexed by the digit's position in its group.
    /// </summary>
    private static readonly uint[] sm_Powers = new uint[] { 0x31c84b1, 0x95eed, 0x1c39, 0x55, 1 };

    public static byte[] Decode(string Input)
    {
        if (Input == null)
        {
            throw new Exception();
        }
        int groupsCount = 0;
        uint uiValue = 0;
        using (MemoryStream outputStream = new MemoryStream((Input.Length * 4) / 5))
        {
            foreach (char ch in Input)
            {
                // 'z' is tested before the range check because it lies above 'u'; uiValue is zero
                // here since each full group resets it.
                if ((ch == 'z') && (groupsCount == 0))
                {
                    Write(outputStream, uiValue, 0);
                    continue;
                }
                if ((ch < '!') || (ch > 'u'))
                {
                    throw new Exception();
                }
                // checked makes a group above uint.MaxValue throw OverflowException.
                uiValue = checked(uiValue + sm_Powers[groupsCount] * ((uint)(ch - '!')));
                groupsCount++;
                if (groupsCount == 5)
                {
                    Write(outputStream, uiValue, 0);
                    groupsCount = 0;
                    uiValue = 0;
                }
            }
            if (groupsCount == 1)
            {
                throw new Exception();
            }
            // Padding with digit 84 ('u') and dropping 5 - groupsCount bytes leaves groupsCount -
            // 1 bytes; e.g. 3 trailing chars give 2 bytes.
            if (groupsCount > 1)
            {
                for (int i = groupsCount; i < 5; i++)
                {
                    uiValue = checked(uiValue + 0x54 * sm_Powers[i]);
                }
                Write(outputStream, uiValue, 5 - groupsCount);
            }
            return outputStream.ToArray();
        }
    }

    private static void Write(Stream outputStream, uint uiValue, int count)
    {
        outputStream.WriteByte((byte)(uiValue >> 0x18));
        if (count != 3)
        {
            outputStream.WriteByte((byte)(uiValue >> 0x10));
            if (count != 2)
            {
                outputStream.WriteByte((byte)(uiValue >> 8));
                if (count != 1)
                {
                    outputStream.WriteByte((byte)uiValue);
                }
            }
        }
    }
}
