/*
 * Byte and array utilities for joining buffers, scanning a stream for one byte value, comparing
 * arrays element by element and removing a marker string. Both equality helpers delegate to
 * SequenceEqual, and FindByteFrom is SearchByte with a 4096-byte buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class ArrayHelper
{
    internal static byte[] ConcatBytes(IList<byte[]> parts) {
        if (parts == null || parts.Count == 0) {
            return null;
        }
        // A single part is returned as is, not copied, so the caller shares that array with the
        // list.
        if (parts.Count == 1) {
            return parts[0];
        }
        int totalLength = 0;
        foreach (byte[] part in parts) {
            totalLength += part.Length;
        }
        int offset = 0;
        byte[] result = new byte[totalLength];
        foreach (byte[] part in parts) {
            Array.Copy(part, 0, result, offset, part.Length);
            offset += part.Length;
        }
        return result;
    }
    public static T[] ConcatArrays<T>(T[] first, T[] second) {
        T[] result = new T[first.Length + second.Length];
        Array.Copy(first, result, first.Length);
        Array.Copy(second, 0, result, first.Length, second.Length);
        return result;
    }
    internal static long FindByteFrom(Stream stream, byte value, long start) {
        return SearchByte(stream, value, start, 4096);
    }
    internal static long SearchByte(Stream stream, byte value, long start, int bufferSize) {
        stream.Seek(start, SeekOrigin.Begin);
        byte[] buffer = new byte[bufferSize];
        while (stream.Position < stream.Length) {
            // Each chunk read is scanned in turn. The absolute offset is the position after the
            // read, minus the bytes read, plus the index: a match at index 10 of the second
            // 4096-byte read from 0 gives 8192 - 4096 + 10 = 4106.
            for (int read = stream.Read(buffer, 0, buffer.Length), index = 0; index < read; index++) {
                if (buffer[index] == value) {
                    return stream.Position - read + index;
                }
            }
        }
        // When -1 is returned, the stream is left at or past its end, not at start.
        return -1;
    }
    internal static bool BytesEqual(byte[] first, byte[] second) {
        return SequenceEqual<byte>(first, second);
    }
    internal static bool IntsEqual(int[] first, int[] second) {
        return SequenceEqual<int>(first, second);
    }
    internal static string[] DictionaryKeys<T>(IDictionary<string, T> dictionary) {
        string[] keys = new string[dictionary.Count];
        dictionary.Keys.CopyTo(keys, 0);
        return keys;
    }
    internal static string StripMarker(string text) {
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        return text.Replace(StringTable.GetTagName(-510298190), string.Empty);
    }
    internal static bool SequenceEqual<T>(T[] first, T[] second) {
        if (first == null) {
            throw new ArgumentNullException(StringTable.GetTagName(-510354054));
        }
        if (second == null) {
            throw new ArgumentNullException(StringTable.GetTagName(-510354105));
        }
        if (first.Length != second.Length) {
            return false;
        }
        for (int index = 0; index < first.Length; index++) {
            // object.Equals treats two null elements as equal, and value-type elements are
            // compared through their Equals override.
            if (!object.Equals(first[index], second[index])) {
                return false;
            }
        }
        return true;
    }

}
