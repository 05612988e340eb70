/*
 * A byte-per-character string: text is stored as its UTF-8 bytes, and every read or edit treats
 * each byte as one char. Edits return new instances, except that TrimEnd returns the same instance
 * when nothing is trimmed, and Empty is shared. A character outside ASCII becomes several bytes,
 * and ToString turns each of those into its own char.
 */
using System;
using System.Text;

internal sealed class ByteString
{
    private byte[] bytes;

    internal static readonly ByteString Empty = new ByteString(string.Empty);

    internal ByteString(string str)
    {
        bytes = Encoding.UTF8.GetBytes(str);
    }

    private ByteString(byte[] data)
    {
        bytes = data;
    }

    internal int GetLength()
    {
        return bytes.Length;
    }

    internal bool IsEmpty()
    {
        if (bytes != null)
        {
            return bytes.Length == 0;
        }
        return true;
    }

    internal char CharAt(int index)
    {
        return (char)bytes[index];
    }

    internal ByteString Substring(int startIndex)
    {
        return Substring(startIndex, bytes.Length - startIndex);
    }

    internal ByteString Substring(int startIndex, int count)
    {
        byte[] array = new byte[count];
        Array.Copy(bytes, startIndex, array, 0, count);
        return new ByteString(array);
    }

    internal ByteString ReplaceCharAt(int index, int count, char replaceChar)
    {
        bool flag = index == bytes.Length;
        // Replaces count bytes at index with one byte, or appends when index equals the length and
        // count is then ignored. For example, "abcd" with index 1, count 2 and 'X' gives a length
        // of 4 + 1 - 2 = 3 and "aXd".
        byte[] array = new byte[bytes.Length + 1 - (flag ? 0 : count)];
        Array.Copy(bytes, 0, array, 0, index);
        array[index] = (byte)replaceChar;
        if (!flag)
        {
            int destinationIndex = index + 1;
            int startIndex = index + count;
            int length = bytes.Length - index - count;
            Array.Copy(bytes, startIndex, array, destinationIndex, length);
        }
        return new ByteString(array);
    }

    internal ByteString TrimEnd(char ch)
    {
        int i;
        // Scans back past trailing ch, so "ab--" trimmed of '-' stops at i = 1 and yields "ab",
        // while a string made only of ch yields the shared Empty.
        for (i = bytes.Length - 1; i >= 0 && bytes[i] == (byte)ch; i--)
        {
        }
        if (i < 0)
        {
            return Empty;
        }
        if (i == bytes.Length - 1)
        {
            return this;
        }
        byte[] array = new byte[i + 1];
        Array.Copy(bytes, 0, array, 0, i + 1);
        return new ByteString(array);
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        byte[] array = bytes;
        foreach (byte b in array)
        {
            stringBuilder.Append((char)b);
        }
        return stringBuilder.ToString();
    }

    internal static ByteString Prepend(char ch, ByteString str)
    {
        byte[] array = new byte[str.GetLength() + 1];
        array[0] = (byte)ch;
        Array.Copy(str.bytes, 0, array, 1, str.GetLength());
        return new ByteString(array);
    }

    internal static ByteString Append(ByteString str, char ch)
    {
        byte[] array = new byte[str.GetLength() + 1];
        array[str.GetLength()] = (byte)ch;
        Array.Copy(str.bytes, 0, array, 0, str.GetLength());
        return new ByteString(array);
    }
}
