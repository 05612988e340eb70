/*
 * Keeps a record tagged 1054 that pairs a 16-bit code with a text. Both values are cached in
 * fields and also serialized into Data as the code, a character count, a flag byte and then the
 * text. GetText and GetCode decode Data only when their cached value is unset, and SetCode patches
 * Data in place.
 */
using System;
using System.Text;

internal sealed class ByteRecordHolder : TaggedBlock
{
    private string formatText;

    private int formatCode;

    internal ByteRecordHolder()
    {
        SetTag((short)1054);
        // -1 means the code is not yet known, so GetCode reads it from the first two bytes of
        // Data.
        formatCode = -1;
    }

    /// <summary>
    /// Stores the text and code and builds the record data from them.
    /// </summary>
    internal void SetContent(string text, ushort code)
    {
        formatText = text;
        formatCode = code;
        // The size is five header bytes plus two per character, so the text "0.00" gives 4 * 2 + 5
        // = 13.
        SetSize((short)(formatText.Length * 2 + 5));
        Data = new byte[GetSize()];
        byte[] array = BitConverter.GetBytes(code);
        System.Array.Copy(array, Data, 2);
        array = BitConverter.GetBytes((ushort)formatText.Length);
        System.Array.Copy(array, 0, Data, 2, 2);
        Data[4] = 1;
        array = Encoding.Unicode.GetBytes(formatText);
        System.Array.Copy(array, 0, Data, 5, GetSize() - 5);
    }

    /// <summary>
    /// Returns the text of the record.
    /// </summary>
    internal string GetText()
    {
        if (!string.IsNullOrEmpty(formatText))
        {
            return formatText;
        }

        if (Data != null && Data.Length != 0)
        {
            // Flag 0 means one byte per character, and each byte becomes the low byte of a UTF-16
            // unit. For example, 8 data bytes hold 3 characters and expand to 6 bytes.
            if (Data[4] == 0)
            {
                byte[] array = new byte[2 * Data.Length - 10];
                for (int i = 0; i < Data.Length - 5; i++)
                {
                    array[2 * i] = Data[i + 5];
                }

                formatText = Encoding.Unicode.GetString(array);
            }
            else
            {
                formatText = Encoding.Unicode.GetString(Data, 5, Data.Length - 5);
            }

            return formatText;
        }

        return string.Empty;
    }

    internal int GetCode()
    {
        if (formatCode < 0)
        {
            if (Data == null || Data.Length == 0)
            {
                return 0;
            }

            formatCode = BitConverter.ToUInt16(Data, 0);
            return formatCode;
        }

        return formatCode;
    }

    internal void SetCode(int code)
    {
        // Data and the cached formatCode are both rewritten.
        if (Data != null && Data.Length != 0)
        {
            // Only the low 16 bits are kept, so 70000 is stored as 4464. Without Data, neither the
            // bytes nor the cached code change.
            byte[] array = BitConverter.GetBytes((ushort)code);
            Array.Copy(array, 0, Data, 0, 2);
            formatCode = (ushort)code;
        }
    }

    internal void CopyFrom(ByteRecordHolder source)
    {
        CopyFrom((TaggedBlock)source);
        formatText = source.formatText;
        formatCode = source.formatCode;
    }
}
