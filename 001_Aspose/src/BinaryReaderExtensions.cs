/*
 * Reads raw values through BinaryReader. ReadWith opens a reader over a stream with TextCodec2's
 * encoding, runs a callback on it and disposes it afterwards, and ReadExactBytes turns a short
 * read into an error. The remaining methods come in pairs per integer type. The LittleEndian-named
 * variant passes the value read through a conversion helper only when BitConverter.IsLittleEndian
 * is true, and the BigEndian-named variant only when it is false. Otherwise each returns the value
 * unchanged.
 */
using System.IO;
using System.Text;
using System;

#nullable enable
internal static class BinaryReaderExtensions
{
    /// <summary>
    /// The bool is BinaryReader's leaveOpen argument, so when it is true the stream stays open
    /// after the reader is disposed. The finally block disposes the reader even if the callback
    /// throws.
    /// </summary>
    internal static T ReadWith<T>(Func<BinaryReader, T> func, Stream stream, bool verifier)
    {
        Encoding encoding = TextCodec2.ncl();
        var binaryReader = new BinaryReader(stream, encoding, verifier);
        try
        {
            return func.Invoke(binaryReader);
        }
        finally
        {
            ((IDisposable)binaryReader).Dispose();
        }
    }

    public static byte[]? ReadExactBytes(BinaryReader annotationSystem, int containerObject)
    {
        var bytes_containerObject = annotationSystem.ReadBytes(containerObject);
        // BinaryReader.ReadBytes returns fewer bytes instead of failing at the end of the stream,
        // so asking for 10 bytes with 6 left yields a 6-byte array. The length check turns that
        // into EndOfStreamException.
        if ((bytes_containerObject == null) || (bytes_containerObject.Length != containerObject))
        {
            throw new EndOfStreamException();
        }

        return bytes_containerObject;
    }

    /// <summary>
    /// On a little-endian host the result is BitRotation.RotateLeft applied to the value ReadInt16
    /// decoded. ReadInt16BigEndian below applies the same helper only on big-endian hosts.
    /// </summary>
    public static short ReadInt16LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt16();
        if (BitConverter.IsLittleEndian)
        {
            return BitRotation.RotateLeft(value);
        }

        return value;
    }

    public static short ReadInt16BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt16();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitRotation.RotateLeft(value);
    }

    public static int ReadInt32LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt32();
        if (BitConverter.IsLittleEndian)
        {
            return BitOperations.ReverseBytes(value);
        }

        return value;
    }

    public static int ReadInt32BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt32();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitOperations.ReverseBytes(value);
    }

    /// <summary>
    /// The 64-bit pair uses BitRotator.onb and the 32-bit pair uses BitOperations.ReverseBytes,
    /// under the same host check.
    /// </summary>
    public static long ReadInt64LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt64();
        if (BitConverter.IsLittleEndian)
        {
            return BitRotator.onb(value);
        }

        return value;
    }

    public static long ReadInt64BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadInt64();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitRotator.onb(value);
    }

    [CLSCompliant(false)]
    public static ushort ReadUInt16LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt16();
        if (BitConverter.IsLittleEndian)
        {
            return BitRotation.RotateLeft(value);
        }

        return value;
    }

    [CLSCompliant(false)]
    public static ushort ReadUInt16BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt16();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitRotation.RotateLeft(value);
    }

    [CLSCompliant(false)]
    public static uint ReadUInt32LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt32();
        if (BitConverter.IsLittleEndian)
        {
            return BitOperations.ReverseBytes(value);
        }

        return value;
    }

    [CLSCompliant(false)]
    public static uint ReadUInt32BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt32();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitOperations.ReverseBytes(value);
    }

    [CLSCompliant(false)]
    public static ulong ReadUInt64LittleEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt64();
        if (BitConverter.IsLittleEndian)
        {
            return BitRotator.onb(value);
        }

        return value;
    }

    [CLSCompliant(false)]
    public static ulong ReadUInt64BigEndian(BinaryReader annotationSystem)
    {
        var value = annotationSystem.ReadUInt64();
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return BitRotator.onb(value);
    }
}
