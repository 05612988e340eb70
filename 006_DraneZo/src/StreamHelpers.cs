/*
 * Splits a byte array on a byte separator, and reads a whole stream as bytes or as text.
 * SplitBytes maps the bytes to characters through code page 1252, splits that string, and converts
 * each piece back to bytes. It then adds the lengths back up and throws if the character total or
 * the byte total differs from the input size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

internal static class StreamHelpers
{
    internal static System.Collections.Generic.List<byte[]> SplitBytes(byte[] data, byte[] separator, bool removeEmpty)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845048199));
        }

        if (separator == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845048306));
        }

        if (separator.Length == 0)
        {
            throw new ApplicationException(StringTable5.Lookup(-845082288));
        }

        // Input shorter than the separator gives an empty list, not a one-piece list holding the
        // data.
        if (data.Length < separator.Length)
        {
            return new System.Collections.Generic.List<byte[]>();
        }

        System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
        string text = encoding.GetString(data, 0, data.Length);
        string separatorText = encoding.GetString(separator, 0, separator.Length);
        // None keeps empty pieces, so there is always one more piece than separators: "a,,b" split
        // on "," gives "a", "" and "b".
        string[] parts = text.Split(new string[]
        {
            separatorText
        }, StringSplitOptions.None);
        System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
        int charCount = 0;
        int byteCount = 0;
        foreach (string part in parts)
        {
            byte[] bytes = encoding.GetBytes(part);
            list.Add(bytes);
            charCount += part.Length;
            byteCount += bytes.Length;
        }

        // For "a,,b" (4 bytes), the pieces add 1 + 0 + 1 = 2 and the two separators add 2, so the
        // total matches 4.
        int separatorCount = parts.Length - 1;
        charCount += separatorText.Length * separatorCount;
        byteCount += separator.Length * separatorCount;
        if (charCount != data.Length)
        {
            throw new ApplicationException(StringTable5.Lookup(-845082245));
        }

        if (byteCount != data.Length)
        {
            throw new ApplicationException(StringTable5.Lookup(-845082328));
        }

        if (!removeEmpty)
        {
            return list;
        }

        // Walks backward so that RemoveAt does not shift entries that have not been visited yet.
        for (int j = list.Count - 1; j >= 0; j--)
        {
            if (list[j].Length == 0)
            {
                list.RemoveAt(j);
            }
        }

        return list;
    }

    /// <summary>
    /// Needs a seekable stream with a known Length. The loop stops when the buffer is full or when
    /// Read returns zero or less, so a stream shorter than its Length leaves zero bytes at the end.
    /// </summary>
    internal static byte[] ReadAllBytes(Stream stream)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[stream.Length];
        int total = 0;
        int read;
        while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            total += read;
        return buffer;
    }

    internal static string ReadAllText(Stream stream, System.Text.Encoding encoding)
    {
        byte[] bytes = StreamHelpers.ReadAllBytes(stream);
        return encoding.GetString(bytes);
    }
}
